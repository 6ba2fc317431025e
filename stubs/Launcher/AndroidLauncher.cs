// Stand-in for what Android does to start the app: it creates MainApplication, then MainActivity,
// and plays the page's side: each line on standard input goes to the page's JavaScript interface,
// and each script that the app asks the page to run is printed.
using Android.App;
using Android.Runtime;
using ElriRo;
using ZALSAZO.MeldeBex.PwaTools.Models;
using ZALSAZO.MeldeBex.PwaTools.Platforms.Droid.Handlers;
using WebView = Android.Webkit.WebView;

public static class AndroidLauncher
{
    /// <summary>When set, points PwaEndpoints.PwaJsonSettingUrl at a settings file on this machine.</summary>
    public const string SettingUrlVariable = "PWA_JSON_SETTING_URL";

    /// <summary>Starts the app and answers the web view that its page shows.</summary>
    public static WebView Start()
    {
        // A device gives the app its data folder before the app starts.
        System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData, System.Environment.SpecialFolderOption.Create);
        var application = new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        application.OnCreate();

        var settingUrl = System.Environment.GetEnvironmentVariable(SettingUrlVariable);
        if (!string.IsNullOrEmpty(settingUrl))
        {
            PwaEndpoints.PwaJsonSettingUrl = settingUrl;
        }

        new Instrumentation().CallActivityOnCreate(new MainActivity(), null);

        var shell = (Shell)Microsoft.Maui.Controls.Application.Current!.Windows[0].Page!;
        return (WebView)((ContentPage)shell.CurrentPage).Content.Handler!.PlatformView!;
    }

    /// <summary>What the page's script does to hand a message to the app.</summary>
    public static void PostMessage(WebView webView, string message) =>
        webView.CallJavascriptInterface(PwaWebViewHandler.JavaScriptInterfaceName, "invokeAction", message);

    public static void Main()
    {
        var webView = Start();
        Console.WriteLine("loaded: " + webView.LoadedUrls.Last());
        string? line;
        while ((line = Console.ReadLine()) != null)
        {
            PostMessage(webView, line);
            if (webView.EvaluatedScripts.TryTake(out var script, TimeSpan.FromSeconds(10)))
            {
                Console.WriteLine("run: " + script);
            }
        }
    }
}
