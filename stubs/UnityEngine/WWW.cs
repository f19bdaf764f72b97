// Stands in for the Unity engine's WWW and WWWForm: real HTTP through HttpClient, every URL pointed at Player.BaseUrl.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW
    {
        static readonly HttpClient http = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        byte[] _bytes = new byte[0];
        string _error;
        volatile bool _done;

        public WWW(string url) : this(url, (WWWForm)null) { }
        public WWW(string url, WWWForm form)
        {
            string target = Rewrite(url);
            if (target == null) { _error = "Cannot connect to destination host"; _done = true; return; }
            task = Task.Run(() => Fetch(target, form));
        }

        // Keeps the path and query of the URL, and takes scheme, host and port from Player.BaseUrl.
        static string Rewrite(string url)
        {
            if (string.IsNullOrEmpty(Player.BaseUrl) || !Uri.TryCreate(url, UriKind.Absolute, out Uri u)) return null;
            Uri b = new Uri(Player.BaseUrl);
            return b.Scheme + "://" + b.Authority + b.AbsolutePath.TrimEnd('/') + u.PathAndQuery;
        }

        async Task Fetch(string target, WWWForm form)
        {
            try
            {
                HttpResponseMessage r;
                if (form == null) r = await http.GetAsync(target);
                else r = await http.PostAsync(target, new FormUrlEncodedContent(form.fields));
                _bytes = await r.Content.ReadAsByteArrayAsync();
                if (!r.IsSuccessStatusCode) _error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e) { _error = e.InnerException?.Message ?? e.Message; }
            _done = true;
        }

        // Coroutines waiting on this request block the frame until it ends, so runs do not depend on timing.
        internal void Wait() { if (!_done) task.Wait(TimeSpan.FromSeconds(15)); }

        public string error { get { return _done ? _error : null; } }
        public byte[] bytes { get { return _done ? _bytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }
}
