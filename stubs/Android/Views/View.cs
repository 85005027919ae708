// Stand-in of Android.Views (Mono.Android): View, ViewGroup and the view enums, only the members NorveLio and the device call.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum GravityFlags { Start = 8388611, End = 8388613 }

    // Activity attribute WindowSoftInputMode.
    [Flags]
    public enum SoftInput { AdjustResize = 16, AdjustPan = 32 }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        ViewGroup parent;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public virtual int Id { get; set; } = NoId;
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public Java.Lang.Object Tag { get; set; }
        internal ViewGroup Parent => parent;
        public int MinimumHeight { get; private set; }

        // The @+id name from the layout file (kept even when the app's Resource class lacks it).
        public string IdName { get; set; }

        // Background drawable resource (layout android:background or SetBackgroundResource).
        public int BackgroundResource { get; private set; }

        // The window token an InputMethodManager hides the keyboard from (none on this device).
        public object WindowToken => null;

        // Visible with all its ancestors.
        public bool IsShown => Visibility == ViewStates.Visible && (parent == null || parent.IsShown);

        public event EventHandler Click;
        public event EventHandler<TouchEventArgs> Touch;

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public void SetBackgroundResource(int resid) => BackgroundResource = resid;
        public void SetMinimumHeight(int minHeight) { MinimumHeight = minHeight; }

        // Depth-first, this view first; throws when the view found is not a T (as JavaCast does).
        public T FindViewById<T>(int id) where T : View
        {
            var v = FindViewById(id);
            if (v == null) return null;
            if (v is T t) return t;
            throw new InvalidCastException("View #" + (v.IdName ?? ResourceIds.NameOf(id) ?? id.ToString()) +
                " is a " + v.GetType().FullName + ", not a " + typeof(T).FullName);
        }

        public View FindViewById(int id)
        {
            if (id == NoId) return null;
            return Find(v => v.Id == id, false);
        }

        // By the id's name (Resource.Id member or layout @+id name), for the device: a shown view first.
        public View FindViewWithName(string idName)
        {
            if (string.IsNullOrEmpty(idName)) return null;
            bool Match(View v) => v.IdName == idName || (v.Id != NoId && v.IdName == null && ResourceIds.NameOf("id", v.Id) == idName);
            return Find(v => Match(v), true) ?? Find(v => Match(v), false);
        }

        internal View Find(Predicate<View> match, bool shownOnly)
        {
            if (shownOnly && Visibility != ViewStates.Visible) return null;
            if (match(this)) return this;
            if (this is ViewGroup g)
                foreach (var c in g.Children)
                {
                    var f = c.Find(match, shownOnly);
                    if (f != null) return f;
                }
            return null;
        }

        // A tap: Touch gets Down then Up (Handled starts false for each); Click follows unless a
        // Touch handler set Handled. Returns true when the view was clicked.
        public bool PerformClick()
        {
            if (!Enabled) return false;
            long now = System.Environment.TickCount64;
            bool downHandled = RaiseTouch(MotionEvent.Obtain(now, now, MotionEventActions.Down, 0, 0, 0));
            bool upHandled = RaiseTouch(MotionEvent.Obtain(now, now + 50, MotionEventActions.Up, 0, 0, 0));
            if (downHandled || upHandled) return false;
            OnClickAction();
            Click?.Invoke(this, EventArgs.Empty);
            return true;
        }

        // What the view itself does on a click before its Click handlers (CheckBox toggles, a FAB menu opens).
        protected virtual void OnClickAction() { }

        bool RaiseTouch(MotionEvent e)
        {
            var h = Touch;
            if (h == null) return false;
            var args = new TouchEventArgs(false, e);
            h(this, args);
            return args.Handled;
        }

        // No layout geometry here: the event goes to this view's Touch handlers.
        public virtual bool DispatchTouchEvent(MotionEvent ev) => RaiseTouch(ev);

        public bool Post(Action action)
        {
            Host.Post(action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Host.PostDelayed(action, delayMillis);
            return true;
        }

        internal void SetParent(ViewGroup g) { parent = g; }

        // ---- inflation ----

        // Reads this view's attributes from its layout element.
        protected internal virtual void OnInflate(XElement e, LayoutInflater inflater)
        {
            var id = LayoutInflater.Attr(e, "id");
            var r = ResourceFiles.ParseReference(id);
            if (r != null)
            {
                IdName = r.Value.name;
                Id = r.Value.framework ? FrameworkId(r.Value.name) : ResourceIds.IdOf("id", r.Value.name);
                if (Id == 0) Id = NoId;
            }
            switch (LayoutInflater.Attr(e, "visibility"))
            {
                case "gone": Visibility = ViewStates.Gone; break;
                case "invisible": Visibility = ViewStates.Invisible; break;
            }
            if (LayoutInflater.Attr(e, "enabled") == "false") Enabled = false;
            var bg = ResourceFiles.ParseReference(LayoutInflater.Attr(e, "background"));
            if (bg != null && !bg.Value.framework) BackgroundResource = ResourceIds.IdOf(bg.Value.kind, bg.Value.name);
        }

        // @android:id/x: the framework value of Android.Resource.Id (home, list...).
        static int FrameworkId(string name)
        {
            var t = typeof(View).Assembly.GetType("Android.Resource+Id");
            if (t == null || name.Length == 0) return NoId;
            var pascal = string.Concat(Array.ConvertAll(name.Split('_'), s => s.Length == 0 ? s : char.ToUpperInvariant(s[0]) + s.Substring(1)));
            var f = t.GetField(pascal);
            return f != null && f.FieldType == typeof(int) ? (int)f.GetValue(null) : NoId;
        }

        // Called once the view and its children are inflated.
        protected internal virtual void OnFinishInflate() { }

        // ---- screen printing ----

        // The text after "TypeName #id: " (null when the view shows none).
        protected internal virtual string ScreenText() => null;

        // Printed even without id and text (lists, menus).
        protected internal virtual bool AlwaysPrinted => false;

        // What is printed under the view's line: children, list rows, menu items.
        protected internal virtual void PrintContent(ScreenPrinter.Writer w, int depth) { }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        internal IReadOnlyList<View> Children => children;
        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public virtual void AddView(View child)
        {
            if (child == null) throw new ArgumentNullException(nameof(child));
            if (child.Parent != null)
                throw new InvalidOperationException("The specified child already has a parent. You must call RemoveView() on the child's parent first.");
            children.Add(child);
            child.SetParent(this);
        }

        protected internal override void PrintContent(ScreenPrinter.Writer w, int depth)
        {
            foreach (var c in children) w.Print(c, depth);
        }
    }
}
