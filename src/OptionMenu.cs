/*
 * Acts as the home screen after sign-in. It resolves the student's code, login JSON and hash from
 * intent extras, the static Vars session values or stored ConfigVars keys, shows name and degree,
 * and loads the news list. MenuFlotante wires three floating menus and a web button from the
 * Clans.Fab library to the other screens and to external pages, and ListView_Scroll hides or shows
 * them as the list scrolls. FinProceso fills tableItems, which OnListItemClick indexes to open a
 * news detail. OnResume refreshes the notification count that the scroll handler consults.
 */
using System;
using System.Json;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Support.V7.Widget;
using Android.Support.V7.App;
using Android.Support.V4.View;
using Android.Graphics;
using Android.Widget;
using Android.OS;
using Android.Graphics.Drawables;
using Android.Text.Method;
using Android.Content;
using NorveLio.Models;
using NorveLio.Data;
using Android.Runtime;
using Android.Views;
using Android.Content.Res;
using NorveLio.Classes;
using RestSharp;
using Microsoft.AppCenter.Analytics;
using NorveLio.Security;

using Newtonsoft.Json;
using Clans.Fab;
using Android.Views.Animations;




namespace NorveLio
{
    // OptionMenu => Class activity after the Login
    [Activity(Label = "OptionMenu", Theme = "@style/Theme.DesignDemo")]
    public class OptionMenu : ActivityDRANOTORBaseMenu
    {
        List<LoginItems> items = new List<LoginItems>(); // List the items for login obj
        TextView Textprogress;
        TextView textnotificaciones;
        ListView listView;
        /// <summary>
        /// Rows behind the news list. FinProceso refills it and builds the adapter on it, so click
        /// positions map directly to its entries.
        /// </summary>
        List<TableItemsNewsTitles> tableItems = new List<TableItemsNewsTitles>();
        /// <summary>
        /// Copy of the user hash, set near the end of OnCreate and passed as HASHUSER to the news
        /// detail screen.
        /// </summary>
        string CodigoCrypt = "";
        /// <summary>
        /// Notification count as text, written in OnResume. ListView_Scroll shows the badge again
        /// on an upward scroll only when this is neither empty nor "0".
        /// </summary>
        string notif = "0";

        // Start UI Components for the Float Menu Items //
        private readonly bool hideFab;
        private Clans.Fab.FloatingActionMenu Menu_Socialop;
        private Clans.Fab.FloatingActionButton FabWeb;
        private Clans.Fab.FloatingActionMenu Menu_Asignaturas;
        private Clans.Fab.FloatingActionMenu Menu_DRANOTOR;
        /// <summary>
        /// FirstVisibleItem from the previous scroll event, used to tell scrolling down from
        /// scrolling up.
        /// </summary>
        private int previousVisibleItem;
        // End UI Components for the Float Menu Items  //
        bool niniciado = false;
        /// <summary>
        /// User code and its hash. The click handlers in MenuFlotante read sHashUser when a button
        /// is pressed, not when they are wired, so they see the value OnCreate settles on.
        /// </summary>
        string codigousr = string.Empty;
        string sHashUser = string.Empty;



        /// <summary>
        /// Reads the logged-in student from the intent extras, falls back to stored config values
        /// (or the session's sign-in) when the login JSON is absent, shows name and degree, then starts the news download
        /// whose completion lands in FinProceso.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Set our view from the "main" layout resource
            SetContentView(Resource.Layout.OptionMenus);
            CargaMenu(); // Fuction Carga the header menu and the widget


            TextView txtname = FindViewById<TextView>(Resource.Id.nombre);
            TextView txtcarrera = FindViewById<TextView>(Resource.Id.carrera);
            string loginobj = string.Empty;

            loginobj = Intent.GetStringExtra("LOGINOBJ");
            codigousr = Intent.GetStringExtra("CODIGOUSR");
            sHashUser = Intent.GetStringExtra("HASHUSER");

            //Start call function after click float menu dranotor item //
            MenuFlotante();
            //End call function after click float menu dranotor item   //

          

