/*
 * Shows one course's attendance day by day, fetched from the web service, and goes back to the
 * course list on back. OnCreate reads the IDCURSO and HASHUSER extras into fields and queues
 * Initialize on a thread-pool thread. Initialize posts both values as form data and waits on the
 * call's Result. It then deserializes the JSON into AssistanceDetail records and hands them to
 * refreshlistview on the UI thread. Any exception in the call or the parse becomes a null list,
 * which leaves the list empty. Both the toolbar's home arrow and the device back button go through
 * onback.
 */
using System.Collections.Generic;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using NorveLio.Data;
using NorveLio.Models;
using NorveLio.Security;

namespace NorveLio
{
    /// <summary>
    /// One course's attendance by day; expects the IDCURSO and HASHUSER extras.
    /// </summary>
    [Activity(Label = "AssistanceDetailActivity", Theme = "@style/Theme.DesignDemo")]
    public class AssistanceDetailActivity : ActivityDRANOTORBase
    {
        /// <summary>
        /// Cleared and refilled on each refresh; the adapter is given this same list object, not a
        /// copy.
        /// </summary>
        private List<TableItemAssitanceDetail> tableItems = new List<TableItemAssitanceDetail>();
        private ListView listView;
        private TextView textCareer;
        private string idcurso = string.Empty;
        /// <summary>
        /// User code from the HASHUSER extra; it is sent as the codigo form field, given to
        /// LlamadasWS, and passed back on return.
        /// </summary>
        private string CodigoCrypt = string.Empty;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AssistanceDetailActivity);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.btnback);

            idcurso = Intent.GetStringExtra("IDCURSO");
            CodigoCrypt = Intent.GetStringExtra("HASHUSER");

            listView = FindViewById<ListView>(Resource.Id.listViewItems);
            textCareer = FindViewById<TextView>(Resource.Id.textViewcurso);
            // The network call runs off the UI thread; the rows are bound through RunOnUiThread.
            System.Threading.ThreadPool.QueueUserWorkItem(x => Initialize());
        }

        void Initialize()
        {
            FormUrlEncodedContent postData = new FormUrlEncodedContent(new[] {
                        new KeyValuePair<string, string>("codigo", CodigoCrypt),
                        new KeyValuePair<string, string>("idcurso", idcurso)
                });
            List<AssistanceDetail> lDetalle;
            try
            {
                string json = new LlamadasWS(CodigoCrypt).LLamadaWebServiceParam(Vars.s_URLWS + "/WSUBOAppMovilAsistenciaDetalle", postData).Result;
                lDetalle = JsonConvert.DeserializeObject<List<AssistanceDetail>>(json);
            }
            catch (System.Exception)
            {
                lDetalle = null;
            }

            RunOnUiThread(() =>
            {
                refreshlistview(lDetalle);
            });
        }

        private void refreshlistview(List<AssistanceDetail> lDetalle)
        {
            tableItems.Clear();
            // A null or empty reply returns right after clearing tableItems, without setting the
            // title or the adapter.
            if (lDetalle == null || lDetalle.Count < 1)
                return;

            foreach (var result in lDetalle)
            {
                tableItems.Add(new TableItemAssitanceDetail() { Heading = result.nomclase, mes = result.mes_texto, numdia = result.num_dia, check = result.asiste });
            }

            // The title comes from the first row's class name, so nomclase "Fisica" gives
            // "ASISTENCIA CURSO: FISICA"; the count check above guarantees that row exists.
            textCareer.Text = ("Asistencia Curso: " + lDetalle[0].nomclase).ToUpper();
            listView.Adapter = new AssistanceDetailActivityAdapter(this, tableItems);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Android.Resource.Id.Home is the toolbar's up arrow, enabled in OnCreate; every
                // other item goes to the base class.
                case Android.Resource.Id.Home:
                    onback();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            onback();
        }

        private void onback()
        {
            // BACKASISTENCIA tells CourseScreenAssistance to show its stored list without reloading.
            Intent notify = new Intent(this, typeof(CourseScreenAssistance));
            // ClearTop finishes every activity above an existing CourseScreenAssistance in the
            // task, this one included, so this screen leaves the back stack.
            notify.AddFlags(ActivityFlags.ClearTop);
            notify.PutExtra("HASHUSER", CodigoCrypt);
            notify.PutExtra("BACKASISTENCIA", true);
            StartActivity(notify);
            OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }
    }
}
