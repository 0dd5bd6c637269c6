// Stand-in for Unity's AssetBundle and WWW (engine not available here): no asset bundles exist, so loads answer null as Unity does for a missing one; WWW is a small HTTP client (file:// urls read the file).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path) => null;

        public T LoadAsset<T>(string name) where T : Object => null;

        public T[] LoadAllAssets<T>() where T : Object => new T[0];

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    // The transfer runs on the thread pool from the constructor; the first look at its result waits for it, so a request is always done by the frame that asks.
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        private readonly Task<(byte[] bytes, string error)> _transfer;

        public string url { get; }

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData) : this(url, postData, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            _transfer = Transfer(url, postData, headers);
        }

        public bool isDone { get { _transfer.Wait(); return true; } }
        public override bool keepWaiting => !isDone;
        public string error => _transfer.Result.error;
        public byte[] bytes => _transfer.Result.bytes ?? new byte[0];
        public string text => System.Text.Encoding.UTF8.GetString(bytes);

        public void Dispose() { }

        private static async Task<(byte[], string)> Transfer(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                // Unity takes "file:///" + an absolute path, which on this system gives four slashes.
                if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                    return (await File.ReadAllBytesAsync("/" + Uri.UnescapeDataString(url.Substring(5)).TrimStart('/')).ConfigureAwait(false), null);
                var uri = new Uri(url);
                var request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (request.Content != null && h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                        {
                            request.Content.Headers.Remove("Content-Type");
                            request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                        else
                        {
                            request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                }
                using HttpResponseMessage response = await Client.SendAsync(request).ConfigureAwait(false);
                byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                return response.IsSuccessStatusCode ? (body, null) : (body, (int)response.StatusCode + " " + response.ReasonPhrase);
            }
            catch (Exception e)
            {
                return (null, e.Message);
            }
        }
    }
}
