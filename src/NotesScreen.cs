/*
 * Shows one course's files as a grid and downloads a file on tap. OnCreate reads IDCURSO and
 * HASHUSER, sets the header from Courses.BuscaCursoxId, and turns each Notes record into a grid
 * item. Each item gets a type icon and a shortened title and description. A tap queues Initialize
 * on the thread pool, which posts SaveFile back to the UI thread. SaveFile checks the storage
 * permission, builds the download URL and hands it to a DownloadFile task. Back returns to
 * CourseScreen flagged to reuse its list.
 */
using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Content;
using NorveLio.Models;
using Android.Support.V4.Content;
using System.Threading;
using NorveLio.Data;
using System.Net;
using System.IO;
using File = Java.IO.File;
using Android;
using System.Threading.Tasks;
using Uri = Android.Net.Uri;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using Android.Support.V7.App;
using Android.Graphics;
using Java.Util;
using Microsoft.AppCenter.Analytics;
using static Microsoft.AppCenter.Analytics.Analytics;

namespace NorveLio
{
    [Activity(Label = "NotesScreen", Theme = "@style/Theme.DesignDemo")]
    public class NotesScreen : ActivityDRANOTORBase
    {

        Android.Support.V4.Widget.DrawerLayout drawerLayout;
        Android.Support.Design.Widget.NavigationView navigationView;
        GridView gridView;
        List<TableItemNotes> tableItems = new List<TableItemNotes>();
        string sUsuarioHash = string.Empty;
        string codigohoy;
        /// <summary>
        /// Filled from HASHUSER in OnCreate; reused for the download URL and the return to
        /// CourseScreen.
        /// </summary>
        string CodigoCrypt = string.Empty;


