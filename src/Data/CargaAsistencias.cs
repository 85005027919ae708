/*
 * Refreshes the stored attendance table from the web service behind a spinner dialog. OnPreExecute
 * shows the dialog on the UI thread, DoInBackground fetches with the stored user hash and rewrites
 * the Assistance table off the UI thread, and OnPostExecute closes the dialog and calls FinProceso
 * on the calling activity so it can reload from the table.
 */
using Android.App;
using Android.Content;
using Android.OS;
using NorveLio.Models;
using NorveLio.Security;
using Java.Lang;

namespace NorveLio.Data
{
    public class CargaAsistencias : AsyncTask<string, string, string>
    {
        ProgressDialog pDialog;
        // utiliza el contexto de la aplicacion
        private readonly Context context;
        // de que activitiy se llamào
        private readonly ActivityDRANOTORBase activitycall;
        //si fue cancelado
        bool bCancelado = false;
        string idnota;
        private readonly string usuariohash;

        public CargaAsistencias(Context ocontext, string slusuariohash)
        {
            context = ocontext;
            usuariohash = slusuariohash;
            // A direct cast, so a context that is not an ActivityDRANOTORBase throws
            // InvalidCastException here, before the task ever runs.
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
        /// <summary>
        /// Android calls this instead of OnPostExecute when the task is cancelled, so on that path
        /// only the flag is set.
        /// </summary>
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
            if (activitycall != null)
                activitycall.FinProceso();//el servicios web temminò de ejecutar
        }

        /// <summary>
        /// Required by the generic AsyncTask base; the work runs in the DoInBackground override
        /// below, which takes the raw Java argument array.
        /// </summary>
        protected override string RunInBackground(params string[] @params)
        {
            return null;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] native_parms)
        {
            LlamadasWS lwsAsistencia = new LlamadasWS(usuariohash);
            var response = lwsAsistencia.Asistencia();
            // A null response returns before the table is touched, so the previously stored
            // attendance rows stay in place, and OnPostExecute still runs and calls FinProceso.
            if (response == null)
            {
                bCancelado = true;
                return null;
            }

            // The old table is dropped before inserting, so an empty response leaves no rows and a
            // repeated load does not add to earlier ones.
            Assistance assistance = new Assistance();
            //borra la tabla
            assistance.DropTable();
            foreach (var tableitem in response)
            {
                // Each service row is copied field by field into a new Assistance, including the
                // five codmes and smes pairs, and inserted one row at a time.
                Assistance assist = new Assistance()
                {
                    mensaje = tableitem.mensaje,
                    idcurso = tableitem.idcurso,
                    nomclase = tableitem.nomclase,
                    claseprof = tableitem.claseprof,
                    nomperiodo = tableitem.nomperiodo,
                    clasesreg = tableitem.clasesreg,
                    versionapp = tableitem.versionapp,
                    codigo = tableitem.codigo,
                    nomprofesor = tableitem.nomprofesor,
                    codmes1 = tableitem.codmes1,
                    codmes2 = tableitem.codmes2,
                    codmes3 = tableitem.codmes3,
                    codmes4 = tableitem.codmes4,
                    codmes5 = tableitem.codmes5,
                    smes1 = tableitem.smes1,
                    smes2 = tableitem.smes2,
                    smes3 = tableitem.smes3,
                    smes4 = tableitem.smes4,
                    smes5 = tableitem.smes5
                };
                assistance.Insert(assist);
            }
            return null;
        }
    }
}
