/*
 * Holds app-wide session state for the Android process: notification counters, a news-loaded flag,
 * a version string, a crypt code and a user hash derived from that code. Assigning Codigocrypt
 * also recomputes HashUsuario, though HashUsuario can still be overwritten directly afterwards.
 * OnCreate resets every field to zero, false or empty.
 */
using System;
using Android.App;
using Android.Content;
using Microsoft.AppCenter.Crashes;
using NorveLio.Security;

namespace NorveLio
{
    [Application(Debuggable=false)]
    public class GlobalSesion : Application
    {
        #region VARIABLES
        private int _numnotificaciones;
        private int _maxnotificaciones;
        private bool _noticiascargadas;
        private string _version;
        private string _codigocrypt;
        private string _hashUsuario;

        public int Numnotificaciones
        {
            get { return _numnotificaciones; }
            set { _numnotificaciones = value; }
        }

        public int Maxnotificaciones
        {
            get { return _maxnotificaciones; }
            set { _maxnotificaciones = value; }
        }
        
        public bool Noticiascargadas
        {
            get { return _noticiascargadas; }
            set { _noticiascargadas = value; }
        }

        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }


        public string Codigocrypt
        {
            get { return _codigocrypt; }
            set 
            {
                Hash hash = new Hash();
                _hashUsuario = hash.HashUser(value);
                _codigocrypt = value;
            }

        }
        public string HashUsuario
        {
            get { return _hashUsuario; }
            set { _hashUsuario = value; }
        }
        #endregion

        /// <summary>
        /// Xamarin.Android needs this handle-and-ownership constructor to wrap the existing Java
        /// application object.
        /// </summary>
        public GlobalSesion(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {

        }

        public override void OnCreate()
        {
            Init();

            base.OnCreate();
        }

        private void Init()
        {
            // Assigning the fields directly skips the Codigocrypt setter, so no hash is computed
            // for the empty default.
            _numnotificaciones = 0;
            _maxnotificaciones = 0;
            _noticiascargadas = false;
            _version = string.Empty;
            _codigocrypt = string.Empty;
            _hashUsuario = string.Empty;
            
        }
    }
}
