/*
 * Sends serialized protocol messages to the game server over HTTP POST and reports either success
 * with the reply bytes or an error, through a callback. PostData builds the URL from the operation
 * name. In play mode it hands the request to the polling HTTP manager; in the editor outside play
 * mode it uses a coroutine with HttpWebRequest instead. Creating the instance installs a
 * process-wide certificate check for HttpWebRequest connections. That check rejects name
 * mismatches and missing certificates, and it rebuilds chains with online revocation checking when
 * other errors occur.
 */
using System.Collections;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using UnityEngine;
using System;
using System.Net.Security;
using PelviRio;
using Google.Protobuf;
using XLua;

[ExecuteInEditMode]
[LuaCallCSharp]
public class NetworkManager : Singleton<NetworkManager>
{
    public static NetworkManager Instance
    {
        get
        {
            return Singleton<NetworkManager>.Instance;
        }
    }
    public delegate void OnReceiveData(PostResponseType repsonseType, byte[] data);
    
    public NetworkManager()
    {
        // ServicePointManager is static, so this callback applies to every HttpWebRequest in the
        // process, not only to this class.
        System.Net.ServicePointManager.ServerCertificateValidationCallback = MyRemoteCertificateValidationCallback;
    }
    
    public void PostData(byte[] data, string opStr, OnReceiveData onReceiveData = null, bool isPayMethod = false)
    {
        // With no connection, the callback receives Error and null data synchronously, before any
        // URL is built.
        if(!NetworkUtility.IsConnectInternet())
        {
            Debug.LogWarning("operation: " + opStr);
            if (onReceiveData != null)
                onReceiveData(PostResponseType.Error, null);

            return;
        }

        string url = IpConfig.CombineUrl(opStr, isPayMethod);
        Debug.LogWarning("url " + url);
        // Outside play mode the request goes through the coroutine path instead of the HTTP
        // manager.
        if(!Application.isPlaying)
        {
            StartCoroutine(SendPost(url, data, onReceiveData));
        }
        else
        {
            // These values are written to the shared singleton, so the ten-second timeout also
            // governs every other request it is polling.
            GarvoraHttpManager.Instance.MaxRetryCount = 2;
            GarvoraHttpManager.Instance.TimeOut = 10f;
            GarvoraHttpManager.Instance.Post(url, data, new GarvoraHttpManager.OnResponse(
            (WWW response, string error) =>
             {
                 // A non-null WWW arrives only on success, so its bytes are passed on; every other
                 // outcome becomes Error with null data, whether or not error text came back.
                 if (response != null)
                 {
                     if (onReceiveData != null)
                         onReceiveData(PostResponseType.Success, response.bytes);
                 }
                 else
                 {
                     if (error != null)
                     {
                         if (onReceiveData != null)
                             onReceiveData(PostResponseType.Error, null);
                         Debug.Log("ErrorInfo " + error);
                     }
                     else
                     {
                         if (onReceiveData != null)
                             onReceiveData(PostResponseType.Error, null);

                         Debug.LogError("Unknown Exception");
                     }
                 }
                
             }));
        }
    }

    public void PostMessage(IMessage message, string opStr, OnReceiveData onReceiveData = null, bool isPayMethod = false)
    {
        byte[] data = message.ToByteArray();
        PostData(data, opStr, onReceiveData, isPayMethod);
    }

    /*
     * Unity 5.5以下在Android上的WWW connection会自带大量Http code错误
     */
    IEnumerator SendPost(string _url, byte[] _data, OnReceiveData onReceiveData = null)
    {
        string url = _url;
        byte[] data = _data;

        // All network calls here block and run during the coroutine's first step, so
        // StartCoroutine returns only after the server replies or an exception is thrown.
        HttpWebRequest httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(new Uri(url));
        httpWebRequest.Method = "post";
        httpWebRequest.ContentType = "application/x-www-form-urlencoded";
        httpWebRequest.ContentLength = data.Length;

        byte[] responseData = null;
        bool failed = false;
        try
        {
            using (Stream stream = httpWebRequest.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);
            }

            using (HttpWebResponse entityResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            using (Stream responseStream = entityResponse.GetResponseStream())
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] buffer = new byte[4096];
                int read;
                while ((read = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                responseData = ms.ToArray();
            }
        }
        catch (Exception e)
        {
            failed = true;
            Debug.Log("ErrorInfo " + e.Message);
        }

        if (failed)
        {
            if (onReceiveData != null)
                onReceiveData(PostResponseType.Error, null);
            yield break;
        }

        // The reply bytes are logged as UTF-8 text and passed to the callback.
        string response = System.Text.Encoding.GetEncoding("utf-8").GetString(responseData);
        Debug.LogWarning("response : " + response);
        if (onReceiveData != null)
            onReceiveData(PostResponseType.Success, responseData);
        yield break;
    }
    
    public bool MyRemoteCertificateValidationCallback(System.Object sender,
    X509Certificate certificate,
    X509Chain chain,
    SslPolicyErrors sslPolicyErrors)
    {
        bool isOk = true;
        // A wrong host name or an absent certificate fails immediately, without looking at the
        // chain.
        if ((sslPolicyErrors & (SslPolicyErrors.RemoteCertificateNameMismatch | SslPolicyErrors.RemoteCertificateNotAvailable)) != SslPolicyErrors.None)
        {
            return false;
        }
        // If there are errors in the certificate chain, look at each error to determine the cause.
        if (sslPolicyErrors != SslPolicyErrors.None)
        {
            for (int i = 0; i < chain.ChainStatus.Length; i++)
            {
                // Entries that only report unknown revocation status are skipped. Any other chain
                // problem triggers a rebuild with online revocation checking of the whole chain, a
                // one-minute download limit, and unknown revocation ignored.
                if (chain.ChainStatus[i].Status != X509ChainStatusFlags.RevocationStatusUnknown)
                {
                    chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
                    chain.ChainPolicy.RevocationMode = X509RevocationMode.Online;
                    chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 1, 0);
                    chain.ChainPolicy.VerificationFlags = X509VerificationFlags.IgnoreCertificateAuthorityRevocationUnknown
                        | X509VerificationFlags.IgnoreEndRevocationUnknown
                        | X509VerificationFlags.IgnoreRootRevocationUnknown
                        | X509VerificationFlags.IgnoreCtlSignerRevocationUnknown;
                    // Build may run once per qualifying status entry, and a single failed build
                    // makes the whole result false.
                    bool chainIsValid = chain.Build((X509Certificate2)certificate);
                    if (!chainIsValid)
                    {
                        isOk = false;
                    }
                }
            }
        }
        return isOk;
    }

    /** 网络数据找协议头 */
    private static byte[] WriteMessage(byte[] message)
    {
        MemoryStream ms = null;

        using (ms = new MemoryStream())
        {
            ms.Position = 0;
            BinaryWriter writer = new BinaryWriter(ms);
            // The body gets its length as a little-endian 16-bit prefix; longer messages wrap, so
            // 70000 bytes would be prefixed with 4464.
            ushort msglen = (ushort)message.Length;
            writer.Write(msglen);
            writer.Write(message);
            writer.Flush();

            return ms.ToArray();
        }
    }
}
