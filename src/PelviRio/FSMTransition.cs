namespace PelviRio
{
    /// <summary>
    /// A named edge of a state machine; states map transitions to their target by this ID.
    /// </summary>
    public class FSMTransition
    {
        public int ID { get; private set; }

        public FSMTransition(int id)
        {
            ID = id;
        }
    }
}
