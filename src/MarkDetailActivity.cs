/*
 * Shows the grade breakdown for one course. OnCreate sets up the toolbar, drawer and analytics
 * event, reads the course id and user hash from the intent, then queues InitializeAsync on a
 * thread-pool thread. InitializeAsync builds a daily hash and posts it with the course id to the
 * grades web service through FetchNotasDetalleAsync. It hands the parsed JSON back to the UI
 * thread, where refreshlistview turns each entry into a numbered row for
 * MarkDetailActivityAdapter. idcurso must be set before the background work starts, because
 * FetchNotasDetalleAsync reads the field directly. The Home button returns to CourseScreenMark.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Json;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Android.Webkit;

using RestSharp;
using NorveLio.Data;
using Plugin.KeyChain;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using NorveLio.Models;
using NorveLio.Classes;
using System.Timers;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using NorveLio.Security;
using Java.Nio.FileNio;
using Android.Support.V4.Content;
using Android.Content.PM;
using Android.Net;
using Microsoft.AppCenter.Analytics;

namespace NorveLio
{
    [Activity(Label = "AssistanceDetailActivity", Theme = "@style/Theme.DesignDemo")]
    public class MarkDetailActivity : ActivityDRANOTORBase
    {
        private DrawerLayout drawerLayout;
        private NavigationView navigationView;
        /// <summary>
        /// Row data for the list. It is cleared and refilled on each refreshlistview call, and the
        /// adapter holds the same list instance.
        /// </summary>
        private List<TableItemMarkDetail> tableItems = new List<TableItemMarkDetail>();
        private ListView listView;
        private TextView textCareer;
        /// <summary>
        /// Course id from the IDCURSO extra, sent as the idcurso parameter of the web-service
        /// request.
        /// </summary>
        private string idcurso = string.Empty;
        /// <summary>
        /// User hash from the HASHUSER extra. onback passes this value back, not the daily hash
        /// computed in InitializeAsync.
        /// </summary>
        private string CodigoCrypt=string.Empty;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.MarkDetailScreen);


            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.btnback);

            //recive el id para la consulta
            idcurso = Intent.GetStringExtra("IDCURSO");
            CodigoCrypt = Intent.GetStringExtra("HASHUSER");

            //envia mensaje analytics
            string sNombreEvento = "Notas Click";
            string sDetalle = "Notas Detalle";
            var eventProperties = new Dictionary<string, string> { { "Notas Detalle", sDetalle } };
            Analytics.TrackEvent(sNombreEvento, eventProperties);


            drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);

            navigationView.ItemIconTintList = null;
            if (navigationView != null)
                setupDrawerContent(navigationView);

            //obtengo la ultima fecha y hora de actualizacion
            string K = "LASTUPD";
            // Value stored under the LASTUPD configuration key, shown as the drawer's user item
            // title after a "UA. " prefix.
            ConfigVars c = new ConfigVars();
            c = c.BuscaLlave(K);
            navigationView.Menu.FindItem(Resource.Id.nav_user).SetTitle("UA. " + c.Valor);

            K = "VERSIONAPP";
            c = new ConfigVars();
            c = c.BuscaLlave(K);

            // The drawer's version item shows Vars.AppVersion.
            navigationView.Menu.FindItem(Resource.Id.nav_emoji).SetTitle("Versión " + Vars.AppVersion);

            listView = FindViewById<ListView>(Resource.Id.listViewItems);
            textCareer = FindViewById<TextView>(Resource.Id.textViewcurso);
            // Network work runs off the UI thread, and the result comes back through RunOnUiThread
            // in InitializeAsync.
            System.Threading.ThreadPool.QueueUserWorkItem(x => InitializeAsync());
        }


        async void InitializeAsync()
        {

            RunOnUiThread(() =>
            {
            });


            // Session user code from the application object, used as the base of the daily hash.
            string codigousr = ((GlobalSesion)ApplicationContext).Codigocrypt;

            int year = DateTime.Now.Year;
            int month = DateTime.Now.Month;
            int day = DateTime.Now.Day;

            string mes = month.ToString();
            string dia = day.ToString();

            // Month and day are zero-padded to two digits, so month 3 becomes "03" while day 12
            // stays "12".
            if (month < 10)
                mes = mes.PadLeft(2, '0');
            if (day < 10)
                dia = dia.PadLeft(2, '0');

            // MD5 of the user code, four-digit year, month and day, so the value changes each
            // calendar day. This local shadows the CodigoCrypt field, which keeps the intent
            // value.
            string CodigoCrypt = Hash.MD5Hash(codigousr + year + mes + dia);

            string url = Vars.s_URLWS + "/WSUBOAppMovilNotasDetalle";
            var json = await FetchNotasDetalleAsync(url, CodigoCrypt);

            RunOnUiThread(() =>
            {
                // Views may only be touched on the UI thread, hence the hop before filling the
                // list.
                refreshlistview(json);

            });
        }

        private void setupDrawerContent(NavigationView navigationView)
        {
            // Selecting a drawer item only checks it and closes the drawer; nothing navigates
            // here.
            navigationView.NavigationItemSelected += (sender, e) =>
            {
                e.MenuItem.SetChecked(true);
                drawerLayout.CloseDrawers();
            };
        }

        //refrescar listview
        private void refreshlistview(JsonValue json)
        {
            tableItems.Clear();

            string TituloData = string.Empty;

            // Row numbers start at 1 and follow the order of the service's list.
            int contador = 1;
            //creo lista
            List<NotasDetalle> lConexion = JsonConvert.DeserializeObject<List<NotasDetalle>>(json.ToString());

            // Any list with at least one entry is shown; an empty list leaves the screen empty.
            if (lConexion.Count > 0)  //si existe info
            {
                foreach (var result in lConexion)
                {
                    var programacion = result.programacion;
                    var porcentaje = result.porcentaje;
                    var notap = result.notap;

                    tableItems.Add(new TableItemMarkDetail() { contador = contador.ToString(), programacion = programacion, porcentaje = porcentaje, notap = notap });


                    contador++;

                    // This is overwritten on every entry, so the title uses the class name of the
                    // last entry.
                    TituloData = "Notas Curso: " + result.nomclase;
                }

                //titulo asistencia
                textCareer.Text = TituloData.ToUpper();

                // A new adapter is built on each refresh over the same tableItems list.
                MarkDetailActivityAdapter adapter = new MarkDetailActivityAdapter(this, tableItems);
                listView.Adapter = adapter;
            }


        }


        /// <summary>
        /// Obtiene informacion desde el web service
        /// </summary>
        /// <param name="url"></param>
        /// <param name="codigo"></param>
        /// <returns></returns>
        private async Task<JsonValue> FetchNotasDetalleAsync(string url, string codigo)
        {

            //WebService
            var client = new RestClient(url);
            // POST to the service URL itself (empty resource), with codigo and idcurso added as
            // parameters.
            var request = new RestRequest("", Method.POST);
            request.AddHeader("Content-type", "application/json");
            request.AddParameter("codigo", codigo);
            request.AddParameter("idcurso", idcurso);

            // Execute is synchronous, so it blocks the calling thread-pool thread until the reply
            // arrives.
            IRestResponse response = client.Execute(request);

            var content = response.Content;

            var stream = new MemoryStream();
            var writer = new StreamWriter(stream);
            writer.Write(content);
            writer.Flush();
            // Rewinds after writing. Without this, JsonValue.Load would start at the end of the
            // stream and read nothing.
            stream.Position = 0;

            //asigno stream a json
            JsonValue jsonDoc = await Task.Run(() => JsonValue.Load(stream));
            return jsonDoc;
        }


        /// <summary>
        /// boton atras en el menu
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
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

        private void onback()
        {
            // ClearTop brings an existing CourseScreenMark forward and finishes the activities
            // above it. BACKNOTA is set to true for that screen to read.
            Intent notify = new Intent(this, typeof(CourseScreenMark));
            notify.AddFlags(ActivityFlags.ClearTop);
            notify.PutExtra("HASHUSER", CodigoCrypt);
            notify.PutExtra("BACKNOTA", true);
            StartActivity(notify);
            OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }


    }
}
