/*
 * Binds TableItemsNotifications rows for NotificationScreen's list, reusing a row view when
 * Android passes one and inflating NotificationScreenRow otherwise; item ids are positions.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using NorveLio.Models;

namespace NorveLio
{
    /// <summary>
    /// One row per notification: title, detail, date, and whether it was read (Estado "0" is
    /// unread).
    /// </summary>
    public class NotificationScreenAdapter : BaseAdapter<TableItemsNotifications>
    {
        List<TableItemsNotifications> items;
        Activity context;

        public NotificationScreenAdapter(Activity context, List<TableItemsNotifications> items) : base()
        {
            this.context = context;
            this.items = items;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override TableItemsNotifications this[int position]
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
                view = context.LayoutInflater.Inflate(Resource.Layout.NotificationScreenRow, null);

            view.FindViewById<TextView>(Resource.Id.textTitulo).Text = item.Titulo;
            view.FindViewById<TextView>(Resource.Id.textDetalle).Text = item.Detalle;
            // dd/MM/yyyy gives day, month and four-digit year, as in 05/03/2021, when Fecha is a
            // date; a string value is shown as it is. The slash is the current culture's date
            // separator.
            view.FindViewById<TextView>(Resource.Id.textFecha).Text = string.Format("{0:dd/MM/yyyy}", item.Fecha);
            // Any Estado other than "0", null included, is shown as read.
            view.FindViewById<TextView>(Resource.Id.textEstado).Text = item.Estado == "0" ? "No leída" : "Leída";

            return view;
        }
    }
}
