/*
 * A per-plot-line state machine built on FSMSystem. Setup adds seven states, creates one
 * FSMTransition per state keyed by its id, wires the allowed moves and enters the current state.
 * Update runs the current state's Reason and then its Act. A state moves by asking for the
 * transition whose id matches its target. StartFSM raises the IsStart gate that the Initial state
 * waits for.
 */
namespace Garvora.Construct
{
    using System.Collections.Generic;
    using PelviRio;
    using XLua;

    [LuaCallCSharp(GenFlag.No)]
    public class AutoPlotFSM : FSMSystem
    {
        /// <summary>
        /// Ids run consecutively from Initial at 1010 to Ended at 1016. They serve as state ids and
        /// as transition keys.
        /// </summary>
        public enum StateUID
        {
            //全局的普通状态
            Initial = 1010,
            Preparing,
            PrepareNull,
            PrepareConflict,
            Playing,
            Paused,

            Ended
        }

        public int PlotLine { get; private set; }
        /// <summary>
        /// Only StartFSM sets this; AutoPlotStateInitial polls it.
        /// </summary>
        public bool IsStart { get; private set; }

        /// <summary>
        /// One transition per state, keyed by the id of the state it leads to.
        /// </summary>
        protected Dictionary<int, FSMTransition> mTranstions;
        public string conflictActor;

        public AutoPlotFSM()
        {
            mTranstions = new Dictionary<int, FSMTransition>();
        }

        public AutoPlotFSM(int line)
        {
            mTranstions = new Dictionary<int, FSMTransition>();
            PlotLine = line;
        }

        public void StartFSM()
        {
            this.IsStart = true;
        }

        /// <summary>
        /// Every added state also gets its transition; adding the same id twice throws from
        /// Dictionary.Add.
        /// </summary>
        public override void AddState(FSMState s)
        {
            base.AddState(s);

            int id = s.GetUniqueId();
            mTranstions.Add(id, new FSMTransition(id));
        }

        public void Init()
        {
            CurrentState.DoBeforeEntering(null);
        }

        /// <summary>
        /// All states are added before any AddTransition, because AddTransition reads transitions
        /// that AddState creates.
        /// </summary>
        public AutoPlotFSM Setup()
        {
            AutoPlotState initState = new AutoPlotStateInitial(this);
            AddState(initState);
            AutoPlotState preState = new AutoPlotStatePreparing(this);
            AddState(preState);
            AutoPlotState prenState = new AutoPlotStatePrepareNull(this);
            AddState(prenState);
            AutoPlotState precState = new AutoPlotStatePrepareConflict(this);
            AddState(precState);
            AutoPlotState playState = new AutoPlotStatePlaying(this);
            AddState(playState);
            AutoPlotState pauseState = new AutoPlotStatePaused(this);
            AddState(pauseState);
            AutoPlotState endState = new AutoPlotStateEnded(this);
            AddState(endState);

            // Preparing fans out to Playing, PrepareNull, PrepareConflict, Paused and Ended.
            // PrepareNull, PrepareConflict, Playing and Paused can go back to Preparing. Ended has
            // no outgoing move.
            AddTransition(initState, preState);

            AddTransition(preState, playState);
            AddTransition(preState, prenState);
            AddTransition(preState, precState);
            AddTransition(preState, pauseState);
            AddTransition(preState, endState);

            AddTransition(prenState, preState);
            AddTransition(prenState, pauseState);
            AddTransition(prenState, endState);

            AddTransition(precState, preState);
            AddTransition(precState, pauseState);
            AddTransition(precState, endState);

            AddTransition(playState, pauseState);
            AddTransition(playState, endState);
            AddTransition(playState, preState);

            AddTransition(pauseState, preState);
            AddTransition(pauseState, endState);

            CurrentState.DoBeforeEntering(null);

            return this;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an id with no registered state.
        /// </summary>
        public FSMTransition GetTransition(int id)
        {
            return mTranstions[id];
        }

        private void AddTransition(AutoPlotState from, AutoPlotState to)
        {
            from.AddTransition(GetTransition(to.GetUniqueId()), to);
        }

        /// <summary>
        /// Called every frame by AutoPlotAIManager.Update.
        /// </summary>
        public void Update()
        {
            mCurrentState.Reason(null);
            mCurrentState.Act(null);
        }

        public bool IsInState(StateUID uid)
        {
            return (CurrentStateID == (int)uid);
        }
    }
}
