/*
 * A MAUI view that links a hosted page to native storage and audio code. Whenever the value of its
 * bindable Source property changes, it raises SourceChanged on the view's dispatcher, and Refresh
 * relies on that by clearing and then restoring the source. Script evaluation does not happen
 * here: both evaluate methods only raise RequestEvaluateJavaScript for subscribers to act on.
 * InvokeAction hands a JSON message to a new DataStore and raises JavaScriptAction with the JSON
 * reply and the requested function and callback names.
 */
using ZALSAZO.MeldeBex.PwaTools.Interface;
using ZALSAZO.MeldeBex.PwaTools.LocalStore;
using ZALSAZO.MeldeBex.PwaTools.ViewModels;
using Microsoft.Extensions.Logging;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace ZALSAZO.MeldeBex.PwaTools.Controls
{
    public class JavaScriptActionEventArgs : EventArgs
    {
        public string Payload { get; private set; }
        public string Function { get; private set; }
        public string CallbackFunction { get; private set; }
        /// <summary>
        /// Payload is the JSON reply from DataStore. Function and CallbackFunction are empty when
        /// the message was blank or failed before its names were read.
        /// </summary>
        public JavaScriptActionEventArgs(string payload, string function, string callbackFunction)
        {
            Payload = payload;
            Function = function;
            CallbackFunction = callbackFunction;
        }
    }

    public class PwaWebView : View, IPwaWebView
    {
        public event EventHandler<SourceChangedEventArgs> SourceChanged;
        public event EventHandler<JavaScriptActionEventArgs> JavaScriptAction;
        public event EventHandler<EvaluateJavaScriptAsyncRequest> RequestEvaluateJavaScript;
        public ILogger<PwaWebView> Logger { get; set; }

        public PwaWebView()
        {

        }

        /// <summary>
        /// Raises RequestEvaluateJavaScript on a thread-pool thread and completes once every
        /// handler has returned, so handlers run off the caller's thread.
        /// </summary>
        public async Task EvaluateJavaScriptAsync(EvaluateJavaScriptAsyncRequest request)
        {
            await Task.Run(() =>
            {
                RequestEvaluateJavaScript?.Invoke(this, request);
            });
        }

        /// <summary>
        /// Synchronous variant: handlers run on the calling thread before this returns.
        /// </summary>
        public void EvaluateJavaScript(EvaluateJavaScriptAsyncRequest request) => RequestEvaluateJavaScript?.Invoke(this, request);

        #region Properties
        /// <summary>
        /// Setting null and then the old value makes two real property changes, so SourceChanged
        /// fires again for the same source. Assigning the same value once would raise nothing.
        /// </summary>
        public void Refresh()
        {
            if (Source is null)
                return;
            var old = Source;
            Source = null;
            Source = old;
        }

        public static readonly BindableProperty SourceProperty = BindableProperty.Create(
          propertyName: "Source",
          returnType: typeof(WebViewSource),
          declaringType: typeof(PwaWebView),
          defaultValue: new UrlWebViewSource { Url = "about:blank" },
          defaultBindingMode: BindingMode.TwoWay,
          propertyChanged: OnSourceChanged);

        public WebViewSource Source
        {
            get => (WebViewSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        /// <summary>
        /// newValue can be null, as it is midway through Refresh, so subscribers may receive a
        /// SourceChangedEventArgs whose Source is null.
        /// </summary>
        private static void OnSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var webView = bindable as PwaWebView;
            bindable.Dispatcher.Dispatch(() =>
            {
                webView.SourceChanged?.Invoke(webView, new SourceChangedEventArgs(newValue as WebViewSource));
            });
        }
        #endregion

        #region Methods
        /// <summary>
        /// Drops every JavaScriptAction subscriber; the other events keep theirs.
        /// </summary>
        public void Cleanup()
        {
            JavaScriptAction = null;
        }
        /// <summary>
        /// A fresh DataStore is built on each call. Stored state lives in the database file on
        /// disk, not in the DataStore object.
        /// </summary>
        public void InvokeAction(string data, IRecordAudioService recordAudioService, IAudioPlayerService audioPlayerService)
        {
            var dataStore = new DataStore(this, recordAudioService, audioPlayerService, Logger);
            var json = dataStore.ExecuteData(data, out var function, out var callbackFunction);
            JavaScriptAction?.Invoke(this, new JavaScriptActionEventArgs(json, function, callbackFunction));
        }
        #endregion
    }

    public class SourceChangedEventArgs : EventArgs
    {
        public WebViewSource Source { get; private set; }

        public SourceChangedEventArgs(WebViewSource source)
        {
            Source = source;
        }
    }
}
