/*
 * Starts the whole app through Page and checks what reaches the web view: the address picked from
 * a served settings file or the default one, and a fresh instance id that App also holds. It also
 * checks that a page message is answered through its callback, and that the view's source, refresh
 * and script requests reach the web view.
 */
using ZALSAZO.MeldeBex.PwaTools.Controls;
using ZALSAZO.MeldeBex.PwaTools.Models;

namespace ElriRo.Tests;

public class AppTests
{
    [Fact]
    public void StartLoadsTheAddressThatTheSettingsFileNamesForTheEndpointVersion()
    {
        // The served settings file maps the current EndpointVersion, in hyphenated D form, to the
        // address the app is expected to load.
        using var server = Page.Serve(() => $"{{\"{PwaEndpoints.EndpointVersion:D}\": \"https://pwa.test/app/\"}}", out var url);

        var webView = Page.Start(url);

        Assert.Equal(["https://pwa.test/app/"], webView.LoadedUrls);
        Assert.NotEqual(Guid.Empty, PwaEndpoints.GetInstanceID());
        Assert.Equal(PwaEndpoints.GetInstanceID().ToString("D"), ((App)Application.Current!).InstanceID);
    }

    [Fact]
    public void TheDefaultAddressIsLoadedWhenTheSettingsFileIsMissingOrHasNoEntryForTheVersion()
    {
        Assert.Equal(["https://pwa.dev.example/pwa/"], Page.Start().LoadedUrls);

        // A file that names only an unknown version makes GetEndpointUrl fall back to
        // DefaultEndpointUrl.
        using var server = Page.Serve(() => $"{{\"{Guid.NewGuid():D}\": \"https://other.test/\"}}", out var url);
        PwaEndpoints.PwaJsonSettingUrl = url;
        Assert.Equal("https://pwa.dev.example/pwa/", PwaEndpoints.GetEndpointUrl());
    }

    [Fact]
    public void AMessageFromThePageRunsTheDataStoreAndTheCallbackGetsTheResult()
    {
        var webView = Page.Start();
        AndroidLauncher.PostMessage(webView, """{"showFunction":"DataStore.PutData","callbackFunction":"saved","payload":{"identifier":"bridge","dataType":"note","data":"hello"}}""");
        Assert.Equal("""saved({"IsSuccess":true,"Data":null,"DownloadPath":null})""", webView.NextScript());

        var answer = webView.Send("DataStore.GetData", new { identifier = "bridge" });

        Assert.True((bool)answer["IsSuccess"]!);
        Assert.Equal("hello", (string?)answer["Data"]![0]!["data"]);
    }

    [Fact]
    public async Task TheViewsSourceRefreshAndScriptsReachTheWebView()
    {
        var webView = Page.Start();
        var view = (PwaWebView)((ContentPage)((Shell)Application.Current!.Windows[0].Page!).CurrentPage).Content;

        view.Source = new UrlWebViewSource { Url = "https://pwa.test/next/" };
        view.Refresh();
        // The default address comes from startup. Setting Source loads the new address once, and
        // Refresh loads it again.
        Assert.Equal(["https://pwa.dev.example/pwa/", "https://pwa.test/next/", "https://pwa.test/next/"], webView.LoadedUrls);

        view.EvaluateJavaScript(new EvaluateJavaScriptAsyncRequest("one()"));
        Assert.Equal("one()", webView.NextScript());
        await view.EvaluateJavaScriptAsync(new EvaluateJavaScriptAsyncRequest("two()"));
        Assert.Equal("two()", webView.NextScript());
    }
}
