namespace PelviRio
{
    /// <summary>
    /// Base of every event sent through CitrusEventManager.
    /// </summary>
    public class CitrusGameEvent
    {
    }
}
