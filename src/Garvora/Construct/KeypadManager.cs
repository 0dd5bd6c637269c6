/*
 * Confirms a back-button exit with a second press. ShowExit opens a two-second window timed by
 * realtimeSinceStartup, which time scale does not affect. An Escape release inside that window
 * sends the exit event and then exits through LoginHelper.
 */
using Garvora.Athena;
using PelviRio;
using UnityEngine;

namespace Garvora.Construct
{
    /// <summary>
    /// 返回键退出：SDK没有退出界面时（ShowExit），两秒内再按一次返回键退出游戏
    /// </summary>
    public class KeypadManager : Singleton<KeypadManager>
    {
        private const float ExitConfirmTime = 2f;

        private bool _isExitShowing;
        private float _exitShowTime;

        public void ShowExit()
        {
            _isExitShowing = true;
            _exitShowTime = Time.realtimeSinceStartup;
            Debug.LogWarning("Press back again to exit");
        }

        private void Update()
        {
            // The window is closed before the key is checked, so a press more than two seconds
            // after ShowExit is ignored.
            if (_isExitShowing && Time.realtimeSinceStartup - _exitShowTime > ExitConfirmTime)
            {
                _isExitShowing = false;
            }

            if (_isExitShowing && Input.GetKeyUp(KeyCode.Escape))
            {
                _isExitShowing = false;
                GarvoraBAHelper.SendEventExitGame();
                LoginHelper.ExitGame();
            }
        }
    }
}
