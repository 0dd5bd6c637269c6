/*
 * One shared instance of a plain (non-MonoBehaviour) class per type. Instance creates it on first
 * use and then runs Init; Destroy drops it, so the next access builds a fresh one.
 */
public class SimpleSingleton<T> where T : class, new()
{
    protected static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                // Stored before Init runs, so an Init that reaches Instance again gets this object.
                _instance = new T();
                (_instance as SimpleSingleton<T>)?.Init();
            }
            return _instance;
        }
    }

    protected virtual void Init()
    {
    }

    public virtual void Destroy()
    {
        if ((object)_instance == this)
        {
            _instance = null;
        }
    }

    public void Touch()
    {
    }
}
