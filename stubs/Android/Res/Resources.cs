// Stand-in of Android.Content.Res (Mono.Android): Resources and ColorStateList, only the members NorveLio calls.
using System;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        readonly Context context;

        public Resources(Context context)
        {
            this.context = context;
        }

        public string GetString(int id)
        {
            var name = ResourceIds.NameOf("string", id);
            var v = name == null ? null : ResourceFiles.Value("string", name);
            if (v == null) throw new NotFoundException("String resource ID #0x" + id.ToString("x"));
            return v;
        }

        // The device's screen (CORE's DisplayMetrics: 1080x1920 at density 3).
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }

    public class ColorStateList : Java.Lang.Object
    {
    }
}
