// Stands in for the game data server and the ads-setting page: a local HTTP server on 127.0.0.1 keeping player records and launch/payment events in Player.DataFolder, answering the ads setting from ADS_SETTING.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using UnityEngine;

/// <summary>
/// Serves a small store of player records and launch and payment events to local HTTP clients.
/// Start loads any saved dataserver.json from Player.DataFolder and runs Serve on a background
/// thread until Stop closes the listener, which makes GetContext throw. Paths under /AdsConfig/
/// answer ADS_SETTING, or "3" when it is unset. Form posts to /DataServer/app.php go through
/// ParseForm and Handle, which rewrite the whole file under _lock after each add, launch or pay.
/// Other paths get 404.
/// </summary>
public static class DataServer
{
    private class Store
    {
        public Dictionary<string, Dictionary<string, string>> Users { get; set; } = new Dictionary<string, Dictionary<string, string>>();
        public List<Dictionary<string, string>> Launches { get; set; } = new List<Dictionary<string, string>>();
        public List<Dictionary<string, string>> Payments { get; set; } = new List<Dictionary<string, string>>();
    }

    private static HttpListener _listener;
    private static Store _store;
    private static string _file;
    private static readonly object _lock = new object();

    /// <summary>Reads back the records a former run saved, then serves http://127.0.0.1:port/.</summary>
    public static void Start(int port)
    {
        _file = Path.Combine(Player.DataFolder, "dataserver.json");
        _store = File.Exists(_file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(_file)) : new Store();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        _listener = listener;
        new Thread(() => Serve(listener)) { IsBackground = true }.Start();
    }

    public static void Stop()
    {
        if (_listener == null) return;
        _listener.Close();
        _listener = null;
    }

    private static void Serve(HttpListener listener)
    {
        while (true)
        {
            HttpListenerContext ctx;
            try
            {
                ctx = listener.GetContext();
            }
            catch (Exception)
            {
                return; // closed by Stop
            }
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string path = ctx.Request.Url.AbsolutePath;
            string answer;
            if (path.StartsWith("/AdsConfig/"))
            {
                answer = Environment.GetEnvironmentVariable("ADS_SETTING") ?? "3";
            }
            else if (path == "/DataServer/app.php")
            {
                answer = Handle(ParseForm(body));
            }
            else
            {
                ctx.Response.StatusCode = 404;
                answer = "not found";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer);
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }

    private static Dictionary<string, string> ParseForm(string body)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int eq = pair.IndexOf('=');
            string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
            form[key] = eq < 0 ? string.Empty : WebUtility.UrlDecode(pair.Substring(eq + 1));
        }
        return form;
    }

    /// <summary>add stores the record under its facebook_id, get returns it as JSON or "false"; launch and pay are logged with their time.</summary>
    private static string Handle(Dictionary<string, string> form)
    {
        string action;
        form.TryGetValue("action", out action);
        form.Remove("action");
        lock (_lock)
        {
            switch (action)
            {
                case "add":
                    _store.Users[form["facebook_id"]] = form;
                    break;
                case "get":
                    Dictionary<string, string> record;
                    return _store.Users.TryGetValue(form["facebook_id"], out record) ? JsonSerializer.Serialize(record) : "false";
                case "launch":
                    form["time"] = DateTime.UtcNow.ToString("o");
                    _store.Launches.Add(form);
                    break;
                case "pay":
                    form["time"] = DateTime.UtcNow.ToString("o");
                    _store.Payments.Add(form);
                    break;
                default:
                    return "false";
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_file)));
            File.WriteAllText(_file, JsonSerializer.Serialize(_store));
        }
        return "true";
    }
}
