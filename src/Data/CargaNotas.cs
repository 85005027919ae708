using Android.App;
using Android.Content;
using Android.OS;
using NorveLio.Models;
using NorveLio.Security;
using Java.Lang;

namespace NorveLio.Data
{
    /// <summary>
    /// Downloads grades in the background and replaces the local Notas rows, then calls FinProceso
    /// on the caller.
    /// </summary>
    public class CargaNotas : AsyncTask<string, string, string>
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

        public CargaNotas(Context ocontext, string slusuariohash) 
        {
            context = ocontext;
            usuariohash = slusuariohash;
            // A direct cast, so only an ActivityDRANOTORBase context is accepted.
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
            activitycall.FinProceso();//el servicios web temminò de ejecutar
        }

        protected override string RunInBackground(params string[] @params)
        {
            return null;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] native_parms)
        {
            LlamadasWS lnotas = new LlamadasWS(usuariohash);
            Notas nota = new Notas();
            var lista = lnotas.Notas();
            // A null list returns before the drop, so the grades from the last load remain.
            if (lista == null)
            {
                bCancelado = true;
                return null;
            }
            // Its constructor creates the table if missing, so DropTable below always finds one.
            Notas tablaNotas = new Notas();
            //borra la tabla
            tablaNotas.DropTable();

            foreach (var tableitem in lista)
            {
                // Each new Notas() runs CreateTable, which is what recreates the dropped table
                // before the first Insert. An empty list leaves it dropped until the next Notas is
                // constructed.
                var filaNota = new Notas()
                {
                    codigo = tableitem.codigo.ToString(),
                    idcurso = tableitem.idcurso.ToString(),
                    mensaje = tableitem.mensaje,
                    nomclase = tableitem.nomclase,
                    nomperiodo = tableitem.nomperiodo,
                    nomprof = tableitem.nomprof,
                    nota = tableitem.nota,
                    notatot = tableitem.notatot.ToString(),
                    versionapp = tableitem.versionapp
                };
                //inserta en la tabla los parámetros
                tablaNotas.Insert(filaNota);
            }
            return null;
        }
    }
}
