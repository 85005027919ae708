/*
 * Shared base for notification detail screens that lets the user swipe between notifications.
 * OnCreate reads the user hash, list filter and read flag from the intent, and marks the
 * notification read when LEIDO is 0. It restores the serialized notification list and hooks a
 * gesture detector whose left and right events call the overridable GestureLeft and GestureRight.
 * CambiaNotificacion finds the current entry by nIdNotificacion, which subclasses must set, checks
 * the bounds, and opens the neighbour's screen by category, passing on the same list, hash and
 * filter. onback returns to NotificationScreen with the filter and hash.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using NorveLio.Classes;
using NorveLio.Models;

namespace NorveLio
{
    public class NotificaBase : ActivityDRANOTORBase
    {
        /// <summary>
        /// Body container that subclasses assign and fill with their own layout.
        /// </summary>
        public ViewGroup oView;
        GestureDetector _gestureDetector;
        GestureListener _gestureListener;
        List<TableItemsNotifications> lNotificaciones = new List<TableItemsNotifications>();
        Toast oToast;
        /// <summary>
        /// Id of the notification on screen, set by subclasses from the IDNOTIFICACION extra. While
        /// it is 0, CambiaNotificacion finds a match only for an entry whose id is "0".
        /// </summary>
        public int nIdNotificacion = 0;
        public string sUsuarioHash = string.Empty;
        /// <summary>
        /// List filter passed on to NotificationScreen and to each neighbouring screen; it is 100
        /// when the extra is absent.
        /// </summary>
        int nfiltro = 100;
        bool bClickDescarga = false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.sUsuarioHash = this.Intent.GetStringExtra("HASHUSER");
            nfiltro = this.Intent.GetIntExtra("FILTRO", 100);
            // This is -1 when the extra is absent, so only an explicit 0 marks the notification as
            // read.
            int iLeido = this.Intent.GetIntExtra("LEIDO", -1);
            if (iLeido == 0)
            {
                var appMessages = new Notificaciones(this);
                appMessages.NotificacionLeida();
            }

            // The list travels as JSON in each notification intent built here, so every screen in
            // a swipe chain gets the full list.
            lNotificaciones = Newtonsoft.Json.JsonConvert.DeserializeObject<List<TableItemsNotifications>>(this.Intent.GetStringExtra("LISTNOTIFICACIONES"));

            _gestureListener = new GestureListener();
            _gestureListener.LeftEvent += GestureLeft;
            _gestureListener.RightEvent += GestureRight;
            _gestureDetector = new GestureDetector(this, _gestureListener);

            SetContentView(Resource.Layout.ToolBar);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetHomeButtonEnabled(true);

        }

        public virtual void GestureLeft()
        {
            CambiaNotificacion(-1);
        }

        public virtual void GestureRight()
        {
            CambiaNotificacion(1);

        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // Every touch goes to the detector before normal dispatch, so swipes are seen even
            // over child views that handle the touch themselves.
            _gestureDetector.OnTouchEvent(ev);
            return base.DispatchTouchEvent(ev);
        }

        public bool CambiaNotificacion(int nlcambia)
        {
            // Cancels the previous hint so toasts do not queue up during fast swipes.
            if (oToast != null)
                oToast.Cancel();

            // Ids are compared as text; an id that is not in the list ends the swipe with false.
            int nlpos = lNotificaciones.FindIndex(x => x.IdNotificacion == this.nIdNotificacion.ToString());
            if (nlpos == -1)
                return false;

            // Moving past either end stops with a toast. With 5 entries at position 4, +1 gives 5,
            // which equals Count; at position 0, -1 gives -1.
            if (((nlpos + nlcambia) == lNotificaciones.Count) || ((nlpos + nlcambia) < 0))
            {
                oToast = Toast.MakeText(this.ApplicationContext, "No hay más notificaciones", ToastLength.Short);
                oToast.Show();
                return false;
            }

            var nldestino = nlpos + nlcambia;

            if (nlcambia == -1)
            {
                System.Console.WriteLine("Izquierda" + nldestino.ToString());
                oToast = Toast.MakeText(this.ApplicationContext, "<< Notificación Anterior", ToastLength.Short);
                oToast.Show();
                this.OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
            }

            if (nlcambia == 1)
            {
                System.Console.WriteLine("Derecha" + nldestino.ToString());
                oToast = Toast.MakeText(this.ApplicationContext, "Notificación Siguiente >>", ToastLength.Short);
                oToast.Show();
                this.OverridePendingTransition(Android.Resource.Animation.SlideOutRight, Android.Resource.Animation.SlideInLeft);
            }

            // Returns true even when the target's category opens no screen.
            CambiaNotificacion(nldestino, nlpos);

            return true;

        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    onback();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public virtual void onback()
        {

            if (oToast != null)
                oToast.Cancel();

            // ClearTop brings an existing NotificationScreen forward and finishes the detail
            // screens above it.
            Intent iNotificacion = new Intent(this, typeof(NotificationScreen));
            iNotificacion.AddFlags(ActivityFlags.ClearTop);
            iNotificacion.PutExtra("FILTRO", nfiltro);
            iNotificacion.PutExtra("HASHUSER", this.sUsuarioHash);
            StartActivity(iNotificacion);
            OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }

        public override void OnBackPressed()
        {
            onback();
        }

        protected async void CambiaNotificacion(int nldestino, int nlactual)
        {
            TableItemsNotifications t = lNotificaciones[nldestino];
            string idCat = t.IdCategoria;

            Intent opt = new Intent();

            TableItemsNotifications actual = lNotificaciones[nlactual];

            // Categories "1" to "5" map to the five detail screens; any other value opens nothing.
            switch (idCat)
            {
                case "1":
                    opt = new Intent(this, typeof(NotificaAvisosScreen));

                    SetOpciones(opt, t, this.sUsuarioHash);

                    break;
                case "2":
                    opt = new Intent(this, typeof(NotificaNoticiaScreen));
                    SetOpciones(opt, t, this.sUsuarioHash);
                    break;
                case "3":
                    opt = new Intent(this, typeof(NotificaApuntesScreen));
                    SetOpciones(opt, t, this.sUsuarioHash);
                    break;
                case "4":
                    opt = new Intent(this, typeof(NotificaNotaScreen));
                    SetOpciones(opt, t, this.sUsuarioHash);
                    break;
                case "5":
                    opt = new Intent(this, typeof(NotificaAvisoVideoScreen));
                    SetOpciones(opt, t, this.sUsuarioHash);
                    break;
            }

        }

        private void SetOpciones(Intent oActivity, TableItemsNotifications oItem, string slHash)
        {
            // The same reference id is stored under every screen's id key, so whichever screen
            // opens finds its own.
            oActivity.PutExtra("IDAVISO", oItem.Categoria_id_ref);
            oActivity.PutExtra("IDAPUNTE", oItem.Categoria_id_ref);
            oActivity.PutExtra("IDNOTICIA", oItem.Categoria_id_ref);
            // Estado must be numeric text, since int.Parse throws otherwise. A value of 0 makes
            // the opened screen mark the notification as read.
            oActivity.PutExtra("LEIDO", int.Parse(oItem.Estado));
            oActivity.PutExtra("IDNOTA", oItem.Categoria_id_ref);
            oActivity.PutExtra("IDAVISOVIDEO", oItem.Categoria_id_ref);
            oActivity.PutExtra("FILTRO", this.nfiltro);
            oActivity.PutExtra("IDNOTIFICACION", oItem.IdNotificacion);
            oActivity.PutExtra("HASHUSER", slHash);
            oActivity.PutExtra("LISTNOTIFICACIONES", Newtonsoft.Json.JsonConvert.SerializeObject(this.lNotificaciones));
            StartActivity(oActivity);
        }

    }
}