            if (Intent.GetStringExtra("CODIGOUSR")!= null)
            {
                // With a code in the intent, the hash is computed from it, and the code, hash and
                // login JSON are stored in Vars. The next branch reads them back when OptionMenu
                // is later started without CODIGOUSR, as CourseScreenAssistance's back navigation
                // does.
                codigousr = Intent.GetStringExtra("CODIGOUSR");
                Hash hs = new Hash();
                sHashUser = hs.HashUser(codigousr);

                Vars.c_usr = Intent.GetStringExtra("CODIGOUSR");
                Vars.c_hash = sHashUser;
                Vars.c_loginobj = loginobj;
            }
            else if (Intent.GetStringExtra("CODIGOUSR") == null)
            {
                // Without CODIGOUSR, the code saved by an earlier start is used, and the hash
                // received in HASHUSER is replaced by one recomputed from that code.
                codigousr = Vars.c_usr;
                Hash hs = new Hash();
                sHashUser = hs.HashUser(codigousr);
                
            }

            // Verifica si esta Loginobj e inicia la carga de datos
            if (string.IsNullOrEmpty(loginobj))
            {
                // Each stored value that is null keeps the value already held, either
                // Vars.c_loginobj or the code taken from the intent or Vars. The hash is computed
                // again because codigousr may have changed.
                string key = "loginobj";
                ConfigVars llave = new ConfigVars();
                llave = llave.BuscaLlave(key);
                loginobj = llave.Valor ?? Vars.c_loginobj;
                
                key = "codigousr";
                llave = new ConfigVars();
                llave = llave.BuscaLlave(key);
                codigousr = llave.Valor ?? codigousr;
                sHashUser = new Hash().HashUser(codigousr);
            }


            // Descomponiendo el json
            items = JsonConvert.DeserializeObject<List<LoginItems>>(loginobj);

            // The JSON must be an array of key/value entries that includes nombre, carrera and
            // nalumno, since .value is read straight from FirstOrDefault, which yields null for a
            // missing key.
            string nombre = items.FirstOrDefault(x => x.key == "nombre").value;
            string carrera = items.FirstOrDefault(x => x.key == "carrera").value;
            string codigo = items.FirstOrDefault(x => x.key == "nalumno").value;

            txtname.Text = nombre;
            txtcarrera.Text = carrera;

            string VersionAppStore = ((GlobalSesion)ApplicationContext).Version.ToString();

            listView = FindViewById<ListView>(Resource.Id.lista);
            // Both handlers are attached before the news load starts, so taps and scrolls act on
            // whatever rows FinProceso binds later.
            listView.Scroll += ListView_Scroll;
            listView.ItemClick += OnListItemClick;
            CodigoCrypt = sHashUser;

            Textprogress = FindViewById<TextView>(Resource.Id.Textprogress);
            Textprogress.Visibility = ViewStates.Gone;
            textnotificaciones = FindViewById<TextView>(Resource.Id.notificaciones);

            listView.Visibility = ViewStates.Visible;
            Textprogress.Visibility = ViewStates.Gone;
            textnotificaciones.Visibility = ViewStates.Visible;

            // The loader receives the hash rather than the raw user code.
            CargaNoticias Carganoticias = new CargaNoticias(this, sHashUser);
            Carganoticias.Execute();

        }

        //Start Button Float Menu DRANOTOR//

