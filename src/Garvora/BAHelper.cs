/*
 * Records gameplay analytics by writing fields into Athena.BAHelper's shared EventData and then
 * firing one named event, followed by a warning log. EventData keeps every value between events,
 * so methods write string.Empty or 0 to replace values left by earlier events. A field a method
 * does not write is sent with whatever value it last had, if the event's key list in
 * Config.EventFieldMap includes it. Rewards use rs_behavior 1 and goods consumption uses 2. A
 * PlayMaker action at the end lets state machines report quest step ends.
 */
using UnityEngine;

using Garvora.Construct;
using Garvora.Athena;
using TalbeDex;

namespace Garvora
{
    public static class GarvoraBAHelper
    {
        /// <summary>
        /// role_id and role_name are both set to osdk_user_id. paid is stored as a bool and sent as
        /// "True" or "False" after TrackEvent's ToString. Call this before SendEventEnterGame so
        /// these fields go out with that event.
        /// </summary>
        public static void SetEnterGameInfo(string userRegTime, bool paid)
        {
            Athena.BAHelper.SetEventData("osdk_user_id", AthenaVariable.osdk_user_id);
            Athena.BAHelper.SetEventData("role_id", AthenaVariable.osdk_user_id);
            Athena.BAHelper.SetEventData("role_name", AthenaVariable.osdk_user_id);
            Athena.BAHelper.SetEventData("role_regtime", userRegTime);
            Athena.BAHelper.SetEventData("role_paid", paid);
        }

        public static void SendEventEnterGame()
        {
            Athena.BAHelper.SetEventData("level", UserInfoManager.Instance.Info.Level);
            // Energy is taken from LifeCount and money from Gold at the moment of sending.
            Athena.BAHelper.SetEventData("role_energy", UserInfoManager.Instance.LifeCount);
            Athena.BAHelper.SetEventData("money", UserInfoManager.Instance.Gold);
            Athena.BAHelper.EnterGame();
            Debug.LogWarning("打点:进入游戏");
        }

