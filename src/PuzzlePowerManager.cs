/*
 * Runs hammer powers: showing the selection mask, checking whether a tapped block may be hit,
 * popping the affected blocks, charging one hammer and sending the new count to Lua.
 * TryPreparePower builds the mask and highlights active blocks. TryUsePuzzleItem stores the
 * trigger block, checks it, plays the hit effect and pops. RemoveMaskEffect tears the mask down.
 * _isUsingHammer stays true from a successful use until the HammerAniTime timer ends, and while it
 * is set TryPreparePower refuses to open the mask.
 */
using System.Collections.Generic;
using Garvora.Construct;
using Garvora.Lua;
using PelviRio;
using UnityEngine;
using XLua;

public class PuzzlePowerManager
{
    private const string MASK_PATH = "Prefabs/UI/PanelUsePower";
    private const string LIGHT_EFFECT_NAME = "FX_Hammer_02";

    /// <summary>
    /// Any matching status on the block rules out the hammer before the allowed list is checked.
    /// </summary>
    private static readonly List<PopableElementType> sCannotUseHammer = new List<PopableElementType>()
    {
        PopableElementType.WallPaper,
    };

    private static readonly List<PopableElementType> sCanUseHammer = new List<PopableElementType>()
    {
        PopableElementType.Box,
        PopableElementType.Chain,
        PopableElementType.Cookie,
        PopableElementType.Cracker,
        PopableElementType.Ice,
        PopableElementType.Node,
        PopableElementType.Snowman,
    };

    /// <summary>
    /// Only NormalHammer has a hit effect; other types play the sound with no effect.
    /// </summary>
    private static readonly Dictionary<PuzzlePowerType, string> sPowerTypeToAniName = new Dictionary<PuzzlePowerType, string>()
    {
        { PuzzlePowerType.NormalHammer, "FX_Hammer_01" },
    };

    private GameObject _maskPanel;
    private PuzzleBlockInstance _triggerBlock;

    private bool _isUsingHammer;

    public bool TryUsePuzzleItem(PuzzlePowerType puzzleItemType, PuzzleBlockInstance trigger)
    {
        _triggerBlock = trigger;

        // In the tutorial the hammer works only on blocks the tutorial allows, and the call
        // returns true even when nothing was used.
        if (TutorialBlackBoard.HasFlag("HAMMER_HIGHTLIGHT_NODE"))
        {
            if (!CanUseHammerInTutorial(trigger))
                return true;

            PlayPowerAnimation(puzzleItemType);
            UsePower(puzzleItemType);
            _isUsingHammer = true;
            return true;
        }

        bool ret = true;
        if (!CanUseHammer(trigger))
        {
            ret = false;
        }
        else
        {
            PlayPowerAnimation(puzzleItemType);
            UsePower(puzzleItemType);
            _isUsingHammer = true;
        }

        return ret;
    }

    private void UsePower(PuzzlePowerType type)
    {
        switch (type)
        {
            case PuzzlePowerType.NormalHammer:
                DoUseNormalHammer();
                break;
            case PuzzlePowerType.SuperHammer:
                DoUseSuperHammer();
                break;
            default:
                GameDebug.LogError("invalid PuzzleItemType");
                break;
        }

        // Every path through the switch, including the invalid type, reaches this line, so one
        // hammer is deducted whenever UsePower runs.
        UserInfoManager.Instance.CostHammer(1);

        LuaTable dataToLua = LuaManager.Instance.NewTable();
        dataToLua.Set("Count", UserInfoManager.Instance.HammerCount);
        LuaManager.FireLuaEvent("evtLuaUseHammer", dataToLua);
        LuaManager.SafeDisposeLuaTable(ref dataToLua);
    }

