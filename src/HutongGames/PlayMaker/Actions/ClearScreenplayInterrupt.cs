/*
 * Calls QuestManager.SetScreenplayInterrupt to clear the stored screenplay interruption described
 * by the tooltip, and finishes in the same call.
 */
using Garvora.Construct;

namespace HutongGames.PlayMaker.Actions
{
    /// <summary>
    /// 临时为SDWB2 项目创建的Action，其他场景勿用
    ///  
    /// </summary>
    [ActionCategory("Garvora")]
    [Tooltip("清除剧情中断的记录, 也就是说，强退后再进入游戏，将跳过改剧情")]
    public class ClearScreenplayInterrupt : ComponentAction<ActorController>
    {
        public override void Reset()
        {
        }

        public override void OnEnter()
        {
            QuestManager.Instance.SetScreenplayInterrupt("", true);
            Finish();
        }

        public override void OnUpdate()
        {
        }

        public override void OnExit()
        {

        }
    }
}
