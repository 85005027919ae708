/*
 * Binds news items to rows with the view-holder pattern. A row's child views are looked up once
 * into a MyNewImgViewHolder. Each bind then sets three texts and starts a Glide load of the item's
 * image into the row's image view.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using NorveLio.Models;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Load.Engine;

namespace NorveLio
{
    public class NewsScreenAdapter : BaseAdapter<TableItemsNewsTitles>
    {
        List<TableItemsNewsTitles> items;
        Activity context;
        
        public NewsScreenAdapter(Activity context, List<TableItemsNewsTitles> items) : base()
        {
            this.context = context;
            this.items = items;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override TableItemsNewsTitles this[int position]
        {
            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Count; }
        }      
        
        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            MyNewImgViewHolder holder = null; 

            var item = items[position];
            View view = convertView;
            // A recycled view with no MyNewImgViewHolder in its Tag leaves holder null, so a fresh
            // row is inflated below.
            if (view != null)
                holder = view.Tag as MyNewImgViewHolder;

            if (holder == null)
            {
                holder = new MyNewImgViewHolder();
                view = context.LayoutInflater.Inflate(Resource.Layout.NewsScreenrows, null);
                holder.TextNewsTitle = view.FindViewById<TextView>(Resource.Id.textTitleNews);
                holder.TextNewsShort = view.FindViewById<TextView>(Resource.Id.textNewsShort);
                holder.TextNewsPublish = view.FindViewById<TextView>(Resource.Id.textAutor);
                holder.ImageNew = view.FindViewById<ImageView>(Resource.Id.textImageNews);

            }

            // Calling Into on an ImageView that already has a Glide request cancels the older one.
            // A reused row therefore ends up with the current item's image.
            Glide.With(context).Load(item.ImagenUri).DiskCacheStrategy(DiskCacheStrategy.All).Into(holder.ImageNew);
            holder.TextNewsTitle.Text = item.Titulo;
            holder.TextNewsShort.Text = item.Resumen;
            holder.TextNewsPublish.Text = item.Autor;
            return view;
        }
    }
}
