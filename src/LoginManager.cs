/*
 * Runs the login. The first call loads user info and sends the enter-game event. Every call then
 * marks a download as in progress and asks GameDataManager to fetch data, with FinishDownloading
 * as the callback that clears the flag.
 */
using UnityEngine;
using XLua;
using PelviRio;
using Garvora.Construct;

[LuaCallCSharp(GenFlag.No)]
public class LoginManager : SimpleSingleton<LoginManager>
{
    public static LoginManager Instance
    {
        get
        {
            return SimpleSingleton<LoginManager>.Instance;
        }
    }

    public bool IsDownloading = false;    
    private bool _hasInitUserData;
    /// <summary>
    /// 点击登录按钮
    /// </summary>
    public void Login()
    {
        if(!_hasInitUserData)
        {
            SimpleSingleton<UserInfoManager>.Instance.Info.InitFromUserData();
            _hasInitUserData = true;

            Garvora.GarvoraBAHelper.SendEventEnterGame();
        }

        IsDownloading = true;
        SimpleSingleton<GameDataManager>.Instance.FetchData(FinishDownloading);
    }

    public void FinishDownloading()
    {
        IsDownloading = false;
    }
}
