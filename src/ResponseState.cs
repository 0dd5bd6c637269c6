/// <summary>
/// Five states with implicit values, None = 0 through Timeout = 4.
/// </summary>
public enum ResponseState
{
    None,
    Downloading,
    Success,
    Error,
    Timeout,
}
