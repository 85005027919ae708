/*
 * Downloads a file from a URL into the public Downloads folder on a background thread, with a
 * horizontal progress dialog and a cancel button. It then registers the file in the system
 * download list and opens it. The URL is the first argument given to Execute, and the file name
 * comes from the constructor. OnPreExecute, OnProgressUpdate and OnPostExecute run on the UI
 * thread around DoInBackground, which reports progress through PublishProgress and its outcome
 * through the filepath and bCancelado fields.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using Java.IO;
using Java.Net;
using System;
using Android.Runtime;
using NorveLio.Utilidades;
using Android.Content.Res;
using System.IO;
using Android.Net;

namespace NorveLio
{
    public class DownloadFile : AsyncTask<string, string, string>
    {
        private ProgressDialog pDialog;
        private Context context;
        /// <summary>
        /// Set by the Cancelar button and checked by the download loop between 1 KB reads.
        /// </summary>
        private bool bCancelado;
        private string idapunte;
        private string coduser;
        private string filename;      
        /// <summary>
        /// Stays null until a download with an accepted path starts, and is reset to null on
        /// failure; OnPostExecute reads it to tell success from error.
        /// </summary>
        private string filepath;
        private long filesize;

        public DownloadFile(Context ocontext, string sfilename)
        {
            context = ocontext;
            filename = sfilename;
            
        }
        protected override void OnPreExecute()
        {
            pDialog = new ProgressDialog(context);
            pDialog.SetMessage("Descargando " + filename);
            pDialog.Indeterminate = false;
            pDialog.Max = 100;
            pDialog.SetProgressStyle(ProgressDialogStyle.Horizontal);
            // Back and outside taps cannot close the dialog, so the Cancelar button is the way to
            // stop.
            pDialog.SetCancelable(false);
            pDialog.SetButton((int)DialogButtonType.Negative, "Cancelar", (sender, e) =>
            {
                this.OnCancelled();
            });
            pDialog.Show();
            base.OnPreExecute();

        }
        protected override void OnCancelled()
        {
            bCancelado = true;
            base.OnCancelled();
        }

        /// <summary>
        /// values[0] is the whole percentage and values[1] the "KB de KB" text shown beside it.
        /// </summary>
        protected override void OnProgressUpdate(params string[] values)
        {   
            pDialog.SetProgressNumberFormat((values[1]));
            pDialog.Progress =int.Parse(values[0]);          
                        
            base.OnProgressUpdate(values);
        }

        protected override void OnPostExecute(string result)
        {
            pDialog.Dismiss();
            
            // filepath is null both for a rejected name and for a failed download; a cancelled
            // download keeps its path but opens nothing.
            if (filepath == null)
                Android.Widget.Toast.MakeText(context.ApplicationContext, "Ocurrio un error en la descarga", ToastLength.Short).Show();
            else if (!bCancelado)
                OpenFile();            

        }
        /// <summary>
        /// Only satisfies the abstract string override; the work is in the DoInBackground override
        /// below, which receives the raw Java arguments.
        /// </summary>
        protected override string RunInBackground(params string[] @params)
        {
            return null;
        }

        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] native_parms)
        {
            //ruta de descarga del archivo
            var directorio = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath;

            System.Console.WriteLine(directorio);
            // Resolves the target path and refuses any name that lands outside Downloads:
            // "../x.pdf" resolves to the parent folder, fails the prefix test and leaves filepath
            // null, so the error toast appears.
            string rutaArchivo = System.IO.Path.GetFullPath(System.IO.Path.Combine(directorio, filename));
            // The trailing separator keeps a sibling folder whose name only starts with the same
            // text from passing the prefix test.
            string directorioBase = System.IO.Path.GetFullPath(directorio).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            if (!rutaArchivo.StartsWith(directorioBase, StringComparison.Ordinal))
                return null;


            InputStream stream = null;
            OutputStream output = null;
            try
            {
                //ruta del archivo origen
                URL url = new URL(native_parms[0].ToString());
                URLConnection conexion = url.OpenConnection();
                conexion.Connect();


                // The size comes from the response header and feeds both the percentage and the
                // download-list entry.
                long lengthOfFile = conexion.ContentLength;
                filepath = rutaArchivo;
                filesize = lengthOfFile;

                stream = new BufferedInputStream(url.OpenStream());
                Java.IO.File ofile = new Java.IO.File(rutaArchivo);
               
                output = new FileOutputStream(ofile);
              
                
                byte[] data = new byte[1024];

                long total = 0;
                int count;
                //proceso de descarga
                while ((count = stream.Read(data)) != -1 && bCancelado == false)
                {

                    total += count;
                   
                    // Example: 51200 of 102400 bytes gives percent 50 and "50KB de 100 KB".
                    this.PublishProgress(((int)((total * 100) / lengthOfFile)).ToString(), ((total / 1024).ToString()+"KB de "+(lengthOfFile/1024).ToString()+" KB"));

                    output.Write(data, 0, count);
                    System.Console.WriteLine("Data:{0}, Largo total:{1}, %{2}", total, lengthOfFile, (((total * 100) / lengthOfFile)));

                }

                //cerrar conexiones
                output.Flush();
                output.Close();
                stream.Close();

                // A cancelled download removes the partial file; the toast goes through
                // RunOnUiThread because this code runs in the background.
                if (bCancelado == true)
                {
                    pDialog.Dismiss();
                    System.IO.File.Delete(rutaArchivo);
                    ((Activity)context).RunOnUiThread(() => Android.Widget.Toast.MakeText(context.ApplicationContext, "La Descarga fue Cancelada", ToastLength.Long).Show());
                }


            }
            catch(Exception)
            {
                // The download failed: its streams are closed, the partial file goes and
                // OnPostExecute opens nothing.
                output?.Close();
                stream?.Close();
                if (output != null)
                    System.IO.File.Delete(rutaArchivo);
                filepath = null;
            }
            return null;

        }

        public void OpenFile()
        {
            var bytes = System.IO.File.ReadAllBytes(filepath);
            var myarchivo=new Archivo();

            string tipoAplicacion = string.Empty;
            
            myarchivo.Nomarchivo = filename;
            // The MIME type comes from Archivo for the file name and is used both for the viewer
            // intent and for the download record.
            tipoAplicacion = myarchivo.TipoAplicacion();

            Java.IO.File ofinal = new Java.IO.File(filepath);
            Android.Net.Uri uri = Android.Net.Uri.FromFile(ofinal);
            ofinal.SetReadable(true);

            Intent intent = new Intent(Intent.ActionView);
            intent.SetDataAndType(uri, tipoAplicacion);
            intent.SetFlags(ActivityFlags.ClearWhenTaskReset | ActivityFlags.NewTask);
                                 

            DownloadManager downloadmanager = DownloadManager.FromContext(Application.Context);
            // Adds the finished file to the system download list, open to the media scanner and
            // with a completion notification.
            downloadmanager.AddCompletedDownload(filename, "DRANOTORMobile:" + filename, true, tipoAplicacion, filepath, filesize, true);
                                        
            

            // Starting the viewer fails when no installed app handles the type; that becomes a
            // toast instead of a crash.
            try
            {
                context.StartActivity(intent);
            }
            catch (Exception)
            {
                Android.Widget.Toast.MakeText(context.ApplicationContext, "No hay una aplicación disponible para este tipo de archivos", ToastLength.Short).Show();
            }


        }

        private void Cancelar_Click(object sender, DialogClickEventArgs e)
        {
            this.OnCancelled();
        }

    }
}
