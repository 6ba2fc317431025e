using System.Net;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using WebView = Android.Webkit.WebView;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElriRo.Tests;

/// <summary>The page's side: starts the app as the launcher does and talks to it through its web view.</summary>
internal static class Page
{
    [ModuleInitializer]
    internal static void UseOwnDataFolder() =>
        System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("elriro-").FullName);

    /// <summary>Starts the app with its settings file at <paramref name="settingUrl"/>.</summary>
    public static WebView Start(string settingUrl = "http://127.0.0.1:1/pwaloc.json")
    {
        System.Environment.SetEnvironmentVariable(AndroidLauncher.SettingUrlVariable, settingUrl);
        return AndroidLauncher.Start();
    }

    public static string NextScript(this WebView webView) =>
        webView.EvaluatedScripts.TryTake(out var script, TimeSpan.FromSeconds(10)) ? script : throw new TimeoutException();

    /// <summary>Posts a message as the page does and answers what its callback "cb" got.</summary>
    public static JObject Send(this WebView webView, string function, object? payload = null)
    {
        AndroidLauncher.PostMessage(webView, new JObject { ["showFunction"] = function, ["callbackFunction"] = "cb", ["payload"] = payload == null ? null : JObject.FromObject(payload) }.ToString());
        var script = webView.NextScript();
        Assert.StartsWith("cb(", script);
        return JObject.Parse(script[3..^1]);
    }

    /// <summary>Serves <paramref name="body"/> on 127.0.0.1 until disposed; answers its address.</summary>
    public static HttpListener Serve(Func<string> body, out string url)
    {
        var port = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        port.Start();
        url = $"http://127.0.0.1:{((IPEndPoint)port.LocalEndpoint).Port}/";
        port.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add(url);
        url += "pwaloc.json";
        listener.Start();
        _ = Task.Run(async () =>
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                using (var writer = new StreamWriter(context.Response.OutputStream)) writer.Write(body());
            }
        });
        return listener;
    }
}
