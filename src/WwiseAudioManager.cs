/*
 * Singleton that drives the Wwise sound engine: each EventType is translated to an event name
 * through WwiseConfig and posted on this object's GameObject. It tracks whether the match and
 * construct banks are loaded, so each loads and unloads at most once per enter and leave pair, and
 * PlayBgm swaps banks together with the BGM type. BGM intensity is set through Wwise switches, and
 * destroying the manager unloads whichever banks remain loaded.
 */
using UnityEngine;
using PelviRio;
using Garvora.Construct;
using TalbeDex;

public class WwiseAudioManager : Singleton<WwiseAudioManager>
{
    /// <summary>
    /// Values are keys into WwiseConfig.TypeToEventName; Unity serializes enum fields such as
    /// WwisePlaySound's list as numbers, so inserting or reordering members changes what stored
    /// lists refer to.
    /// </summary>
    public enum EventType
    {
        ElementTap = 0,
        ElementFall,
        ElementMatch,
        ElementMatch2,
        ElementMatch3,
        ElementMatch4,
        ElementMatch5,
        ElementMatch6,
        ElementMatch7,
        ElementMatch8,
        ElementNoMatch,
        ElementToWall,
        LineBombCombo,
        PaperPlaneFly,
        PaperPlaneHit,
        RocketExplosion,
        BombExplosion,
        LineLineCombo,
        BombBombCombo,
        FlightFlightCombo,
        LightningLightningCombo,
        LightningStart,
        LightningSpin,
        LightningBlast,
        PlayMainBgm,
        PlayMatchBgm,
        StopMainBgm,
        StopMatchBgm,
        Mute,
        UnMute,
        PauseBgm,
        ResumeBgm,
        ReshuffleAppear,
        Reshuffle,
        StartBonusReplace,
        StartBonusFlight,
        Match3Counter,
        Match3GoalComplete,
        HammerHit,
        GoldFly,
        LastGold,
        StarFly,
        BonusCreate,
        BonusMove,
        GoldCollection,
        StarAppear,
        BalanceCelebration,
        GoldObtain,
        TargetAppear,
        TargetDisappear,
        BuyMoves,
        WoodenBox,
        ClickWoodenBox,
        ClickChain,
        ClickCracker,
        ClickJuice,
        ClickPizza,
        ClickHoney,
        ChainPop,
        CrackerPop,
        CollectJuice,
        CollectPizza,
        SpreadHoney,
        PopHoney,
        ClickBulb,
        LightBulb,
        BulbExplode,
        PopIce,
        CollectPopsicle,
        Teleport,
        UINormalButtonClick,
        UIAdvanceButtonClick,
        UICloseButtonClick,
        UIButtonCannotClick,
        UIPanelIn,
        UIPanelOut,
        WallPaperAppear,
        WallPaperDisAppear,
        SceneSwitch,
        Grass,
        Wind,
        WindEnd,
        StopPuzzleSFX,
        LevelWin,
        LevelStart,
        LevelLose,
        Login,
        UI_Login,
        GoalComplete,
        UI_buttonClick_icon,
        UI_furnitureClick,
        UI_furnitureChoose,
        UI_lifeRecover,
        TaskComplete,
        TaskSchedule,
        QuestDisappear,
        NewQuest,
        GiftOpen,
        JigsawPuzzle,
        JigsawPuzzleComplete,
        JigsawPuzzlePopup,
        JigsawPuzzleToAlbum,
        SFX_furnitureBuild,
        SFX_blueprintOn,
        SFX_blueprintOff,
        SFX_missionComplete,
        SFX_cameraShutter,
        SFX_sceneSwitch,
        SFX_sceneEnter,
        SFX_comicStart,
        SFX_dialogShow,
        SFX_comicEnd,
        SFX_pictureShow,
        ClickFrame,
        WallPaper,
        StopWallPaper,
        LastGoldStar,
        SpecialObtain,
        Frame,
        StarsConsume,
        FurnitureChange,
        StarGuide,
        UI_BGM,
        buttonClick_high,
        UI_hint,
        noMoreMoves,
        bonusToPhoto,
        StopStarGuide,
    }

    public enum BgmType
    {
        Match = 0,
        Construct,
        /// <summary>
        /// None is the initial state and has no stop event.
        /// </summary>
        None,
    }

    public enum BgmLevel
    {
        High = 0,
        Common,
    }

    public enum BgmDifficult
    {
        Difficult = 0,
        Normal,
    }

    private bool _hasLoadMatchBank = false;
    private bool _hasLoadMainBank = false;
    /// <summary>
    /// Indexed by match count; entries 0 and 1 both hold the base match event.
    /// </summary>
    private EventType[] matchEvent = { EventType.ElementMatch, EventType.ElementMatch, EventType.ElementMatch2, EventType.ElementMatch3,
        EventType.ElementMatch4, EventType.ElementMatch5, EventType.ElementMatch6,
        EventType.ElementMatch7, EventType.ElementMatch8};
    private BgmType _playingType = BgmType.None;