        Android.Support.V7.App.NotificationCompat.Builder builder;
        public NotesScreen()
        {

        }
 
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.NotesScreen);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.menu_96);


            drawerLayout = FindViewById<Android.Support.V4.Widget.DrawerLayout>(Resource.Id.drawer);
            navigationView = FindViewById<Android.Support.Design.Widget.NavigationView>(Resource.Id.nav_view);
            gridView = FindViewById<GridView>(Resource.Id.gridView);



            var idcurso = Intent.GetStringExtra("IDCURSO");
            CodigoCrypt = Intent.GetStringExtra("HASHUSER");

            // Same event name as CourseScreen uses, told apart by the property key.
            var name = "Apuntes Click";
            var prop = new Dictionary<string, string> { { "Apuntes Detalle", "Apuntes Detalle" } };
            Analytics.TrackEvent(name, prop);

            List<Notes> listaNotas = new List<Notes>();
            Notes notas = new Notes();
            listaNotas = notas.BuscaApuntes(idcurso);


            Courses cursos = new Courses();
            // If BuscaCursoxId returns null, the NomClase access below throws.
            cursos = cursos.BuscaCursoxId(idcurso);
            TextView textCareer = FindViewById<TextView>(Resource.Id.textCareer);
            textCareer.Text = cursos.NomClase.ToUpper();

            foreach (Notes l in listaNotas)
            {
                int icono = 0;
                // Records without a file type are skipped, so the grid can hold fewer items than
                // listaNotas.
                if (string.IsNullOrEmpty(l.TipoArchivo))
                { continue; }

                // Matching ignores case via ToUpper. DOC/DOCX, PPT/PPTX, XLS/XLSX and ZIP/RAR
                // share an icon each, and any other type gets the generic arch icon.
                switch (l.TipoArchivo.ToUpper())
                {
                    case "PDF":
                        icono = Resource.Mipmap.pdf_80;
                        break;
                    case "DOC":
                        icono = Resource.Mipmap.docs_80;
                        break;
                    case "DOCX":
                        icono = Resource.Mipmap.docs_80;
                        break;
                    case "PPT":
                        icono = Resource.Mipmap.ppt_80;
                        break;
                    case "PPTX":
                        icono = Resource.Mipmap.ppt_80;
                        break;
                    case "XLS":
                        icono = Resource.Mipmap.xls_80;
                        break;
                    case "XLSX":
                        icono = Resource.Mipmap.xls_80;
                        break;
                    case "ZIP":
                        icono = Resource.Mipmap.zip_80;
                        break;
                    case "RAR":
                        icono = Resource.Mipmap.zip_80;
                        break;
                    default:
                        icono = Resource.Mipmap.arch;
                        break;
                }
                var Descripcion = string.Empty;
                // Descriptions over 25 characters are cut to 25, newlines become spaces, and "..."
                // is added, so a 30-character text shows 28 characters. Null or empty gives "No
                // hay descripción".
                if (!string.IsNullOrEmpty(l.Descripcion) ) { 
                  if (l.Descripcion.Length > 25)
                    Descripcion = l.Descripcion.Substring(0, 25).Replace(System.Environment.NewLine, " ") + "...";
                  else if (l.Descripcion.Length == 0)
                    Descripcion = "No hay descripción";
                  else
                    Descripcion = l.Descripcion.Replace( System.Environment.NewLine ," ");
                } else
                {
                    Descripcion = "No hay descripción";
                }

                var Title = string.Empty;
                // Titulo must not be null here. Titles over 20 characters keep 20 plus "..." (23
                // shown), and an empty one becomes "No hay titulo".
                if (l.Titulo.Length> 20)
                    Title = l.Titulo.Substring(0, 20).Replace(System.Environment.NewLine, " ") + "...";
                else if (l.Titulo.Length == 0)
                    Title = "No hay titulo";
                else
                    Title = l.Titulo.Replace(System.Environment.NewLine, " ");

     
                
                // Heading is uppercased after truncation, and later joins FileType to form the
                // download file name.
                tableItems.Add(new TableItemNotes()
                {
                    Heading = Title.ToUpper(),
                    SubHeading = l.Tamano,
                    FechaCurso = l.FechaHora,
                    ImageResourceId = icono,
                    IdApunte = l.IdApunte,
                    FileType = l.TipoArchivo
                });
            }
            gridView.Adapter = new NotesScreenAdapter(this, tableItems);
            gridView.ItemClick += OnListItemClick;
           
        }

        protected async void OnListItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {

            var t = tableItems[e.Position];
            // The work item only awaits Initialize, which posts SaveFile to the UI thread. The
            // file name joins Heading and FileType: title "Resumen de la unidad tres" with type
            // "pdf" gives "RESUMEN DE LA UNIDAD....pdf".
            ThreadPool.QueueUserWorkItem(async x => await Initialize(t.IdApunte, t.Heading + "." + t.FileType, CodigoCrypt));
        }

        async Task Initialize( string idapunte, string filename, string coduser)
        {
            string mensaje = string.Empty;
            try
            {
                RunOnUiThread(() =>
                {

                    SaveFile(idapunte, filename, coduser, out mensaje);
                });
            } catch (Exception ex)
            {
                RunOnUiThread(() =>
                {
                    Android.Widget.Toast.MakeText(this.ApplicationContext, "Ocurrio un error en la descarga", Android.Widget.ToastLength.Short).Show();
                });
                throw new Exception(ex.Message);
            }
        }


        private void SaveFile(string idapunte, string filename, string coduser, out string mensaje)
        {
            mensaje = string.Empty;
            try
            {
                // Without WRITE_EXTERNAL_STORAGE granted it only shows a toast and returns; the
                // permission is not requested here.
                if (ContextCompat.CheckSelfPermission(this, "android.permission.WRITE_EXTERNAL_STORAGE") != Android.Content.PM.Permission.Granted)
                {
                    Android.Widget.Toast.MakeText(this.ApplicationContext, "Debe activar el permiso para guardar archivos a UBOMOBILE", Android.Widget.ToastLength.Short).Show();
                    return;
                }

                string downloadFile = string.Empty;
                // Both query values go through Uri.Encode, so characters such as & or = inside
                // them cannot split the query string.
                downloadFile = Vars.s_URLIntranet + "/lib/apuntes/descargaapunte.php?codigo=" + Uri.Encode(coduser) + "&idapunte=" + Uri.Encode(idapunte);   // Intranet apuntes
                //Envia el nombre del archivo sin ruta
                DownloadFile notify = new DownloadFile(this, filename);
                notify.Execute(downloadFile);


            }
            catch (WebException weberr)
            {
                // Errors are written to the console, then rethrown as a plain Exception carrying
                // only the message.
                Console.WriteLine(weberr.Message);
                throw new Exception(weberr.Message);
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
                // The toolbar's home icon behaves exactly like the back key.
                case Android.Resource.Id.Home:
                    {
                        OnBackPressed();
                        return true;
                    }
            }
            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            var menuActivity = new Intent(this, typeof(CourseScreen));
            menuActivity.AddFlags(ActivityFlags.ClearTop);
            menuActivity.PutExtra("HASHUSER", CodigoCrypt);
            // VALIDACLICK "1" stops CourseScreen from logging another click, and BACKAPUNTE makes
            // it skip its loader.
            menuActivity.PutExtra("VALIDACLICK", "1");
            menuActivity.PutExtra("BACKAPUNTE", true);
            StartActivity(menuActivity);
            OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }

    }
}
