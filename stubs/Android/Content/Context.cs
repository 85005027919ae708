// Stand-in of Android.Content (Mono.Android): Context, ContextWrapper, Intent and friends — only the members NorveLio calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string DownloadService = "download";
        public const string LayoutInflaterService = "layout_inflater";

        public virtual Android.Views.LayoutInflater LayoutInflater => Android.Views.LayoutInflater.From(this);
        public virtual Android.Content.Res.Resources Resources => new Android.Content.Res.Resources(this);
        /// <summary>
        /// Host.App is null until the host creates the application and again after it stops, so
        /// this can give null, which an Android context does not.
        /// </summary>
        public virtual Context ApplicationContext => Android.App.Host.App;
        /// <summary>
        /// A fixed package name, whatever the app declares.
        /// </summary>
        public virtual string PackageName => "com.campus.norvelio";
        public virtual string GetString(int resId) => Resources.GetString(resId);

        /// <summary>
        /// Implicit intents only log a line and never open another app; explicit ones are queued
        /// for the UI thread.
        /// </summary>
        public virtual void StartActivity(Intent intent) => Android.App.Host.StartActivity(intent);
        public virtual void StartActivity(Type type) => StartActivity(new Intent(this, type));

        // Nothing the app asks for is needed on the device (the keyboard is never shown).
        public virtual object GetSystemService(string name) => null;
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        public ContextWrapper(Context baseContext) { this.baseContext = baseContext; }
        readonly Context baseContext;
        /// <summary>
        /// With no base passed, this falls back to the app object, where Android gives the context
        /// the wrapper was attached to.
        /// </summary>
        public virtual Context BaseContext => baseContext ?? Android.App.Host.App;
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    /// <summary>
    /// Only ClearTop changes how the host starts an activity; the other flags stay on the intent
    /// but are ignored, unlike Android.
    /// </summary>
    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1,
        ClearTask = 0x8000,
        ClearWhenTaskReset = 0x80000,
        ReorderToFront = 0x20000,
        ClearTop = 0x4000000,
        NewTask = 0x10000000,
        SingleTop = 0x20000000,
        NoHistory = 0x40000000,
    }

    public enum DialogButtonType
    {
        Positive = -1,
        Negative = -2,
        Neutral = -3,
    }

    public interface IDialogInterface
    {
        void Cancel();
        void Dismiss();
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionDial = "android.intent.action.DIAL";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent() { }
        public Intent(Context packageContext, Type type) { ComponentType = type; }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Intent o)
        {
            ComponentType = o.ComponentType; Action = o.Action; Data = o.Data; Type = o.Type; Flags = o.Flags;
            foreach (var kv in o.extras) extras[kv.Key] = kv.Value;
        }

        // The activity class this intent starts (explicit intent), or null.
        public Type ComponentType { get; set; }
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent SetClass(Context packageContext, Type type) { ComponentType = type; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }

        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, int value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, long value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, bool value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, double value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, float value) { extras[name] = value; return this; }
        public Intent PutExtra(string name, string[] value) { extras[name] = value; return this; }

        public bool HasExtra(string name) => extras.ContainsKey(name);

        // As on Android, an extra of another type reads as absent (null / the default).
        public string GetStringExtra(string name) => extras.TryGetValue(name, out var v) ? v as string : null;
        public string[] GetStringArrayExtra(string name) => extras.TryGetValue(name, out var v) ? v as string[] : null;
        public int GetIntExtra(string name, int defaultValue) => extras.TryGetValue(name, out var v) && v is int i ? i : defaultValue;
        public long GetLongExtra(string name, long defaultValue) => extras.TryGetValue(name, out var v) && v is long l ? l : defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => extras.TryGetValue(name, out var v) && v is bool b ? b : defaultValue;
        public double GetDoubleExtra(string name, double defaultValue) => extras.TryGetValue(name, out var v) && v is double d ? d : defaultValue;

        public override string ToString()
        {
            var parts = new List<string>();
            if (Action != null) parts.Add("act=" + Action);
            if (Data != null) parts.Add("dat=" + Data);
            if (Type != null) parts.Add("typ=" + Type);
            if (ComponentType != null) parts.Add("cmp=" + ComponentType.Name);
            if (extras.Count > 0) parts.Add("(has extras)");
            return "Intent { " + string.Join(" ", parts) + " }";
        }
    }
}