        private void MenuFlotante()
        {
            // Looks up the web button, the three menus and their sub-buttons, attaches navigation
            // through ActivaOpcion with the current hash, sets their colours and runs the entry
            // animation.
            FabWeb = FindViewById<FloatingActionButton>(Resource.Id.fabweb);
            Menu_Asignaturas = FindViewById<FloatingActionMenu>(Resource.Id.menu_asignaturas);
            Menu_DRANOTOR = FindViewById<FloatingActionMenu>(Resource.Id.menu_dranotor);
            Menu_Socialop = FindViewById<FloatingActionMenu>(Resource.Id.menu_socialop);

            // Subitem Dranotor Asignatura
            FloatingActionButton fabDranotorClass = FindViewById<FloatingActionButton>(Resource.Id.fabDranotorClass);
            FloatingActionButton fabDranotorAssistance = FindViewById<FloatingActionButton>(Resource.Id.fabDranotorAssistance);
            FloatingActionButton fabDranotorMarks = FindViewById<FloatingActionButton>(Resource.Id.fabDranotorMarks);
            FloatingActionButton fabDranotorExams = FindViewById<FloatingActionButton>(Resource.Id.fabDranotorExams);

            // Subitem Dranotor Informacion
            FloatingActionButton fabDranotorNew = FindViewById<FloatingActionButton>(Resource.Id.fabDranotorNew);
            // fabDranotorNews uses the same view id as FabWeb, so both names refer to one button.
            // Tapping FabWeb opens NotificationScreen, and it keeps the accent colour set below
            // rather than the primary colour.
            FloatingActionButton fabDranotorNews = FindViewById<FloatingActionButton>(Resource.Id.fabweb);
            FloatingActionButton fabDranotorImage = FindViewById<FloatingActionButton>(Resource.Id.fabDranotorImage);
            FloatingActionButton fabDranotorMap = FindViewById<FloatingActionButton>(Resource.Id.fabDranotorMap);


            // Subitem Dranotor Social
            FloatingActionButton fabDranotorFacebook = FindViewById<FloatingActionButton>(Resource.Id.fabSocialFacebook);
            FloatingActionButton fabDranotorTwitter = FindViewById<FloatingActionButton>(Resource.Id.fabSocialTwitter);
            FloatingActionButton fabDranotorLinkedin = FindViewById<FloatingActionButton>(Resource.Id.fabSocialLinkedin);


            // Each lambda builds a new Intent on every tap and hands it, with sHashUser, to the
            // inherited ActivaOpcion.
            fabDranotorClass.Click += (sender, e) => ActivaOpcion(sHashUser, new Intent(this, typeof(CourseScreen)));
            fabDranotorAssistance.Click += (sender, e) => ActivaOpcion(sHashUser, new Intent(this, typeof(CourseScreenAssistance)));
            fabDranotorMarks.Click += (sender, e) => ActivaOpcion(sHashUser, new Intent(this, typeof(CourseScreenMark)));
            fabDranotorExams.Click += (sender, e) => ActivaOpcion(sHashUser, new Intent(this, typeof(ExamActivity)));

            fabDranotorNew.Click += (sender, e) => ActivaOpcion(sHashUser, new Intent(this, typeof(NewsScreen)));
            fabDranotorNews.Click += (sender, e) => ActivaOpcion(sHashUser, new Intent(this, typeof(NotificationScreen)));
            fabDranotorImage.Click += (sender, e) => ActivaOpcion(sHashUser, new Intent(this, typeof(ImageGalleryActivity)));
            fabDranotorMap.Click += (sender, e) => ActivaOpcion(sHashUser, new Intent(this, typeof(DranotorMapActivity)));

            fabDranotorFacebook.Click += FabFacebook_Click;
            fabDranotorTwitter.Click += FabTwitter_Click;
            fabDranotorLinkedin.Click += FabLinkedin_Click;

            // Color buttom float menu
            Menu_Socialop.SetMenuButtonColorNormalResId(Resource.Color.accent);
            Menu_Socialop.IconAnimated = false;

            FabWeb.SetColorNormalResId(Resource.Color.accent);

            Menu_Asignaturas.SetMenuButtonColorNormalResId(Resource.Color.accent);

            Menu_DRANOTOR.SetMenuButtonColorNormalResId(Resource.Color.accent);

            // Item subcolor Asignatura
            fabDranotorClass.SetColorNormalResId(Resource.Color.primary);
            fabDranotorAssistance.SetColorNormalResId(Resource.Color.primary);
            fabDranotorMarks.SetColorNormalResId(Resource.Color.primary);
            fabDranotorExams.SetColorNormalResId(Resource.Color.primary);

            // Item subcolor Informacion 
            fabDranotorNew.SetColorNormalResId(Resource.Color.primary);
            fabDranotorImage.SetColorNormalResId(Resource.Color.primary);
            fabDranotorMap.SetColorNormalResId(Resource.Color.primary);

            // Item subcolor Social 
            fabDranotorFacebook.SetColorNormalResId(Resource.Color.primary);
            fabDranotorTwitter.SetColorNormalResId(Resource.Color.primary);
            fabDranotorLinkedin.SetColorNormalResId(Resource.Color.primary);

            Menu_DRANOTOR.IconAnimated = false;
            Menu_Asignaturas.IconAnimated = false;

            // All four controls are first hidden without animation and then shown with animation
            // further down. While hideFab is false, each also posts ShowFab with a 300 ms delay,
            // so ShowFab runs four times after the screen appears, each time installing the slide
            // animations.
            Menu_Socialop.HideMenu(false);
            if (!hideFab) Menu_Socialop.PostDelayed(ShowFab, 300);

            FabWeb.Hide(false);
            if (!hideFab) FabWeb.PostDelayed(ShowFab, 300);


            Menu_Asignaturas.HideMenu(false);
            if (!hideFab) Menu_Asignaturas.PostDelayed(ShowFab, 300);


            Menu_DRANOTOR.HideMenu(false);
            if (!hideFab) Menu_DRANOTOR.PostDelayed(ShowFab, 300);



            // These calls animate with whatever show animations the controls hold at this point,
            // because ShowFab installs the slide-from-bottom ones only later.
            FabWeb.Show(true);

            Menu_DRANOTOR.ShowMenu(true);
            Menu_Socialop.ShowMenu(true);
            Menu_Asignaturas.ShowMenu(true);
        }


