// Stand-in for MAUI's Android layer (MauiApplication, MauiAppCompatActivity) on plain net10.0.
using Android.OS;
using Android.Runtime;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace Microsoft.Maui
{
    public abstract class MauiApplication : Android.App.Application
    {
        protected MauiApplication(IntPtr handle, JniHandleOwnership ownership) : base(handle, ownership)
        {
        }

        public static MauiApplication Current { get; private set; } = null!;

        public IServiceProvider Services { get; private set; } = null!;

        public IApplication Application { get; private set; } = null!;

        protected abstract MauiApp CreateMauiApp();

        /// <summary>Builds the app, creates its IApplication and gives it a handler and a dispatcher.</summary>
        public override void OnCreate()
        {
            Current = this;
            DispatcherProvider.SetCurrent(UiThreadDispatcher.Instance);
            Services = CreateMauiApp().Services;
            Application = Services.GetRequiredService<IApplication>();
            var handler = new PlatformApplicationHandler(this);
            handler.SetMauiContext(new MauiContext(Services));
            Application.Handler = handler;
            base.OnCreate();
        }

        private sealed class PlatformApplicationHandler(MauiApplication application) : ApplicationHandler
        {
            protected override object CreatePlatformElement() => application;
        }

        /// <summary>The app's one UI thread: each action runs in turn on the thread that asks.</summary>
        private sealed class UiThreadDispatcher : IDispatcher, IDispatcherProvider
        {
            public static readonly UiThreadDispatcher Instance = new();

            public bool IsDispatchRequired => false;

            public IDispatcher GetForCurrentThread() => this;

            public bool Dispatch(Action action)
            {
                lock (this)
                {
                    action();
                }
                return true;
            }

            public bool DispatchDelayed(TimeSpan delay, Action action)
            {
                Task.Delay(delay).ContinueWith(_ => Dispatch(action));
                return true;
            }

            public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
        }
    }

    public class MauiAppCompatActivity : Android.App.Activity
    {
        /// <summary>Creates the window, gives it its handler and shows the Shell's current page.</summary>
        protected internal override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var context = new MauiContext(MauiApplication.Current.Services);
            var window = (Window)MauiApplication.Current.Application.CreateWindow(new ActivationState(context));
            var handler = new PlatformWindowHandler(this);
            handler.SetMauiContext(context);
            window.Handler = handler;
            // As the Shell's renderer does, it creates the page of the Shell's current content.
            var page = window.Page is Shell shell
                ? ((IShellContentController)shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent()
                : window.Page;
            (page as ContentPage)?.Content.ToPlatform(context);
        }

        private sealed class PlatformWindowHandler(MauiAppCompatActivity activity) : WindowHandler
        {
            protected override object CreatePlatformElement() => activity;
        }
    }
}
