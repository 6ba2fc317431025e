// Stand-in for Java's classes in Mono.Android: only the members that the project calls.
using Android.Runtime;

namespace Java.Lang
{
    public class Object
    {
        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
    }
}

namespace Java.Interop
{
    /// <summary>Names the Java method under which a .NET method is seen.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportAttribute(string name) : Attribute
    {
        public string Name { get; } = name;
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
    }
}

namespace _Microsoft.Android.Resource.Designer
{
    /// <summary>The app has no Android resources of its own.</summary>
    public class ResourceConstant
    {
    }
}