        protected override void OnResume()
        {
            // The count is read on each resume, so returning from another screen refreshes the
            // badge. textnotificaciones already exists here because OnCreate runs before the first
            // OnResume.
            Notificaciones oNotificaciones = new Notificaciones(this);
            notif = oNotificaciones.Numnotificaciones.ToString();
            textnotificaciones.Text = oNotificaciones.Numnotificaciones.ToString();


            base.OnResume();
        }



    // Captura el click del elemento del evento
    void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Traer el item del listado del tableitems   
            TableItemsNewsTitles selectedProduct = tableItems[e.Position];
            // Ir hacia la activity de Detalle de Notica
            Intent courseIntent = new Intent(this, typeof(NewsDetailScreen));
            // Agregar parametros 
            courseIntent.PutExtra("IDCONTENIDO", selectedProduct.IdContendo);
            courseIntent.PutExtra("HASHUSER", CodigoCrypt);
            // Unlike the other extras, ORIGEN is a fixed string that marks OptionMenu as the
            // caller.
            courseIntent.PutExtra("ORIGEN", "option");

            StartActivity(courseIntent);
        }



        private void ListView_Scroll(object sender, AbsListView.ScrollEventArgs e)
        {
            // When hideFab is true, the buttons stay as they are and previousVisibleItem is not
            // updated.
            if (hideFab)
            {
                return;
            }

            // Only a change in the first visible row counts. Moving from row 2 to row 4 hides
            // everything, badge included; moving from 4 to 3 shows the controls again; a scroll
            // that stays within row 4 changes nothing.
            if (e.FirstVisibleItem > previousVisibleItem)
            {
                // Scrolling down
                FabWeb.Hide(true);
                Menu_DRANOTOR.HideMenu(true);
                Menu_Socialop.HideMenu(true);
                Menu_Asignaturas.HideMenu(true);
                textnotificaciones.Visibility = ViewStates.Gone;
            }
            else if (e.FirstVisibleItem < previousVisibleItem)
            {
                // Scrolling up
                FabWeb.Show(true);
                Menu_DRANOTOR.ShowMenu(true);
                Menu_Socialop.ShowMenu(true);
                Menu_Asignaturas.ShowMenu(true);
                // The badge returns only when notif holds a count other than "0", so a count of 0
                // keeps it hidden.
                if (string.IsNullOrEmpty(notif) || notif == "0")
                {
                    textnotificaciones.Visibility = ViewStates.Gone;
                }
                else
                {
                    textnotificaciones.Visibility = ViewStates.Visible;
                }
                
            }

            // Recorded on every event, so the next comparison is made against the latest position.
            previousVisibleItem = e.FirstVisibleItem;
        }

        

        

        private void FabLinkedin_Click(object sender, EventArgs e)
        {
            // Opens the fixed page address with a view intent, and the platform picks the app that
            // handles it.
            var uri = Android.Net.Uri.Parse("http://www.linkedin.com/edu/school?id=00000&trk=edu-cp-title");
            Intent intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        private void FabTwitter_Click(object sender, EventArgs e)
        {
            // Same pattern as the previous handler, with another fixed address.
            var uri = Android.Net.Uri.Parse("https://twitter.com/ExampleCampus");
            Intent intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        private void FabFacebook_Click(object sender, EventArgs e)
        {
            try
            {// Check if FB app has this page id first, If FB is installed
                // StartActivity throws ActivityNotFoundException when no installed app handles the
                // app-specific scheme, and the catch then opens the web address instead.
                this.StartActivity(new
               Intent(Intent.ActionView, Android.Net.Uri.Parse("fb://facewebmodal/f?href=https://www.facebook.com/ExampleCampus")));
            }
            catch (Exception)
            { // Cache exception and Open page in a browser
                var uri = Android.Net.Uri.Parse("https://www.facebook.com/ExampleCampus");
                Intent intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            }
        }


        private void ShowFab()
        {
            // Shows each control with animation, then sets its show and hide animations to the
            // slide-from-bottom and slide-to-bottom resources, which later Show and Hide calls
            // from ListView_Scroll use.
            FabWeb.Show(true);
            FabWeb.SetShowAnimation(AnimationUtils.LoadAnimation(this, Resource.Animation.show_from_bottom));
            FabWeb.SetHideAnimation(AnimationUtils.LoadAnimation(this, Resource.Animation.hide_to_bottom));

            
            Menu_DRANOTOR.ShowMenu(true);
            Menu_DRANOTOR.SetMenuButtonShowAnimation(AnimationUtils.LoadAnimation(this, Resource.Animation.show_from_bottom));
            Menu_DRANOTOR.SetMenuButtonHideAnimation(AnimationUtils.LoadAnimation(this, Resource.Animation.hide_to_bottom));

            
            Menu_Asignaturas.ShowMenu(true);
            Menu_Asignaturas.SetMenuButtonShowAnimation(AnimationUtils.LoadAnimation(this, Resource.Animation.show_from_bottom));
            Menu_Asignaturas.SetMenuButtonHideAnimation(AnimationUtils.LoadAnimation(this, Resource.Animation.hide_to_bottom));

            
            Menu_Socialop.ShowMenu(true);
            Menu_Socialop.SetMenuButtonShowAnimation(AnimationUtils.LoadAnimation(this, Resource.Animation.show_from_bottom));
            Menu_Socialop.SetMenuButtonHideAnimation(AnimationUtils.LoadAnimation(this, Resource.Animation.hide_to_bottom));
        }

       

        private void FabReload_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called when the news loader finishes. It rebuilds tableItems from stored news and binds
        /// a new adapter. The list is filled whenever at least one news item exists.
        /// </summary>
        public override void FinProceso()
        {
            // tableItems is cleared before the count check. With no news it ends empty, no new
            // adapter is bound and base.FinProceso is not called.
            News news = new News();
            List<News> listnews = news.ListaNews();
            tableItems.Clear();
                
                    if (listnews.Count > 0)
                    {
            
                        foreach (var noticia in listnews)
                        {
                            // titulo and f_publicacion are upper-cased directly and so must not be
                            // null, while a null resumen becomes "_".
                            string titulo = noticia.titulo.ToUpper();
                            string resumen = noticia.resumen == null ? "_" : noticia.resumen;
                            string f = noticia.f_publicacion.ToUpper();
                            // A summary of 150 characters or more is cut to its first 150 and
                            // given "...". A summary of 200 characters becomes 153, and one of
                            // exactly 150 also becomes 153.
                            if (resumen.Length >= 150)
                            {
                                resumen = noticia.resumen.Substring(0, 150) + "...";
                            }

                            // The upper-cased publication date is stored in the Autor field.
                            tableItems.Add(new TableItemsNewsTitles()
                            {
                                Titulo = titulo,
                                Resumen = resumen,
                                Autor = f,
                                ImagenUri = noticia.archivo,
                                IdContendo = noticia.idcontenido

                            });

                           
                        }

                        // A new adapter is created on each call, built on tableItems itself.
                        NewsScreenAdapter nsa = new NewsScreenAdapter(this, tableItems);
                        listView.Adapter = nsa;

                        // The base class's completion step runs only when there was news to show.
                        base.FinProceso(); 
                    }
        }


        /// <summary>
        /// Public parameterless constructor, since the platform creates activities through one.
        /// </summary>
        public OptionMenu() { }
    }

}
