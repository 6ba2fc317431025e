// Stand-in for Android.App, Android.Content and Android.Provider in Mono.Android: only the members that the project calls.
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        protected Context()
        {
        }

        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public ContentResolver ContentResolver { get; } = new();

        /// <summary>The app's cache folder, inside the device's data folder.</summary>
        public Java.IO.File CacheDir => new(Directory.CreateDirectory(System.IO.Path.Combine(Android.OS.Environment.DataDirectory.Path, "cache")).FullName);
    }

    public class ContentResolver : Java.Lang.Object
    {
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenLayout = 0x100,
        UiMode = 0x200,
        ScreenSize = 0x400,
        SmallestScreenSize = 0x800,
        Density = 0x1000,
    }
}

namespace Android.Provider
{
    public class Settings
    {
        /// <summary>
        /// This stub's GetString ignores the resolver and answers this machine's /etc/machine-id
        /// for android_id, and null for any other name. Android reads the value from its secure
        /// settings.
        /// </summary>
        public class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>The device's Android id is this machine's own id.</summary>
            public static string? GetString(Android.Content.ContentResolver resolver, string name) =>
                name == AndroidId ? System.IO.File.ReadAllText("/etc/machine-id").Trim() : null;
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string? Theme { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : Android.Content.Context
    {
        public Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Context = this;
        }

        /// <summary>The running application's context.</summary>
        public static Android.Content.Context Context { get; private set; } = null!;

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : Android.Content.Context
    {
        /// <summary>
        /// This body is empty here. Android's Activity.onCreate restores state, and overrides must
        /// call it.
        /// </summary>
        protected internal virtual void OnCreate(Bundle? savedInstanceState)
        {
        }
    }

    /// <summary>What the system uses to drive an activity's life cycle.</summary>
    public class Instrumentation
    {
        public void CallActivityOnCreate(Activity activity, Bundle? icicle) => activity.OnCreate(icicle);
    }
}
