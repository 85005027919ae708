/*
 * Login screen: starts App Center analytics and crash reporting, then sends the typed user and
 * password to the login web service. The credentials are reduced to two concatenated MD5 hashes
 * (userCrypt), hashed again to build the LlamadasWS client. ParseAndDisplay saves or clears the
 * remembered-login entries before the result code is checked. Code "1" fetches the notification
 * count and opens OptionMenu; "-1" or a connection error clears the form and stored keys; any
 * other code shows the server message. Touching the layout hides the keyboard.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using Android.Views;
using Android.Views.InputMethods;
using System;
using System.Collections.Generic;
using NorveLio.Data;
using Android.Content.PM;
using NorveLio.Models;
using NorveLio.Security;
using NorveLio.Classes;
using System.Runtime.Serialization.Json;
using System.Json;
using System.Drawing;
using Android.Support.V4.App;
using Android.Support.Design.Widget;
using Plugin.KeyChain;
using System.Security.Cryptography;
using Android.Text;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace NorveLio
{
    /// <summary>
    /// NoHistory keeps the login screen off the back stack once another screen opens over it.
    /// </summary>
    [Activity(Label = "DRANOTOR Login"
    , Icon = "@mipmap/iconazul"
    ,Theme = "@android:style/Theme.NoTitleBar"
    , NoHistory = true
    , ScreenOrientation = ScreenOrientation.Portrait
    ,WindowSoftInputMode = SoftInput.AdjustResize)]
    public class MainActivity : Activity
    {
        /// <summary>
        /// Set on each attempt; the session, the CODIGOUSR extra and the remembered-login store all
        /// take it from here.
        /// </summary>
        string userCrypt = string.Empty;
        CheckBox            checkrec;                                               
        ProgressDialog      progress;                                               
        List<LoginItems>    items       = new List<LoginItems>();

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            
            AppCenter.Start(Vars.s_IDAppCenter, typeof(Analytics), typeof(Crashes));


            SetContentView(Resource.Layout.MainLogin);

            var button = FindViewById<Button>(Resource.Id.MyButton);

            var buttonContrasena = FindViewById<Button>(Resource.Id.buttonContrasena);
            checkrec = FindViewById<CheckBox>(Resource.Id.checkrecord);

            LinearLayout linearLayLogin = FindViewById<LinearLayout>(Resource.Id.Loginlayout);
            linearLayLogin.Touch += (sender, e) =>
            {
                DismissKeyboard();
            };

            button.Click += async delegate {

                EditText textUser = FindViewById<EditText>(Resource.Id.Username);
                EditText textPwd = FindViewById<EditText>(Resource.Id.Password);

                // Blank or space-only fields end the click with no call and no message.
                if (string.IsNullOrEmpty(textPwd.Text.Trim()) || string.IsNullOrEmpty(textUser.Text.Trim()))
                    return;

                string codigo = string.Empty;
                string mensaje = string.Empty;
                TableItemsUsuario oUsuario = new TableItemsUsuario();

                try
                {
                    string user = textUser.Text.Trim();
                    string pwd = textPwd.Text.Trim();
                    // The two hashes are concatenated, user first.
                    userCrypt = Security.Hash.MD5Hash(user) + Security.Hash.MD5Hash(pwd);

                    Hash oHash = new Hash();
                    string sHashUser = oHash.HashUser(userCrypt);
                    LlamadasWS oWS = new LlamadasWS(sHashUser);


                    oUsuario = oWS.Login();
                    // Runs before the code is known, so the remembered-login entries are rewritten
                    // for every answered attempt, rejected ones included.
                    ParseAndDisplay(oUsuario.UsuarioItem());
                    codigo = oUsuario.Codigo.ToString();
                    mensaje = oUsuario.Mensaje;

                }
                catch (Exception)
                {
                    codigo = "NOCON";
                    mensaje = "Error de conexión";
                }


                // "-1" and NOCON also empty both fields and remove the keychain entry and cached
                // keys.
                if (codigo == "-1" || codigo == "NOCON")
                { 
                    Android.Widget.Toast.MakeText(
                    ApplicationContext,
                    mensaje,
                    Android.Widget.ToastLength.Long).Show();
                    textPwd.Text = string.Empty;
                    textUser.Text = string.Empty;
                    var helper = new KeyChainImplementation();
                    helper.DeleteKey("mivera.ubl");
                    NorveLio.Utils.Functions.LimpiaKeys();
                    return;
                }
                string output = oUsuario.UsuarioItem();

                if (codigo == "1")                                                  // Login OK
                {
                    var opt = new Intent(this, typeof(OptionMenu));
                    opt.PutExtra("LOGINOBJ", output);
                    opt.PutExtra("CODIGOUSR", userCrypt);

                    // A second client built from the same hash asks for the notification count.
                    Hash oHash = new Hash();
                    string sHashUser = oHash.HashUser(userCrypt);
                    LlamadasWS oWS = new LlamadasWS(sHashUser);

                    CantidadNotificaciones oNotifica = null;
                    try
                    {
                        oNotifica = oWS.CantidadNotificaciones();
                    }
                    catch (Exception)
                    {
                        // The sign-in stands without the count; the badge then shows 0.
                    }
                    Notificaciones oNotificaciones = new Notificaciones(this);
                    // A missing count falls back to 0; the session keeps userCrypt for later
                    // screens.
                    oNotificaciones.Numnotificaciones = (int)(oNotifica?.Cantidad ?? 0);
                    ((GlobalSesion)ApplicationContext).Codigocrypt = userCrypt;
                    
                    StartActivity(opt);
                }
                else
                {
                    // Other codes show the server message and clear the keys, but keep the typed
                    // text.
                    Android.Widget.Toast.MakeText(
                    ApplicationContext,
                    mensaje,
                    Android.Widget.ToastLength.Long).Show();
                    NorveLio.Utils.Functions.LimpiaKeys();
                }
            };

            buttonContrasena.Click += delegate {
                Intent openMain = new Intent(this, typeof(PwdRecoverActivity));
                StartActivity(openMain);
                OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
            };
        }

        /// <summary>
        /// With the checkbox on, the chkrec, loginobj and codigousr entries are each looked up and
        /// deleted, then inserted anew with "true", the serialized user and userCrypt, and
        /// userCrypt goes to the keychain. With it off, only chkrec and loginobj are deleted,
        /// codigousr stays, and the keychain entry is removed.
        /// </summary>
        void ParseAndDisplay     (string UsuSerial)                                                                // Graba Configuración
        {
            if (checkrec.Checked)
            {
                string llave = "chkrec";                                                // Limpia Parámetros Locales
                ConfigVars _cVars = new ConfigVars();
                _cVars = _cVars.BuscaLlave(llave);
                _cVars.Delete(_cVars);
                llave = "loginobj";
                _cVars = new ConfigVars();
                _cVars = _cVars.BuscaLlave(llave);
                _cVars.Delete(_cVars);
                llave = "codigousr";
                _cVars = new ConfigVars();
                _cVars = _cVars.BuscaLlave(llave);
                _cVars.Delete(_cVars);

                llave = "chkrec";
                _cVars = new ConfigVars();
                _cVars.Llave = llave;
                _cVars.Valor = "true";
                _cVars.Insert(_cVars);

                llave = "loginobj";
                _cVars = new ConfigVars();
                _cVars.Llave = llave;
                _cVars.Valor = UsuSerial;
                _cVars.Insert(_cVars);

                llave = "codigousr";
                _cVars = new ConfigVars();
                _cVars.Llave = llave;
                _cVars.Valor = userCrypt;
                _cVars.Insert(_cVars);

                var helper = new KeyChainImplementation();
                helper.SetKey("mivera.ubl", userCrypt);

            }
            else
            {
                string llave = "chkrec";                                                // Limpia Parámetros Locales
                ConfigVars _cVars = new ConfigVars();
                _cVars = _cVars.BuscaLlave(llave);
                _cVars.Delete(_cVars);
                llave = "loginobj";
                _cVars = new ConfigVars();
                _cVars = _cVars.BuscaLlave(llave);
                _cVars.Delete(_cVars);

                var helper= new KeyChainImplementation();
                helper.DeleteKey("mivera.ubl");


            }
        }

        private void DismissKeyboard()
        {
            // With no focused view there is no keyboard to hide, and nothing happens.
            View view = CurrentFocus;
            if (view != null)
            {
                InputMethodManager imm = (InputMethodManager)GetSystemService(InputMethodService);
                imm.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
            }

        }

        /// <summary>
        /// Back goes to BeginScreenActivity with ClearTop instead of calling base.
        /// </summary>
        public override void OnBackPressed()
        {
            Intent newActivity = new Intent(this, typeof(BeginScreenActivity));
            newActivity.AddFlags(ActivityFlags.ClearTop);
            StartActivity(newActivity);
            OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }
    }
}
