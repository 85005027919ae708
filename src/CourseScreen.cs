/*
 * Shows the user's course list. OnCreate logs an analytics click unless VALIDACLICK is "1". It
 * then either starts a CargaApuntes task or, when BACKAPUNTE is true, calls FinProceso directly.
 * FinProceso reads Courses.ListaCursos, turns each course into a row item and binds the rows
 * through CourseScreenAdapter. Tapping a row opens NotesScreen for that course id, and back goes
 * to OptionMenu; CodigoCrypt travels both ways as HASHUSER.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using NorveLio.Models;
using Microsoft.AppCenter.Analytics;
using Android.Content;
using static Microsoft.AppCenter.Analytics.Analytics;
using NorveLio.Data;

namespace NorveLio
{
    [Activity(Label = "CourseScreen", Theme = "@style/Theme.DesignDemo")]
    public class CourseScreen : ActivityDRANOTORBaseMenu
    {
        ListView listView;
        TextView textCareer;
        List<TableItemCourses> tableItems = new List<TableItemCourses>();
        string idcurso = string.Empty;


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.CourseScreen);
            CargaMenu();

            // NotesScreen sends VALIDACLICK "1" when it returns here, so this event is logged only
            // on a fresh entry.
            var valclick = Intent.GetStringExtra("VALIDACLICK");
            if (valclick != "1")
            {
                var name = "Apuntes Click";
                var prop = new Dictionary<string, string> { { "Apunte", "Apunte" } };
                Analytics.TrackEvent(name, prop);
            }

            // NotesScreen sets BACKAPUNTE when returning. That skips the CargaApuntes task and
            // builds the list at once. On the task branch, FinProceso is not called from here.
            if (!Intent.GetBooleanExtra("BACKAPUNTE", false))
            {
                CargaApuntes notify = new CargaApuntes(this, CodigoCrypt);
                notify.Execute();
            } else

                FinProceso();
        }

        public override void FinProceso()
        {
            listView = FindViewById<ListView>(Resource.Id.listView);
            textCareer = FindViewById<TextView>(Resource.Id.textCareer);

            Courses cursos = new Courses();
            List<Courses> listacurso = cursos.ListaCursos();
            string prac = string.Empty;
            foreach (Courses l in listacurso )
            {
                var Title = l.NomClase.ToUpper();
                // Longer names are cut to 20 characters: a 25-character name shows 20.
                if (Title.Length>20)
                Title = Title.Substring(0, 20);
                var totApuntes = l.TotApuntes;
                // int.Parse throws if TotApuntes is not an integer. Counts below 10 get a leading
                // zero, so "7" becomes "07"; PadLeft(2) leaves longer values unchanged.
                if (int.Parse(totApuntes) < 10)
                {
                    totApuntes = totApuntes.PadLeft(2, '0');
                }
                tableItems.Add(new TableItemCourses() { Heading = Title, SubHeading = l.NomProfesor.ToUpper(), FechaCurso = l.FechaUltimo, idcurso = l.IdCurso, CantiItems = totApuntes });
                // Only the last course's Periodo survives the loop and goes into the header. With
                // no courses the header reads "CURSOS " with nothing after it.
                prac = l.Periodo;
            }
            textCareer.Text = ("Cursos " + prac).ToUpper();
            listView.Adapter = new CourseScreenAdapter(this, tableItems);

            listView.ItemClick += OnListItemClick;
        }



        protected void OnListItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            // e.Position indexes tableItems directly, since the adapter was handed this same list.
            var t = tableItems[e.Position];
            Android.Widget.Toast.MakeText(this, t.Heading, Android.Widget.ToastLength.Short).Show();
            Console.WriteLine("Clicked on " + t.Heading);

            var noteActivity = new Intent(this, typeof(NotesScreen));
            noteActivity.PutExtra("IDCURSO", t.idcurso);
            noteActivity.PutExtra("HASHUSER", CodigoCrypt);
            StartActivity(noteActivity);
        }
        public override void OnBackPressed()
        {
            var backToMenu = new Intent(this, typeof(OptionMenu));
            // ClearTop closes the activities above an existing OptionMenu instead of stacking a
            // new copy on top.
            backToMenu.AddFlags(ActivityFlags.ClearTop);
            backToMenu.PutExtra("HASHUSER", CodigoCrypt);
            StartActivity(backToMenu);
            OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }
    }
}
