/*
 * Shows a single notice opened from a notification. OnCreate sets up the toolbar, logs an App
 * Center event, inflates the notice layout into the frameLayoutControl container and then calls
 * MuestraDatos. MuestraDatos reads the user hash and ids from the launching Intent, fetches the
 * notice through LlamadasWS.AvisoSelId and fills in the title, detail, date and an optional link
 * button. Both the toolbar up arrow and the back key go to the inherited onback.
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
using Microsoft.AppCenter.Analytics;

namespace NorveLio
{
	[Activity (Label = "NotificaAvisosScreen", Theme="@style/Theme.DesignDemo")]			
	public class NotificaAvisosScreen : NotificaBase
	{	
		/// <summary>
		/// Kept in a field because the click handler runs later and must open the URL this notice
		/// carried.
		/// </summary>
		private string sUrl = string.Empty;

		protected override void OnCreate (Bundle savedInstanceState) {

			base.OnCreate (savedInstanceState);
			SetContentView (Resource.Layout.NotificaAvisosScreen);
			// Pintar el fragmento de arriba
			Android.Support.V7.Widget.Toolbar tool = FindViewById<Android.Support.V7.Widget.Toolbar> (Resource.Id.ToolBarXml);
			SetSupportActionBar (tool);
			SupportActionBar.SetDisplayHomeAsUpEnabled (true);
			SupportActionBar.SetDisplayShowTitleEnabled (false);
			SupportActionBar.SetHomeButtonEnabled (true);
			FindViewById<TextView> (Resource.Id.txtEmail).Text = "NOTIFICACIÓN: NUEVO AVISO";
			// muestra el aviso en analitica
			string sClick = "Notificacion Click";
			Dictionary<string, string> Click = new Dictionary<string, string>();
			Click ["Aviso Notificacion"] = "Aviso Notificacion";
			Analytics.TrackEvent(sClick, Click);
			// oView must be assigned before MuestraDatos runs, since every text lookup there goes
			// through it.
			oView = (ViewGroup)FindViewById (Resource.Id.frameLayoutControl);
			SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.flecha);
			LinearLayout LinearPrincipal = (LinearLayout) LayoutInflater.Inflate (Resource.Layout.NotificaAvisosScreenAdapter, null);

			oView.AddView (LinearPrincipal);
			MuestraDatos ();
		}
		public TableItemsNotificaAvisos MuestraDatos(){
			TableItemsNotificaAvisos oAviso = new TableItemsNotificaAvisos ();
			string sIdAviso = string.Empty;
			sUsuarioHash = Intent.GetStringExtra("HASHUSER");
			sIdAviso = Intent.GetStringExtra("IDAVISO");
			// Convert.ToInt32 gives 0 when the extra is missing and throws on non-numeric text.
			nIdNotificacion = Convert.ToInt32(Intent.GetStringExtra("IDNOTIFICACION"));

			LlamadasWS oWs = new LlamadasWS (sUsuarioHash);
			oAviso = oWs.AvisoSelId (sIdAviso);
			// Introduce los datos de la clase en la pantalla
			oView.FindViewById<TextView> (Resource.Id.txtTituloAviso).Text = oAviso.Titulo;
			oView.FindViewById<TextView> (Resource.Id.txtDetalle).Text = oAviso.Detalle;
			// Day-first with two-digit day and month: day 5 of month 3 shows as 05/03/ followed by
			// the four-digit year.
			oView.FindViewById<TextView> (Resource.Id.txtFecha).Text = string.Format("{0:dd/MM/yyyy}", oAviso.Fechahora);
			sUrl = oAviso.Url;
			// A null or empty URL hides the button.
			if (!string.IsNullOrEmpty(sUrl)) {
				Button btnUrl = FindViewById<Button> (Resource.Id.btnUrl);
				btnUrl.Click += btnUrl_Click;
			} else {
				// Gone also removes the button's space from the layout, unlike Invisible.
				FindViewById<Button> (Resource.Id.btnUrl).Visibility = ViewStates.Gone;
			}
			return oAviso;
		}

		void btnUrl_Click (object sender, EventArgs e)
		{
			// ActionView lets Android choose an app for the URI. StartActivity throws if no
			// installed app can handle it.
			Android.Net.Uri SitioWeb =Android.Net.Uri.Parse (sUrl);
			Intent SigPantalla = new Intent (Intent.ActionView, SitioWeb);
			StartActivity (SigPantalla);
		}
		public override bool OnOptionsItemSelected (IMenuItem item) {
			int id = item.ItemId;
			switch (id) {
			// The up arrow behaves exactly like the back key, and returning true stops further
			// handling of the item.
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
