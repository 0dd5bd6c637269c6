namespace PelviRio
{
    /// <summary>
    /// Whatever drives a state machine; handed through to the states' callbacks.
    /// </summary>
    public interface IFSMHost
    {
    }
}
