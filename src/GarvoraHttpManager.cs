/*
 * Runs HTTP requests to completion and hands each result to the caller's callback, polling every
 * active request once per frame from Update. Post and Get only queue a request, and the next Update
 * sends it and moves it into the active set. Each frame, every active request refreshes its state.
 * A request that has finished gets its
 * callback invoked once, with either the WWW response or an error code, and is then dropped.
 */
using System;
using System.Collections.Generic;
using PelviRio;
using UnityEngine;

public class GarvoraHttpManager : Singleton<GarvoraHttpManager>
{
    /// <summary>
    /// Only one of the two arguments carries a value: a success gives a WWW and a null code, and a
    /// failure gives a null WWW and the request's error text.
    /// </summary>
    public delegate void OnResponse(WWW www, string errorCode);

    /// <summary>
    /// New requests wait here until the next Update, so a Post or Get made from inside a response
    /// callback never changes the dictionary being enumerated.
    /// </summary>
    private Dictionary<GarvoraHttpRequest, OnResponse> _pendingRequests = new Dictionary<GarvoraHttpRequest, OnResponse>();

    private Dictionary<GarvoraHttpRequest, OnResponse> _dictRequests = new Dictionary<GarvoraHttpRequest, OnResponse>();

    /// <summary>
    /// Finished requests are collected here and removed only after the loop, because removing from
    /// a Dictionary while enumerating it throws.
    /// </summary>
    private List<GarvoraHttpRequest> _removeRequestList = new List<GarvoraHttpRequest>();

    /// <summary>
    /// Every request reads this value each frame as its timeout in seconds, so changing it also
    /// affects requests already in flight.
    /// </summary>
    public float TimeOut = 10;
    public int MaxRetryCount = 2;

    public void Get(string url, OnResponse onResponse)
    {
        GarvoraHttpRequest request = new GarvoraHttpRequest(url, null, null);
        // Keys are distinct request objects compared by reference, so Add never meets a duplicate
        // key.
        _pendingRequests.Add(request, onResponse);
    }

    public void Post(string url, string postData, OnResponse onResponse, Dictionary<string, string> headers = null)
    {
        Post(url, System.Text.Encoding.UTF8.GetBytes(postData), onResponse, headers);
    }

    public void Post(string url, byte[] postData, OnResponse onResponse, Dictionary<string, string> headers = null)
    {
        GarvoraHttpRequest request = new GarvoraHttpRequest(url, postData, headers);
        _pendingRequests.Add(request, onResponse);
    }

    private void Update()
    {
        //Add pending request
        if (_pendingRequests.Count > 0)
        {
            foreach (var item in _pendingRequests)
            {
                item.Key.Send();
                _dictRequests.Add(item.Key, item.Value);
            }
            _pendingRequests.Clear();
        }

        if (_dictRequests.Count == 0)
            return;

        //循环监测每个request
        using (Dictionary<GarvoraHttpRequest, OnResponse>.Enumerator e = _dictRequests.GetEnumerator())
        {
            while (e.MoveNext())
            {
                GarvoraHttpRequest request = e.Current.Key;
                OnResponse onResponse = e.Current.Value;

                request.UpdateState();

                if (request.State == ResponseState.Timeout || request.State == ResponseState.Error)
                {
                    if (request.CanResend() == true)
                    {
                        request.DisposeWWW();
                        request.Send();
                    }
                    else
                    {
                        onResponse(null, request.GetErrorCode());
                        _removeRequestList.Add(request);
                    }
                    continue;
                }

                if (request.State == ResponseState.Success)
                {
                    onResponse(request.GetResponse(), null);
                    _removeRequestList.Add(request);
                    continue;
                }
            }

            //GC
            foreach (var request in _removeRequestList)
            {
                _dictRequests.Remove(request);
            }
            _removeRequestList.Clear();
        }
    }
}
