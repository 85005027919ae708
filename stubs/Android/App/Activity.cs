// Stand-in of Android.App.Activity and Android.App.Application (Mono.Android): the lifecycle the device drives,
// content view, lookups and navigation — only the members NorveLio calls.
using System;
using System.Reflection;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        public Application() { }
        public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }

        // The app object (Android's Application.getApplicationContext from anywhere).
        public static Context Context => Host.App;

        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
    }

    public class ContextThemeWrapper : ContextWrapper
    {
    }

    public class Activity : ContextThemeWrapper
    {
        bool resumed;

        public Activity() { }

        public Intent Intent { get; set; }
        public string Title { get; set; }
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed { get; private set; }
        public Application Application => Host.App;
        public string LocalClassName => GetType().Name;

        public View ContentView { get; private set; }

        // [Activity(NoHistory = true)]: leaves the back stack once another activity starts above it.
        public bool NoHistory => GetType().GetCustomAttribute<ActivityAttribute>(true)?.NoHistory ?? false;

        // ---- lifecycle (the host calls the Perform* methods on the UI thread) ----
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState) => OnCreate(savedInstanceState);
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }

        /// <summary>
        /// The saved state given to OnCreate is always null in this stub, whereas Android passes
        /// the saved bundle when an activity is recreated.
        /// </summary>
        internal void PerformCreate() { OnCreate(null); OnStart(); }
        internal void PerformResume() { if (resumed || IsDestroyed) return; resumed = true; OnResume(); }
        internal void PerformPause() { if (!resumed) return; resumed = false; OnPause(); }
        internal void PerformDestroy() { if (IsDestroyed) return; IsFinishing = true; IsDestroyed = true; OnStop(); OnDestroy(); }

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Host.Finish(this);
        }

        public virtual void OnBackPressed() => Finish();

        public void RunOnUiThread(Action action)
        {
            if (Host.IsUiThread) action();
            else Host.Post(action);
        }

        /// <summary>
        /// Empty in this stub, so no animation runs; on Android the given enter and exit animations
        /// play for the transition.
        /// </summary>
        public virtual void OverridePendingTransition(int enterAnim, int exitAnim) { }

        // ---- content ----
        public virtual void SetContentView(int layoutResID) => ContentView = LayoutInflater.Inflate(layoutResID, null);
        public virtual void SetContentView(View view) => ContentView = view;

        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);
        public View FindViewById(int id) => ContentView?.FindViewById<View>(id);

        /// <summary>
        /// Always null in this stub; Android returns the view that has focus in the window.
        /// </summary>
        public virtual View CurrentFocus => null;

        // ---- menus and touch ----
        public virtual MenuInflater MenuInflater => new MenuInflater(this);
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual bool DispatchTouchEvent(MotionEvent ev) => ContentView?.DispatchTouchEvent(ev) ?? false;
    }
}
