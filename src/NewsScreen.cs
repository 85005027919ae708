/*
 * Lists news titles. OnCreate loads the menu, then either starts CargaNoticias or, when
 * BACKNOTICIA is true, calls FinProceso. In both cases it then reads News.ListaNews and binds one
 * row per item through NewsScreenAdapter. Tapping a row opens NewsDetailScreen with that item's
 * id, and back returns to OptionMenu with ClearTop.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Widget;
using NorveLio.Models;
using NorveLio.Data;
using static Android.Support.Design.Widget.NavigationView;
using Android.Util;
using Com.Bumptech.Glide;
using Android.Content;
using Com.Bumptech.Glide.Load.Engine;
using Android.Views;
using Android.Content.Res;
using Android.Net;

namespace NorveLio
{
    [Activity(Label = "NewsScreen", Theme = "@style/Theme.DesignDemo")]
    public class NewsScreen : ActivityDRANOTORBaseMenu
    {
        DrawerLayout drawerLayout;
        NavigationView navigationView;
        ListView listView;
        List<TableItemsNewsTitles> tableItems = new List<TableItemsNewsTitles>();
        TextView textCareer;
        string idcurso = string.Empty;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.NewsScreen);
            CargaMenu();

            // NewsDetailScreen sets BACKNOTICIA when returning, so CargaNoticias runs only on a
            // fresh entry.
            if (!Intent.GetBooleanExtra("BACKNOTICIA", false)) {
                CargaNoticias notify = new CargaNoticias(this, CodigoCrypt);
                notify.Execute();


            } else
                FinProceso();


            listView = FindViewById<ListView>(Resource.Id.listView);

            NorveLio.Data.News notices = new NorveLio.Data.News();
            List<NorveLio.Data.News> listanoticias = notices.ListaNews();
            foreach (NorveLio.Data.News l in listanoticias)
            {
                var Title = l.titulo.ToUpper();
                // A null resumen becomes "_", which is too short to reach the Substring below.
                var Resumen = l.resumen ?? "_";

                var archivo = l.archivo;
                // f_publicacion is stored in the Autor field, so the row's author view shows the
                // publication date.
                var publicacion = l.f_publicacion.ToUpper();
                // Summaries of 150 characters or more keep their first 150 plus "...", so a
                // 200-character summary shows 153 characters.
                if (Resumen.Length >= 150)
                    Resumen = l.resumen.Substring(0, 150) + "...";
                tableItems.Add(new TableItemsNewsTitles() { Titulo = Title, Resumen = Resumen, Autor = publicacion , ImagenUri = archivo, IdContendo = l.idcontenido }) ;
             
            }
            listView.Adapter = new NewsScreenAdapter(this, tableItems);

            listView.ItemClick += OnListItemClick;

        }


        /// <summary>
        /// Passes the content id on, with the CodigoCrypt that CargaMenu set as HASHUSER.
        /// </summary>
        protected void OnListItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            var t = tableItems[e.Position];

            var noteActivity = new Intent(this, typeof(NewsDetailScreen));
            noteActivity.PutExtra("IDCONTENIDO", t.IdContendo);
            noteActivity.PutExtra("HASHUSER", CodigoCrypt);
            StartActivity(noteActivity);
        }
        public override void OnBackPressed()
        {
            var menuActivity = new Intent(this, typeof(OptionMenu));
            menuActivity.AddFlags(ActivityFlags.ClearTop);
            menuActivity.PutExtra("HASHUSER", CodigoCrypt);
            StartActivity(menuActivity);
            OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }
    }
}
