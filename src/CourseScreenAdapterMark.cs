/*
 * List adapter that shows one course grade per row: the grade text, a background chosen by pass or
 * fail, the total, the course name and the teacher. Rows are read straight from the list passed
 * in, and GetItemId returns the position itself.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using NorveLio.Models;

namespace NorveLio
{
    public class CourseScreenAdapterMark : BaseAdapter<TableItemMark>
    {

        List<TableItemMark> items;
        Activity context;
        CourseScreenMark courseScreenMark;
        List<TableItemMark> tableItems;

        public CourseScreenAdapterMark(Activity context, List<TableItemMark> items)
        {
            this.context = context;
            this.items = items;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override TableItemMark this[int position]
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
            // Recycled rows get every field set again below, so no row keeps a value from an
            // earlier item.
            if (view == null) // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.CourseMarkCustomView, null);

            view.FindViewById<TextView>(Resource.Id.textView3).Text = decimalnota(item.nota);
            view.FindViewById<ImageView>(Resource.Id.imageView1).SetImageResource(buscaimg(item.nota));
            view.FindViewById<TextView>(Resource.Id.textView4).Text = item.notatot;
            view.FindViewById<TextView>(Resource.Id.textView1).Text = item.Heading;
            view.FindViewById<TextView>(Resource.Id.textView2).Text = item.nomprof;

            return view;
        }

        /// <summary>
        /// Adds ".0" only when the grade's text is a single character: 6 becomes "6.0", while 4.5
        /// and 10 stay as they are.
        /// </summary>
        private string decimalnota(decimal nota)
        {
            int largo = nota.ToString().Length;

            if(largo>1)
            {
                return nota.ToString();
            }
            return nota.ToString() + ".0";
        }

        /// <summary>
        /// Grades below 4.0 get the fondoicorep drawable and all others fondoicoaprob; 3.9 takes
        /// the first, 4.0 the second.
        /// </summary>
        private int buscaimg(decimal nota)
        {
            int icolor = 0;

            int icolorrep = Resource.Drawable.fondoicorep;
            int icoloraprueba = Resource.Drawable.fondoicoaprob;
            if(nota< new decimal(4.0))
            {
                icolor = icolorrep;
                return icolor;
            }
            icolor = icoloraprueba;
            return icolor;
        }

    }
}
