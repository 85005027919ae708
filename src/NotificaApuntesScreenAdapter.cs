/*
 * Supplies list rows for TableItemsApuntes items. Each row is either inflated from the
 * NotificaApuntesScreenAdapter layout or recycled, then filled with the item's Titulo and
 * Tipoarchivo.
 */
using System.Collections.Generic;
using Android.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.Design.Widget;
using Newtonsoft.Json;
using Android.Net;
using Android.Graphics;
using Android.Provider;
using Android.Net.Http;
using Plugin.KeyChain;
using System.Net.Http;
using ModernHttpClient;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using NorveLio.Models;
using Java.Net;
using NorveLio.Security;
using Android.Support.V4.Content;
using Android.Support.V4.App;
using RestSharp;
using Microsoft.AppCenter.Analytics;

namespace NorveLio
{
	public class NotificaApuntesScreenAdapter : BaseAdapter<TableItemsApuntes> {

		/// <summary>
		/// The caller's list is held by reference, not copied, so later changes to it show once the
		/// list view refreshes.
		/// </summary>
		List<TableItemsApuntes> items;
		Activity context;

		public NotificaApuntesScreenAdapter(Activity context, List<TableItemsApuntes> oApunte)
		{
			this.context = context;
			this.items = oApunte;
		}

		/// <summary>
		/// The id is just the position, so an id does not follow its item if the list is reordered.
		/// </summary>
		public override long GetItemId(int position)
		{
			return position;
		}

		public override TableItemsApuntes this[int position]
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
			// Only a null convertView costs an inflation. It is inflated without a parent, so no
			// layout params come from the list.
			if (view == null)
				view = context.LayoutInflater.Inflate(Resource.Layout.NotificaApuntesScreenAdapter, null);

			// A null entry returns the view untouched, so a recycled row keeps the texts of
			// whatever item it showed last.
			if (item != null) {
				view.FindViewById<TextView> (Resource.Id.txtTituloApunte).Text = item.Titulo;
				view.FindViewById<TextView>(Resource.Id.txtfechaApunte).Text = item.Tipoarchivo;
			}
			return view;
		}
	}
}
