/*
 * Shows a study-notes notification and lets the user download its file. After NotificaBase's
 * setup, OnCreate inflates the screen into the body container. MuestraDatos reads the hash, note
 * id and notification id from the intent, fetches the note through LlamadasWS, and fills in the
 * texts and the file-type icon. IniciaObjetoVisual wires the download button only for a real note
 * id. A tap runs Initialize on a worker task, which switches to the UI thread to call SaveFile;
 * SaveFile checks the storage permission and starts DownloadFile with the built URL.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using System.Net;
using NorveLio.Models;
using NorveLio.Security;
using NorveLio.Utilidades;
using System;
using Android.Content.PM;
using Microsoft.AppCenter.Analytics;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NorveLio
{
    [Activity(Label = "NotificaApuntesScreen", Theme = "@style/Theme.DesignDemo")]
    public class NotificaApuntesScreen : NotificaBase
    {
        /// <summary>
        /// Set on the first download tap. It is reset only when the permission check in SaveFile
        /// fails or when the catch around Task.Run runs.
        /// </summary>
        bool bClickDescarga = false;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ToolBar);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetHomeButtonEnabled(true);
            FindViewById<TextView>(Resource.Id.toolbar_title).Text = "NOTIFICACIÓN: DESCARGA APUNTE";

            //envia mensaje analytics
            string sNombreEvento = "Notificacion Click";
            string sDetalle = "Apunte Notificacion";
            var eventProperties = new Dictionary<string, string> { { "Apunte Notificacion", sDetalle } };
            Analytics.TrackEvent(sNombreEvento, eventProperties);

            // Body container from the ToolBar layout; MuestraDatos looks up its fields through it.
            oView = (ViewGroup)FindViewById(Resource.Id.linearLayoutCuerpo);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.btnback);

            LinearLayout ll = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.NotificaApuntesScreen, null);
            oView.AddView(ll);

            // MuestraDatos also sets sUsuarioHash and nIdNotificacion, which swiping in
            // NotificaBase and the download both rely on.
            TableItemsNotificaApuntes olApunte = MuestraDatos();


            if (olApunte != null)
            {
                IniciaObjetoVisual(olApunte);    
            }

        }

        public void IniciaObjetoVisual(TableItemsNotificaApuntes olApunte)
        {
            ImageButton imgdown = FindViewById<ImageButton>(Resource.Id.imgbuttondescApunte);

            if (olApunte == null)
                return;
            // A missing id or an id of "0" leaves the button with no handler, so tapping it does
            // nothing.
            if (olApunte.Idapunte == null || olApunte.Idapunte == "0")
                return;

            imgdown.Click += (s, e) =>
            {
                // A repeat tap only reports which file is already being downloaded.
                if (bClickDescarga)
                {
                    Toast.MakeText(this.ApplicationContext, "Se inicio una descarga previa de:" + olApunte.Nomarchivo, ToastLength.Long).Show();
                }
                else
                {
                    bClickDescarga = true;
                    try
                    {
                        // The task is not awaited, so the click handler returns at once.
                        Task.Run(async () =>
                        {
                            await Initialize(olApunte.Idapunte, olApunte.Nomarchivo, sUsuarioHash);
                        });

                    }
                    catch (Exception ex)
                    {
                        Toast.MakeText(this.ApplicationContext, ex.Message, ToastLength.Long).Show();
                        bClickDescarga = false;
                    }
                }
            };

        }



        public TableItemsNotificaApuntes MuestraDatos()
        {
            TableItemsNotificaApuntes olnotificaapunte = new TableItemsNotificaApuntes();
            string sIdApunte = string.Empty;

            this.sUsuarioHash = this.Intent.GetStringExtra("HASHUSER");
            sIdApunte = this.Intent.GetStringExtra("IDAPUNTE");
            // Convert.ToInt32 gives 0 for a missing extra and throws on non-numeric text.
            this.nIdNotificacion = Convert.ToInt32(this.Intent.GetStringExtra("IDNOTIFICACION"));

            LlamadasWS oLlamadasWS = new LlamadasWS(this.sUsuarioHash);
            olnotificaapunte = oLlamadasWS.ApunteSelId(sIdApunte);

            oView.FindViewById<TextView>(Resource.Id.txttitle).Text = olnotificaapunte.Titulo;
            oView.FindViewById<TextView>(Resource.Id.txtMsg).Text = olnotificaapunte.Mensaje;
            oView.FindViewById<TextView>(Resource.Id.txtfecha).Text = olnotificaapunte.Fechahora.ToString();

            oView.FindViewById<TextView>(Resource.Id.txtIdapunte).Text = olnotificaapunte.Idapunte;
            Archivo oarchivo = new Archivo();

            // The download button's image depends on the file type, through
            // Archivo.IdImagenArchivo.
            oView.FindViewById<ImageView>(Resource.Id.imgbuttondescApunte).SetImageResource(oarchivo.IdImagenArchivo(olnotificaapunte.Tipoarchivo));

            return olnotificaapunte;
        }

        async Task Initialize(string idapunte, string filename, string coduser)
        {
            string mensaje = string.Empty;

            try
            {
                // SaveFile shows toasts and starts DownloadFile, so it runs on the UI thread.
                RunOnUiThread(() =>
                {
                    SaveFile(idapunte, filename, coduser, out mensaje);
                });
            }
            catch (Exception ex)
            {
                RunOnUiThread(() =>
                {
                    Toast.MakeText(this.ApplicationContext, "Ocurrio un error en la descarga", ToastLength.Short).Show();
                });
                // After the user is told, the error is rethrown as a new exception that carries
                // only the message.
                throw new Exception(ex.Message);
            }
        }


        void SaveFile(string idapunte, string filename, string coduser, out string mensaje)
        {
            mensaje = string.Empty;
            try
            {
                // Without write permission the method returns after a toast, so that a later tap
                // can try again; it does not ask for the permission.
                if (Android.Support.V4.Content.ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) != Android.Content.PM.Permission.Granted)
                {
                    Toast.MakeText(this.ApplicationContext, "Debe activar el permiso para guardar archivos a UBOMOBILE", ToastLength.Short).Show();
                    bClickDescarga = false;
                    return;
                }

                // Both query values are percent-escaped, and a null is sent as an empty value.
                string sUrl = Vars.s_URLIntranet + "/lib/apuntes/descargaapunte.php?codigo=" + Uri.EscapeDataString(coduser ?? string.Empty) + "&idapunte=" + Uri.EscapeDataString(idapunte ?? string.Empty);

                // DownloadFile gets the activity and the note's file name; the URL is its single
                // Execute argument.
                var downloadFile = new DownloadFile(this, filename);
                downloadFile.Execute(new string[] { sUrl });

            }
            catch (WebException ex)
            {
                Console.WriteLine(ex.Message);
                throw new Exception(ex.Message);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw new Exception(ex.Message);
            }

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

        /// <summary>
        /// Back, like Home, goes through NotificaBase.onback to the notification list.
        /// </summary>
        public override void OnBackPressed()
        {
            onback();
        }
    }
}
