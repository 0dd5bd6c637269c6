/*
 * Gives each derived component type one shared instance and keeps it across scene loads. The
 * instance is looked up in the loaded scenes or, failing that, created on a new GameObject. The
 * static fields belong to each closed generic type, so Singleton<A> and Singleton<B> keep separate
 * instances, locks and quit flags. Awake discards later copies by destroying their GameObject.
 * OnApplicationQuit sets a flag that makes Instance return null instead of creating objects during
 * shutdown.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace PelviRio
{
    public class Singleton<T>: MonoBehaviour where T: MonoBehaviour
    {
        /// <summary>
        /// Gates only the messages sent through Log, which go out as warnings.
        /// </summary>
        public static bool sIsDebug = false;
        private static object _lock = new object();
        private static T _instance;
        private static Boolean applicationIsQuitting = false;
        protected bool IsDuplicate = false;

        public delegate GameObject CustomNewGameObjectDel();
        public static CustomNewGameObjectDel CustomNewGameObject;

        public static void Log(string log)
        {
            if (sIsDebug)
            {
                Debug.LogWarning("[Singleton] : " + log);
            }
        }

        public static bool IsInstanceExist
        {
            get
            {
                // A reference whose object has been destroyed is dropped, so the scene search
                // below runs again.
                if (_instance != null && _instance.gameObject == null)
                    _instance = null;

                //as FindObjectsOfType(typeof(T)) is slow, so we should do this firstly.
                if (_instance == null)
                {
                    var allInstance = GameObject.FindObjectsOfType<T>();
                    if (allInstance != null && allInstance.Length > 0)
                    {
                        _instance = allInstance[0];
                    }
                }
                // During play, once quitting has started, this reports false even when an instance
                // is still found.
                return !(Application.isPlaying && applicationIsQuitting) && _instance != null;
            }
        }

        public static T Instance
        {
        	get
            {
                // Outside play mode the quit flag is reset, so edit-time callers can get an
                // instance again after a play session set it.
                if (!Application.isPlaying)
                {
                    applicationIsQuitting = false;
                }

                if (applicationIsQuitting)
                {
                    Log("Instance '" + typeof(T) +
                        "' already destroyed on application quit." +
                        " Won't create again - returning null.");
                    return null;
                }

                lock (_lock)
                {
                    if (_instance != null && _instance.gameObject == null)
                        _instance = null;

                    if (_instance == null)
                    {
                        var allInstance = GameObject.FindObjectsOfType<T>();

                        if (allInstance != null && allInstance.Length > 1)
                        {
                            Log("Something went really wrong " +
                                " - there should never be more than 1 singleton!" +
                                " Reopenning the scene might fix it.");

                            for(int i = 0;i < allInstance.Length;i++)
                            {
                                Log("They Are : " + allInstance[i].name);
                            }
                            // With several copies, the first one found wins and the others are
                            // left in place.
                            _instance = allInstance[0];
                        }
                        else if (allInstance != null && allInstance.Length == 1)
                        {
                            _instance = allInstance[0];
                        }

                        if (_instance == null)
                        {
                            GameObject singleton = new GameObject();

                            // AddComponent runs the new component's Awake at once, before
                            // _instance is set. A Singleton-derived Awake then finds this same
                            // component, adopts it and does not treat it as a duplicate.
                            _instance = singleton.AddComponent<T>();
                            singleton.name = "(singleton) " + typeof(T).ToString();

                            if (Application.isPlaying)
                            {
                                DontDestroyOnLoad(singleton);
                            }

                            if (!Application.isPlaying)
                            {
                                // An object created while not playing is hidden and not saved with
                                // the scene.
                                singleton.hideFlags = HideFlags.HideAndDontSave;
                            }
                        }
                        else
                        {
                            Log("Using instance already created: " + _instance.gameObject.name);
                        }

                        if (_instance != null && Application.isPlaying)
                        {
                            // Found instances are also marked to survive scene loads, not only
                            // newly created ones.
                            DontDestroyOnLoad(_instance.gameObject);
                        }
                    }

                    return _instance;
                }
        	}      	
        }
        
        public static T EditorInstance
        {
            get
            {
                return Instance;
            }
        }

        public virtual void OnDestroy()
        {
        }

        void OnApplicationQuit()
        {
            applicationIsQuitting = true;
        }

        public static void ClearInstance()
        {
        }

        protected virtual void Awake()
        {
            IsDuplicate = false;
            //as FindObjectsOfType(typeof(T)) is slow, so we should do this firstly.
            if (_instance == null)
            {
                var allInstance = GameObject.FindObjectsOfType<T>();
                if (allInstance != null && allInstance.Length > 0)
                {
                    _instance = allInstance[0];
                }
            }
            if (_instance != null && _instance.gameObject != gameObject)
            {
                Log("Duplicate SingleTon : " + typeof(T).ToString());
                // The whole GameObject of the copy is destroyed, including any other components on
                // it. Unity completes this at the end of the frame, so derived Awake overrides
                // that call the base can read IsDuplicate to skip their own setup.
                Destroy(gameObject);
                IsDuplicate = true;
                return;
            }
            if (Application.isPlaying)
            {
                DontDestroyOnLoad(gameObject);
            }
        }
    }
}
