/*
 * Lists the student's exams under the shared menu. OnCreate starts a CargaExamenes task with the
 * user code. FinProceso then reads the stored Exams rows, copies each into a TableItemsExam, and
 * binds them through ExamActivityAdapter. Back returns to OptionMenu with the user code.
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
    [Activity(Label = "ExamActivity", Theme = "@style/Theme.DesignDemo")]
    public class ExamActivity : ActivityDRANOTORBaseMenu
    {
        ListView listView;
        TextView textCareer;
        List<TableItemsExam> tableItems = new List<TableItemsExam>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ExamActivity);
            CargaMenu();

            Data.CargaExamenes cargaDatos = new Data.CargaExamenes(this, CodigoCrypt);
            cargaDatos.Execute();
        }

        /// <summary>
        /// Lists the stored exams; the header shows the period of the last one.
        /// </summary>
        public override void FinProceso()
        {
            // The views are looked up here rather than in OnCreate, again on each rebuild of the
            // list.
            listView = FindViewById<ListView>(Resource.Id.listView);
            textCareer = FindViewById<TextView>(Resource.Id.textcareer);

            Exams examslocal = new Exams();
            List<Exams> examslista = examslocal.ListaExamenes();
            var listaperiodos = string.Empty;
            // Cleared first, so a second FinProceso call does not append duplicate rows.
            tableItems.Clear();
            foreach (Exams item in examslista)
            {
                tableItems.Add(new TableItemsExam()
                {
                    nombre_clase = item.nombre_clase,
                    nomdocente = item.nomdocente,
                    fecha_exa = item.fecha_exa,
                    sala_exa = item.sala_exa,
                    notaexa = item.notaexa,
                    fecha_exa_rep = item.fecha_exa_rep,
                    sala_exa_rep = item.sala_exa_rep,
                    notaexarep = item.notaexarep,
                    idcurso = item.idcurso,
                    principal = item.principal,
                    nomperiodo = item.nomperiodo
                });
                // Overwritten on each row, so the header ends with the last exam's period. A null
                // period gives an empty string, and no exams at all leave the header empty.
                listaperiodos = item.nomperiodo ?? string.Empty;
            }

            textCareer.Text = listaperiodos.ToUpper();
            listView.Adapter = new ExamActivityAdapter(this, tableItems);
        }

        public override void OnBackPressed()
        {
            Intent newActivity = new Intent(this, typeof(OptionMenu));
            // ClearTop finishes the activities above an existing OptionMenu rather than stacking
            // another one.
            newActivity.AddFlags(ActivityFlags.ClearTop);
            newActivity.PutExtra("HASHUSER", CodigoCrypt);
            StartActivity(newActivity);
            OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }
    }
}
