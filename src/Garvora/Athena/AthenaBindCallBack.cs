/*
 * Bridges Unity and the Athena SDK. On Awake it starts the SDK with this GameObject's name and a
 * new AthenaCallback, and keeps the object across scene loads. CallBack passes SDK message strings
 * on to AndroidCallAthenaSDK.
 */
namespace Garvora.Athena
{
    using AthenaSDKV4;
    using AthenaSDKV4.Classes;
    using System;
    using UnityEngine;

    public class AthenaBindCallBack : MonoBehaviour
    {
        private void Awake()
        {
            Debug.Log("Athena For Unity Init");
            AthenaSDK.getInstance().Init(base.gameObject.name, new AthenaCallback());
            UnityEngine.Object.DontDestroyOnLoad(this);
        }

        public void CallBack(string msg)
        {
            Debug.Log("Athena CallBack:" + msg);
            AndroidCallAthenaSDK.getInstance().CallBack(msg);
        }

        private void Update()
        {
        }
    }
}
