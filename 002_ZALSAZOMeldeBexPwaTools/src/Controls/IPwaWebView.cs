/*
 * Contract for a web view that exchanges messages with its page: it reports source changes and
 * action replies through events, passes script evaluation requests on as events, and runs a JSON
 * action string against the given audio services.
 */
using ZALSAZO.MeldeBex.PwaTools.Interface;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace ZALSAZO.MeldeBex.PwaTools.Controls
{
    public interface IPwaWebView:IView
    {
        event EventHandler<SourceChangedEventArgs> SourceChanged;
        event EventHandler<JavaScriptActionEventArgs> JavaScriptAction;
        event EventHandler<EvaluateJavaScriptAsyncRequest> RequestEvaluateJavaScript;
        void Refresh();
        Task EvaluateJavaScriptAsync(EvaluateJavaScriptAsyncRequest request);
        void EvaluateJavaScript(EvaluateJavaScriptAsyncRequest request);
        WebViewSource Source { get; set; }
        void Cleanup();
        void InvokeAction(string data, IRecordAudioService recordAudioService, IAudioPlayerService audioPlayerService);
    }
}
