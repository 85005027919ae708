/*
 * Keeps an unread notification count that is read from and written back to the GlobalSesion
 * application object, so later instances start from the last value written.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content;
using Newtonsoft.Json;
using NorveLio.Models;

namespace NorveLio.Classes
{
    public class Notificaciones
    {
        private int _numnotificaciones;
        private int _maxnotificaciones;
        Android.Content.Context oContext;

        public Notificaciones(Android.Content.Context olContext)
        {
            oContext = olContext;
            // The cast needs the application class to be GlobalSesion; only the count is loaded
            // here, and Maxnotificaciones starts at 0.
            _numnotificaciones = ((GlobalSesion)oContext.ApplicationContext).Numnotificaciones;
        }

        public int Numnotificaciones
        {
            get
            {
                return _numnotificaciones;
            }
            set
            {
                ((GlobalSesion)oContext.ApplicationContext).Numnotificaciones = value;
                _numnotificaciones = value;
            }
        }

        public int Maxnotificaciones
        {
            get
            {
                return _maxnotificaciones;
            }
            set
            {
                _maxnotificaciones = value;
            }
        }

        /// <summary>
        /// Lowers the count by one and mirrors it to GlobalSesion; from 0 the count goes to -1.
        /// </summary>
        public void NotificacionLeida()
        {
            _numnotificaciones--;
            ((GlobalSesion)oContext.ApplicationContext).Numnotificaciones = _numnotificaciones;
        }
    }
}
