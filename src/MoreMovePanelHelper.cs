/*
 * Applies a purchased extra-moves bonus. AddMoveAndPlayOn starts a coroutine that adds the moves
 * in five animated stages. At the same time it expands the bonus into item ids, runs the handler
 * for each known id, and starts the scene's boost coroutine with the collected node keys. When
 * that coroutine finishes, its callback puts the game back into Running and the scene FSM into
 * Idle. Node keys are gathered in the shared static _itemKeys, which UseItems clears first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Garvora.Construct;
using Garvora.Lua;
using PelviRio;
using UnityEngine;
using XLua;

public class MoreMovePanelHelper
{
    private const string MOVE_EFFECT_1 = "FX_Five_Move_Glow01";
    private const string MOVE_EFFECT_2 = "FX_Five_Move_Glow02";
    /// <summary>
    /// Number of stages AddMove splits the extra moves into, not the number of moves added.
    /// </summary>
    private const int ADD_MOVE_STEP = 5;

    /// <summary>
    /// Maps item ids to effects: 10001 adds a hammer, and the rest queue a node key in _itemKeys.
    /// 10003 picks Small or Tiny through GarvoraRandom.
    /// </summary>
    static readonly Dictionary<int, Action> sItemIdToFuncDic = new Dictionary<int, Action>
    {
        {10001, AddHammer},
        {10002, () => { AddChangeNodeKeys(new NodeKey(NodeType.Cross, NodeValue.None)); }},
        {10003, () => { AddChangeNodeKeys(new NodeKey(GarvoraRandom.Range(0, 2) == 0 ? NodeType.Small : NodeType.Tiny, NodeValue.None)); }},
        {10004, () => { AddChangeNodeKeys(new NodeKey(NodeType.Area3, NodeValue.None)); }},
        {10005, () => { AddChangeNodeKeys(new NodeKey(NodeType.All, NodeValue.None)); }},
    };

    private static List<NodeKey> _itemKeys = new List<NodeKey>();

    public static void AddMoveAndPlayOn(int move, int bonusId)
    {
        // AddMove runs as its own coroutine; UseItems starts right away and does not wait for it.
        SimpleSingleton<GarvoraCoroutine>.Instance.StartCoroutine(AddMove(move));
        UseItems(bonusId, () =>
        {
            SimpleSingleton<PuzzleGameMain>.Instance.TransitionTo(GameState.Running);
            if (!PuzzleGameMain.PuzzleScene.FSM.IsInState(PuzzleSceneFSM.StateUniqueId.Idle))
            {
                PuzzleGameMain.PuzzleScene.FSM.TransitionTo(PuzzleSceneFSM.StateUniqueId.Idle);
            }
        });
        UserDataInMatchManager.RecordDataWhileAddMove();
    }

    public static void NotBuyAndLeaveGame()
    {
    }

    static IEnumerator AddMove(int move)
    {
        var anim = RuntimeSingleton<LevelInspectorManager>.Instance.StepLeftText.GetComponent<Animation>();

        // Splits move into five parts that sum to move: four of step and a last one of step +
        // rest. For example, move 12 gives step 2 and rest 2, so -2 four times and then -4, 12 in
        // total; move 3 gives step 0, so all 3 arrive in the last stage.
        int step = (int)(move / ADD_MOVE_STEP);
        int rest = (int)(move % ADD_MOVE_STEP);
        int finalStep = step + rest;
        // The first four stages pause after their effect, while the last waits AddFinalMoveDelay
        // before applying its share. GameRestartEvent is raised after every stage, five times in
        // all.
        for (int i = 0; i < ADD_MOVE_STEP; ++i)
        {
            if (i != ADD_MOVE_STEP - 1)
            {
                WwiseAudioManager.Instance.PostEvent(WwiseAudioManager.EventType.BuyMoves);
                PuzzleGameMain.Instance.AddMoveStep(-step);
                GamePuzzleEffect.PlayEffect(MOVE_EFFECT_1, RuntimeSingleton<LevelInspectorManager>.Instance.StepLeftText.position, 5.0f, 1.0f);
                
                anim.Play("AddMoveScale1");
                yield return new GarvoraWaitForSeconds(PowerConfiguration.Instance.AddMoveBetweenDelay);
            }
            else
            {
                yield return new GarvoraWaitForSeconds(PowerConfiguration.Instance.AddFinalMoveDelay);
                PuzzleGameMain.Instance.AddMoveStep(-finalStep);
                GamePuzzleEffect.PlayEffect(MOVE_EFFECT_2, RuntimeSingleton<LevelInspectorManager>.Instance.StepLeftText.position, 5.0f, 1.0f);
                WwiseAudioManager.Instance.PostEvent(WwiseAudioManager.EventType.BuyMoves);
                anim.Play("AddMoveScale2");
            }
            CitrusEventManager.instance.Raise(new GameRestartEvent());
        }
    }

    private static void FetchItemsFromBonus(int bonusId, ref List<int> itemIds)
    {
        List<BonusItemInfoData> bonusItems = ConfManager.Instance.LoadBonusItemInfoSheet().GetBonusItemInfoDataList(bonusId);
        if (bonusItems != null)
        {
            for (int i = 0; i < bonusItems.Count; i++)
            {
                GetAllItemIds(bonusItems[i], itemIds);
            }
        }
    }

    /// <summary>
    /// Super items are unpacked one level only: their inner bonus ids are added as they are,
    /// without another IsSuper check. Ids with no entry in sItemIdToFuncDic are ignored.
    /// </summary>
    private static void UseItems(int bonusId, Action UseItemEndAction)
    {
        _itemKeys.Clear();
        List<int> originItemIds = new List<int>();
        // 从 bonus 中获取道具
        FetchItemsFromBonus(bonusId, ref originItemIds);

        List<int> itemIds = new List<int>();
        originItemIds.MapList(itemId =>
        {
            var itemData = ConfManager.Instance.LoadItemBaseInfoSheet().GetItemBaseInfoData(itemId);
            if (itemData.IsSuper) // 解开超级道具
            {
                var superData = ConfManager.Instance.LoadSuperItemInfoSheet().GetSuperItemInfoData(itemId);
                var innerBonusId = superData.BonusId;
                FetchItemsFromBonus(innerBonusId, ref itemIds);
            }
            else
            {
                itemIds.Add(itemId);
            }
        });

        for (int i = 0; i < itemIds.Count; i++)
        {
            Action itemFunc;
            if (sItemIdToFuncDic.TryGetValue(itemIds[i], out itemFunc))
            {
                itemFunc();
            }
        }
        // The game sits in ReStarting while ReplaceNormalNodeWithItem runs; UseItemEndAction is
        // handed to that coroutine to end this phase.
        PuzzleGameMain.Instance.TransitionTo(GameState.ReStarting);
        SimpleSingleton<GarvoraCoroutine>.Instance.StartCoroutine(PuzzleGameMain.PuzzleScene.PuzzleBoostMag.ReplaceNormalNodeWithItem(_itemKeys, UseItemEndAction));
    }

    private static void AddChangeNodeKeys(NodeKey key)
    {
        _itemKeys.Add(key);
    }

    private static void AddHammer()
    {
        SimpleSingleton<UserInfoManager>.Instance.AddHammer(1);
        using (LuaTable data = LuaManager.Instance.NewTable())
        {
            data.Set("Count", SimpleSingleton<UserInfoManager>.Instance.HammerCount);
            LuaManager.FireLuaEvent("evtLuaUseHammer", data);
        }
    }

    static void GetAllItemIds(BonusItemInfoData bonusData, List<int> itemIds)
    {
        // A bonus entry with Quantity n adds its ItemId n times; zero or less adds nothing.
        for (int i = 0; i < bonusData.Quantity; ++i)
        {
            itemIds.Add(bonusData.ItemId);
        }
    }
}
