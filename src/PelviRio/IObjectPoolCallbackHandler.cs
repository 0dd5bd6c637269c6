namespace PelviRio
{
    /// <summary>
    /// Told by ObjectPool when an object is handed out (OnSpawn) and when it is given back (OnDespawn).
    /// </summary>
    public interface IObjectPoolCallbackHandler
    {
        void OnSpawn();

        void OnDespawn();
    }
}
