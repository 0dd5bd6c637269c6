/*
 * Loads the shipped JSON config sheets through ConfManager and checks their counts, sample rows,
 * cross-sheet references, unknown keys, the worker-thread load, translation and the Lua route to
 * the same calls. Each test starts from EngineLoop.Reset and an empty sheet cache. Preloaded then
 * runs PreloadConfig as a coroutine and steps the engine until IsLoading is false, for at most 20
 * steps. Private fields and methods are reached by reflection where no public member shows the
 * state.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Garvora.Lua;
using UnityEngine;
using Xunit;

// Config tables (Assets/Resources/Configure/Json) read through ConfManager and the sheets, and translation.
[Collection("Engine")]
public class ConfigTests
{
    private static void FreshEngine()
    {
        EngineLoop.Reset();
        // Clearing the cache makes every sheet load again instead of coming from an earlier test.
        ConfManager.Instance.ClearCache();
    }

    private static ConfManager Preloaded()
    {
        FreshEngine();
        ConfManager conf = ConfManager.Instance;
        MultiThreadAsyncLoader.Instance.StartCoroutine(conf.PreloadConfig());
        // Twenty steps bound the wait, so if loading has not finished by then the assert below
        // fails instead of the test hanging.
        for (int i = 0; i < 20 && conf.IsLoading; i++)
            EngineLoop.Step();
        Assert.False(conf.IsLoading);
        return conf;
    }

    [Fact]
    public void PreloadConfigLoadsEveryShippedSheetAndRowsAreFoundByKey()
    {
        ConfManager conf = Preloaded();

        // Reads the loaded sheets from the private dictionary, which is keyed by file name.
        var loaded = (IDictionary)typeof(ConfManager).GetField("_sheetDict", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(conf);
        string[] files = Directory.GetFiles(Path.Combine(Application.dataPath, "Resources", "Configure", "Json"), "*.json");
        // One JSON file is not in the dictionary: the English translation sheet, which is loaded
        // through its own method below.
        Assert.Equal(files.Length - 1, loaded.Count);
        foreach (string file in files)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            object sheet = name == "TextTranslateInfo_EN" ? conf.LoadTextTranslateInfoSheet() : loaded[name];
            // The sheet types differ, so each DataArray is read by reflection; every one must hold
            // rows.
            Assert.NotEmpty((Array)sheet.GetType().GetField("DataArray").GetValue(sheet));
        }

        Assert.Equal(10, conf.LoadKeyValueInfoSheet().GetInt("PlaneGoldBonus"));
        Assert.Equal(20, conf.LoadKeyValueInfoSheet().GetInt("RainbowGoldBonus"));
        Assert.Equal("D_Dawson", conf.LoadPersonBaseInfoSheet().GetPersonBaseInfoData("Dawson").DrawableId);
        Assert.Equal(2, conf.LoadDayQuestInfoSheet().GetDayQuestInfoDataList("CH_Guestroom", 1).Count);
        Assert.Equal("Emma", conf.LoadComicContentInfoSheet().GetComicContentInfoDataList("opening_2")[0].Person);
        // Item ids 10001 to 10005 inclusive must all be plain items, not super ones.
        for (int id = 10001; id <= 10005; id++)
            Assert.False(conf.LoadItemBaseInfoSheet().GetItemBaseInfoData(id).IsSuper);
    }

    [Fact]
    public void RowsNameRowsThatExistInTheOtherSheets()
    {
        ConfManager conf = Preloaded();
        foreach (var day in conf.LoadDayQuestInfoSheet().DataArray)
        {
            // Each day quest row must point at an existing day and chapter, and each quest's
            // required quests must exist too.
            Assert.NotNull(conf.LoadDayBaseInfoSheet().GetDayBaseInfoData(day.ChapterID, day.DayIndex));
            Assert.NotNull(conf.LoadChapterBaseInfoSheet().GetChapterBaseInfoData(day.ChapterID));
            // a day without quests (the first: its quests' scripts are hidden) holds one row with an empty QuestID
            if (day.QuestID == "") continue;
            var quest = conf.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(day.QuestID);
            foreach (string required in quest.RequireQuestID)
                Assert.NotNull(conf.LoadQuestBaseInfoSheet().GetQuestBaseInfoData(required));
        }
        foreach (var day in conf.LoadDayBaseInfoSheet().DataArray)
            Assert.NotNull(conf.LoadBonusItemInfoSheet().GetBonusItemInfoDataList(day.BonusId));
        foreach (var item in conf.LoadBonusItemInfoSheet().DataArray)
            Assert.NotNull(conf.LoadItemBaseInfoSheet().GetItemBaseInfoData(item.ItemId));
        foreach (var person in conf.LoadPersonBaseInfoSheet().DataArray)
            Assert.NotNull(conf.LoadDrawableResInfoSheet().GetDrawableResInfoData(person.DrawableId));
        // An empty RepairId means the facility has no repair; any other value must name a repair
        // row.
        foreach (var facility in conf.LoadFacilityBaseInfoSheet().DataArray)
            Assert.True(facility.RepairId == "" || conf.LoadRepairBaseInfoSheet().GetRepairBaseInfoData(facility.RepairId) != null);
        // Walks each Condition from SuccessWithPayMoney up to but not including Max; each one's
        // name must have a reaction row with at least one screenplay.
        for (var c = Garvora.Construct.PuzzleResultToConstruct.Condition.SuccessWithPayMoney; c < Garvora.Construct.PuzzleResultToConstruct.Condition.Max; c++)
            Assert.True(conf.LoadReactionBaseInfoSheet().GetReactionBaseInfoData(c.ToString()).ScreenplayCount > 0);
    }

    [Fact]
    public void UnknownKeysGiveTheSheetsOwnAnswers()
    {
        ConfManager conf = Preloaded();

        // A missing key gives null rather than an exception, and this holds for int lookups too.
        Assert.Null(conf.LoadKeyValueInfoSheet().GetInt("NoSuchKey"));
        Assert.Null(conf.LoadPersonBaseInfoSheet().GetPersonBaseInfoData("Nobody"));
        Assert.Null(conf.LoadDayBaseInfoSheet().GetDayBaseInfoData("CH_Guestroom", 99));
        // Bonus 0 with 50 coins gives a list that starts with item 20001 in quantity 50. The
        // unknown bonus id 99999 still gives a list of exactly one entry.
        var coins = conf.LoadBonusItemInfoSheet().GetBonusItemInfoDataListWithCoin(0, 50);
        Assert.Equal(20001, coins[0].ItemId);
        Assert.Equal(50, coins[0].Quantity);
        Assert.Single(conf.LoadBonusItemInfoSheet().GetBonusItemInfoDataListWithCoin(99999, 50));
        BuyStepsSheet steps = conf.LoadBuyStepsSheet();
        int count = steps.GetBuyStepsCount();
        // Looking up a missing step must not add a row, so the count is the same before and after.
        Assert.Null(steps.GetBuyStepsData(9999));
        Assert.Equal(count, steps.GetBuyStepsCount());
    }

    [Fact]
    public void WorkerThreadSheetArrivesOnTheMainThreadsStep()
    {
        FreshEngine();
        ConfManager conf = ConfManager.Instance;
        // Kept to show that the callback runs on this thread even though the sheet is read
        // elsewhere.
        int mainThread = Environment.CurrentManagedThreadId;
        ComicBaseInfoSheet arrived = null;
        int arrivedOn = -1;
        // LoadSheetAsync is private and generic, so it is made concrete for ComicBaseInfoSheet and
        // invoked with the sheet name and a callback that records the sheet and its thread.
        typeof(ConfManager).GetMethod("LoadSheetAsync", BindingFlags.NonPublic | BindingFlags.Instance)
            .MakeGenericMethod(typeof(ComicBaseInfoSheet))
            .Invoke(conf, new object[] { "ComicBaseInfo", (Action<ComicBaseInfoSheet>)(s => { arrived = s; arrivedOn = Environment.CurrentManagedThreadId; }) });
        // Nothing arrives during the call itself; the callback waits for the next engine step.
        Assert.Null(arrived);

        EngineLoop.Step();

        Assert.Equal(mainThread, arrivedOn);
        Assert.Equal(2, arrived.GetComicBaseInfoDataList("guestroom_d1_opening_act").Count);
        // The delivered sheet is the same object the cache returns afterwards.
        Assert.Same(arrived, conf.LoadComicBaseInfoSheet());
    }

    [Fact]
    public void TranslateGivesTheTextAndTheIdWhenMissing()
    {
        FreshEngine();

        // A known id gives its text, and an unknown id comes back unchanged.
        Assert.Equal("Full", TranslateManager.Instance.Translate("ui_text_1"));
        Assert.Equal("no_such_text", TranslateManager.Instance.Translate("no_such_text"));
        // After switching to language 0, the reloaded text sheet and the current font name are
        // checked.
        TranslateManager.Instance.ChangeLanguage(0);
        Assert.Equal("Yes?", ConfManager.Instance.ReloadTextConf().GetTextTranslateInfoData("talk_double_1").Translation);
        Assert.Equal("SansitaOne SDF", TranslateManager.Instance.CurrentFontAssetName);
    }

    [Fact]
    public void LuaPreloadsAndLooksRowsUpThroughConfManagerWrap()
    {
        FreshEngine();
        // Disposing the Lua manager first means the environment below is a new one.
        LuaManager.Dispose();

        var env = LuaManager.EnvInstance;
        // The first chunk only starts the preload and returns IsLoading straight away, which must
        // be true; the C# loop then steps the engine until loading ends.
        object[] started = env.DoString(@"
            local conf = CS.ConfManager.Instance
            CS.MultiThreadAsyncLoader.Instance:StartCoroutine(conf:PreloadConfig())
            return conf.IsLoading");
        for (int i = 0; i < 20 && ConfManager.Instance.IsLoading; i++)
            EngineLoop.Step();
        // Clearing the cache from Lua makes the lookups that follow load their sheets again. The
        // int returns as a Lua integer, which C# sees as the long 10.
        object[] ret = env.DoString(@"
            local conf = CS.ConfManager.Instance
            conf:ClearCache()
            return conf.IsLoading, conf:LoadKeyValueInfoSheet():GetInt('BombGoldBonus'),
                conf:LoadQuestBaseInfoSheet():GetQuestBaseInfoData('Q_Guestroom_1_2').RequireQuestID[0],
                conf:ReloadTextConf():GetTextTranslateInfoData('item_name_10001').Translation");

        Assert.Equal(true, started[0]);
        Assert.Equal(new object[] { false, 10L, "Q_Guestroom_1_1", "Hammer" }, ret);
    }
}
