/*
 * Base activity for the app's screens. Each subclass that calls base.OnCreate starts App Center
 * with Analytics and Crashes before its own setup. FinProceso is an empty virtual hook that
 * subclasses may override.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace NorveLio
{
        public class ActivityDRANOTORBase : AppCompatActivity
        {
            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                AppCenter.Start(Vars.s_IDAppCenter, typeof(Analytics), typeof(Crashes));
            }

            public virtual void FinProceso() { }
        }
}
