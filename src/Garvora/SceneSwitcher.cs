/*
 * Switches scenes one at a time by running a coroutine on UpdateManager that loads a scene named
 * "Empty" and then the requested scene, both asynchronously. Listeners get OnSceneExit with the
 * current and next names before loading starts. After the target finishes loading they get
 * OnSceneEnter with the new and previous names, followed by the optional completion callback.
 * IsSwitching blocks overlapping requests, and _currentSceneName tracks the name reported to
 * listeners.
 */
using PelviRio;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Garvora.Lua;
using XLua;

namespace Garvora
{
    namespace Construct
    {
        /// <summary>
        /// 单真集场景管理器
        /// </summary>
        [LuaCallCSharp (GenFlag.No)]
        public class SceneSwitcher : SimpleSingleton<SceneSwitcher>
        {
            #region 公开方法

            /// <summary>
            /// SceneSwitcher唯一实例的静态访问方法
            /// </summary>
            public static SceneSwitcher Instance {
                get { return SimpleSingleton<SceneSwitcher>.Instance; }
            }

            /// <summary>
            /// 判断当前是否正在进行跳场景的处理
            /// </summary>
            public bool IsSwitching { get; private set; }

            /// <summary>
            /// 切换到新场景
            /// </summary>
            /// <param name="name">新场景名</param>
            /// <param name="OnSwitchComplete">场景改变后的回调</param>
            public void SwitchScene(string name, System.Action OnSwitchComplete)
            {
                // A request made while a switch is running is dropped, and its callback is never
                // invoked.
                if (IsSwitching) {
                    return;
                }
                // The starting scene name is read only on the first switch, since nothing sets it
                // before then.
                if (string.IsNullOrEmpty(_currentSceneName)) {
                    _currentSceneName = SceneManager.GetActiveScene ().name;
                }
                IsSwitching = true;

                Singleton<UpdateManager>.Instance.StartCoroutine(LoadSceneEnum(name, OnSwitchComplete));
            }

            /// <summary>
            /// 添加场景跳转事件的监听
            /// </summary>
            /// <param name="listener"></param>
            public void AddListener(ISceneSwitchListener listener)
            {
                // A listener that is already registered is ignored, so each listener is notified
                // once per event.
                if (_listenerList.Contains(listener)) {
                    return;
                }
                _listenerList.Add(listener);
            }

            /// <summary>
            /// 移除场景跳转事件的监听
            /// </summary>
            /// <param name="listener"></param>
            public void RemoveListener(ISceneSwitchListener listener)
            {
                if (_listenerList.Contains(listener)) {
                    _listenerList.Remove(listener);
                }
            }

            #endregion 公开方法

            #region 内置实现

            /// <summary>
            /// Must be available to SceneManager by this name, because LoadSceneAsync looks scenes
            /// up by name.
            /// </summary>
            private static readonly string EmptyScene = "Empty";

            /// <summary>
            /// 场景跳转事件者列表
            /// </summary>
            private List<ISceneSwitchListener> _listenerList = new List<ISceneSwitchListener>();
            private string _currentSceneName = string.Empty;

            /// <summary>
            /// 过度载入场景的协程方法
            /// </summary>
            /// <param name="sceneName">载入场景的标识码</param>
            /// <param name="OnSwitchComplete">载入场景后的回调</param>
            /// <returns></returns>
            private IEnumerator LoadSceneEnum(string sceneName, System.Action OnSwitchComplete)
            {
                // The old name is saved before _currentSceneName is overwritten, so the enter
                // event can report where the switch came from; exit listeners run synchronously
                // before the first load begins.
                string preSceneName = _currentSceneName;
                DispatchListenerExit(sceneName);

                //加载空场景做场景资源的清理
                AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(EmptyScene);
                // Polls once per frame until isDone; the two loads run strictly one after the
                // other.
                while (!asyncLoad.isDone) {
                    yield return null;
                }
                asyncLoad = SceneManager.LoadSceneAsync(sceneName);
                while (!asyncLoad.isDone) {
                    yield return null;
                }
                // IsSwitching is cleared before the listeners and the callback run, so either of
                // them may start another switch.
                IsSwitching = false;
                _currentSceneName = sceneName;
                DispatchListenerEnter(preSceneName);
                if (OnSwitchComplete != null) {
                    OnSwitchComplete();
                }
            }

            /// <summary>
            /// 主动分发场景跳出的事件
            /// </summary>
            /// <param name="nextScene"> 跳转的下一个场景标识码 </param>
            private void DispatchListenerExit(string nextScene)
            {
                for (int i = 0; i < _listenerList.Count; i++) {
                    _listenerList[i].OnSceneExit(_currentSceneName, nextScene);
                }
            }

            /// <summary>
            /// 主动分发场景跳入的事件
            /// </summary>
            /// <param name="prevScene"> 跳转的上一个场景标识码 </param>
            private void DispatchListenerEnter(string prevScene)
            {
                for (int i = 0; i < _listenerList.Count; i++) {
                    _listenerList[i].OnSceneEnter(_currentSceneName, prevScene);
                }
            }

            #endregion 内置实现
        }
    }
}
