/*
 * Shows the welcome screen: public news titles, a sign-in button that opens MainActivity, and a
 * tap on a row that opens that news item. OnCreate starts a CargaNoticias task with an empty user
 * code. FinProceso reads the stored News rows into tableItems and binds them with
 * NewsScreenAdapter. A tap opens NewsDetailScreen with the item's id and ORIGEN set to nologin.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using NorveLio.Models;
using NorveLio.Data;

namespace NorveLio
{
    /// <summary>
    /// Welcome screen before sign-in: the public news and a button to sign in.
    /// </summary>
    [Activity(Label = "BeginScreenActivity", Theme = "@style/Theme.DesignDemo")]
    public class BeginScreenActivity : ActivityDRANOTORBase
    {
        ListView listView;
        List<TableItemsNewsTitles> tableItems = new List<TableItemsNewsTitles>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.BeginScreenActivity);

            listView = FindViewById<ListView>(Resource.Id.listView);
            listView.ItemClick += OnListItemClick;

            Button buttonLogin = FindViewById<Button>(Resource.Id.buttonLogin);
            buttonLogin.Click += delegate
            {
                StartActivity(new Intent(this, typeof(MainActivity)));
            };

            // News are public, so no user code is sent.
            CargaNoticias notify = new CargaNoticias(this, string.Empty);
            notify.Execute();
        }

        /// <summary>
        /// Lists the stored news with NewsScreen's row rules.
        /// </summary>
        public override void FinProceso()
        {
            News news = new News();
            List<News> listnews = news.ListaNews();
            tableItems.Clear();
            foreach (News l in listnews)
            {
                var Title = l.titulo.ToUpper();
                var Resumen = l.resumen ?? "_";
                // Summaries of 150 characters or more keep their first 150 plus "...", so 200
                // characters become 153. A null summary becomes "_", which is too short to be cut.
                if (Resumen.Length >= 150)
                    Resumen = l.resumen.Substring(0, 150) + "...";
                tableItems.Add(new TableItemsNewsTitles() { Titulo = Title, Resumen = Resumen, Autor = l.f_publicacion.ToUpper(), ImagenUri = l.archivo, IdContendo = l.idcontenido });
            }
            listView.Adapter = new NewsScreenAdapter(this, tableItems);
        }

        protected void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // tableItems is in the same order as the adapter's rows, so the click position indexes
            // it directly.
            var t = tableItems[e.Position];

            var noteActivity = new Intent(this, typeof(NewsDetailScreen));
            noteActivity.PutExtra("IDCONTENIDO", t.IdContendo);
            noteActivity.PutExtra("ORIGEN", "nologin");
            StartActivity(noteActivity);
        }
    }
}
