/// <summary>
/// Four modes in declared order, numbered 0 to 3: LOCAL, REMOTE, REMOTE_WITH_LOCAL_LOG, BA.
/// </summary>
public enum DumpType
{
    LOCAL,
    REMOTE,
    REMOTE_WITH_LOCAL_LOG,
    BA,
}
