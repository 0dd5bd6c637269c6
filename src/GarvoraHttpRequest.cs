/*
 * Wraps one WWW transfer and turns its progress into a ResponseState that the manager polls. Send
 * starts a transfer with or without a body and headers. UpdateState must then be called every
 * frame to advance the timer and classify the outcome. GetResponse or GetErrorCode then read the
 * result.
 */
using System.Collections.Generic;
using PelviRio;
using UnityEngine;

public class GarvoraHttpRequest
{
    private const string TIME_OUT = "TimeOut";

    private readonly string _url;

    private readonly byte[] _postData;

    private readonly Dictionary<string, string> _headers;

    private int _sendCount;

    private float _timer = 0f;

    private WWW _www = null;

    public ResponseState State { get; private set; }

    public GarvoraHttpRequest(string url, byte[] postData = null, Dictionary<string, string> headers = null)
    {
        _url = url;
        _postData = postData;
        _headers = headers;
    }

    public void Send()
    {
        // Each send resets the timer, so a resent request gets a full timeout of its own.
        _sendCount++;
        _timer = 0;
        // A null or empty body gives a plain request; only a non-empty body makes WWW post.
        if (_postData != null && _postData.Length > 0)
        {
            if (_headers != null)
            {
                _www = new WWW(_url, _postData, _headers);
            }
            else
            {
                _www = new WWW(_url, _postData);
            }
        }
        else
        {
            if (_headers != null)
            {
                _www = new WWW(_url, null, _headers);
            }
            else
            {
                _www = new WWW(_url);
            }
        }
    }

    public bool CanResend()
    {
        return false;
    }

    public void UpdateState()
    {
        if (_www.isDone == false)
        {
            // The timer is compared before it grows, so with TimeOut 10 and frames of about 0.1 s,
            // the timer reaches roughly 10 after 100 frames, and Timeout is reported only on a
            // later frame once the sum passes 10.
            if (_timer > Singleton<GarvoraHttpManager>.Instance.TimeOut)
            {
                State = ResponseState.Timeout;
            }
            else
            {
                _timer += Time.deltaTime;
                State = ResponseState.Downloading;
            }
        }
        else
        {
            // A finished transfer counts as failed whenever WWW reports any non-empty error text.
            if (string.IsNullOrEmpty(_www.error) == false)
            {
                State = ResponseState.Error;
            }
            else
            {
                State = ResponseState.Success;
            }
        }
    }

    public WWW GetResponse()
    {
        return _www;
    }

    public string GetErrorCode()
    {
        // A timed-out transfer is still running and normally has no error text, which is why the
        // fallback is the TimeOut constant.
        if (_www.error != null)
        {
            return _www.error;
        }

        return TIME_OUT;
    }

    public void DisposeWWW()
    {
        if (_www == null)
            return;
        _www.Dispose();
    }
}
