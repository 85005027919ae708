using Android.App;
using Android.Content;
using Android.OS;
using NorveLio.Models;
using NorveLio.Security;
using Java.Lang;

namespace NorveLio.Data
{
    /// <summary>
    /// Downloads news once per application session and replaces the local News rows while a spinner
    /// is shown.
    /// </summary>
    public class CargaNoticias : AsyncTask<string, string, string>
    {
        ProgressDialog pDialog;
        // utiliza el contexto de la aplicacion
        private readonly Context context;
        // de que activitiy se llamào
        private readonly ActivityDRANOTORBase activitycall;
        //si fue cancelado
        bool bCancelado = false;
        private readonly string usuariohash;

        public CargaNoticias(Context ocontext, string slusuariohash) 
        {
            context = ocontext;
            usuariohash = slusuariohash;
            // A direct cast, so only an ActivityDRANOTORBase context is accepted; OnPostExecute
            // calls FinProceso without a null check.
            activitycall = (ActivityDRANOTORBase)ocontext;//este se usa para cerrar el progreso desde el caller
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
            // si está creada no la vuelve a crear
            if (((GlobalSesion)context.ApplicationContext).Noticiascargadas)
                return null;

            LlamadasWS lnotas = new LlamadasWS(usuariohash);
            var response = lnotas.Noticias();
            // A null response returns before the drop and before the flag is set, so the next run
            // tries the service again.
            if (response == null)
            {
                bCancelado = true;
                return null;
            }

            News news = new News();
            //borra la tabla
            news.DropTable();
            foreach (var Item in response)
            {
                News noticia = new News()
                {
                    archivo = Item.ImagenUri,
                    autor = Item.Autor,
                    codigo = Item.Codigo,
                    f_publicacion = Item.F_Publicacion,
                    idcontenido = Item.IdContendo,
                    resumen = Item.Resumen,
                    titulo = Item.Titulo,
                    texto = Item.Texto,
                    fuente = Item.Fuente,
                    mensaje = Item.Mensaje,
                    versionapp = Item.VersionApp
                };
                //inserta en la tabla los parámetros
                news.Insert(noticia);
            }

            //pone la noticia como ya cargada
            ((GlobalSesion)context.ApplicationContext).Noticiascargadas = true;
            // The flag is set only after every row was inserted; an exception during the loop
            // leaves it false and the next run reloads.
            return null;

        }
    }
}
