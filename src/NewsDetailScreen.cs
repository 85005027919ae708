/*
 * Shows one news item in full. OnCreate reads IDCONTENIDO and HASHUSER, loads the item with
 * News.BuscaNoticia, and fills the image, title, author line and HTML body. It logs an analytics
 * event whose name depends on whether a HASHUSER was passed. Both the toolbar home button and the
 * back key go through onback, which picks the return screen from the ORIGEN extra. NoHistory keeps
 * the activity off the back stack once the user leaves.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Android.App;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Text.Method;
using Android.Widget;
using NorveLio.Data;
using NorveLio.Models;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Content;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Load.Engine;
using Android.Views;
using Microsoft.AppCenter.Analytics;
using static Microsoft.AppCenter.Analytics.Analytics;
using static Android.Support.Design.Widget.NavigationView;

using Android.Net;

namespace NorveLio
{
    [Activity(Label = "NewsDetailScreen", Theme = "@style/Theme.DesignDemo", NoHistory = true)]
    public class NewsDetailScreen : ActivityDRANOTORBase
    {
        DrawerLayout drawerLayout;
        NavigationView navigationView;
        ListView listView;
        List<TableItemsNewsTitles> tableItems = new List<TableItemsNewsTitles>();
        TextView textCareer;
        string idcurso = string.Empty;
        string nologin = string.Empty;
        /// <summary>
        /// Holds the HASHUSER extra, null when the caller sent none; onback forwards it unchanged
        /// on every way out.
        /// </summary>
        string CodigoCrypt = string.Empty;

        protected override  void OnCreate(Bundle savedInstanceState)

        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.NewsDetailScreen);
            // ORIGEN selects the return target in onback: "option", "nologin", or any other value
            // including null.
            nologin = Intent.GetStringExtra("ORIGEN");

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.menu_96);


            drawerLayout = FindViewById<Android.Support.V4.Widget.DrawerLayout>(Resource.Id.drawer);
            navigationView = FindViewById<Android.Support.Design.Widget.NavigationView>(Resource.Id.nav_view);


            var newsImageView = FindViewById<ImageView>(Resource.Id.imageView);
            var newsTitle = FindViewById<TextView>(Resource.Id.textViewTitle);
            var newsSubtitle = FindViewById<TextView>(Resource.Id.textViewSubtitle);
            var textNew = FindViewById<TextView>(Resource.Id.textViewTxt);

            var idcontenido = Intent.GetStringExtra("IDCONTENIDO");
            CodigoCrypt = Intent.GetStringExtra("HASHUSER");

            NorveLio.Data.News news = new NorveLio.Data.News();
            List<NorveLio.Data.News> listanoticias = news.BuscaNoticia(idcontenido);
            string evento = string.Empty;
            // Only the first result is used, so an empty result makes listanoticias[0] throw.
            // DiskCacheStrategy.All has Glide cache both the original and the resized image on
            // disk.
            Glide.With(this).Load(listanoticias[0].archivo).DiskCacheStrategy(DiskCacheStrategy.All).Into(newsImageView);
            var autor = listanoticias[0].autor.ToUpper() + " - " + listanoticias[0].f_publicacion.ToUpper();
            // The body is HTML-decoded first, so escaped markup such as &lt;b&gt; becomes real
            // tags that Html.FromHtml can render. LinkMovementMethod then makes its links
            // tappable.
            var bodytext = WebUtility.HtmlDecode(listanoticias[0].texto);

            newsTitle.Text = listanoticias[0].titulo.ToUpper();
            newsSubtitle.Text = autor;
            textNew.SetText(Html.FromHtml(bodytext), TextView.BufferType.Normal);
            textNew.MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;

            // A null or empty HASHUSER marks a visit without login and selects the other event
            // name.
            if (string.IsNullOrEmpty(CodigoCrypt))
                evento = "Noticia Click No Login" ;
            else
                evento = "Noticia Click";
            var prop = new Dictionary<string, string> { { "Titulo_Noticia", listanoticias[0].titulo } };
            Analytics.TrackEvent(evento, prop);

        }



        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    {
                        onback();
                        return true;
                    }
            }
            return base.OnOptionsItemSelected(item);
        }

        private void onback()
        {
            // A null or unknown ORIGEN fails both comparisons and falls to the NewsScreen branch.
            // That branch sets BACKNOTICIA so NewsScreen skips starting CargaNoticias.
            if (nologin == "option")
            {
                var menuActivity = new Intent(this, typeof(OptionMenu));
                menuActivity.AddFlags(ActivityFlags.ClearTop);
                menuActivity.PutExtra("HASHUSER", CodigoCrypt);
                StartActivity(menuActivity);
                OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
            }
            else
            if (nologin == "nologin")
            {
                var menuActivity = new Intent(this, typeof(BeginScreenActivity));
                menuActivity.AddFlags(ActivityFlags.ClearTop);
                menuActivity.PutExtra("HASHUSER", CodigoCrypt);
                StartActivity(menuActivity);
                OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
            } else
            {
                
            var menuActivity = new Intent(this, typeof(NewsScreen));
            menuActivity.AddFlags(ActivityFlags.ClearTop);
            menuActivity.PutExtra("HASHUSER", CodigoCrypt);
            menuActivity.PutExtra("BACKNOTICIA", true);
            StartActivity(menuActivity);
            OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
            }
        }


        public override void OnBackPressed()
        {
            onback();

        }

        void setupDrawerContent(NavigationView navigationView)
        {
            // Marks the tapped navigation item checked, then closes every open drawer.
            navigationView.NavigationItemSelected += (object sender, NavigationItemSelectedEventArgs e) => {
                e.MenuItem.SetChecked(true);
                drawerLayout.CloseDrawers();
            };
        }





    }
}
