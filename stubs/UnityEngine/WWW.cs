// Stand-in for the Unity engine: WWW and WWWForm. Hosts ending in ".example" are answered from the files
// under EngineHost.WebRoot (WebRoot/<host>/<path>), file:// URLs read files, other URLs make a real
// HTTP request on a background task. POST fields are recorded in EngineHost.WebPosts and logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
    public class WWWForm {
        internal readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();
        internal readonly List<Tuple<string, byte[], string, string>> _files = new List<Tuple<string, byte[], string, string>>();

        public void AddField(string fieldName, string value) { _fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) {
            _files.Add(Tuple.Create(fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        internal HttpContent ToContent() {
            if (_files.Count == 0) return new FormUrlEncodedContent(_fields);
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (KeyValuePair<string, string> f in _fields) content.Add(new StringContent(f.Value), f.Key);
            foreach (Tuple<string, byte[], string, string> f in _files) {
                ByteArrayContent file = new ByteArrayContent(f.Item2);
                file.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.Item4);
                content.Add(file, f.Item1, f.Item3);
            }
            return content;
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable {
        /// <summary>
        /// Requests here give up after 30 seconds on this shared client. Unity's WWW has no
        /// timeout.
        /// </summary>
        static readonly HttpClient _client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool _done;
        byte[] _bytes;
        string _error;

        public WWW(string url) : this(url, (WWWForm)null) { }

        public WWW(string url, WWWForm form) {
            this.url = url;
            if (form != null) Record(form);
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) {
                Finish(null, "Malformed URL: " + url);
            } else if (uri.IsFile) {
                string path = uri.LocalPath;
                if (File.Exists(path)) Finish(File.ReadAllBytes(path), null);
                else Finish(null, "Couldn't open file " + path);
            } else if (uri.Host.EndsWith(".example") && EngineHost.WebRoot != null) {
                string path = Path.Combine(EngineHost.WebRoot, uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).Trim('/'));
                if (File.Exists(path)) Finish(File.ReadAllBytes(path), null);
                else Finish(null, "404 Not Found");
            } else if (uri.HostNameType != UriHostNameType.Dns && !uri.IsLoopback) {
                // A fixed address named by the code is never contacted.
                Finish(null, "Cannot connect to destination host");
            } else {
                Task.Run(() => Send(uri, form));
            }
        }

        async Task Send(Uri uri, WWWForm form) {
            try {
                using (HttpResponseMessage r = form == null ? await _client.GetAsync(uri) : await _client.PostAsync(uri, form.ToContent())) {
                    byte[] body = await r.Content.ReadAsByteArrayAsync();
                    Finish(body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
                }
            } catch (Exception e) {
                Finish(null, e.InnerException != null ? e.InnerException.Message : e.Message);
            }
        }

        void Finish(byte[] body, string error) {
            _bytes = body ?? new byte[0];
            _error = error;
            _done = true;
        }

        void Record(WWWForm form) {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> f in form._fields) fields[f.Key] = f.Value;
            foreach (Tuple<string, byte[], string, string> f in form._files) fields[f.Item1] = "<" + f.Item2.Length + " bytes, " + f.Item3 + ">";
            EngineHost.WebPosts.Add(new KeyValuePair<string, Dictionary<string, string>>(url, fields));
            StringBuilder sb = new StringBuilder("WWW POST " + url);
            foreach (KeyValuePair<string, string> f in fields) sb.Append("\n  ").Append(f.Key).Append('=').Append(f.Value);
            Debug.Log(sb.ToString());
        }

        public string url { get; private set; }
        public string error { get { return _done ? _error : null; } }
        public byte[] bytes { get { return _done ? _bytes : new byte[0]; } }
        public string text {
            get {
                byte[] b = bytes;
                int bom = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, bom, b.Length - bom);
            }
        }
        public Texture2D texture {
            get {
                Texture2D t = new Texture2D(2, 2);
                LoadImageIntoTexture(t);
                return t;
            }
        }

        // Not an image: the texture becomes Unity's 8x8 placeholder.
        public void LoadImageIntoTexture(Texture2D tex) {
            if (!tex.LoadImage(bytes)) tex.Blank(8, 8);
        }

        public override bool keepWaiting { get { return !_done; } }

        /// <summary>
        /// Dispose does nothing here, so a running request goes on in the background. Unity's WWW
        /// aborts the request and frees the download.
        /// </summary>
        public void Dispose() { }
    }
}
