/*
 * Binds TableItemsExam rows for ExamActivity's list. The adapter holds the list it was given by
 * reference and uses each item's position as its id. GetView fills eight text views per row from
 * the item's fields.
 */
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using NorveLio.Models;

namespace NorveLio
{
    /// <summary>
    /// One row per exam: course, teacher, then date, room and grade of the exam and of its resit.
    /// </summary>
    public class ExamActivityAdapter : BaseAdapter<TableItemsExam>
    {
        /// <summary>
        /// The same list object the activity built; the adapter reads it on each Count and GetView
        /// call.
        /// </summary>
        List<TableItemsExam> items;
        Activity context;

        public ExamActivityAdapter(Activity context, List<TableItemsExam> items) : base()
        {
            this.context = context;
            this.items = items;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override TableItemsExam this[int position]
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
            // A recycled row already has its eight text views, so only a missing row is inflated.
            // Each field is then overwritten, so no text remains from the row's previous item.
            if (view == null) // no view to re-use, create new
                view = context.LayoutInflater.Inflate(Resource.Layout.ExamActivityRow, null);

            view.FindViewById<TextView>(Resource.Id.textClase).Text = item.nombre_clase;
            view.FindViewById<TextView>(Resource.Id.textDocente).Text = item.nomdocente;
            view.FindViewById<TextView>(Resource.Id.textFechaExa).Text = item.fecha_exa;
            view.FindViewById<TextView>(Resource.Id.textSalaExa).Text = item.sala_exa;
            view.FindViewById<TextView>(Resource.Id.textNotaExa).Text = item.notaexa;
            view.FindViewById<TextView>(Resource.Id.textFechaExaRep).Text = item.fecha_exa_rep;
            view.FindViewById<TextView>(Resource.Id.textSalaExaRep).Text = item.sala_exa_rep;
            view.FindViewById<TextView>(Resource.Id.textNotaExaRep).Text = item.notaexarep;

            return view;
        }
    }
}
