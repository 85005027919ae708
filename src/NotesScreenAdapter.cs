/*
 * Binds note items to grid cells from NotesScreenRow, each with three texts and an icon resource.
 * A layout is inflated only when no recycled view is given.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using NorveLio.Models;

namespace NorveLio
{
    public class NotesScreenAdapter : BaseAdapter<TableItemNotes>
    {
        List<TableItemNotes> items;
        Activity context;
        public NotesScreenAdapter(Activity context, List<TableItemNotes> items) : base()
        {
            this.context = context;
            this.items = items;
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Returns null for every position; the typed item is read through the indexer instead.
            return null;
        }
        public override long GetItemId(int position)
        {
            return position;
        }
        public override TableItemNotes this[int position]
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
            if (view == null) 
                view = context.LayoutInflater.Inflate(Resource.Layout.NotesScreenRow, null);
            view.FindViewById<TextView>(Resource.Id.Text).Text = item.Heading;
            view.FindViewById<TextView>(Resource.Id.Text2).Text = item.SubHeading;
            view.FindViewById<TextView>(Resource.Id.Text3).Text = item.FechaCurso;
            // ImageResourceId is a mipmap id that NotesScreen's switch sets for every item it
            // adds.
            view.FindViewById<ImageView>(Resource.Id.Image).SetImageResource(item.ImageResourceId);
            return view;
        }
    }
}
