// Stand-in of Android.Manifest (Mono.Android): the permission names NorveLio checks.
namespace Android
{
    public sealed partial class Manifest
    {
        public sealed partial class Permission
        {
            public const string Internet = "android.permission.INTERNET";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
        }
    }
}
