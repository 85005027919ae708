/*
 * Shows a grid of campus images under the shared menu, and on back returns to OptionMenu with the
 * user code.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using NorveLio.Models;

namespace NorveLio
{
    [Activity(Label = "ImageGalleryActivity", Theme = "@style/Theme.DesignDemo")]
    public class ImageGalleryActivity : ActivityDRANOTORBaseMenu
    {
        GridView gridView;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ImageGalleryActivity);
            CargaMenu();

            gridView = FindViewById<GridView>(Resource.Id.gridView);
            // The list comes from ImgItemsModel.thumbs with no loading task, so the grid is bound
            // right here rather than in FinProceso.
            gridView.Adapter = new ImageGalleryActivityAdapter(this, ImgItemsModel.thumbs());
        }

        public override void OnBackPressed()
        {
            Intent newActivity = new Intent(this, typeof(OptionMenu));
            newActivity.AddFlags(ActivityFlags.ClearTop);
            newActivity.PutExtra("HASHUSER", CodigoCrypt);
            StartActivity(newActivity);
            OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }
    }
}
