/*
 * Grade list screen built on the drawer base menu. OnCreate sets the layout, builds the menu and
 * logs an analytics event unless the VALIDACLICK extra is "1". It then either starts a CargaNotas
 * load with the user hash or, when the BACKNOTA extra is true, goes straight to FinProceso.
 * FinProceso turns the local Notas records into list rows. Tapping a row opens MarkDetailActivity
 * for that course, and back returns to OptionMenu.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Android.Util;
using NorveLio.Security;
using System;
using Android.Support.Design.Widget;
using Android.Graphics.Drawables;
using Android.Support.V4.View;
using Android.Content.Res;
using NorveLio.Models;
using Android.Graphics;
using Android.Provider;
using NorveLio.Classes;
using NorveLio.Data;
using Android.Support.V4.Widget;
using Microsoft.AppCenter.Analytics;


namespace NorveLio
{
    [Activity(Label = "CourseScreenMark", Theme = "@style/Theme.DesignDemo")]
    public class CourseScreenMark : ActivityDRANOTORBaseMenu
    {
        ListView listView;
        TextView textCareer;
        List<TableItemMark> tableItems = new List<TableItemMark>();
        string idcurso = string.Empty;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.CourseMarkActivity);
            // CargaMenu must follow SetContentView, since it looks up the toolbar and drawer in
            // this layout, and must precede the load because it sets CodigoCrypt.
            CargaMenu();

            string bclick = Intent.GetStringExtra("VALIDACLICK") ?? string.Empty;
            if (bclick!="1")
            {
                var properties = new Dictionary<string, string>() { { "Notas","Notas" } };
                Analytics.TrackEvent("Notas Click", properties);
            }

            // A missing extra reads as false, so a normal entry starts the grade load.
            bool bback = this.Intent.GetBooleanExtra("BACKNOTA", false);     //va por False
            if (!bback)
            {
                Data.CargaNotas cargaDatos = new Data.CargaNotas(this, CodigoCrypt);
                cargaDatos.Execute();
            }
            else
                FinProceso();
        }

        public override void FinProceso()
        {
            listView = FindViewById<ListView>(Resource.Id.listView);
            textCareer = FindViewById<TextView>(Resource.Id.textcareer);

            Data.Notas notaslocal = new Data.Notas();
            List<Data.Notas> notaslista = notaslocal.Lista();
            var listaperiodos = string.Empty;
            // SubHeading gets a counter that starts at 1, so the third record is "3".
            int i = 1;
            foreach (Data.Notas item in notaslista)
            {
                tableItems.Add(new TableItemMark() { Heading = item.nomclase, SubHeading = i.ToString(), nomprof = item.nomprof, nomclase = item.nomclase, nota = item.nota, notatot = item.notatot, idcurso = item.idcurso });
                // Each pass overwrites the period, so the header shows the period of the last
                // record; an empty list leaves it blank.
                listaperiodos = item.nomperiodo;
                i++;
            }

            textCareer.Text = listaperiodos.ToUpper();
            // The adapter shares tableItems, so row positions match the indexes OnListItemClick
            // reads.
            listView.Adapter = new CourseScreenAdapterMark(this, tableItems);
            listView.ItemClick += OnListItemClick;
        }

        protected void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var t = tableItems[e.Position];

            Intent oactivity = new Intent(this, typeof(MarkDetailActivity));
            oactivity.PutExtra("IDCURSO", t.idcurso);
            oactivity.PutExtra("HASHUSER", CodigoCrypt);

            StartActivity(oactivity);
        }
        /// <summary>
        /// Back opens OptionMenu with ClearTop instead of calling base, passing the hash and
        /// VALIDACLICK along, and slides the new screen in from the left.
        /// </summary>
        public override void OnBackPressed()
        {
            Intent newActivity = new Intent(this, typeof(OptionMenu));
            newActivity.AddFlags(ActivityFlags.ClearTop);
            newActivity.PutExtra("HASHUSER", CodigoCrypt);
            newActivity.PutExtra("VALIDACLICK", 1);
            StartActivity(newActivity);

            this.OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }


    }
}
