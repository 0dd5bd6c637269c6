/*
 * Turns the screenplay block on the construct panel on or off, and keeps the current state in
 * static fields shared by every instance. DoBlockLogic does nothing when the requested state
 * equals the stored one, so repeated block or unblock actions are ignored. Blocking also
 * subscribes to the owner's ActorController, so the block is lifted when that controller's action
 * completes. Unblocking can finish the current quest, and it sets the controller's
 * IsInterruptAvailable to false.
 */
using Garvora.Construct;
using PelviRio;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// 临时为SDWB2 项目创建的Action，其他场景勿用
    ///  
    /// </summary>
    [ActionCategory("Garvora")]
    [Tooltip("屏蔽玩家对物件的操作")]
    public class BlockUserOperation : ComponentAction<ActorController>
    {
        public bool IsBlock;

        [Tooltip("解锁时，同时完成当前任务")]
        public bool IsFinishQuest;

        public override void Reset()
        {
        }

        public override void OnEnter()
        {
            DoBlockLogic(IsBlock);
             
            Finish();
        }

        public void DoBlockLogic(bool block)
        {
            if (sIsCurrentBlocking != block)
            {
                // The flag is stored only after the panel is told and only on a change, so it
                // mirrors what was last sent to the panel.
                ConstructManager.Instance.PanelConstructSetScreenplayBlock(block);
                sIsCurrentBlocking = block;

                if (!block)
                {
                    if (IsFinishQuest)
                    {
                        QuestManager.Instance.FinishCurrrentQuestWhenUnblock();
                    }
                    ActorController controller = Fsm.GameObject.GetComponent<ActorController>();
                    controller.IsInterruptAvailable = false;
                }

                if (block)
                {
                    ActorController controller = this.Fsm.GameObject.GetComponent<ActorController>();
                    controller.OnActionComplete -= OnActionComplete;
                    controller.OnActionComplete += OnActionComplete;

                    // Remembered so that OnActionComplete can ignore completion reports from other
                    // controllers.
                    sCurrentActorController = controller;
                }
                else
                {
                    ActorController controller = this.Fsm.GameObject.GetComponent<ActorController>();
                    controller.OnActionComplete -= OnActionComplete;
                }
            }
        }

        public override void OnUpdate()
        {
        }

        public override void OnExit()
        {

        }

        private void OnActionComplete(bool isInterrupt, ActorController pController)
        {
            // Only a blocking instance reacts, and only for the controller that set the block. It
            // then runs the unblock path, which also removes this subscription.
            if (this.IsBlock && sCurrentActorController == pController)
            {
                DoBlockLogic(!IsBlock);
            }
        }

        private static bool sIsCurrentBlocking = false;
        private static ActorController sCurrentActorController;
    }
}
