/*
 * Launcher splash screen that decides where the user goes on each resume. A background task reads
 * stored config values. With no stored user code it opens BeginScreenActivity. Otherwise it hashes
 * the code, asks the web service for the unread notification count and app version, stores them in
 * the notification holder and the application session, and opens OptionMenu with the stored login
 * JSON and raw user code. Any failure on that path is shown as the title, logged to analytics, and
 * ends the process.
 */
using System;

using Android.App;
using Android.Content;
using Android.Preferences;

using NorveLio.Classes;
using NorveLio.Data;
using NorveLio.Models;
using NorveLio.Security;

namespace NorveLio
{
    /// <summary>
    /// NoHistory drops the splash from the back stack once it navigates away, so Back does not
    /// return here.
    /// </summary>
    [Activity(Theme = "@style/MyTheme.Splash", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : ActivityDRANOTORBase
    {
        static readonly string TAG = "X:" + typeof(SplashActivity).Name;

        public override void OnCreate(Android.OS.Bundle savedInstanceState, Android.OS.PersistableBundle persistentState)
        {            
            base.OnCreate(savedInstanceState, persistentState);
        }

       
        protected override void OnResume()
        {
            base.OnResume();
            // Startup does blocking service calls, so it runs off the UI thread, and it runs again
            // on every resume.
            System.Threading.Tasks.Task startupWork = new System.Threading.Tasks.Task(() => { Startup(); });
            startupWork.Start();
        }

       

        void Startup()
        {
            ConfigVars varflgrec = new ConfigVars();
            varflgrec = varflgrec.BuscaLlave("chkrec");
            string flgrec = varflgrec.Valor;                       
           
            //verificar login
            ConfigVars loginobj = new ConfigVars();
            loginobj = loginobj.BuscaLlave("loginobj");
            string loginjson = loginobj.Valor;            

            ConfigVars codigousr = new ConfigVars();
            codigousr = codigousr.BuscaLlave("codigousr");
            string codigousrstr = codigousr.Valor;
            if (string.IsNullOrEmpty(codigousr.Valor))
            {
                StartActivity(new Intent(Application.Context , typeof(BeginScreenActivity)));
            }
            else
            {
                //envio a la opcion del menu principal
                Hash hash = new Hash();
                // The web client gets the hashed code, while the session and intent keep the raw
                // one.
                string codigousrhash = hash.HashUser(codigousrstr);
                LlamadasWS oWS = new LlamadasWS(codigousrhash);
                try {                
                    CantidadNotificaciones numnotifobject= oWS.CantidadNotificaciones();
                    //seteando los mensajes no leidos del menu
                    Notificaciones oNotificaciones = new Notificaciones(this);
                    oNotificaciones.Numnotificaciones=(int)numnotifobject.Cantidad;
                    // The cast requires the app's Application class to be GlobalSesion; otherwise
                    // the exception lands in the catch below.
                    GlobalSesion globalSesion = (GlobalSesion)ApplicationContext;
                    globalSesion.Version=numnotifobject.Versionapp;
                    globalSesion.Codigocrypt=codigousrstr;

                    Intent tmpintent = new Intent(this, typeof(OptionMenu));
                    tmpintent.PutExtra("LOGINOBJ", loginjson);
                    tmpintent.PutExtra("CODIGOUSR", codigousrstr);
                    StartActivity(tmpintent);
                } catch (Exception e1) {
                    // Title is UI state, so it is marshalled back from the background task.
                    RunOnUiThread(() => Title = e1.Message);
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("Excepcion", new System.Collections.Generic.Dictionary<string, string>{{LocalClassName,e1.Message}});
                    Java.Lang.JavaSystem.Exit(0);
                }
            }
        }
    }
}
