/*
 * Binds grade rows to list items. GetView reuses a recycled view or inflates MarkItemDetail, then
 * fills the row number, activity text, weight and grade, with an icon chosen by the grade. The
 * helpers format the values: buscaimg splits at grade 4, decimalnota appends ".0" to one-character
 * grades, and buscaporcentaje hides weights that are not positive.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Text;
using Android.Text.Style;

using Android.Views;
using Android.Widget;
using Android.Text.Method;
using Android.Content.Res;

using NorveLio.Models;

namespace NorveLio
{
    //comprueba que los datos que refrescan el listview
    public class MarkDetailActivityAdapter : BaseAdapter<TableItemMarkDetail>
    {
        /// <summary>
        /// The same list instance the activity passes in; Count and the indexer read it directly.
        /// </summary>
        List<TableItemMarkDetail> items;
        Activity context;

        private CourseScreenMark courseScreenMark;
        private List<TableItemMarkDetail> tableItems;


        public MarkDetailActivityAdapter(Activity context, List<TableItemMarkDetail> items) : base()
        {
            this.context = context;
            this.items = items;
        }

        /// <summary>
        /// Ids are the row positions.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override TableItemMarkDetail this[int position]
        {
            get { return items[position]; }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            TableItemMarkDetail item = items[position];

            View view = convertView;
            // Inflates only when no recycled view is offered. A reused view has every field
            // overwritten below, so no stale values remain.
            if (view == null)
                view = context.LayoutInflater.Inflate(Resource.Layout.MarkItemDetail, null);

            view.FindViewById<ImageView>(Resource.Id.imageNotas).SetImageResource(buscaimg(item.notap));
            view.FindViewById<TextView>(Resource.Id.txtViewPonderado).Text = buscaporcentaje(item.porcentaje);
            view.FindViewById<TextView>(Resource.Id.textActividad).Text = item.programacion;
            view.FindViewById<TextView>(Resource.Id.textNota).Text = decimalnota(item.notap);
            view.FindViewById<TextView>(Resource.Id.textContador).Text = item.contador;

            return view;
        }


        int buscaimg(decimal nota)
        {
            int nimg = 0;
            int imgReprobada = Resource.Mipmap.Mark25;
            int imgAprobada = Resource.Mipmap.Mark4n;

            // Grades below 4 get the Mark25 image and 4 or above get Mark4n, so 3.9 gives Mark25
            // and 4.0 gives Mark4n.
            if (nota < 4)
            {
                nimg = imgReprobada;
            }
            else
            {
                nimg = imgAprobada;
            }

            return nimg;
        }


        string decimalnota(decimal nota)
        {
            int largo = nota.ToString().Length;

            // Only a one-character text gets ".0": 5 shows as "5.0", while 5.5 and 10 are shown as
            // they are.
            if (largo > 1)
            {
                return nota.ToString();
            }
            return nota.ToString() + ".0";
        }



        string buscaporcentaje(int porcentaje)
        {
            // A weight of 30 shows as "30%"; zero or a negative weight shows nothing.
            if (porcentaje > 0)
            {
                return porcentaje.ToString() + "%";
            }

            return "";
        }
    }
}
