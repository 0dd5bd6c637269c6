// Stand-in for PlayMaker's state machine HutongGames.PlayMaker.Fsm, FsmState and FsmTransition (PlayMaker's runtime is not available here).
using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    // A state runs its actions: OnEnter on each in order, then OnUpdate each frame on the ones not
    // finished. When all have finished, the FINISHED event is sent; an event leaves the state through
    // the matching transition (OnExit on each action, then the target state is entered). A state
    // with no transitions at all ends the machine once its actions have finished.
    [Serializable]
    public class Fsm
    {
        public string Name;
        public string StartState;
        public FsmState[] States = new FsmState[0];
        public bool RestartOnEnable = true;
        public MonoBehaviour Owner;

        int activeState = -1;
        int entered;
        bool finished;

        public GameObject GameObject => Owner != null ? Owner.gameObject : null;

        public string OwnerName => Owner != null ? Owner.name : "";

        public string ActiveStateName => activeState >= 0 ? States[activeState].Name : "";

        public bool Finished => finished;

        internal void Init(PlayMakerFSM host)
        {
            Owner = host;
            activeState = -1;
            finished = false;
            for (int i = 0; i < States.Length; i++)
            {
                var state = States[i];
                state.host = host;
                foreach (var action in state.Actions)
                {
                    action.host = host;
                    action.stateIndex = i;
                    action.Finished = false;
                }
                state.IsInitialized = true;
            }
        }

        public void Reinitialize()
        {
            Init(Owner as PlayMakerFSM);
        }

        /// <summary>
        /// The argument is ignored and the owner's GameObject is always returned; PlayMaker's Fsm
        /// returns the GameObject set in the FsmOwnerDefault when it names one.
        /// </summary>
        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            return GameObject;
        }

        internal void Start()
        {
            Stop();
            finished = false;
            int start = IndexOf(StartState);
            EnterState(start >= 0 ? start : 0);
        }

        public void Stop()
        {
            if (activeState < 0) return;
            var state = States[activeState];
            activeState = -1;
            entered++;
            foreach (var action in state.Actions) action.OnExit();
        }

        public void Event(FsmEvent fsmEvent)
        {
            if (FsmEvent.IsNullOrEmpty(fsmEvent) || activeState < 0) return;
            // Only the active state's own transitions are searched; PlayMaker also matches the
            // machine's global transitions, which this stub has none of.
            foreach (var transition in States[activeState].Transitions)
            {
                if (transition.EventName != fsmEvent.Name) continue;
                int target = IndexOf(transition.ToState);
                if (target < 0) return;
                Stop();
                EnterState(target);
                return;
            }
        }

        internal void Update()
        {
            if (activeState < 0 || finished) return;
            int run = entered;
            foreach (var action in States[activeState].Actions)
            {
                if (action.Finished) continue;
                action.OnUpdate();
                if (run != entered) return;
            }
            CheckFinished();
        }

        void EnterState(int index)
        {
            if (index >= States.Length) return;
            activeState = index;
            int run = ++entered;
            var state = States[index];
            foreach (var action in state.Actions) action.Finished = false;
            foreach (var action in state.Actions)
            {
                action.OnEnter();
                if (run != entered) return;
            }
            CheckFinished();
        }

        void CheckFinished()
        {
            var state = States[activeState];
            foreach (var action in state.Actions)
                if (!action.Finished) return;
            if (state.Transitions.Length == 0) finished = true;
            else Event(FsmEvent.Finished);
        }

        int IndexOf(string stateName)
        {
            for (int i = 0; i < States.Length; i++)
                if (States[i].Name == stateName) return i;
            return -1;
        }
    }

    [Serializable]
    public class FsmState
    {
        public string Name;
        public FsmStateAction[] Actions = new FsmStateAction[0];
        public FsmTransition[] Transitions = new FsmTransition[0];

        internal PlayMakerFSM host;

        public bool IsInitialized { get; internal set; }

        public Fsm Fsm => host?.Fsm;
    }

    [Serializable]
    public class FsmTransition
    {
        public FsmEvent FsmEvent;
        public string ToState;

        public string EventName => FsmEvent?.Name;
    }
}
