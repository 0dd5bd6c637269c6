/*
 * Holds seven app settings (three flags, a server address, a game-setting flag and two policy
 * links) in memory and persists them through TalbeDex.RoninPlayerPref. Each setting has the same
 * parts: a private field with an initial value, a public property that reads and writes only that
 * field, and Save, Init and Clear methods that write, read back or delete one store entry.
 * InitFromUserData, SaveAllData and DeleteAllData call the matching method for all seven settings
 * in the same order. Setting a property changes nothing in the store until the matching Save or
 * SaveAllData runs.
 */
using XLua;

/// <summary>
/// Exposes the class to Lua scripts through XLua.
/// </summary>
[LuaCallCSharp(GenFlag.No)]
[System.Serializable]
public class GameConfig
{
    //====================================
    // 成员变量
    //====================================
    bool _IsHotFixAvailable = false;
    bool _EnableTutorial = false;

    bool _EnableUserSettingForGameSetting = false;

    /// <summary>
    /// Every field initializer equals the default argument its Init method passes to the store, so
    /// keep the two in step when changing either. This is the only setting that starts as true.
    /// </summary>
    bool _IsNetworkAvailable = true;
    /// <summary>
    /// GetTag computes this on each read, and it is the first argument of every store call below,
    /// so all seven keys share the same scope.
    /// </summary>
    public string Tag
    {
        get { return GetTag(); }
    }    

    public bool IsNetworkAvailable 
    {
        get { return _IsNetworkAvailable; }
        set { _IsNetworkAvailable = value; }
    }

    public void SaveIsNetworkAvailable()
    {
        // Each key is the class name, two underscores and the setting name. Values already saved
        // under an old key are no longer read if a key is renamed.
        TalbeDex.RoninPlayerPref.SaveBool(Tag, "GameConfig__IsNetworkAvailable", _IsNetworkAvailable);
    }

    /// <summary>
    /// This method is private and runs only through InitFromUserData.
    /// </summary>
    void InitIsNetworkAvailable()
    {
        _IsNetworkAvailable = TalbeDex.RoninPlayerPref.GetBool(Tag, "GameConfig__IsNetworkAvailable", true);
    }

    public void ClearIsNetworkAvailable()
    {
        // This deletes only the stored entry. The in-memory field keeps its value, so a later Save
        // writes that value back.
        TalbeDex.RoninPlayerPref.DeleteBool(Tag, "GameConfig__IsNetworkAvailable");
    }

    public bool IsHotFixAvailable 
    {
        get { return _IsHotFixAvailable; }
        set { _IsHotFixAvailable = value; }
    }

    public void SaveIsHotFixAvailable()
    {
        TalbeDex.RoninPlayerPref.SaveBool(Tag, "GameConfig__IsHotFixAvailable", _IsHotFixAvailable);
    }

    void InitIsHotFixAvailable()
    {
        _IsHotFixAvailable = TalbeDex.RoninPlayerPref.GetBool(Tag, "GameConfig__IsHotFixAvailable", false);
    }

    public void ClearIsHotFixAvailable()
    {
        TalbeDex.RoninPlayerPref.DeleteBool(Tag, "GameConfig__IsHotFixAvailable");
    }

    public bool EnableTutorial 
    {
        get { return _EnableTutorial; }
        set { _EnableTutorial = value; }
    }

    public void SaveEnableTutorial()
    {
        TalbeDex.RoninPlayerPref.SaveBool(Tag, "GameConfig__EnableTutorial", _EnableTutorial);
    }

    void InitEnableTutorial()
    {
        _EnableTutorial = TalbeDex.RoninPlayerPref.GetBool(Tag, "GameConfig__EnableTutorial", false);
    }

    public void ClearEnableTutorial()
    {
        TalbeDex.RoninPlayerPref.DeleteBool(Tag, "GameConfig__EnableTutorial");
    }

    string _GameServerAddress = string.Empty;
    public string GameServerAddress 
    {
        get { return _GameServerAddress; }
        set { _GameServerAddress = value; }
    }

    public void SaveGameServerAddress()
    {
        // The string settings use the String store calls, and the flags use SaveBool, GetBool and
        // DeleteBool. A key must keep the same type across its Save, Init and Clear calls.
        TalbeDex.RoninPlayerPref.SaveString(Tag, "GameConfig__GameServerAddress", _GameServerAddress);
    }

    void InitGameServerAddress()
    {
        _GameServerAddress = TalbeDex.RoninPlayerPref.GetString(Tag, "GameConfig__GameServerAddress", string.Empty);
    }

