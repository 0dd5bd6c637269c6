/*
 * Sends a player's feedback title and content to the game server as a protobuf message and reports
 * the outcome through a single stored callback.
 */
using UnityEngine.UI;
using Google.Protobuf;
using Garvora;
using Garvora.Construct;
using System;
using Protocol;

[XLua.LuaCallCSharp(XLua.GenFlag.No)]
public class UserQuestionManager : SimpleSingleton<UserQuestionManager>
{
    private Action<bool> _onFinishSendQuestion;

    public void SendUserQuestion(string title, string content, Action<bool> onFinish = null)
    {
        // Both fields blank counts as success, and nothing is sent.
        if (string.IsNullOrWhiteSpace(title) && string.IsNullOrWhiteSpace(content))
        {
            if (onFinish == null) return;
            onFinish(true);
            return;
        }
        // Sending needs an internet connection and a stored UDID; otherwise the callback gets
        // false at once.
        if (NetworkUtility.IsConnectInternet() && UserInfoManager.Instance.HasUdidRecord())
        {
            // Only the latest callback is kept, so overlapping sends all report to the last one.
            _onFinishSendQuestion = onFinish;
            UnityEngine.Debug.Log("User question title " + title);
            UnityEngine.Debug.Log("User question content " + content);

            // The message is serialized to bytes and posted to the "sendUserQuestion" endpoint,
            // whose reply arrives in OnResponseSendQuestion.
            NetworkManager.Instance.PostData(GenerateUserQuestion(title, content).ToByteArray(),
                    "sendUserQuestion",
                    OnResponseSendQuestion, false);
        }
        else
        {
            if (onFinish != null)
            {
                onFinish(false);
            }
            UnityEngine.Debug.Log("Send Failed");
        }
    }

    public UserQuestionData GenerateUserQuestion(string title, string content)
    {
        var userTmp = new UserQuestionData();
        userTmp.UDID = UserInfoManager.Instance.Info.UDID;
        userTmp.Title = title;
        userTmp.Content = content;
        return userTmp;
    }

    /// <summary>
    /// Response types other than Success and Error leave the callback uncalled, and the stored
    /// callback is never cleared after use.
    /// </summary>
    public void OnResponseSendQuestion(PostResponseType responseType, byte[] data)
    {
        switch (responseType)
        {
        case PostResponseType.Success:
            UnityEngine.Debug.Log("send question success");
            if (_onFinishSendQuestion != null)
            {
                _onFinishSendQuestion(true);
            }
            break;
        case PostResponseType.Error:
            UnityEngine.Debug.Log("send question error");
            if (_onFinishSendQuestion != null)
            {
                _onFinishSendQuestion(false);
            }
            break;
        }
    }
}
