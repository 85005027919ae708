/*
 * Binds a list of attendance rows to a ListView, where each row shows five status icons, five text
 * labels, the class name and a 1-based sequence number. GetView reuses the recycled row when the
 * list offers one and otherwise inflates the row layout. buscaimg turns each single-letter status
 * code into a drawable id for the icons.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using NorveLio.Models;

namespace NorveLio
{
    public class CourseScreenAdapterAssistance : BaseAdapter<TableItemAssitance>
    {
        /// <summary>
        /// The caller's list, kept by reference, so Count, the indexer and GetView all read its
        /// current contents.
        /// </summary>
        List<TableItemAssitance> items;
        Activity context;
        CourseScreenAssistance courseScreenAssistance;
        List<TableItemAssitance> tableItems;

        public CourseScreenAdapterAssistance(Activity context, List<TableItemAssitance> items) : base()
        {
            this.context = context;
            this.items = items;
        }

        /// <summary>
        /// The id is just the position, so ids follow the order of the list rather than staying
        /// tied to an entry.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override TableItemAssitance this[int position]
        {
            get { return items[position]; }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            TableItemAssitance item = items[position];
            View view = convertView;

            if (view == null) // no view to re-use, create new
                view = context.LayoutInflater.Inflate(NorveLio.Resource.Layout.CourseAssistanceList, null);
            
            // Every slot is set on each call, whether the row is new or recycled, because a
            // recycled row still holds the values of the item it showed before.
            view.FindViewById<ImageView>(Resource.Id.img1).SetImageResource(buscaimg(item.codmes1));
            view.FindViewById<ImageView>(Resource.Id.img2).SetImageResource(buscaimg(item.codmes2));
            view.FindViewById<ImageView>(Resource.Id.img3).SetImageResource(buscaimg(item.codmes3));
            view.FindViewById<ImageView>(Resource.Id.img4).SetImageResource(buscaimg(item.codmes4));
            view.FindViewById<ImageView>(Resource.Id.img5).SetImageResource(buscaimg(item.codmes5));

            view.FindViewById<TextView>(Resource.Id.txt1).Text = item.smes1;
            view.FindViewById<TextView>(Resource.Id.txt2).Text = item.smes2;
            view.FindViewById<TextView>(Resource.Id.txt3).Text = item.smes3;
            view.FindViewById<TextView>(Resource.Id.txt4).Text = item.smes4;
            view.FindViewById<TextView>(Resource.Id.txt5).Text = item.smes5;

            view.FindViewById<TextView>(Resource.Id.nombreclase).Text = item.claseprof;
            // The shown number is the position plus one, so the first row displays 1.
            view.FindViewById<TextView>(Resource.Id.numasistencia).Text = (position+1).ToString(); 

            return view;
        }

        /// <summary>
        /// Maps a status code to a drawable id: R, A, V and G each pick their own image. Any other
        /// code leaves the result at 0, and so does null, which matches no case of a string switch.
        /// </summary>
        int buscaimg(string CodMes)
        {
            int idimg = 0;

            int imgAus = Resource.Drawable.image_aus;
            int imgRet = Resource.Drawable.image_ret;
            int imgVim = Resource.Drawable.image_vim;
            int imgNull = Resource.Drawable.image_null;

            switch (CodMes)
            {
                case "R":
                    idimg = imgRet;
                    break;
                case "A":
                    idimg = imgAus;
                    break;
                case "V":
                    idimg = imgVim;
                    break;
                case "G":
                    idimg = imgNull;
                    break;
            }

            return idimg;

        }
    }

}
