// Stand-in for Unity's legacy WWW: a GET (or, with a body, a POST) of a web or file:// address, run off the frame loop;
// a coroutine yields it until isDone. Web addresses go out as the machine's HTTP client sends them (http_proxy applies).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        /// <summary>
        /// Requests here fail after ten seconds; Unity's WWW sets no timeout.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<(byte[] bytes, string error)> request;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            request = Task.Run(() => Fetch(url, postData, headers));
        }

        public string url { get; }
        public bool isDone => request.IsCompleted;
        public string error => isDone ? request.Result.error : null;
        public byte[] bytes => isDone ? request.Result.bytes ?? new byte[0] : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public Texture2D texture { get { var t = new Texture2D(); t.LoadImage(bytes); return t; } }
        public override bool keepWaiting => !isDone;

        public void LoadImageIntoTexture(Texture2D texture) => texture.LoadImage(bytes);
        /// <summary>
        /// Empty here, so the fetch runs on; Unity's Dispose aborts the request.
        /// </summary>
        public void Dispose() { }

        static async Task<(byte[], string)> Fetch(string url, byte[] postData, Dictionary<string, string> headers)
        {
            try
            {
                if (url.StartsWith("file://")) return (File.ReadAllBytes(url.Substring("file://".Length)), null);
                var message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                // Headers go out only with a body here; Unity's WWW also sends them on a GET.
                if (postData != null)
                {
                    message.Content = new ByteArrayContent(postData);
                    foreach (var h in headers ?? new Dictionary<string, string>())
                        if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value)) message.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                using (var answer = await client.SendAsync(message))
                {
                    var body = await answer.Content.ReadAsByteArrayAsync();
                    return (body, answer.IsSuccessStatusCode ? null : ((int)answer.StatusCode) + " " + answer.ReasonPhrase);
                }
            }
            catch (Exception e) { return (null, e.Message); }
        }
    }
}
