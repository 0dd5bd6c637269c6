/// <summary>
/// Account login and logout, each reporting a bool through an optional callback.
/// </summary>
public interface ISocialAccount
{
    void Login(System.Action<bool> onFinish = null);
    void Logout(System.Action<bool> onFinish = null);
}
