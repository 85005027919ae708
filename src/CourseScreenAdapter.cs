/*
 * Binds course row items to list rows. Each position fills four text views of a
 * CustomCourseScreenRow layout, inflating it only when no recycled view is given. The item list is
 * held by reference, not copied.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using NorveLio.Models;

namespace NorveLio
{
    public class CourseScreenAdapter : BaseAdapter<TableItemCourses>
    {
        List<TableItemCourses> items;
        Activity context;
        public CourseScreenAdapter(Activity context, List<TableItemCourses> items) : base()
        {
            this.context = context;
            this.items = items;
        }
        public override long GetItemId(int position)
        {
            // The row position doubles as the item id, so ids follow the order of the list.
            return position;
        }
        public override TableItemCourses this[int position]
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
            // A recycled row already has the right layout, so only its texts are overwritten. No
            // holder is kept, so FindViewById runs four times on every call.
            if (view == null) 
                view = context.LayoutInflater.Inflate(Resource.Layout.CustomCourseScreenRow, null);
            view.FindViewById<TextView>(Resource.Id.textTitle).Text = item.Heading;
            view.FindViewById<TextView>(Resource.Id.textSubTitle).Text = item.SubHeading;
            view.FindViewById<TextView>(Resource.Id.textDate).Text = item.FechaCurso;
            view.FindViewById<TextView>(Resource.Id.textCantNotas).Text = item.CantiItems;
            return view;
        }
    }
}
