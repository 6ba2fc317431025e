/*
 * Shows a PwaWebView as an Android WebView and links the two both ways. The page's script calls
 * invokeAction on the bridge object, which passes the JSON text, together with this handler's
 * recorder and player, to the view's InvokeAction. The view's SourceChanged and
 * RequestEvaluateJavaScript events become LoadUrl and EvaluateJavascript calls posted to the web
 * view. ConnectHandler registers the bridge and the events before it loads the current source, and
 * DisconnectHandler removes them again.
 */
using Android.Webkit;
using Java.Interop;
using Microsoft.Maui.Handlers;
using ZALSAZO.MeldeBex.PwaTools.Controls;
using ZALSAZO.MeldeBex.PwaTools.Interface;
using ZALSAZO.MeldeBex.PwaTools.Platforms.Droid.Services;
using WebView = Android.Webkit.WebView;

namespace ZALSAZO.MeldeBex.PwaTools.Platforms.Droid.Handlers
{
    /// <summary>
    /// Shows a PwaWebView in an Android web view, through which the page calls the local store.
    /// </summary>
    public class PwaWebViewHandler : ViewHandler<IPwaWebView, WebView>
    {
        /// <summary>The page calls <c>jsBridge.invokeAction(json)</c>.</summary>
        public const string JavaScriptInterfaceName = "jsBridge";

        /// <summary>
        /// The handler holds one recorder and one player, and every message from the page uses
        /// them. A recording started by one message can therefore be paused or stopped by a later
        /// one.
        /// </summary>
        readonly IRecordAudioService _recordAudioService = new RecordAudioService();
        readonly IAudioPlayerService _audioPlayerService = new AudioPlayerService();

        public PwaWebViewHandler() : base(ViewMapper)
        {
        }

        protected override WebView CreatePlatformView()
        {
            var webView = new WebView(global::Android.App.Application.Context);
            webView.Settings.JavaScriptEnabled = true;
            return webView;
        }

        protected override void ConnectHandler(WebView platformView)
        {
            base.ConnectHandler(platformView);
            // Android makes an added interface visible to scripts only from the next page load. So
            // it is added before LoadSource below.
            platformView.AddJavascriptInterface(new JavaScriptBridge(this), JavaScriptInterfaceName);
            VirtualView.SourceChanged += OnSourceChanged;
            VirtualView.RequestEvaluateJavaScript += OnRequestEvaluateJavaScript;
            LoadSource(VirtualView.Source);
        }

        protected override void DisconnectHandler(WebView platformView)
        {
            VirtualView.SourceChanged -= OnSourceChanged;
            VirtualView.RequestEvaluateJavaScript -= OnRequestEvaluateJavaScript;
            platformView.RemoveJavascriptInterface(JavaScriptInterfaceName);
            base.DisconnectHandler(platformView);
        }

        void OnSourceChanged(object? sender, SourceChangedEventArgs e) => LoadSource(e.Source);

        void OnRequestEvaluateJavaScript(object? sender, EvaluateJavaScriptAsyncRequest request) =>
            PlatformView.Post(() => PlatformView.EvaluateJavascript(request.Script, null));

        // A null source, which Refresh sets for a moment, loads nothing.
        void LoadSource(WebViewSource? source)
        {
            if (source is UrlWebViewSource { Url: { } url })
            {
                PlatformView.Post(() => PlatformView.LoadUrl(url));
            }
        }

        sealed class JavaScriptBridge(PwaWebViewHandler handler) : Java.Lang.Object
        {
            [JavascriptInterface]
            [Export("invokeAction")]
            public void InvokeAction(string data) =>
                handler.VirtualView?.InvokeAction(data, handler._recordAudioService, handler._audioPlayerService);
        }
    }
}
