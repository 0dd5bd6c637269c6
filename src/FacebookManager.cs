/*
 * Wraps Facebook login as a Lua-visible singleton. The first login request initialises the SDK and
 * logs in from the init callback, while later requests log in directly. Each result is routed to
 * the caller's success or failure delegate.
 */
using UnityEngine;
using PelviRio;
using Facebook.Unity;
using System.Collections.Generic;
using XLua;

[LuaCallCSharp]
public class FacebookManager : SimpleSingleton<FacebookManager>
{
    public static FacebookManager Instance { get { return SimpleSingleton<FacebookManager>.Instance; } }

    private bool _hasInitFb = false;
    private bool _isLogin = false;
    private string _rawResult = string.Empty;

    /// Use for login
    public void FbLogin(OnFbLoginSucceed onFbLoginSucceed = null, OnFbLoginFailed onFbLoginFailed = null)
    {
        if (!_hasInitFb)
        {
            Debug.Log("has not init Fb");
            FB.Init(()=>
            {
                Debug.Log("Start Fb Init");
                OnFbInitComplete(onFbLoginSucceed, onFbLoginFailed);
            });
            // The flag is set when Init is requested, not when it completes, so a second call made
            // in between goes straight to login.
            _hasInitFb = true;
        }
        else
        {
            CallFbLogin(onFbLoginSucceed , onFbLoginFailed);
        }
    }


    public void FbLogout()
    {
        if (_isLogin)
        {
            // Logout is skipped unless a login has succeeded.
            FB.LogOut();
        }
    }

    private void CallFbLogin(OnFbLoginSucceed onFbLoginSucceed = null, OnFbLoginFailed onFbLoginFailed = null)
    {
        var perms = new List<string>();
        perms.Add("public_profile");
        FB.LogInWithReadPermissions(perms, result =>
        {
            // An error takes priority over cancellation; both report through onFbLoginFailed with
            // the cancel flag and the error text.
            if (!string.IsNullOrEmpty(result.Error))
            {
                if (onFbLoginFailed != null) onFbLoginFailed(result.Cancelled, result.Error);
            }
            else if (result.Cancelled)
            {
                if (onFbLoginFailed != null) onFbLoginFailed(result.Cancelled, result.Error);
            }
            else if (!string.IsNullOrEmpty(result.RawResult))
            {
                _isLogin = true;
                if (onFbLoginSucceed != null) onFbLoginSucceed(result.AccessToken);
            }
            else
            {

                // An empty raw result with no error and no cancellation reaches neither callback.
                Debug.Log("Empty Response:" + result.RawResult);
            }
            // The raw result is stored whatever the outcome.
            _rawResult = result.RawResult;
            Debug.Log("Rawresult length " + (result.RawResult ?? string.Empty).Length);
        });
    }

    public delegate void OnFbLoginSucceed(AccessToken token);
    public delegate void OnFbLoginFailed(bool isCancel ,string errorInfo );

    private void OnFbInitComplete(OnFbLoginSucceed onFbLoginSucceed = null, OnFbLoginFailed onFbLoginFailed = null)
    {
        Debug.Log("Finish Fb Init");
        CallFbLogin(onFbLoginSucceed, onFbLoginFailed);
    }

}
