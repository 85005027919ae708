using Android.App;
using Android.Content;
using Android.OS;
using NorveLio.Models;
using NorveLio.Security;
using Java.Lang;

namespace NorveLio.Data
{
    /// <summary>
    /// Loads courses and their notes in one service call and replaces both the Courses and Notes
    /// tables, then calls FinProceso.
    /// </summary>
    public class CargaApuntes : AsyncTask<string, string, string>
    {
        ProgressDialog pDialog;
        // utiliza el contexto de la aplicacion
        private readonly Context context;
        // de que activitiy se llamào
        private readonly ActivityDRANOTORBase activitycall;
        //si fue cancelado
        bool bCancelado = false;
        string idapunte;
        private readonly string usuariohash;

        public CargaApuntes(Context ocontext, string slusuariohash)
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
            activitycall.FinProceso();//el servicios web temminò de ejecutar
        }

        protected override string RunInBackground(params string[] @params)
        {
            return null;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] native_parms)
        {
            // trae los apuntes de los cursos activos
            var lapuntes = new LlamadasWS(usuariohash);
            var dataapuntes = lapuntes.Apuntes();

            // A null response returns before either table is dropped, so both stay as they were.
            if (dataapuntes == null)
            {
				bCancelado = true;
				return null;
			}
            //inserta los cursos retornados por el servicio

            Courses _courses = new Courses();
			//borra la tabla
			_courses.DropTable();
			// Courses are replaced before Notes; an exception after this point leaves new courses
			// alongside the previous notes.
			foreach (var tableitem in dataapuntes.Cursos)
            {
                var outnot = new Courses()
                {
                    NomClase = tableitem.Nomclase,
                    CodClase = tableitem.Codclase,
                    TotApuntes = tableitem.Totapuntes.ToString(),
                    NomProfesor = tableitem.Nomprofesor,
                    Periodo = tableitem.Periodo,
                    Mensaje = tableitem.Mensaje,
                    FechaUltimo = tableitem.Fechaultimo,
                    IdCurso = tableitem.Idcurso.ToString(),
                    VersionApp = tableitem.Versionapp,
                    Codigo = tableitem.Codigo.ToString()
                };
                //inserta en la tabla los parámetros
                _courses.Insert(outnot);
            }
            ////inserta los apuntes retornados por el servicio
            Notes _notes = new Notes();
			//borra la tabla
			_notes.DropTable();
			foreach (var tableitem in dataapuntes.Apuntes)
            {
                // Each new Notes() runs its constructor, which creates the table again after the
                // DropTable above, so the inserts have a table to write to.
                var outnot = new Notes()
                {
                    Mensaje = tableitem.Mensaje,
                    IdCurso = tableitem.Idcurso.ToString(),
                    VersionApp = tableitem.Versionapp,
                    Codigo = tableitem.Codigo.ToString(),
                    FechaHora = tableitem.Fechahora.ToString(),
                    Titulo = tableitem.Titulo,
                    Tamano = tableitem.Tamano,
                    TipoArchivo = tableitem.Tipoarchivo,
                    NomArchivo = tableitem.Nomarchivo,
                    IdApunte = tableitem.Idapunte
                };
                //inserta en la tabla los parámetros
                _notes.Insert(outnot);
            }
            // Descripcion, UrlDescarga, NomClase and the other course fields are not set on note
            // rows and stay null.
            return null;
        }
    }
}
