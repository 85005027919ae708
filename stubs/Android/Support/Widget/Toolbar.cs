// Stand-in of Android.Support.V7.Widget.Toolbar and Android.Support.V7.App.ActionBar (Xamarin.Android.Support.v7.AppCompat).
using Android.Content;
using Android.Content.Res;
using Android.Views;

namespace Android.Support.V7.Widget
{
    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context) { }

        // The action bar made of this toolbar by SetSupportActionBar.
        internal Android.Support.V7.App.ActionBar ActionBar { get; set; }

        // "[home: drawable/ic_list]" when the action bar shows the home/up button.
        protected internal override string ScreenText()
        {
            var bar = ActionBar;
            if (bar == null || !bar.HomeAsUp) return null;
            var icon = bar.HomeAsUpIndicator != 0 ? ResourceIds.ImageNameOf(bar.HomeAsUpIndicator) : null;
            return "[home" + (icon != null ? ": " + icon : "") + "]";
        }
    }
}

namespace Android.Support.V7.App
{
    public class ActionBar : Java.Lang.Object
    {
        /// <summary>
        /// Unlike AppCompat's ActionBar, which the activity creates, this one is built straight
        /// from a toolbar and links itself back to it, which is how Toolbar.ScreenText finds the
        /// home button.
        /// </summary>
        public ActionBar(Android.Support.V7.Widget.Toolbar toolbar)
        {
            Toolbar = toolbar;
            if (toolbar != null) toolbar.ActionBar = this;
        }

        public Android.Support.V7.Widget.Toolbar Toolbar { get; }
        public bool HomeAsUp { get; private set; }
        public bool ShowTitle { get; private set; } = true;
        public bool HomeButtonEnabled { get; private set; }
        // The drawable/mipmap id given to SetHomeAsUpIndicator.
        public int HomeAsUpIndicator { get; private set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => HomeAsUp = showHomeAsUp;
        public void SetDisplayShowTitleEnabled(bool showTitle) => ShowTitle = showTitle;
        public void SetHomeButtonEnabled(bool enabled) => HomeButtonEnabled = enabled;
        public void SetHomeAsUpIndicator(int resId) => HomeAsUpIndicator = resId;
    }
}
