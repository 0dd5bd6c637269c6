/*
 * Scene-scoped component singleton: Instance is the loaded component of type T (for example one
 * instantiated from a configuration prefab), looked up on first use and again once it is destroyed.
 * Unlike PelviRio.Singleton, it never creates one and does not keep it across scene loads.
 */
using UnityEngine;

public class RuntimeSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }
}