    private void PlayPowerAnimation(PuzzlePowerType type)
    {
        GameObject effect = null;
        string aniName;
        if (sPowerTypeToAniName.TryGetValue(type, out aniName))
        {
            effect = GamePuzzleEffect.PlayEffect(aniName, _triggerBlock.SceneBlock.transform.position, 5f);
        }
        // 打击声
        WwiseAudioManager.Instance.PostEvent(WwiseAudioManager.EventType.HammerHit);
        //power 执行时间，结束时清理掉相关东西
        UnityTimer.Instance.StartTimer(RuntimeSingleton<PowerConfiguration>.Instance.HammerAniTime, () =>
        {
            // When the timer ends, the effect is unloaded, the trigger block is cleared and the
            // hammer is unlocked for the next mask.
            CleanUp(effect);
            _isUsingHammer = false;
        });
    }

    private void DoUseNormalHammer()
    {
        PuzzlePopGroupPower pgpAround = new PuzzlePopGroupPower(PuzzlePowerType.NormalHammer.ToString(), _triggerBlock, PuzzlePowerType.NormalHammer, PuzzlePatternGroup.Pattern.Cross, PuzzlePatternGroup.Offset1, PuzzlePatternGroup.RangeCross1);
        pgpAround.Pop();
    }

    private void DoUseSuperHammer()
    {
        PuzzlePopGroupPower pgpAround;

        pgpAround = new PuzzlePopGroupPower(PuzzlePowerType.SuperHammer.ToString(), _triggerBlock, PuzzlePowerType.NormalHammer, PuzzlePatternGroup.Pattern.LineRight, PuzzlePatternGroup.Offset1, PuzzlePatternGroup.RangeUnimitedLine1);

        // The four line pops all take the first group's ID, so they carry one shared group ID.
        int SameID = pgpAround.ID;
        pgpAround.Pop();

        //up line
        pgpAround = new PuzzlePopGroupPower(PuzzlePowerType.SuperHammer.ToString(), _triggerBlock, PuzzlePowerType.NormalHammer, PuzzlePatternGroup.Pattern.LineUp, PuzzlePatternGroup.Offset1, PuzzlePatternGroup.RangeUnimitedLine1);
        pgpAround.SetID(SameID);
        pgpAround.Pop();

        //left line
        pgpAround = new PuzzlePopGroupPower(PuzzlePowerType.SuperHammer.ToString(), _triggerBlock, PuzzlePowerType.NormalHammer, PuzzlePatternGroup.Pattern.LineLeft, PuzzlePatternGroup.Offset1, PuzzlePatternGroup.RangeUnimitedLine1);
        pgpAround.SetID(SameID);
        pgpAround.Pop();

        //down line
        pgpAround = new PuzzlePopGroupPower(PuzzlePowerType.SuperHammer.ToString(), _triggerBlock, PuzzlePowerType.NormalHammer, PuzzlePatternGroup.Pattern.LineDown, PuzzlePatternGroup.Offset1, PuzzlePatternGroup.RangeUnimitedLine1);
        pgpAround.SetID(SameID);
        pgpAround.Pop();
    }

    public bool TryPreparePower(PuzzleBoard currentBoard)
    {
        // Returns false while a hit is still animating; the mask is built only when true is
        // returned.
        bool canReset = _isUsingHammer ? false : true;

        if (!_isUsingHammer)
            PrepareMaskEffect(currentBoard);

        return canReset;
    }

    private void PrepareMaskEffect(PuzzleBoard currentBoard)
    {
        var handle = Singleton<GameAssetManager>.Instance.LoadAsset<GameObject>(MASK_PATH);
        // The panel is parented to GameMain's top layer and kept in _maskPanel so RemoveMaskEffect
        // can destroy it.
        _maskPanel = Object.Instantiate(handle, GameMain.Instance.TopLayer);
        List<PuzzleBlockInstance> allBlocks = currentBoard.GetAllBlockEnumerator().GetAllBlocks();
        List<PuzzleBlockInstance> legalBlocks = GetHammerLegalBlocks(allBlocks);
        PrepareLegalBlockHighlight(allBlocks, legalBlocks);
        RuntimeSingleton<LevelInspectorManager>.Instance.PowerPos.gameObject.SetActive(true);
        // Raising AddMask here and RemoveMask in RemoveMaskEffect lets listeners follow the mask's
        // lifetime.
        CitrusEventManager.instance.Raise(new AddMask());

        PlayHammerClickLight();
    }

