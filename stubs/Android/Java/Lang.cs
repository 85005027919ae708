// Stand-in of Java.Lang (Mono.Android): Object, String, JavaSystem — only the members NorveLio calls.
using System;

namespace Java.Lang
{
    // Base of the Java-bound types. A .NET value handed to Java (AsyncTask params/results) is kept in Value.
    public class Object : IDisposable
    {
        public Object() { }
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { Handle = handle; }

        public IntPtr Handle { get; }
        internal virtual object Value => this;

        // Wraps a .NET value as Java would (strings become Java.Lang.String).
        public static Object FromValue(object value)
        {
            if (value == null) return null;
            if (value is Object o) return o;
            if (value is string s) return new String(s);
            return new Boxed(value);
        }

        // The .NET value behind a Java object, converted to T.
        public static T ToValue<T>(Object o)
        {
            if (o == null) return default;
            var v = o.Value;
            if (v is T t) return t;
            if (typeof(T) == typeof(string)) return (T)(object)v.ToString();
            return (T)Convert.ChangeType(v, typeof(T));
        }

        public static implicit operator Object(string s) => s == null ? null : new String(s);

        public virtual void Dispose() { }

        sealed class Boxed : Object
        {
            readonly object value;
            public Boxed(object value) { this.value = value; }
            internal override object Value => value;
            public override string ToString() => value.ToString();
        }
    }

    public sealed class String : Object
    {
        readonly string value;
        public String(string value) { this.value = value; }
        internal override object Value => value;
        public override string ToString() => value;
    }

    public static class JavaSystem
    {
        // Android ends the app's process; the device ends the app (its activities) and says so.
        public static void Exit(int status) => Android.App.Host.ExitApp(status);

        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}
