using Android.App;
using Android.Content;
using Android.OS;
using NorveLio.Models;
using NorveLio.Security;
using Java.Lang;

namespace NorveLio.Data
{
    /// <summary>
    /// Downloads exams in the background and replaces the local Exams rows, then calls FinProceso
    /// on the caller from the UI thread.
    /// </summary>
    public class CargaExamenes : AsyncTask<string, string, string>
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

        public CargaExamenes(Context ocontext, string slusuariohash)
        {
            context = ocontext;
            usuariohash = slusuariohash;
            // A direct cast, so any context that is not an ActivityDRANOTORBase throws here rather
            // than producing a null caller.
            activitycall = (ActivityDRANOTORBase)ocontext;//est se usa para cerrar el progreso desde el caller
        }

        protected override void OnPreExecute()
        {
            // Created on the UI thread in OnPreExecute; OnPostExecute is the only place it is
            // dismissed.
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
            if (activitycall != null)
                activitycall.FinProceso();//el servicios web temminò de ejecutar
        }

        protected override string RunInBackground(params string[] @params)
        {
            return null;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] native_parms)
        {
            LlamadasWS lwsExamenes = new LlamadasWS(usuariohash);
            Exams exams = new Exams();

            var response = lwsExamenes.Examenes();
            // A null response returns before anything is dropped, so previously stored exams
            // remain for offline viewing.
            if (response == null)
            {
                bCancelado = true;
                return null;
            }

            // The drop happens only after a non-null response, and every row then comes from this
            // one response; an empty list leaves the table without rows.
            Exams tablaExamenes = new Exams();
            //borra la tabla
            tablaExamenes.DropTable();

            foreach (var tableitem in response)
            {
                var filaExamen = new Exams()
                {
                    fecha_exa = tableitem.fecha_exa,
                    fecha_exa_rep = tableitem.fecha_exa_rep,
                    idcurso = tableitem.idcurso,
                    nomdocente = tableitem.nomdocente,
                    sala_exa = tableitem.sala_exa,
                    nombre_clase = tableitem.nombre_clase,
                    sala_exa_rep = tableitem.sala_exa_rep,
                    principal = tableitem.principal,
                    notaexa = tableitem.notaexa,
                    notaexarep = tableitem.notaexarep,
                    nomperiodo = tableitem.nomperiodo
                };
                //inserta en la tabla los parámetros
                tablaExamenes.Insert(filaExamen);
            }
            return null;
        }
    }
}
