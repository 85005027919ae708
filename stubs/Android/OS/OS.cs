// Stand-in of Android.OS (Mono.Android): Bundle, PersistableBundle and Environment (the device's storage) — only what NorveLio calls.
using System;
using System.IO;

namespace Android.OS
{
    public class BaseBundle : Java.Lang.Object { }

    // OnCreate's savedInstanceState: always null on the device (activities are never recreated).
    public class Bundle : BaseBundle { }

    public sealed class PersistableBundle : BaseBundle { }

    public class Environment : Java.Lang.Object
    {
        public const string MediaMounted = "mounted";
        public static string DirectoryDownloads => "Download";
        public static string DirectoryDocuments => "Documents";
        public static string DirectoryPictures => "Pictures";

        public static string ExternalStorageState => MediaMounted;

        // The phone's shared storage: $NORVELIO_DEVICE_DIR, or device/ under the current working folder.
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                var dir = System.Environment.GetEnvironmentVariable("NORVELIO_DEVICE_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "device");
                Directory.CreateDirectory(dir);
                return new Java.IO.File(dir);
            }
        }

        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
        {
            var f = new Java.IO.File(ExternalStorageDirectory, type);
            Directory.CreateDirectory(f.AbsolutePath);
            return f;
        }
    }
}