        public static void SendEventGetLife(int addCount)
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            // The item id is fixed here rather than passed in, unlike the other reward senders.
            Athena.BAHelper.SetEventData("item", 30001);
            Athena.BAHelper.SetEventData("price", string.Empty);
            Athena.BAHelper.SetEventData("number", addCount);
            Athena.BAHelper.SetEventData("rs_behavior", 1);
            Athena.BAHelper.SetEventData("trigger", string.Empty);
            Athena.BAHelper.Reward();
            Debug.LogWarning(string.Format("打点:获得生命:{0} :{1}个", 30001, addCount));
        }
        /// <summary>
        /// Takes the count first and the item id second, the reverse of SendEventAddItem. Swapping
        /// them still compiles, since both are int, and sends wrong values.
        /// </summary>
        public static void SendEventAddGold(int count, int itemGold)
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            Athena.BAHelper.SetEventData("item", itemGold);
            Athena.BAHelper.SetEventData("price", string.Empty);
            Athena.BAHelper.SetEventData("number", count);
            Athena.BAHelper.SetEventData("rs_behavior", 1);
            Athena.BAHelper.SetEventData("trigger", string.Empty);
            Athena.BAHelper.Reward();
            Debug.LogWarning(string.Format("打点:获得金币:{0} :{1}个", itemGold, count));
        }

        public static void SendEventAddStar(int count, int itemStar)
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            Athena.BAHelper.SetEventData("item", itemStar);
            Athena.BAHelper.SetEventData("price", string.Empty);
            Athena.BAHelper.SetEventData("number", count);
            Athena.BAHelper.SetEventData("rs_behavior", 1);
            Athena.BAHelper.SetEventData("trigger", string.Empty);
            Athena.BAHelper.Reward();
            Debug.LogWarning(string.Format("打点:获得星星:{0} :{1}个", itemStar, count));
        }

        public static void SendEventAddHammer(int count, int itemHammer)
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            Athena.BAHelper.SetEventData("item", itemHammer);
            Athena.BAHelper.SetEventData("price", string.Empty);
            Athena.BAHelper.SetEventData("number", count);
            Athena.BAHelper.SetEventData("rs_behavior", 1);
            Athena.BAHelper.SetEventData("trigger", string.Empty);
            Athena.BAHelper.Reward();
            Debug.LogWarning(string.Format("打点:获得锤子:{0} :{1}个", itemHammer, count));
        }

        public static void SendEventAddItem(int addItemId, int addItemQuantity)
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            Athena.BAHelper.SetEventData("item", addItemId);
            Athena.BAHelper.SetEventData("price", string.Empty);
            Athena.BAHelper.SetEventData("number", addItemQuantity);
            Athena.BAHelper.SetEventData("rs_behavior", 1);
            Athena.BAHelper.SetEventData("trigger", string.Empty);
            Athena.BAHelper.Reward();
            Debug.LogWarning(string.Format("打点:获得物品:{0} :{1}个", addItemId, addItemQuantity));
        }

        /// <summary>
        /// rpayResult.OrderInfo must be non-null. The pay_* fields are read from AthenaVariable at
        /// call time. diamond and blackdiamond are overwritten with empty strings, which then
        /// remain in EventData for every later event that sends them.
        /// </summary>
        public static void SendEventPay(Protocol.ResponseAPayResult rpayResult, bool paid, string userRegTime)
        {
            Athena.BAHelper.SetEventData("level", UserInfoManager.Instance.Info.Level);
            Athena.BAHelper.SetEventData("order_id", rpayResult.OrderInfo.OrderId);
            // source and currency are fixed strings, and currency also replaces any other value
            // stored earlier.
            Athena.BAHelper.SetEventData("source", "SuperSDK");
            Athena.BAHelper.SetEventData("pay_money", rpayResult.OrderInfo.Amount);
            Athena.BAHelper.SetEventData("currency", "USD");
            Athena.BAHelper.SetEventData("money", UserInfoManager.Instance.Gold);
            Athena.BAHelper.SetEventData("pay_type", AthenaVariable.pay_type);
            Athena.BAHelper.SetEventData("role_regtime", userRegTime);
            Athena.BAHelper.SetEventData("role_paid", paid);
            Athena.BAHelper.SetEventData("diamond", string.Empty);
            Athena.BAHelper.SetEventData("blackdiamond", string.Empty);
            Athena.BAHelper.SetEventData("pay_discount", AthenaVariable.pay_discount);
            Athena.BAHelper.SetEventData("pay_itemid", AthenaVariable.pay_itemid);
            Athena.BAHelper.SetEventData("pay_diamond", AthenaVariable.pay_diamond);
            Athena.BAHelper.Pay();
            Debug.LogWarning(string.Format("打点:支付单号:{0} :支付金额{1}个", rpayResult.OrderInfo.OrderId, rpayResult.OrderInfo.Amount));
        }

        public static void SendEventTutorialBegin(int tutorialId)
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            Athena.BAHelper.SetEventData("mission_id", tutorialId);
            Athena.BAHelper.MissionBegin();
            Debug.LogWarning("打点:教程开始: " + tutorialId);
        }
        public static void SendEventTutorialStepEnd(int tutorialId, string actionName, int actionId)
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            // Builds a composite id: tutorial 3, action "Tap" and step 2 give "3_Tap_2".
            Athena.BAHelper.SetEventData("mission_id", string.Format("{0}_{1}_{2}", tutorialId, actionName, actionId));
            // The int 2 here and the string "2" in the level and quest senders both reach the SDK
            // as "2" after TrackEvent's conversion.
            Athena.BAHelper.SetEventData("b_value", 2);
            Athena.BAHelper.SetEventData("cause", string.Empty);
            Athena.BAHelper.SetEventData("duration", 0);
            Athena.BAHelper.MissionEnd();
            Debug.LogWarning("打点:教程步骤结束: " + string.Format("{0}_{1}_{2}", tutorialId, actionName, actionId));
        }
        /// <summary>
        /// Uses the bare tutorial id, unlike step ends, which use the composite id.
        /// </summary>
        public static void SendEventTutorialEnd(int tutorialId)
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            Athena.BAHelper.SetEventData("mission_id", tutorialId);
            Athena.BAHelper.SetEventData("b_value", 2);
            Athena.BAHelper.SetEventData("cause", string.Empty);
            Athena.BAHelper.SetEventData("duration", 0);
            Athena.BAHelper.MissionEnd();
            Debug.LogWarning("打点:教程结束: " + tutorialId);
        }

        public static void SendEventLevelBegin()
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            // mission_id is blanked so a tutorial or quest id from an earlier event is not sent
            // with the level start. The level number travels in level.
            Athena.BAHelper.SetEventData("mission_id", string.Empty);
            Athena.BAHelper.MissionBegin();
            Debug.LogWarning("打点:关卡开始: " + GameLevelManager.CurrentLevel);
        }

        public static void SendEventLevelSuccess()
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            Athena.BAHelper.SetEventData("mission_id", string.Empty);
            Athena.BAHelper.SetEventData("b_value", "2");
            // cause is cleared so a reason stored by SendEventLevelFailed is not repeated on a
            // win.
            Athena.BAHelper.SetEventData("cause", string.Empty);
            Athena.BAHelper.SetEventData("duration", 0);
            Athena.BAHelper.MissionEnd();
            Debug.LogWarning("打点:关卡胜利: " + GameLevelManager.CurrentLevel);
        }

        /// <summary>
        /// Quest begin and end use the plain quest id, while step ends append a message.
        /// </summary>
        public static void SendEventQuestMissionBegin(string questId)
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            Athena.BAHelper.SetEventData("mission_id", questId);
            Athena.BAHelper.MissionBegin();
            Debug.LogWarning("打点:开始建造任务: " + questId);
        }

        public static void SendEventQuestMissionStepEnd(string questId, string message)
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            // For quest "q7" and message "open" this gives "q7_open".
            Athena.BAHelper.SetEventData("mission_id", string.Format("{0}_{1}", questId, message));
            Athena.BAHelper.SetEventData("b_value", "2");
            Athena.BAHelper.SetEventData("cause", string.Empty);
            Athena.BAHelper.SetEventData("duration", 0);
            Athena.BAHelper.MissionEnd();
            Debug.LogWarning(string.Format("打点:建造任务步骤打点:{0}_{1}", questId, message));
        }

        public static void SendEventQuestMissionEnd(string questId)
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            Athena.BAHelper.SetEventData("mission_id", questId);
            Athena.BAHelper.SetEventData("b_value", "2");
            Athena.BAHelper.SetEventData("cause", string.Empty);
            Athena.BAHelper.SetEventData("duration", 0);
            Athena.BAHelper.MissionEnd();
            Debug.LogWarning("打点:完成建造任务:" + questId);
        }

        public static void SendEventLevelFailed(string reason)
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            Athena.BAHelper.SetEventData("mission_id", string.Empty);
            // b_value "3" marks a failure in the same missionEnd event where success uses "2".
            Athena.BAHelper.SetEventData("b_value", "3");
            Athena.BAHelper.SetEventData("duration", 0);
            Athena.BAHelper.SetEventData("cause", reason);
            Athena.BAHelper.MissionEnd();
            Debug.LogWarning(string.Format("打点:关卡失败: {0}   原因:{1}", GameLevelManager.CurrentLevel, reason));
        }

        /// <summary>
        /// bonusId is a string item id, price is the gold spent and number is always 1. rs_behavior
        /// and trigger are not written, so their last values stay in EventData.
        /// </summary>
        public static void SendEventCostGold(string bonusId, int goldCost)
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            Athena.BAHelper.SetEventData("item", bonusId);
            Athena.BAHelper.SetEventData("price", goldCost);
            Athena.BAHelper.SetEventData("number", (1));
            Athena.BAHelper.VCoinConsume();
            Debug.LogWarning(string.Format("打点:消耗金币: {0}   获得物品:{1}", goldCost, bonusId));
        }
        /// <summary>
        /// The count comes first and the item id second, as in the reward senders.
        /// </summary>
        public static void SendEventCostStar(int pCostCount, int itemStar)
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            Athena.BAHelper.SetEventData("item", itemStar);
            Athena.BAHelper.SetEventData("price", string.Empty);
            Athena.BAHelper.SetEventData("number", pCostCount);
            Athena.BAHelper.SetEventData("rs_behavior", 2);
            Athena.BAHelper.GoodsConsume();
            Debug.LogWarning(string.Format("打点:消耗星星 {0}个", pCostCount));
        }

        public static void SendEventCostHammer(int count, int itemHammer)
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            Athena.BAHelper.SetEventData("item", itemHammer);
            Athena.BAHelper.SetEventData("price", string.Empty);
            Athena.BAHelper.SetEventData("number", count);
            Athena.BAHelper.SetEventData("rs_behavior", 2);
            Athena.BAHelper.GoodsConsume();
            Debug.LogWarning("打点:消耗锤子");
        }

        /// <summary>
        /// Takes the item id first, then the count, like SendEventAddItem.
        /// </summary>
        public static void SendEventUseItem(int itemId, int count)
        {
            Athena.BAHelper.SetEventData("level", GameLevelManager.CurrentLevel);
            Athena.BAHelper.SetEventData("item", itemId);
            Athena.BAHelper.SetEventData("price", string.Empty);
            Athena.BAHelper.SetEventData("number", count);
            Athena.BAHelper.SetEventData("rs_behavior", 2);
            Athena.BAHelper.GoodsConsume();
            Debug.LogWarning("打点:消耗物品:" + itemId);
        }

        /// <summary>
        /// Writes no fields, and the exit event goes out with a null payload.
        /// </summary>
        public static void SendEventExitGame()
        {
            Athena.BAHelper.ExitGame();
        }
    }
}

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// Send BA quest mission step event.
    /// </summary>
    [ActionCategory("Garvora")]
    [Tooltip("发送剧情打点")]
    public class GarvoraBAPlayMakerReport : FsmStateAction
    {
        /// <summary>
        /// Message appended to the owner's name to form the quest step id.
        /// </summary>
        [Tooltip("Text to send to the BA.")]
        public FsmString text;

        public override void Reset()
        {
            // Assigning a string sets the FsmString through its implicit conversion.
            text = "";

            base.Reset();
        }

        public override void OnEnter()
        {
            // The FSM owner's name is used as the quest id, so an owner named "Quest12" with text
            // "talk" sends mission_id "Quest12_talk".
            Garvora.GarvoraBAHelper.SendEventQuestMissionStepEnd(State.Fsm.OwnerName, text.Value);

            // Finish marks the action done right after sending, so the state can move on without
            // waiting.
            Finish();
        }
    }
}
