/*
 * Configures the shared PwaEndpoints settings and builds the MAUI app with a custom handler for
 * the PWA web view.
 */
using ZALSAZO.MeldeBex.PwaTools.Models;
using Microsoft.Extensions.Logging;
using ZALSAZO.MeldeBex.PwaTools.Controls;
using ZALSAZO.MeldeBex.PwaTools.Platforms.Droid.Handlers;
using Microsoft.Maui.Controls.Hosting;


namespace ElriRo
{
    public static class MauiProgram
    {
        private static readonly Guid EndpointVersion = Guid.Parse("B97CD995-77BD-431E-8D45-91878655A97B");
        private static readonly string DefaultEndpointUrl = "https://pwa.dev.example/pwa/";
        private static readonly string PwaJsonSettingUrl = "https://app.example/pwaloc.json";

        public static MauiApp CreateMauiApp()
        {

            // The three settings are assigned before SetInstanceID, and all of this runs before
            // Build, so the App constructor can later read the instance ID.
            PwaEndpoints.EndpointVersion = EndpointVersion;
            PwaEndpoints.DefaultEndpointUrl = DefaultEndpointUrl;
            PwaEndpoints.PwaJsonSettingUrl = PwaJsonSettingUrl;
            PwaEndpoints.SetInstanceID();


            return MauiApp
                    .CreateBuilder()
                    .UseMauiApp<App>()
                    .ConfigureMauiHandlers(handlers =>
                    {
                        // Maps PwaWebView controls to PwaWebViewHandler for native rendering.
                        handlers.AddHandler(typeof(PwaWebView), typeof(PwaWebViewHandler));
                    })
                    .Build();
        }
    }
}
