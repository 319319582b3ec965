// Stand-in for the Unity engine (not Unity's code): UnityWebRequest.Post sends a real HTTP POST
// (form-urlencoded) on a worker thread. The setting GAZE_SERVER_URL (an environment variable)
// replaces the scheme and host of each URL, so a run posts to a server on this machine.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        readonly string url;
        readonly WWWForm form;
        public string error { get; private set; }

        UnityWebRequest(string url, WWWForm form) { this.url = url; this.form = form; }

        public static UnityWebRequest Post(string uri, WWWForm formData) { return new UnityWebRequest(uri, formData); }

        /// <summary>The address the request goes to: GAZE_SERVER_URL in place of the scheme and host.</summary>
        public static string Target(string uri)
        {
            string server = Environment.GetEnvironmentVariable("GAZE_SERVER_URL");
            if (string.IsNullOrEmpty(server)) return uri;
            Uri u = new Uri(uri);
            return server.TrimEnd('/') + u.PathAndQuery;
        }

        public AsyncOperation Send()
        {
            AsyncOperation op = new AsyncOperation();
            new Thread(() =>
            {
                try
                {
                    StringBuilder body = new StringBuilder();
                    foreach (KeyValuePair<string, string> f in form.fields)
                        body.Append(body.Length == 0 ? "" : "&").Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value ?? ""));
                    using (WebClient client = new WebClient())
                    {
                        client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                        client.Encoding = Encoding.UTF8;
                        client.UploadString(Target(url), "POST", body.ToString());
                    }
                }
                catch (Exception e) { error = e.Message; }
                op.isDone = true;
            }) { IsBackground = true }.Start();
            return op;
        }

        /// <summary>The request holds nothing native here.</summary>
        public void Dispose() { }
    }
}
