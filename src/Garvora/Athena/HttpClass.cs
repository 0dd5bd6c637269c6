/*
 * Sends one HTTP request asynchronously and passes the response body to CallBackEvent subscribers
 * as a string, or null after any failure, which is logged first. Subscribers must be attached
 * before PostHttpRequest, because the request is only started when the event already has one.
 */
using System;
using System.Net;
using System.IO;

using UnityEngine;


namespace Garvora.Athena
{
    public class HttpClass
    {
        public delegate void CallBackDelegate(string CallBackString);
        public event CallBackDelegate CallBackEvent;

        public bool IsCommonRequest
        {
            get;
            set;
        }

        HttpWebRequest request;
        public void PostHttpRequest(string url, string method)
        {
            UnityEngine.Debug.Log(url);
            request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            // A redirect response is read as the result instead of being followed.
            request.AllowAutoRedirect = false;

            if (CallBackEvent != null)
            {
                IAsyncResult result = request.BeginGetResponse(ResponseCallBack, request);
            }
        }

        void ResponseCallBack(IAsyncResult result)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)result.AsyncState;
                WebResponse response = request.EndGetResponse(result);
                using (Stream stream = response.GetResponseStream())
                {
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        if (CallBackEvent != null)
                        {
                            CallBackEvent(reader.ReadToEnd());
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                UnityEngine.Debug.LogException(ex);
                if (CallBackEvent != null)
                {
                    // Null tells subscribers the request failed, including error status codes, for
                    // which EndGetResponse throws WebException.
                    CallBackEvent(null);
                }
            }
        }
    }
}
