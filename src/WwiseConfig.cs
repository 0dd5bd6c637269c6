/*
 * Holds static sound settings: two bank names and a table that maps each in-game EventType to the
 * name of the sound event for that action. All members are public, static and writable, and are
 * built once when the class is first accessed, so a reassignment anywhere changes what every later
 * reader sees. Playing, stopping, muting and pausing or resuming music are all expressed as event
 * names in the same table rather than as separate settings, so the table alone decides what each
 * action triggers.
 */
using System.Collections.Generic;
using EventType = WwiseAudioManager.EventType;

/// <summary>
/// Field initializers run in textual order during type initialization; an exception in any of them,
/// such as a duplicate dictionary key, makes every later access to the class throw
/// TypeInitializationException.
/// </summary>
public static class WwiseConfig {
    /// <summary>
    /// A plain static field rather than const or readonly, so it can be reassigned at runtime and
    /// readers get whatever value is current.
    /// </summary>
    public static string MatchBankName = "Match";
    /// <summary>
    /// The field name and its value differ (Construct versus Main); the stored string is the bank
    /// name, so search for the field when tracing where it is used.
    /// </summary>
    public static string ConstructBankName = "Main";

    /// <summary>
    /// The collection initializer calls Add for each pair, so listing an EventType twice throws
    /// ArgumentException when the class initializes, while values may repeat: CollectPizza and
    /// Match3Counter both map to Play_SFX_generalCollect, so those two actions cannot be told apart
    /// by event name. An EventType with no entry is absent, so the indexer throws
    /// KeyNotFoundException for it and TryGetValue returns false. UIAdvanceButtonClick has a key
    /// but holds string.Empty, so a present key does not always give a usable name. Stop, Break,
    /// Pause and Resume entries match their Play counterparts by naming only; nothing in code links
    /// the pairs.
    /// </summary>
    public static Dictionary<EventType, string> TypeToEventName = new Dictionary<EventType, string>() {
        {EventType.CollectJuice, "Play_SFX_juice"},
        {EventType.ClickJuice, "Play_SFX_clickJuice"},
        {EventType.ChainPop, "Play_SFX_chain"},
        {EventType.ClickChain, "Play_SFX_clickChain"},
        {EventType.ClickPizza, "Play_SFX_clickPizza"},
        {EventType.ClickCracker, "Play_SFX_clickCracker"},
        {EventType.ClickWoodenBox, "Play_SFX_clickWoodenBox"},
        {EventType.ClickHoney, "Play_SFX_clickHoney"},
        {EventType.CrackerPop, "Play_SFX_cracker"},
        {EventType.SpreadHoney, "Play_SFX_spreadHoney"},
        {EventType.PopHoney, "Play_SFX_removeHoney" },
        {EventType.CollectPizza, "Play_SFX_generalCollect" },
        {EventType.ElementTap, "Play_SFX_elementTap" },
        {EventType.BonusMove, "Play_SFX_bonusMove" },
        {EventType.BuyMoves, "Play_SFX_buyMoves" },
        {EventType.GoldCollection, "Play_SFX_goldCollection"},
        {EventType.PopIce, "Play_SFX_ice"},
        {EventType.CollectPopsicle, "Play_SFX_popsicle"},
        {EventType.Match3Counter, "Play_SFX_generalCollect"},
        {EventType.Match3GoalComplete, "Play_SFX_match3GoalComplete"},
        {EventType.StarFly, "Play_UI_starFly"},
        {EventType.StartBonusFlight, "Play_SFX_startBonusFlight"},
        {EventType.StartBonusReplace, "Play_SFX_startBonusReplace"},
        {EventType.WoodenBox, "Play_SFX_woodenBox"},
        {EventType.ElementFall, "Play_SFX_elementFall"},
        {EventType.ElementMatch, "Play_SFX_elementMatch"},
        {EventType.ElementMatch2, "Play_SFX_elementMatch2"},
        {EventType.ElementMatch3, "Play_SFX_elementMatch3"},
        {EventType.ElementMatch4, "Play_SFX_elementMatch4"},
        {EventType.ElementMatch5, "Play_SFX_elementMatch5"},
        {EventType.ElementMatch6, "Play_SFX_elementMatch6"},
        {EventType.ElementMatch7, "Play_SFX_elementMatch7"},
        {EventType.ElementMatch8, "Play_SFX_elementMatch8"},
        {EventType.LineBombCombo, "Play_SFX_lineBombCombo"},
        {EventType.BombExplosion, "Play_SFX_bombExplosion"},
        {EventType.RocketExplosion, "Play_SFX_rocketExplosion"},
        {EventType.BonusCreate, "Play_SFX_bonusCreate"},
        {EventType.PaperPlaneFly, "Play_SFX_paperPlaneFly"},
        {EventType.PaperPlaneHit, "Play_SFX_paperPlaneHit"},
        {EventType.LightningSpin, "Play_SFX_lightningSpin"},
        {EventType.ElementToWall, "Play_SFX_elementToWall"},
        {EventType.LineLineCombo, "Play_SFX_lineLineCombo"},
        {EventType.BombBombCombo, "Play_SFX_bombBombCombo"},
        {EventType.FlightFlightCombo, "Play_SFX_flightFlightCombo"},
        {EventType.LightningLightningCombo, "Play_SFX_lightningLightningCombo"},
        {EventType.LightningBlast, "Play_SFX_LightningBlast"},
        {EventType.ElementNoMatch, "Play_SFX_elementNoMatch" },
        {EventType.PlayMatchBgm, "Play_Match_BGM_Container"},
        {EventType.PlayMainBgm, "Play_Main_BGM" },
        {EventType.StopMainBgm, "Stop_Main_BGM" },
        {EventType.StopMatchBgm, "Stop_Match_BGM_Container" },
        {EventType.Mute, "Mute_Sound" },
        {EventType.UnMute, "UnMute_Sound" },
        {EventType.PauseBgm, "Pause_Music" },
        {EventType.ResumeBgm, "Resume_Music" },
        {EventType.UINormalButtonClick, "Play_UI_buttonClickNormal" },
        {EventType.UIAdvanceButtonClick, string.Empty},
        {EventType.UICloseButtonClick, "Play_UI_buttonClick_close"},
        {EventType.UIPanelIn, "Play_UI_panelIn" },
        {EventType.UIPanelOut, "Play_UI_panelOut" },
        {EventType.WallPaperAppear, "Play_UI_wallpaperAppear"},
        {EventType.WallPaperDisAppear, "Play_UI_wallpaperDisAppear"},
        {EventType.SceneSwitch, "Play_SFX_Scene_Switch"},
        {EventType.GoalComplete, "Play_Stingers_goalComplete"},
        {EventType.LevelWin, "Play_Stingers_winLevel"},
        {EventType.LevelStart, "Play_Stingers_Match3"},
        {EventType.LevelLose, "Play_Stingers_loseLevel"},
        {EventType.Reshuffle, "Play_SFX_reshuffle_Element"},
        {EventType.ReshuffleAppear, "Play_SFX_reshuffle_Font"},
        {EventType.HammerHit, "Play_SFX_hammerHit"},
        {EventType.StarAppear, "Play_SFX_starAppear"},
        {EventType.BalanceCelebration, "Play_SFX_balanceCelebration"},
        {EventType.Login, "Play_Stinger_title"},
        {EventType.UI_Login, "Play_UI_Login_SFX"},
        {EventType.TargetAppear, "Play_SFX_targetAppear"},
        {EventType.TargetDisappear, "Play_SFX_targetDisappear"},
        {EventType.TaskComplete, "Play_UI_taskComplete"},
        {EventType.TaskSchedule, "Play_Stingers_taskSchedule"},
        {EventType.QuestDisappear, "Play_UI_questDisappear"},
        {EventType.NewQuest, "Play_UI_newQuest"},
        {EventType.GiftOpen, "Play_UI_giftOpen"},
        {EventType.JigsawPuzzle, "Play_UI_jigsawPuzzle"},
        {EventType.JigsawPuzzleComplete, "Play_UI_jigsawPuzzleComplete"},
        { EventType.JigsawPuzzlePopup, "Play_UI_JigsawPuzzlePopup"},
        {EventType.JigsawPuzzleToAlbum, "Play_UI_JigsawPuzzleToAlbum" },
        {EventType.StopPuzzleSFX, "Stop_SFX"},
        {EventType.ClickBulb, "Play_SFX_clickbulb"}, 
        {EventType.LightBulb, "Play_SFX_lightBulb"},
        {EventType.BulbExplode, "Play_SFX_bulbExplode"},
        {EventType.GoldFly, "Play_UI_goldFly"},
        {EventType.LastGold, "Play_UI_lastGold"},
        { EventType.LastGoldStar, "Play_UI_lastGoldStar"},
        {EventType.Teleport, "Play_SFX_teleport" },
        {EventType.Wind, "Play_SFX_wind" },
        {EventType.WindEnd, "Break_SFX_wind" },
        {EventType.WallPaper, "Play_SFX_wallpaper" },
        {EventType.StopWallPaper, "Stop_SFX_wallpaper"},
        {EventType.SpecialObtain, "Play_SFX_generalObtain" },
        {EventType.ClickFrame, "Play_SFX_clickFrame" },
        {EventType.StarsConsume, "Play_Stingers_starsConsume"},
        {EventType.FurnitureChange, "Play_Stingers_furnitureChange"},
        {EventType.StarGuide, "Play_UI_StarGuide"},
        {EventType.UI_BGM, "Play_UI_BGM"},
        {EventType.buttonClick_high, "Play_UI_buttonClick_high"},
        {EventType.UI_hint, "Play_UI_hint" },
        {EventType.noMoreMoves, "Play_Stingers_noMoreMoves"},
        {EventType.bonusToPhoto, "Play_UI_bonusToPhoto"},
        {EventType.StopStarGuide, "Stop_UI_StarGuide"}
      };
}
