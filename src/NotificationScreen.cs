/*
 * Lists the student's notifications under the shared menu and opens one on tap. OnCreate wires the
 * click handler and starts a CargaNotificaciones task with the user code. The task hands its list
 * back through the CargaNotificaciones method, which binds it. A tap serializes the whole list and
 * passes it, with the tapped notification's id, to OpenNotification. Back returns to OptionMenu.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Newtonsoft.Json;
using NorveLio.Models;
using NorveLio.Classes;

namespace NorveLio
{
    [Activity(Label = "NotificationScreen", Theme = "@style/Theme.DesignDemo")]
    public class NotificationScreen : ActivityDRANOTORBaseMenu
    {
        ListView listView;
        List<TableItemsNotifications> tableItems = new List<TableItemsNotifications>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.NotificationScreen);
            CargaMenu();

            listView = FindViewById<ListView>(Resource.Id.listView);
            listView.ItemClick += OnListItemClick;

            Data.CargaNotificaciones carga = new Data.CargaNotificaciones(this, CodigoCrypt);
            carga.Execute();
        }

        /// <summary>
        /// Called by the CargaNotificaciones task with the fetched list, null when the service
        /// sent none.
        /// </summary>
        public void CargaNotificaciones(List<TableItemsNotifications> lNotificaciones)
        {
            // A null list becomes an empty one, so the adapter and later clicks never see null.
            // tableItems is replaced rather than filled, so it is the same list the adapter shows.
            tableItems = lNotificaciones ?? new List<TableItemsNotifications>();
            listView.Adapter = new NotificationScreenAdapter(this, tableItems);
        }

        /// <summary>
        /// The whole list travels as JSON so the notification screens can swipe through it.
        /// </summary>
        protected void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var t = tableItems[e.Position];
            // IdNotificacion is a string here and is parsed to int; a value that is not a whole
            // number throws FormatException.
            new OpenNotification().OpenNotificationAtSlide(JsonConvert.SerializeObject(tableItems), int.Parse(t.IdNotificacion), CodigoCrypt, this);
        }

        public override void OnBackPressed()
        {
            Intent newActivity = new Intent(this, typeof(OptionMenu));
            newActivity.AddFlags(ActivityFlags.ClearTop);
            newActivity.PutExtra("HASHUSER", CodigoCrypt);
            StartActivity(newActivity);
            OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }
    }
}
