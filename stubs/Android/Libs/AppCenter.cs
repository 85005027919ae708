// Stand-in of Microsoft.AppCenter, .Analytics and .Crashes (App Center SDK): nothing is sent anywhere; the start
// and each analytics event are printed by the device.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        static bool started;

        public static bool Configured => started;

        internal static void Reset() => started = false;

        public static void Start(string appSecret, params Type[] services)
        {
            if (started) return;
            started = true;
            Android.App.Host.Log("AppCenter started: " + string.Join(", ", services.Select(s => s.Name)));
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            var props = properties == null ? "" : " {" + string.Join(", ", properties.Select(kv => kv.Key + ": " + kv.Value)) + "}";
            Android.App.Host.Log("Analytics: " + name + props);
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null) { }
    }
}