    private void PlayHammerClickLight()
    {
        GamePuzzleEffect.PlayEffect(LIGHT_EFFECT_NAME, RuntimeSingleton<LevelInspectorManager>.Instance.PowerPos.parent, RuntimeSingleton<LevelInspectorManager>.Instance.PowerPos.position, 3f);
    }

    private List<PuzzleBlockInstance> GetHammerLegalBlocks(List<PuzzleBlockInstance> allBlocks)
    {
        List<PuzzleBlockInstance> ret = new List<PuzzleBlockInstance>();

        for (int i = 0; i < allBlocks.Count; ++i)
        {
            // Every active scene block is highlighted; the hammer rules are applied only later,
            // when one is tapped.
            if (allBlocks[i].IsActiveSceneBlock())
            {
                ret.Add(allBlocks[i]);
            }
        }
        return ret;
    }

    private void PrepareLegalBlockHighlight(List<PuzzleBlockInstance> allBlocks, List<PuzzleBlockInstance> legalBlocks)
    {
        for (int i = 0; i < legalBlocks.Count; ++i)
        {
            // Each legal block is refreshed under the PowerMaskPan key with a test of membership
            // in legalBlocks; RemoveMaskEffect clears that key.
            SpliceUtility.Refresh(legalBlocks[i], "PowerMaskPan", (blockInstance) => legalBlocks.Contains(blockInstance));
        }
    }

    /// <summary>
    /// 当前block能否被锤子去掉
    /// </summary>
    /// <param name="block"></param>
    /// <returns></returns>
    private bool CanUseHammer(PuzzleBlockInstance block)
    {
        // For example, a block with a WallPaper status is refused at once, and a block with no
        // listed status but a staying node carrying Ice is allowed.
        bool ret = true;
        //先检查不可用列表
        for (int i = 0; i < sCannotUseHammer.Count; ++i)
            if (block.PuzzleStatuses.Find((item) => { return item.PopableType == sCannotUseHammer[i]; }) != null)
            {
                ret = false;
                break;
            }

        //可用列表
        if (ret)
        {
            int j;
            // If the block itself has no allowed status, the allowed list is checked again against
            // the staying node's statuses; with no staying node the answer stays false.
            for (j = 0; j < sCanUseHammer.Count; ++j)
                if (block.PuzzleStatuses.Find((item) => { return item.PopableType == sCanUseHammer[j]; }) != null)
                    break;

            // j equal to the count means the loop found no allowed status on the block.
            if (j == sCanUseHammer.Count)
            {
                ret = false;
                //canUseHammer中含有节点则可以锤掉
                if (block.StayingNode != null)
                {
                    int n;
                    for (n = 0; n < sCanUseHammer.Count; ++n)
                    {
                        if (block.StayingNode.PuzzleStatuses.Find((item) => { return item.PopableType == sCanUseHammer[n]; }) != null)
                        {
                            ret = true;
                            break;
                        }
                    }

                    if (n == sCanUseHammer.Count)
                        ret = false;
                }
            }
        }

        return ret;
    }

    private bool CanUseHammerInTutorial(PuzzleBlockInstance block)
    {
        if (!CanUseHammer(block))
            return false;

        // Both the normal hammer rules and the tutorial's click rule must pass.
        if (!TutorialBlackBoard.IsBlockCanClick(block))
            return false;

        return true;
    }

    public void RemoveMaskEffect()
    {
        // _maskPanel is nulled so that a later PrepareMaskEffect works with a fresh instance.
        Object.Destroy(_maskPanel);
        _maskPanel = null;

        RuntimeSingleton<LevelInspectorManager>.Instance.PowerPos.gameObject.SetActive(false);

        SpliceUtility.Clear("PowerMaskPan");

        CitrusEventManager.instance.Raise(new RemoveMask());
    }

    //清理
    private void CleanUp(GameObject effect)
    {
        // Clears the trigger set by TryUsePuzzleItem; effect is null when the power type had no
        // hit effect.
        _triggerBlock = null;

        if (effect != null)
        {
            GameMain.UnloadObject(effect);
        }
    }
}
