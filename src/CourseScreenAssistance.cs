/*
 * Shows the student's per-course attendance list. OnCreate records an analytics event unless the
 * screen was opened with VALIDACLICK set to "1". It then starts CargaAsistencias with the session
 * hash, or, when BACKASISTENCIA is true, builds the list at once through FinProceso. FinProceso
 * copies each stored Assistance record into tableItems, binds the adapter to that same list and
 * hooks item clicks, which open the course's detail screen. Back navigation returns to OptionMenu.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using NorveLio.Models;
using NorveLio.Classes;
using NorveLio.Data;
using Microsoft.AppCenter.Analytics;

namespace NorveLio
{
    [Activity(Label = "CourseScreenAssistance", Theme = "@style/Theme.DesignDemo")]
    public class CourseScreenAssistance : ActivityDRANOTORBaseMenu
    {
        ListView listView;
        List<TableItemAssitance> tableItems = new List<TableItemAssitance>();
        TextView textCareer;
        string idcurso = string.Empty;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(NorveLio.Resource.Layout.CourseAssistance);
            CargaMenu(); // Fuction Carga the header menu and the widget

            // Validador que indica que es presionado desde el menu
            string validaclick = Intent.GetStringExtra("VALIDACLICK");

            // A missing extra is null, which also differs from "1", so the event is tracked in
            // that case too.
            if (validaclick != "1")
            {
                string eventName = "Asistencia Click";

                var properties = new Dictionary<string, string>
                {
                    { "Asistencia", "Asistencia" }
                };

                Analytics.TrackEvent(eventName, properties);
            }

            if (!Intent.GetBooleanExtra("BACKASISTENCIA",false))
            {
                // The loader receives this activity and CodigoCrypt, which is not declared here
                // and so comes from the base menu class.
                CargaAsistencias carga = new CargaAsistencias(this, CodigoCrypt);
                carga.Execute();
            }
            else
            {
                FinProceso();
            }

        }


        public override void FinProceso()
        {
            listView = FindViewById<ListView>(Resource.Id.lista);
            textCareer = FindViewById<TextView>(Resource.Id.semestre);

            Assistance assistance = new Assistance();
            List<Assistance> listasist = assistance.Lista();
            // Ends up holding the period name of the last record. With no records it stays empty,
            // and the header shows an empty string.
            string t1 = string.Empty;
            int i = 1;

            foreach (var asi in listasist)
            {
                // Rows are appended to the field list rather than a fresh one. The adapter is
                // given this same list, so e.Position in OnListItemClick indexes the row that was
                // tapped.
                tableItems.Add(new TableItemAssitance()
                {
                    mensaje = asi.mensaje,
                    idcurso = asi.idcurso,
                    nomclase = asi.nomclase,
                    claseprof = asi.claseprof,
                    nomperiodo = asi.nomperiodo,
                    clasesreg = asi.clasesreg,
                    versionapp = asi.versionapp,
                    codigo = asi.codigo,
                    nomprofesor = asi.nomprofesor,
                    codmes1 = asi.codmes1,
                    codmes2 = asi.codmes2,
                    codmes3 = asi.codmes3,
                    codmes4 = asi.codmes4,
                    codmes5 = asi.codmes5,
                    smes1 = asi.smes1,
                    smes2 = asi.smes2,
                    smes3 = asi.smes3,
                    smes4 = asi.smes4,
                    smes5 = asi.smes5

                });
                i++;
                t1 = asi.nomperiodo;

            }

            textCareer.Text = t1.ToUpper();

            CourseScreenAdapterAssistance tsa1 = new CourseScreenAdapterAssistance(this, tableItems);
            listView.Adapter = tsa1;

            listView.ItemClick += OnListItemClick;
        }

        // Captura el click del elemento del evento
        protected void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            TableItemAssitance selectedProduct = tableItems[e.Position];
            Intent courseIntent = new Intent(this, typeof(AssistanceDetailActivity));

            courseIntent.PutExtra("IDCURSO", selectedProduct.idcurso);
            courseIntent.PutExtra("HASHUSER", CodigoCrypt);

            StartActivity(courseIntent);

        }



        public override void OnBackPressed()
        {
            // With ClearTop, an OptionMenu already in the task is brought forward and the
            // activities above it, this one included, are closed instead of a new copy being
            // stacked. base.OnBackPressed is not called, so this screen is not finished directly.
            Intent intent = new Intent(this, typeof(OptionMenu));
            intent.AddFlags(ActivityFlags.ClearTop);                                                                                       
            // Only HASHUSER is sent, not CODIGOUSR, so OptionMenu.OnCreate takes the user code
            // from Vars.c_usr.
            intent.PutExtra("HASHUSER", CodigoCrypt);
            
            StartActivity(intent);
            OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }


    }

}
