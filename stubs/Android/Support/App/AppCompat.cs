// Stand-in of the Android support libraries' app parts (Xamarin.Android.Support.v7.AppCompat / v4): AppCompatActivity,
// the v7 AlertDialog (imported as an alias), NotificationCompat, and v4 ContextCompat (permissions granted when the manifest lists them).
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;

namespace Android.Support.V7.App
{
    public class AppCompatActivity : Android.App.Activity
    {
        public void SetSupportActionBar(Android.Support.V7.Widget.Toolbar toolbar) => SupportActionBar = new ActionBar(toolbar);
        public ActionBar SupportActionBar { get; private set; }
    }

    public class AlertDialog : Android.App.AlertDialog
    {
        public AlertDialog(Context context) : base(context) { }
    }

    // NotesScreen declares a NotificationCompat.Builder field it never uses.
    public class NotificationCompat : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public Builder(Context context) { }
        }
    }
}

namespace Android.Support.V4.App
{
    // NorveLio imports this namespace; nothing in it is called.
    public sealed class ActivityCompat : Java.Lang.Object
    {
    }
}

namespace Android.Support.V4.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        // Granted when the app's manifest (Properties/AndroidManifest.xml beside the app's resources) lists the permission.
        public static Permission CheckSelfPermission(Context context, string permission)
        {
            var path = Path.Combine(Android.App.Host.ResourceDir, "..", "Properties", "AndroidManifest.xml");
            if (!File.Exists(path)) return Permission.Denied;
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var granted = XDocument.Load(path).Root.Elements("uses-permission").Any(e => (string)e.Attribute(android + "name") == permission);
            return granted ? Permission.Granted : Permission.Denied;
        }
    }
}
