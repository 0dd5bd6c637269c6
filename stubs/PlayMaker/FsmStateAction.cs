// Stand-in for PlayMaker's HutongGames.PlayMaker.FsmStateAction and the ComponentAction<T> base action (PlayMaker's runtime is not available here).
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    // Reset is the editor's "set defaults" hook: the runtime never calls it.
    // The links back to the machine go through the owning PlayMakerFSM (a Unity object), so
    // Instantiate points a cloned action at the clone's machine.
    [Serializable]
    public abstract class FsmStateAction
    {
        internal PlayMakerFSM host;
        internal int stateIndex;

        public bool Finished { get; set; }

        public Fsm Fsm => host?.Fsm;

        public FsmState State => Fsm?.States[stateIndex];

        public GameObject Owner => Fsm?.GameObject;

        public virtual void Reset() { }

        public virtual void OnEnter() { }

        public virtual void OnUpdate() { }

        public virtual void OnExit() { }

        public void Finish()
        {
            Finished = true;
        }
    }
}

namespace HutongGames.PlayMaker.Actions
{
    public abstract class ComponentAction<T> : FsmStateAction where T : Component
    {
        protected GameObject cachedGameObject;
        protected T cachedComponent;

        protected bool UpdateCache(GameObject go)
        {
            if (go == null) return false;
            if (cachedComponent == null || cachedGameObject != go)
            {
                cachedComponent = go.GetComponent<T>();
                cachedGameObject = go;
            }
            return cachedComponent != null;
        }
    }
}
