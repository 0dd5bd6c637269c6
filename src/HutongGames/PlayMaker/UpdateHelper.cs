/*
 * Static SetDirty entry point that takes a PlayMaker Fsm; its body is empty.
 */
namespace HutongGames.PlayMaker {
    public class UpdateHelper {
        public static void SetDirty(Fsm fsm) {

        }
    }
}
