// Stand-in for Android.OS in Mono.Android: the device's folders are real folders on this machine,
// laid out as on a device under LocalApplicationData/android-device.
namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
    }

    public static class Environment
    {
        private static string Root => System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "android-device");

        public const string DirectoryDownloads = "Download";

        /// <summary>The shared storage; its Download folder exists.</summary>
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                var path = System.IO.Path.Combine(Root, "storage", "emulated", "0");
                Directory.CreateDirectory(System.IO.Path.Combine(path, DirectoryDownloads));
                return new Java.IO.File(path);
            }
        }

        public static Java.IO.File DataDirectory => new(Directory.CreateDirectory(System.IO.Path.Combine(Root, "data")).FullName);
    }

    /// <summary>Free space of the file system that holds a path, read from this machine.</summary>
    public class StatFs : Java.Lang.Object
    {
        private readonly DriveInfo drive;

        public StatFs(string path)
        {
            drive = new DriveInfo(path);
        }

        public long BlockSizeLong => 4096;

        public long AvailableBlocksLong => drive.AvailableFreeSpace / BlockSizeLong;
    }
}
