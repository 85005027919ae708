// Stand-in of Android.Views.LayoutInflater (Mono.Android): builds a view tree from Resources/layout/NAME.xml.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        public LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var doc = ResourceFiles.Load("layout", resource);
            return InflateDocument(doc, root, attachToRoot);
        }

        View InflateDocument(XDocument doc, ViewGroup root, bool attachToRoot)
        {
            var el = doc.Root;
            if (el.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                    throw new InvalidOperationException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                InflateChildren(el, root);
                return root;
            }
            var view = CreateView(el);
            // When a root is given but not attached, Android still uses it to build the view's
            // layout params; here it is not used at all.
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        // A layout by its file name (used for <include> and headers).
        internal View InflateByName(string name, ViewGroup root, bool attachToRoot)
            => InflateDocument(ResourceFiles.Load("layout", name), root, attachToRoot);

        View CreateView(XElement e)
        {
            var tag = e.Name.LocalName;
            if (tag == "view") tag = (string)e.Attribute("class") ?? "View";
            // An unknown tag gives a plain ViewGroup or View here, where Android's inflater throws
            // an InflateException.
            var type = ResolveType(tag) ?? (e.HasElements ? typeof(ViewGroup) : typeof(View));
            var view = (View)Activator.CreateInstance(type, Context);
            view.OnInflate(e, this);
            if (view is ViewGroup g) InflateChildren(e, g);
            view.OnFinishInflate();
            return view;
        }

        void InflateChildren(XElement parentElement, ViewGroup parent)
        {
            foreach (var c in parentElement.Elements())
            {
                switch (c.Name.LocalName)
                {
                    case "include": Include(c, parent); break;
                    // These elements are dropped, whereas Android gives focus to the parent or
                    // sets a tag on it.
                    case "requestFocus":
                    case "tag":
                        break;
                    default: parent.AddView(CreateView(c)); break;
                }
            }
        }

        void Include(XElement e, ViewGroup parent)
        {
            var r = ResourceFiles.ParseReference((string)e.Attribute("layout"));
            if (r == null) throw new InvalidOperationException("<include> without a layout: " + e);
            var doc = ResourceFiles.Load("layout", r.Value.name);
            if (doc.Root.Name.LocalName == "merge")
            {
                InflateChildren(doc.Root, parent);
                return;
            }
            var view = CreateView(doc.Root);
            // The include's own id and visibility override the included root's.
            var id = ResourceFiles.ParseReference(Attr(e, "id"));
            if (id != null)
            {
                view.IdName = id.Value.name;
                var v = ResourceIds.IdOf("id", id.Value.name);
                view.Id = v == 0 ? View.NoId : v;
            }
            switch (Attr(e, "visibility"))
            {
                case "gone": view.Visibility = ViewStates.Gone; break;
                case "invisible": view.Visibility = ViewStates.Invisible; break;
                case "visible": view.Visibility = ViewStates.Visible; break;
            }
            // Only id and visibility are carried over, whereas Android also applies the include's
            // layout_width and layout_height to the included root.
            parent.AddView(view);
        }

        // ---- element name -> stand-in class ----

        static readonly ConcurrentDictionary<string, Type> types = new ConcurrentDictionary<string, Type>();

        static readonly (string java, string net)[] known =
        {
            ("android.support.v7.widget.Toolbar", "Android.Support.V7.Widget.Toolbar"),
            ("androidx.appcompat.widget.Toolbar", "Android.Support.V7.Widget.Toolbar"),
            ("android.support.design.widget.NavigationView", "Android.Support.Design.Widget.NavigationView"),
            ("com.google.android.material.navigation.NavigationView", "Android.Support.Design.Widget.NavigationView"),
            ("android.support.v4.widget.DrawerLayout", "Android.Support.V4.Widget.DrawerLayout"),
            ("androidx.drawerlayout.widget.DrawerLayout", "Android.Support.V4.Widget.DrawerLayout"),
            ("com.github.clans.fab.FloatingActionMenu", "Clans.Fab.FloatingActionMenu"),
            ("com.github.clans.fab.FloatingActionButton", "Clans.Fab.FloatingActionButton"),
            ("android.support.design.widget.FloatingActionButton", "Android.Support.Design.Widget.FloatingActionButton"),
            ("com.google.android.material.floatingactionbutton.FloatingActionButton", "Android.Support.Design.Widget.FloatingActionButton"),
        };

        static readonly string[] plainNamespaces = { "Android.Widget.", "Android.Views.", "Android.Webkit." };

        static readonly string[] suffixes =
        {
            "ImageButton", "ImageView", "EditText", "TextView", "CheckBox", "Button", "ListView", "GridView",
            "WebView", "LinearLayout", "RelativeLayout", "FrameLayout", "ScrollView", "ProgressBar",
        };

        // Plain names (TextView) in Android.Widget/Views/Webkit; qualified Java names to the matching stand-in
        // (android.support.v7.widget.Toolbar -> Android.Support.V7.Widget.Toolbar) or an app class; null when unknown.
        internal static Type ResolveType(string tag) => types.GetOrAdd(tag, FindType);

        static Type FindType(string tag)
        {
            var asm = typeof(View).Assembly;
            if (!tag.Contains('.'))
                return plainNamespaces.Select(ns => ViewType(asm.GetType(ns + tag))).FirstOrDefault(t => t != null);

            foreach (var (java, net) in known)
                if (java == tag) { var t = ViewType(asm.GetType(net)); if (t != null) return t; }

            var parts = tag.Split('.');
            var pascal = string.Join(".", parts.Select(p => p.Length == 0 ? p : char.ToUpperInvariant(p[0]) + p.Substring(1)));
            var found = ViewType(asm.GetType(pascal));
            if (found != null) return found;

            var app = Android.App.Host.AppAssembly;
            if (app != null)
            {
                found = app.GetTypes().Where(t => string.Equals(t.FullName, tag, StringComparison.OrdinalIgnoreCase))
                           .Select(ViewType).FirstOrDefault(t => t != null);
                if (found != null) return found;
            }

            // If the exact names fail, the last name part is retried alone, without an AppCompat
            // prefix, and then by a known widget suffix. For example, com.x.RoundImageView, if no
            // RoundImageView class exists, resolves to ImageView. Android would throw for a class
            // it cannot load.
            var last = parts[parts.Length - 1];
            if (last.StartsWith("AppCompat")) last = last.Substring("AppCompat".Length);
            found = FindType(last);
            if (found != null) return found;
            var suffix = suffixes.FirstOrDefault(s => last.EndsWith(s, StringComparison.Ordinal));
            return suffix == null ? null : FindType(suffix);
        }

        static Type ViewType(Type t)
            => t != null && typeof(View).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(new[] { typeof(Context) }) != null ? t : null;

        // ---- attributes ----

        // android:NAME
        public static string Attr(XElement e, string name) => (string)e.Attribute(ResourceFiles.AndroidNs + name);

        // NAME in any namespace but tools: (app:menu, fab:fab_label...).
        public static string AnyAttr(XElement e, string name)
            => e.Attributes().Where(a => a.Name.LocalName == name && a.Name.Namespace != ResourceFiles.ToolsNs)
                .Select(a => a.Value).FirstOrDefault();
    }
}
