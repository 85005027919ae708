// Stand-in of Android.Support.V4.Widget.DrawerLayout, Android.Support.V4.View.GravityCompat and
// Android.Support.Design.Widget.NavigationView (Xamarin.Android.Support libraries): drawer state and the navigation menu.
using System;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Views;

namespace Android.Support.V4.View
{
    public static class GravityCompat
    {
        public const int Start = 8388611;
        public const int End = 8388613;
    }
}

namespace Android.Support.V4.Widget
{
    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context) { }

        public bool DrawerOpen { get; private set; }

        /// <summary>
        /// The gravity is ignored and the flag flips at once, whereas Android's DrawerLayout opens
        /// only the drawer on that edge, with an animation.
        /// </summary>
        public void OpenDrawer(int gravity) => DrawerOpen = true;
        public void CloseDrawers() => DrawerOpen = false;

        protected internal override string ScreenText() => DrawerOpen ? "[drawer open]" : "[drawer closed]";
    }
}

namespace Android.Support.Design.Widget
{
    public class NavigationView : Android.Widget.FrameLayout
    {
        readonly SimpleMenu menu = new SimpleMenu();

        public NavigationView(Context context) : base(context) { }

        public IMenu Menu => menu;
        public ColorStateList ItemIconTintList { get; set; }

        public event EventHandler<NavigationItemSelectedEventArgs> NavigationItemSelected;

        public class NavigationItemSelectedEventArgs : EventArgs
        {
            public NavigationItemSelectedEventArgs(bool handled, IMenuItem menuItem)
            {
                Handled = handled;
                MenuItem = menuItem;
            }
            public bool Handled { get; set; }
            public IMenuItem MenuItem { get; }
        }

        // A tap on the menu item ITEMID.
        public void PerformItemSelected(int itemId)
        {
            var item = menu.FindItem(itemId) ?? throw new ArgumentException("No item #" + (ResourceIds.NameOf(itemId) ?? itemId.ToString()) + " in the navigation menu");
            NavigationItemSelected?.Invoke(this, new NavigationItemSelectedEventArgs(true, item));
        }

        protected internal override void OnInflate(XElement e, LayoutInflater inflater)
        {
            base.OnInflate(e, inflater);
            // app:headerLayout is inflated as the first child, so FindViewById finds its views.
            var header = ResourceFiles.ParseReference(LayoutInflater.AnyAttr(e, "headerLayout"));
            if (header != null) inflater.InflateByName(header.Value.name, this, true);
            var m = ResourceFiles.ParseReference(LayoutInflater.AnyAttr(e, "menu"));
            if (m != null) MenuInflater.Fill(ResourceFiles.Load("menu", m.Value.name).Root, menu, 0);
        }

        protected internal override bool AlwaysPrinted => true;

        protected internal override void PrintContent(ScreenPrinter.Writer w, int depth)
        {
            base.PrintContent(w, depth);
            menu.Print(w, depth);
        }
    }
}