    #region bank

    public void EnterMatch()
    {
        // Loading only on a false flag keeps repeated EnterMatch calls from loading the bank
        // again.
        if (!_hasLoadMatchBank)
        {
            AkBankManager.LoadBank(WwiseConfig.MatchBankName, false, false);
        }
        _hasLoadMatchBank = true;
    }

    public void LeaveMatch()
    {
        if (_hasLoadMatchBank)
        {
            AkBankManager.UnloadBank(WwiseConfig.MatchBankName);
        }
        _hasLoadMatchBank = false;
    }

    public void EnterConstruct()
    {
        if (!_hasLoadMainBank)
        {
            AkBankManager.LoadBank(WwiseConfig.ConstructBankName, false, false);
        }
        _hasLoadMainBank = true;
    }

    public void LeaveConstruct()
    {
        if (_hasLoadMainBank)
        {
            AkBankManager.UnloadBank(WwiseConfig.ConstructBankName);
        }
        _hasLoadMainBank = false;
    }
    #endregion

    #region Bgm

    public void StopBgm(BgmType bgmType)
    {
        switch (bgmType)
        {
            case BgmType.Construct:
                PostEvent(EventType.StopMainBgm);
                break;
            case BgmType.Match:
                PostEvent(EventType.StopMatchBgm);
                break;
        }
    }
    public void PlayBgm(BgmType bgmType)
    {
        // Repeating the current type is ignored, which also skips the mute check below.
        if (bgmType == _playingType)
        {
            return;
        }
        // At start _playingType is None, which StopBgm ignores.
        StopBgm(_playingType);
        _playingType = bgmType;
        switch (bgmType)
        {
            case BgmType.Match:
                // The needed bank is loaded and the other type's bank unloaded before the play
                // event is posted.
                EnterMatch();
                LeaveConstruct();
                PostEvent(EventType.PlayMatchBgm);
                break;
            case BgmType.Construct:
                EnterConstruct();
                LeaveMatch();
                PostEvent(EventType.PlayMainBgm);
                break;
        }

        // With music volume at zero the newly started BGM is paused and muted immediately.
        if (SimpleSingleton<UserInfoManager>.Instance.Setting.MusicVolume == 0f)
        {
            PostEvent(EventType.PauseBgm);
            PostEvent(EventType.Mute);
        }
    }

    public void SetBgmLevel(BgmLevel bgmLevel)
    {
        switch (bgmLevel)
        {
            // High and Common set the same two switches to High or Normal on this GameObject, the
            // one BGM events are posted on.
            case BgmLevel.High:
                AkSoundEngine.SetSwitch("Common_Match", "High", gameObject);
                AkSoundEngine.SetSwitch("Difficult_Match", "High", gameObject);
                break;
            case BgmLevel.Common:
                AkSoundEngine.SetSwitch("Common_Match", "Normal", gameObject);
                AkSoundEngine.SetSwitch("Difficult_Match", "Normal", gameObject);
                break;
        }
    }

    public void SetBgmDifficult(BgmDifficult bgmDifficult)
    {
        switch (bgmDifficult)
        {
            case BgmDifficult.Difficult:
                AkSoundEngine.SetSwitch("Level", "Difficult", gameObject);
                break;
            case BgmDifficult.Normal:
                AkSoundEngine.SetSwitch("Level", "Commnon", gameObject);
                break;
        }
    }
    #endregion

    #region Se

    private string GetEventByType(EventType eventType)
    {
        string eventName = null;
        // Returns null when the type has no entry in the table.
        WwiseConfig.TypeToEventName.TryGetValue(eventType, out eventName);
        return eventName;
    }

    public void PostEvent(EventType eventType)
    {
        var eventName = GetEventByType(eventType);
        AkSoundEngine.PostEvent(eventName, gameObject);
    }

    public void PostEvent(EventType eventType, int count)
    {
        switch (eventType)
        {
            case EventType.ElementMatch:
                // Example: count 3 posts ElementMatch3, counts 0 and 1 post ElementMatch, and any
                // count of 9 or more posts ElementMatch8, the last of the nine entries.
                if (count >= matchEvent.Length)
                {
                    PostEvent(matchEvent[matchEvent.Length - 1]);
                }
                else
                {
                    PostEvent(matchEvent[count]);
                }
                break;
            // Any other event type is ignored by this overload.
            default:
                break;
        }
    }

    #endregion
    public override void OnDestroy()
    {
        // Releases banks still marked loaded when the singleton goes away.
        if (_hasLoadMatchBank)
        {
            AkBankManager.UnloadBank(WwiseConfig.MatchBankName);
        }
        if (_hasLoadMainBank)
        {
            AkBankManager.UnloadBank(WwiseConfig.ConstructBankName);
        }
    }
}
