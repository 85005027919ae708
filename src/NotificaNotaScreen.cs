/*
 * Shows one grade opened from a notification, built like the notice screen. It reuses the
 * NotificaAvisosScreen layout, logs an App Center event, inflates the NotificaNotasScreenAdapter
 * layout into frameLayoutControl and calls MuestraDatos. That method reads the user hash and ids
 * from the Intent, fetches the grade through LlamadasWS.NotaSelId and fills in the name, grade,
 * course and date. Up and back both end in onback.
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
	[Activity (Label = "NotificaApuntesScreen", Theme="@style/Theme.DesignDemo")]			
	public class NotificaNotaScreen : NotificaBase
	{	

			protected override void OnCreate (Bundle savedInstanceState) {

				base.OnCreate (savedInstanceState);

				SetContentView (Resource.Layout.NotificaAvisosScreen);
				Android.Support.V7.Widget.Toolbar tool = FindViewById<Android.Support.V7.Widget.Toolbar> (Resource.Id.ToolBarXml);
				SetSupportActionBar (tool);
				SupportActionBar.SetDisplayHomeAsUpEnabled (true);
				SupportActionBar.SetDisplayShowTitleEnabled (false);
				SupportActionBar.SetHomeButtonEnabled (true);
				FindViewById<TextView> (Resource.Id.txtEmail).Text = "NOTIFICACIÓN: NUEVA NOTA";
				// muestra el aviso en analitica
				string sClick = "Notificacion Click";
				Dictionary<string, string> Click = new Dictionary<string, string>();
				Click ["Notas Notificacion"] = "Notas Notificacion";
				Analytics.TrackEvent(sClick, Click);
				oView = (ViewGroup)FindViewById (Resource.Id.frameLayoutControl);
				SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.flecha);
				LinearLayout LinearPrincipal = (LinearLayout) LayoutInflater.Inflate (Resource.Layout.NotificaNotasScreenAdapter, null);			
				oView.AddView (LinearPrincipal);
				MuestraDatos ();
			}
			public TableItemsNotificaNotas MuestraDatos(){
				TableItemsNotificaNotas oNota = new TableItemsNotificaNotas ();
				string sIdNota = string.Empty;
				sUsuarioHash = Intent.GetStringExtra("HASHUSER");
				sIdNota = Intent.GetStringExtra("IDNOTA");
				// A missing IDNOTIFICACION extra becomes 0, and non-numeric text throws.
				nIdNotificacion = Convert.ToInt32(Intent.GetStringExtra("IDNOTIFICACION"));
				LlamadasWS oWs = new LlamadasWS (sUsuarioHash);
				oNota = oWs.NotaSelId (sIdNota);
				// Introduce los datos de la clase en la pantalla
				oView.FindViewById<TextView> (Resource.Id.txtNombreApunte).Text = oNota.Nomnota;
				// The grade is formatted to one decimal place, then any dot becomes a comma, so
				// 8.5 shows as 8,5. Where the current culture already writes a comma, Replace
				// finds nothing to change.
				oView.FindViewById<TextView> (Resource.Id.txtNota).Text = string.Format("{0:0.0}", oNota.Nota).Replace (".", ",");
				oView.FindViewById<TextView> (Resource.Id.txtcurso).Text = oNota.Nomcurso;
				// Same day-first, zero-padded date format as the notice screen.
				oView.FindViewById<TextView> (Resource.Id.txtfecha).Text = string.Format("{0:dd/MM/yyyy}", oNota.Fechahora);
				return oNota;
			}

			public override bool OnOptionsItemSelected (IMenuItem item) {
				int id = item.ItemId;
				switch (id) {
				// Routing the up arrow to onback gives it the same exit as the back key.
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
