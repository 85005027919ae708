/*
 * Checks whether the student has any locally stored courses before opening a course screen. If
 * there are none, it shows a long toast saying no courses are assigned. Both methods read a table
 * from Data, treat an empty result or a lone row with code "-2" as the error case, and start the
 * activity from the given context.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using NorveLio.Models;

namespace NorveLio.Classes
{
    public class ControlMenu
    {
        public ControlMenu()
        {
        }

        private void apuntesEntrar(Context context)
        {
            var _apuntes = new Data.Courses();
            var _cursos = _apuntes.ListaCursos();
            // _error is set for only two shapes of result: zero rows, or exactly one row whose
            // Codigo is "-2". A "-2" row among two or more rows is not an error, and the screen
            // opens.
            bool _error = false;
            if (_cursos.Count == 1)
            {
                if (_cursos[0].Codigo == "-2")
                    _error = true;
            }
            if (_cursos.Count == 0)
                _error = true;
            if (!_error)
            {
                Intent oCourse = new Intent(context, typeof(CourseScreen));
                context.StartActivity(oCourse);
            }
            else
            {
                Toast.MakeText(context.ApplicationContext, "Alumno sin cursos asignados", ToastLength.Long).Show();
            }
        }

        private void asistenciaEntrar(Context context)
        {
            var _Ass = new Data.Assistance();
            var _cursos = _Ass.Lista();
            bool _error = false;
            if (_cursos.Count == 1)
            {
                if (_cursos[0].codigo == "-2")
                    _error = true;
            }
            if (_cursos.Count == 0)
                _error = true;
            if (!_error)
            {
                Intent oCourse = new Intent(context, typeof(CourseScreenAssistance));
                context.StartActivity(oCourse);
            }
            else
            {
                Toast.MakeText(context.ApplicationContext, "Alumno sin cursos asignados", ToastLength.Long).Show();
            }
        }
    }
}
