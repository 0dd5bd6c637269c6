/*
 * Spreads fixed-step work over a repeating cycle of three FixedUpdate calls: the index runs 0, 1,
 * 2, 0, …, and FxManager's logic update runs only on slot 0, so once every three physics steps.
 */
using PelviRio;
using UnityEngine;

namespace Garvora.Construct
{
    public class UpdateManager : Singleton<UpdateManager>
    {
        private int _fixedUpdateIndex = 0;
        private const int FixedUpdateMax = 3;

        public static void CheckInstanceExist()
        {
            UpdateManager instance = UpdateManager.Instance;
        }

        private void FixedUpdate()
        {
            switch (_fixedUpdateIndex)
            {
                case 0:
                    FxManager.Instance.UpdateLogic();
                    break;
                case 1:
                    break;
                case 2:
                    break;
            }

            ++_fixedUpdateIndex;
            _fixedUpdateIndex %= FixedUpdateMax;
        }
    }
}
