/*
 * Fetches notifications from the web service on a background thread behind a spinner dialog and
 * hands them to the notification screen. DoInBackground stores the result in tableItems, which
 * OnPostExecute reads on the UI thread after dismissing the dialog, so the fetch must finish
 * before the hand-off. The calling context must be an ActivityDRANOTORBase for the constructor
 * cast and a NotificationScreen for the cast in OnPostExecute.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using NorveLio.Models;
using NorveLio.Security;
using Java.Lang;

namespace NorveLio.Data
{
    public class CargaNotificaciones : AsyncTask<string, string, string>
    {
        ProgressDialog pDialog;
        // utiliza el contexto de la aplicacion
        private readonly Context context;
        // de que activitiy se llamào
        private readonly ActivityDRANOTORBase activitycall;
        private List<TableItemsNotifications> tableItems;
        //si fue cancelado
        bool bCancelado = false;
        private readonly string usuariohash;

        public CargaNotificaciones(Context ocontext, string slusuariohash)
        {
            context = ocontext;
            usuariohash = slusuariohash;
            activitycall = (ActivityDRANOTORBase)ocontext;//est se usa para cerrar el progreso desde el caller
        }

        protected override void OnPreExecute()
        {
            pDialog = new ProgressDialog(context);
            pDialog.Indeterminate = true;
            pDialog.SetMessage("Actualizando el listado");
            pDialog.SetProgressStyle(ProgressDialogStyle.Spinner);
            pDialog.Show();
            base.OnPreExecute();

        }
        protected override void OnCancelled()
        {
            bCancelado = true;
            base.OnCancelled();
        }

        protected override void OnPostExecute(string result)
        {
            // os dialog cancel
            pDialog.Dismiss();
            //teminò de cargar, entonces trae los datos cargados
            ((NotificationScreen)activitycall).CargaNotificaciones(tableItems);
        }

        protected override string RunInBackground(params string[] @params)
        {
            return null;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] native_parms)
        {
            try
            {
                LlamadasWS lwsNotifs = new LlamadasWS(usuariohash);
                // The result is kept in the field rather than returned, because OnPostExecute
                // reads it from there.
                tableItems = lwsNotifs.Notificaciones(25);
                return null;
            }
            catch (System.Exception ex)
            {
                // Rethrows as a plain Exception carrying only the message, so the original
                // exception type and stack trace are not kept.
                throw new System.Exception(ex.Message);
            }
        }
    }
}
