/*
 * Fills each grid cell of ImageGalleryActivity with an image that Glide loads from the item's url.
 * GetView inflates a cell only when Android has none to reuse, then starts a Glide load into its
 * ImageView.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using NorveLio.Models;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Load.Engine;

namespace NorveLio
{
    /// <summary>
    /// One grid cell per campus image, loaded through Glide as the news rows are.
    /// </summary>
    public class ImageGalleryActivityAdapter : BaseAdapter<ImgItemsModel>
    {
        List<ImgItemsModel> items;
        Activity context;

        public ImageGalleryActivityAdapter(Activity context, List<ImgItemsModel> items) : base()
        {
            this.context = context;
            this.items = items;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override ImgItemsModel this[int position]
        {
            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = items[position];
            View view = convertView;
            if (view == null) // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.ImageGalleryActivityRow, null);

            // DiskCacheStrategy.All keeps both the downloaded original and the resized image on
            // disk, so scrolling back does not download them again. Loading into a recycled
            // ImageView replaces Glide's earlier request for that view.
            Glide.With(context).Load(item.url).DiskCacheStrategy(DiskCacheStrategy.All).Into(view.FindViewById<ImageView>(Resource.Id.imageGallery));

            return view;
        }
    }
}
