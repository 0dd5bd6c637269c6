/*
 * Holds the ports, endpoint operation names and server base addresses used to build request URLs.
 * CombineUrl joins a base address and an operation name with a slash; GetPort returns 9000 for pay
 * requests and 8000 otherwise.
 */
using TalbeDex;

public static class IpConfig
{
	public const string HttpFileServer = "https://cdn.example/product-330/cdn1/Hotfix";
	/// <summary>
	/// 端口号
	/// </summary>
	public const int Port = 8000;
    public const int PayPort = 9000;

	// 开放给外网访问的接口
	public const string OpFetchUserData = "fetchUserData";
	public const string OpSaveUserData = "saveUserData";
	public const string OpBindSocialAccount = "bindUserData";
	public const string OpUnbindSocialAccount = "untieUserData";
	public const string OpDeleteAccount = "deleteUserData";
	public const string OpFetchMail = "fetchMail";

    // 登录验证
    public const string VerifyLogin = "verifyLogin";

    // 询问礼包是否购买
    public const string GetPayStatus = "getPayStatus";

    //发送反馈
    public const string SendUserQuestion = "sendUserQuestion";

    // pay服务器地址(加密后)
    public const string SERVER_ADDRESS_PAY = "4aTqg2mgihZ/5E2gtwcyh3www+ACnSHBHMlAHRoa4cslr7jV4dOB216xl+iA10Qe";

    // 服务器地址(加密后)
    public const string SERVER_ADDRESS = "eETf0tqEzRiP7CaMDaq8CM5SJenhAVeEZjdtk6A+7jkycBMYCtPnbVJ+MHO1h7tn";

    public static int GetPort(bool isPayMethod = false)
    {
        int port = !isPayMethod ? Port : PayPort;
        return port;
    }

    public static string CombineUrl(string opName, bool isPayMethod=false)
    {
        // GAME_SERVER_URL (a local server, e.g. http://127.0.0.1:port) stands for both addresses when set.
        string urlBase = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? (!isPayMethod ? AESEncryption.Decrypt(SERVER_ADDRESS) : AESEncryption.Decrypt(SERVER_ADDRESS_PAY));
        // Example: base B and opName fetchUserData give B/fetchUserData.
        return urlBase + "/" + opName;
    }
}