    public void ClearGameServerAddress()
    {
        TalbeDex.RoninPlayerPref.DeleteString(Tag, "GameConfig__GameServerAddress");
    }

    public bool EnableUserSettingForGameSetting 
    {
        get { return _EnableUserSettingForGameSetting; }
        set { _EnableUserSettingForGameSetting = value; }
    }

    public void SaveEnableUserSettingForGameSetting()
    {
        TalbeDex.RoninPlayerPref.SaveBool(Tag, "GameConfig__EnableUserSettingForGameSetting", _EnableUserSettingForGameSetting);
    }

    void InitEnableUserSettingForGameSetting()
    {
        _EnableUserSettingForGameSetting = TalbeDex.RoninPlayerPref.GetBool(Tag, "GameConfig__EnableUserSettingForGameSetting", false);
    }

    public void ClearEnableUserSettingForGameSetting()
    {
        TalbeDex.RoninPlayerPref.DeleteBool(Tag, "GameConfig__EnableUserSettingForGameSetting");
    }

    string _UserPolicyUrl = "http://docs.example/product/Documents/Terms%20of%20Service.pdf";
    public string UserPolicyUrl 
    {
        get { return _UserPolicyUrl; }
        set { _UserPolicyUrl = value; }
    }

    public void SaveUserPolicyUrl()
    {
        TalbeDex.RoninPlayerPref.SaveString(Tag, "GameConfig__UserPolicyUrl", _UserPolicyUrl);
    }

    void InitUserPolicyUrl()
    {
        _UserPolicyUrl = TalbeDex.RoninPlayerPref.GetString(Tag, "GameConfig__UserPolicyUrl", "http://docs.example/product/Documents/Terms%20of%20Service.pdf");
    }

    public void ClearUserPolicyUrl()
    {
        TalbeDex.RoninPlayerPref.DeleteString(Tag, "GameConfig__UserPolicyUrl");
    }

    string _PrivacyPolicyUrl = "http://docs.example/product/Documents/Privacy%20Policy.pdf";
    public string PrivacyPolicyUrl 
    {
        get { return _PrivacyPolicyUrl; }
        set { _PrivacyPolicyUrl = value; }
    }

    public void SavePrivacyPolicyUrl()
    {
        TalbeDex.RoninPlayerPref.SaveString(Tag, "GameConfig__PrivacyPolicyUrl", _PrivacyPolicyUrl);
    }

    void InitPrivacyPolicyUrl()
    {
        _PrivacyPolicyUrl = TalbeDex.RoninPlayerPref.GetString(Tag, "GameConfig__PrivacyPolicyUrl", "http://docs.example/product/Documents/Privacy%20Policy.pdf");
    }

    public void ClearPrivacyPolicyUrl()
    {
        TalbeDex.RoninPlayerPref.DeleteString(Tag, "GameConfig__PrivacyPolicyUrl");
    }

    //====================================
    // 初始化好存档的数据
    //====================================
    public void InitFromUserData()
    {
        // This overwrites every in-memory value, so any property change that was not saved is
        // discarded.
        InitIsNetworkAvailable();
        InitIsHotFixAvailable();
        InitEnableTutorial();
        InitGameServerAddress();
        InitEnableUserSettingForGameSetting();
        InitUserPolicyUrl();
        InitPrivacyPolicyUrl();
    }

    //====================================
    // 保存数据
    //====================================
    public void SaveAllData()
    {
        // This writes all seven current values, including values that were never changed from
        // their initial ones.
        SaveIsNetworkAvailable();
        SaveIsHotFixAvailable();
        SaveEnableTutorial();
        SaveGameServerAddress();
        SaveEnableUserSettingForGameSetting();
        SaveUserPolicyUrl();
        SavePrivacyPolicyUrl();
    }

    //====================================
    // 删除数据
    //====================================
    public void DeleteAllData()
    {
        // This removes all seven stored entries but leaves the in-memory values as they are.
        ClearIsNetworkAvailable();
        ClearIsHotFixAvailable();
        ClearEnableTutorial();
        ClearGameServerAddress();
        ClearEnableUserSettingForGameSetting();
        ClearUserPolicyUrl();
        ClearPrivacyPolicyUrl();
    }

    //====================================
    // 初始化方法
    //====================================
    public void Init()
    {
    }

    /// <summary>
    /// Because every Tag read calls this method, each store call recomputes the tag.
    /// </summary>
    string GetTag()
    {
        return string.Empty;
    }
}
