/*
 * OnSceneExit is given the next scene and OnSceneEnter the previous one, both by name.
 */
namespace Garvora.Construct
{
    /// <summary>
    /// 场景跳转事件的监听者，由SceneSwitcher分发
    /// </summary>
    public interface ISceneSwitchListener
    {
        void OnSceneExit(string sceneName, string nextScene);

        void OnSceneEnter(string sceneName, string prevScene);
    }
}
