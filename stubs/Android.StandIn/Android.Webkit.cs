// Stand-in for Android.Webkit in Mono.Android. There is no renderer here: the web view keeps what it
// is asked to load and run, and calls its JavaScript interfaces as a page's script would.
using System.Collections.Concurrent;
using System.Reflection;
using Java.Interop;

namespace Android.Webkit
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class JavascriptInterfaceAttribute : Attribute
    {
    }

    public interface IValueCallback
    {
    }

    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebView : Java.Lang.Object
    {
        private readonly ConcurrentDictionary<string, Java.Lang.Object> interfaces = new();

        public WebView(Android.Content.Context context)
        {
        }

        public WebSettings Settings { get; } = new();

        public BlockingCollection<string> LoadedUrls { get; } = new();

        public BlockingCollection<string> EvaluatedScripts { get; } = new();

        public void LoadUrl(string url) => LoadedUrls.Add(url);

        public void EvaluateJavascript(string script, IValueCallback? resultCallback) => EvaluatedScripts.Add(script);

        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => interfaces[interfaceName] = obj;

        public void RemoveJavascriptInterface(string interfaceName) => interfaces.TryRemove(interfaceName, out _);

        /// <summary>Runs the action on the UI thread; here, the calling thread.</summary>
        public bool Post(Action action)
        {
            lock (this)
            {
                action();
            }
            return true;
        }

        /// <summary>
        /// What a page's script does with <c>interfaceName.methodName(argument)</c>: calls the
        /// interface's method that is exported under that name and marked JavascriptInterface.
        /// </summary>
        public void CallJavascriptInterface(string interfaceName, string methodName, string argument)
        {
            var target = interfaces[interfaceName];
            var method = target.GetType().GetMethods().Single(m =>
                m.GetCustomAttribute<ExportAttribute>()?.Name == methodName && m.IsDefined(typeof(JavascriptInterfaceAttribute)));
            method.Invoke(target, [argument]);
        }
    }
}
