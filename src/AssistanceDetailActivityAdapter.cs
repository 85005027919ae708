using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using NorveLio.Models;

namespace NorveLio
{
    /// <summary>
    /// One row per class day: month, day and whether the student attended.
    /// </summary>
    public class AssistanceDetailActivityAdapter : BaseAdapter<TableItemAssitanceDetail>
    {
        List<TableItemAssitanceDetail> items;
        Activity context;

        public AssistanceDetailActivityAdapter(Activity context, List<TableItemAssitanceDetail> items) : base()
        {
            this.context = context;
            this.items = items;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override TableItemAssitanceDetail this[int position]
        {
            get { return items[position]; }
        }
        public override int Count
        {
            get { return items.Count; }
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            TableItemAssitanceDetail item = items[position];
            View view = convertView;
            if (view == null) // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.AssistanceDetailActivityRow, null);

            view.FindViewById<TextView>(Resource.Id.textMes).Text = item.mes;
            view.FindViewById<TextView>(Resource.Id.textDia).Text = item.numdia;
            view.FindViewById<TextView>(Resource.Id.textAsiste).Text = asiste(item.check);

            return view;
        }

        /// <summary>
        /// The service marks each day "S" (attended) or "N" (absent); any other value is shown as
        /// sent.
        /// </summary>
        string asiste(string check)
        {
            switch (check)
            {
                case "S":
                    return "Presente";
                case "N":
                    return "Ausente";
            }
            return check;
        }
    }
}
