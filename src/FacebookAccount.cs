/*
 * Binds a Facebook login to the player's server-side save data, and unbinds it on logout. Login
 * runs the Facebook SDK login and, on success, posts a bind request carrying the prefixed Facebook
 * user id. Logout signs out of Facebook and posts an unbind request for the current login id. Both
 * flows share one stored completion callback, which the server response or a login failure invokes
 * once with the outcome and then clears. The bound flag on the user info is updated and saved only
 * when the server answers with success.
 */
using Google.Protobuf;
using Protocol;
using UnityEngine;

public class FacebookAccount : ISocialAccount
{
    /// <summary>
    /// Holds the caller's callback between starting a flow and its asynchronous result; starting a
    /// second flow before the first finishes replaces it.
    /// </summary>
    private System.Action<bool> _onFinishSocialData;
    public FacebookAccount()
    {

    }

    /// <summary>
    /// 账号系统登录
    /// </summary>
    public void Login(System.Action<bool> onFinish = null)
    {
        // Without a connection, the caller learns of the failure at once and the SDK login is
        // never started.
        if (NetworkUtility.IsConnectInternet())
        {
            Debug.Log("Login Facebook Process");
            _onFinishSocialData = onFinish;
            FacebookManager.Instance.FbLogin(OnLoginFbSucceed, OnLoginFbFailed);
        }
        else
        {
            if (onFinish != null)
            {
                onFinish(false);
            }
            Debug.Log("No Internet Access");
        }
    }

    /// <summary>
    /// 账号系统登出
    /// </summary>
    public void Logout(System.Action<bool> onFinish = null)
    {
        // Unbinding is only attempted when the saved flag says Facebook is bound; otherwise the
        // caller gets false immediately.
        if(Garvora.Construct.UserInfoManager.Instance.Info.HasLoginFb)
        {
            if (NetworkUtility.IsConnectInternet())
            {
                _onFinishSocialData = onFinish;
                // The Facebook session ends before the server answers, so a failed unbind still
                // leaves the SDK logged out while HasLoginFb stays true.
                FacebookManager.Instance.FbLogout();
                //发送解绑请求

                NetworkManager.Instance.PostData(GameDataManager.Instance.GenerateDataRequest(Garvora.Construct.UserInfoManager.Instance.GetLoginId()).ToByteArray(), "untieUserData", OnResponseUnbindSocialAccount);
            }
            else if(onFinish != null)
            {
               onFinish(false);
            }
        }
        else if (onFinish != null)
        {
            onFinish(false);
        }
    }

    /// <summary>
    /// Facebook登录成功的回调
    /// </summary>
    private void OnLoginFbSucceed(Facebook.Unity.AccessToken token)
    {
        if (NetworkUtility.IsConnectInternet())
        {
            // Get socialAccount type and id
            NetworkManager.Instance.PostData(GameDataManager.Instance.GenerateDataRequest(SocialAccountManager.Instance.GetSocialAccount(SocialAccountType.Facebook, token.UserId)).ToByteArray(), "bindUserData", OnResponseBindSocialAccount);
        }
        else
        {
            Debug.Log("Login Failed, No internet");
            if (_onFinishSocialData != null)
            {
                _onFinishSocialData(false);
                _onFinishSocialData = null;
            }
        }
    }

    /// <summary>
    /// Facebook登录失败
    /// </summary>
    private void OnLoginFbFailed(bool isCancel, string errorInfo)
    {
        if(isCancel)
        {
            Debug.Log("user cancel");
        }
        else
        {
            Debug.Log("error " + errorInfo);
        }
        // Cancelling and errors look the same to the caller, who only receives false.
        if (_onFinishSocialData != null)
        {
            _onFinishSocialData(false);
            _onFinishSocialData = null;
        }
    }

    private void OnResponseBindSocialAccount(PostResponseType responseType, byte[] data)
    {
        OnRepSocialAccount(responseType, data, true);
    }

    private void OnResponseUnbindSocialAccount(PostResponseType responseType, byte[] data)
    {
        OnRepSocialAccount(responseType, data, false);
    }

    private void OnRepSocialAccount(PostResponseType responseType, byte[] data, bool isBind)
    {
        switch (responseType)
        {
            case PostResponseType.Success:
                {
                    var response = LoginResponse.Parser.ParseFrom(data);
                    // Server data replaces local game data only when the reply says it carries
                    // data; any other return code still counts as success here.
                    if (response.ReturnCode == Code.SuccessWithData)
                    {
                        GameDataManager.Instance.OverwriteGameData(response);
                    }
                    // Binding sets the flag to true and unbinding sets it to false, and it is
                    // saved at once so it lasts past a restart.
                    Garvora.Construct.UserInfoManager.Instance.Info.HasLoginFb = isBind;
                    Garvora.Construct.UserInfoManager.Instance.Info.SaveHasLoginFb();

                    Debug.Log("get account in Level " + response.UData.Level);
                    Debug.Log("UUID " + response.UDID);

                    if (_onFinishSocialData != null)
                    {
                        _onFinishSocialData(true);
                        _onFinishSocialData = null;
                    }
                }
                break;
            // Nothing is parsed on error, since the network layer passes null bytes in that case.
            case PostResponseType.Error:
                {
                    if (isBind)
                    {
                        Debug.Log("LoginSocial Failed");
                    }
                    else
                    {
                        Debug.Log("LogoutSocial Failed");
                    }
                    if (_onFinishSocialData != null)
                    {
                        _onFinishSocialData(false);
                        _onFinishSocialData = null;
                    }
                }
                break;
        }
    }
}
