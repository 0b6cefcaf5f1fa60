// Stand-in for Unity's WWW and WWWForm: real HTTP through HttpClient, finished inside the constructor.
// The setting WWW_SERVER (for instance http://127.0.0.1:5000) sends every http and https request to
// that server, keeping path and query, so that no host named in the code is called.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }

        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? ""))));
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        readonly string url;
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public byte[] bytes { get; private set; } = new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);

        public WWW(string url) : this(url, null, null)
        {
        }

        /// <summary>
        /// Unity also sends the form's own headers with this overload. This stub passes none and
        /// sets the content type further down.
        /// </summary>
        public WWW(string url, WWWForm form) : this(url, form.data, null)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            try
            {
                var uri = new Uri(url, UriKind.RelativeOrAbsolute);
                if (!uri.IsAbsoluteUri || uri.IsFile)
                {
                    bytes = File.ReadAllBytes(uri.IsAbsoluteUri ? uri.LocalPath : url);
                    return;
                }
                string server = Environment.GetEnvironmentVariable("WWW_SERVER");
                if (!string.IsNullOrEmpty(server))
                {
                    uri = new Uri(server.TrimEnd('/') + uri.PathAndQuery);
                }
                var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
                if (postData != null)
                {
                    request.Content = new ByteArrayContent(postData);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                }
                foreach (var h in headers ?? new Dictionary<string, string>())
                {
                    if (h.Key == "Content-Type")
                    {
                        request.Content?.Headers.Remove("Content-Type");
                        request.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    else
                    {
                        request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                }
                var response = client.Send(request);
                bytes = response.Content.ReadAsByteArrayAsync().Result;
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.InnerException?.Message ?? e.Message;
            }
            finally
            {
                isDone = true;
            }
        }

        /// <summary>The downloaded image; one that can't be decoded gives the engine's 8 by 8 placeholder.</summary>
        public Texture2D texture
        {
            get
            {
                try
                {
                    var image = StbImageSharp.ImageResult.FromMemory(bytes);
                    return new Texture2D(image.Width, image.Height) { name = url };
                }
                catch (Exception)
                {
                    return new Texture2D(8, 8) { name = url };
                }
            }
        }
    }
}
