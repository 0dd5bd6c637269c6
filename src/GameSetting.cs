/*
 * Holds debug and feature switches shown in the inspector, plus the list of selectable servers,
 * and exposes them to Lua. On enable it loads the shared GameConfig from user data. Only when that
 * config allows it does it copy the network, hot-fix, tutorial and server address values over the
 * inspector ones.
 */
using UnityEngine;
using PelviRio;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class GameSetting : Singleton<GameSetting>
{
    [Header("以下配置是否存取UserSetting")]
    [ReadOnly, SerializeField]
    private bool EnableUserSetting;

	[Header("网络开关")]
    public bool IsNetworkAvailable;
	
	[Header("热更开关")]
    public bool IsHotFixAvailable;
	
	[Header("编辑器：模拟手机资源加载规则")]
	public bool IsMobileSimulate;

    [Header("编辑器：使用本地Assetbundle目录")]
    public bool IsUseLocalAssetbundle;

    [Header("是否启用教程")]
    public bool EnableTutorial;

    [Header("是否启用开场动画")]
    public bool EnableOpening = false;

    [Header("是否使用加密配置")]
    public bool IsConfEncrypt;

    public enum ABTestType
    {
        ServerDecide = 0,   //服务器决定
        None = 1,   //默认
        ATest = 2, //A型
        BTest = 3, //B型
    }
    [Header("ABTest方案")]
    public ABTestType EditorABTestType;

    /// <summary>
    /// IpAddressName is read with the same index as this array, so the two must have the same
    /// length and order.
    /// </summary>
    public static string[] IpAddress =
    {
        "http://192.168.88.128",
        "http://192.168.88.90",
        "http://203.0.113.56",
    };

    public static string[,] ServerID = new string[,]
    {
        { "1528310001", "1499430001"},
        { "1528310001", "1499430001"},
        { "1528310001", "1499420001"}
    };

    public static string[,] ServerName = new string[,]
    {
        { "内网测试2服", "内网测试2服_iOS"},
        { "内网测试1服", "内网测试1服_iOS"},
        { "外网测试1服", "外网测试1服_iOS"}
    };

    public static string[] IpAddressName =
    {
        "公用内网服",
        "阿明的服",
        "公用外网服"
    };
    
    [HideInInspector, SerializeField]
    public string ServerAddress;

    /// <summary>
    /// A single static GameConfig shared by every caller of GetGameConfig.
    /// </summary>
    private static GameConfig gameConfig = new GameConfig();

    public static GameConfig GetGameConfig()
    {
        return gameConfig;
    }

    private void OnEnable()
    {
        gameConfig.InitFromUserData();
        EnableUserSetting = gameConfig.EnableUserSettingForGameSetting;
        if(EnableUserSetting)
        {
            IsNetworkAvailable = gameConfig.IsNetworkAvailable;
            IsHotFixAvailable = gameConfig.IsHotFixAvailable;
            EnableTutorial = gameConfig.EnableTutorial;
            // An empty stored address keeps the current one.
            ServerAddress = gameConfig.GameServerAddress == string.Empty ? ServerAddress : gameConfig.GameServerAddress;
        }        
    }

    public int GetAddressIndex()
    {
        // Returns the last index whose address equals ServerAddress, or 0 when none does, so an
        // unknown address reports the first server.
        int index = 0;
        for (int idx = 0; idx < IpAddress.Length; idx++)
        {
            if(ServerAddress == IpAddress[idx])
            {
                index = idx;
            }
        }

        return index;
    }

    public string GetAddressName()
    {
        return IpAddressName[GetAddressIndex()];
    }

    public void SetAddressIndex(int index)
    {
        // The index must lie within IpAddress; any other value throws.
        ServerAddress = IpAddress[index];
    }
}
