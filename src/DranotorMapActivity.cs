/*
 * Shows the campus map image under the shared menu, and on back returns to OptionMenu with the
 * user code.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

namespace NorveLio
{
    [Activity(Label = "DranotorMapActivity", Theme = "@style/Theme.DesignDemo")]
    public class DranotorMapActivity : ActivityDRANOTORBaseMenu
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.DranotorMapActivity);
            CargaMenu();

            FindViewById<ImageView>(Resource.Id.imageMap).SetImageResource(Resource.Drawable.mapacampus);
        }

        public override void OnBackPressed()
        {
            Intent newActivity = new Intent(this, typeof(OptionMenu));
            // ClearTop finishes the activities above an existing OptionMenu instead of stacking a
            // new one; HASHUSER carries the user code back.
            newActivity.AddFlags(ActivityFlags.ClearTop);
            newActivity.PutExtra("HASHUSER", CodigoCrypt);
            StartActivity(newActivity);
            OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }
    }
}
