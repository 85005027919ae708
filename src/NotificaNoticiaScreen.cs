/*
 * Shows one news item opened from a notification, with an image loaded by Glide. Unlike the other
 * screens here, it calls neither SetContentView nor SetSupportActionBar, so txtEmail,
 * frameLayoutControl and SupportActionBar must already exist once base.OnCreate returns.
 * MuestraDatos then reads the hash and ids from the Intent, fetches the item through
 * LlamadasWS.NoticiaSelId and fills in the title, detail, date and picture.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using NorveLio.Models;
using NorveLio.Security;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using System.Collections.Generic;
using Com.Bumptech.Glide.Load.Engine;
using Com.Bumptech.Glide;
using Microsoft.AppCenter.Analytics;

namespace NorveLio
{
	[Activity (Label = "NotificaAvisoVideoScreen", Theme="@style/Theme.DesignDemo")]			
	public class NotificaNoticiaScreen : NotificaBase
	{	
		private Activity context;	
		private string jsonnotificaciones = string.Empty;

		protected override void OnCreate (Bundle savedInstanceState) {

			base.OnCreate (savedInstanceState);
			// Kept for Glide.With, which ties the image load to this activity's lifecycle.
			context = this;
			FindViewById<TextView> (Resource.Id.txtEmail).Text = "NOTIFICACIÓN: NUEVA NOTICIA";
			// muestra el aviso en analitica
			string sClick = "Notificacion Click";
			Dictionary<string, string> Click = new Dictionary<string, string>();
			Click ["Noticia Notificacion"] = "Noticia Notificacion";
			Analytics.TrackEvent(sClick, Click);
			oView = (ViewGroup)FindViewById (Resource.Id.frameLayoutControl);
			SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.flecha);
			LinearLayout LinearPrincipal = (LinearLayout) LayoutInflater.Inflate (Resource.Layout.NotificaNoticiasScreenAdapter, null);			
			oView.AddView (LinearPrincipal);
			MuestraDatos ();
		}
		public TableItemsNotificaNoticias MuestraDatos(){
			TableItemsNotificaNoticias oNoticia= new TableItemsNotificaNoticias ();
			string sIdNoticia = string.Empty;
			sUsuarioHash = Intent.GetStringExtra("HASHUSER");
			sIdNoticia = Intent.GetStringExtra("IDNOTICIA");
			nIdNotificacion = Convert.ToInt32(Intent.GetStringExtra("IDNOTIFICACION"));
			// The NOTIFICACIONES extra is stored as raw JSON text and is not parsed here.
			jsonnotificaciones = Intent.GetStringExtra ("NOTIFICACIONES");

			LlamadasWS oWs = new LlamadasWS (sUsuarioHash);
			oNoticia = oWs.NoticiaSelId (sIdNoticia);
			// Introduce los datos de la clase en la pantalla
			oView.FindViewById<TextView> (Resource.Id.txtTituloNoticia).Text = oNoticia.Titulo;
			oView.FindViewById<TextView> (Resource.Id.txtDetalle).Text = oNoticia.Detalle;
			oView.FindViewById<TextView> (Resource.Id.txtFecha).Text = string.Format("{0:dd/MM/yyyy}", oNoticia.Fechahora);
			// Glide loads asynchronously, so the picture can appear after MuestraDatos returns.
			// DiskCacheStrategy.All caches both the source image and the resized result.
			Glide.With (context).Load (oNoticia.Urlimagen).DiskCacheStrategy (DiskCacheStrategy.All).Into (oView.FindViewById<ImageView> (Resource.Id.imgImagen));
			return oNoticia;
		}

		public override bool OnOptionsItemSelected (IMenuItem item) {
			int id = item.ItemId;
			switch (id) {
			// The up arrow takes the same onback path as the back key.
			case Android.Resource.Id.Home:
				onback ();
				return true;
			}
			return base.OnOptionsItemSelected (item);
		}
		public override void OnBackPressed(){

			onback ();
		}
	}


}
