/// <summary>
/// ResponseOK aliases Success, so both share value 0 and compare equal.
/// </summary>
public enum PostResponseType
{
    Success,
    Error,
    // 支付查询判断的是ResponseOK，网络层只发Success，两者同值
    ResponseOK = Success,
}
