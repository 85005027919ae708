/*
 * Builds the toolbar, side drawer and notification badge that menu-based screens inherit. A
 * subclass first sets a layout holding the toolbar, drawer_layout and nav_view views, then calls
 * CargaMenu. CargaMenu wires the drawer, fills the version and update labels and resolves
 * CodigoCrypt. Drawer choices go through EventItemSelect and, like the badge, open their screen
 * through ActivaOpcion, which forwards a user hash in the HASHUSER extra. Logout instead clears
 * the stored credentials and returns to MainActivity.
 */
using System;
using Android.OS;
using Android.App;
using Android.Widget;
using NorveLio.Security;
using NorveLio.Data;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V7.App;
using Android.Graphics.Drawables;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Graphics;
using Android.Content;
using Android.Support.V7.Widget;
using NorveLio.Models;
using NorveLio.Classes;

namespace NorveLio
{
    public class ActivityDRANOTORBaseMenu : ActivityDRANOTORBase
    {
        DrawerLayout drawerLayout;
        NavigationView navigationView;
        TextView
        textCareer;
        /// <summary>
        /// Where the current touch on the notification badge went down; read back when the finger
        /// lifts, then reset to 0.
        /// </summary>
        private float _lastTouchX;
        private float _lastTouchY;
        /// <summary>
        /// User hash this screen forwards to others; CargaMenu fills it from the HASHUSER extra or,
        /// when that is absent or empty, from Vars.c_hash.
        /// </summary>
        public string CodigoCrypt = string.Empty; 


        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public void CargaMenu()
        {
            // Must run after the subclass's SetContentView, because these lookups search the
            // layout already set on the activity.
            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetHomeButtonEnabled(true);
            // The home-as-up button shows the list icon and, through OnOptionsItemSelected, opens
            // the drawer instead of going up.
            SupportActionBar.SetHomeAsUpIndicator(Resource.Drawable.ic_list);
            drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);

            navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
            // A null tint list keeps the menu icons in their own colours.
            navigationView.ItemIconTintList = null;
            string llave = "LASTUPD";
            ConfigVars oConfiguracionLocal = new ConfigVars();
            oConfiguracionLocal = oConfiguracionLocal.BuscaLlave(llave);
            // Shows the value stored under the LASTUPD configuration key after the "UA. " prefix.
            navigationView.Menu.FindItem(Resource.Id.updatedate).SetTitle("UA. " + oConfiguracionLocal.Valor);
            llave = "VERSIONAPP";
            oConfiguracionLocal = new ConfigVars();
            oConfiguracionLocal = oConfiguracionLocal.BuscaLlave(llave);
            navigationView.Menu.FindItem(Resource.Id.NavVersion).SetTitle("Versión " + Vars.AppVersion);
            navigationView.NavigationItemSelected += EventItemSelect;


            // The null-coalescing turns a missing extra into an empty string, so the check below
            // falls back to Vars.c_hash in both cases.
            CodigoCrypt = Intent.GetStringExtra("HASHUSER") ?? string.Empty;
            if (CodigoCrypt == null || CodigoCrypt == "")
                CodigoCrypt = Vars.c_hash;

            TextView textCantNotificaciones = FindViewById<TextView>(Resource.Id.notification_count);
            // The badge is optional: layouts without notification_count skip the count and both
            // handlers.
            if (textCantNotificaciones != null)
            {
                Notificaciones cNotifica = new Notificaciones(this);
                textCantNotificaciones.Text = cNotifica.Numnotificaciones.ToString();

                LinearLayout linearLayNotificacion = FindViewById<LinearLayout>(Resource.Id.notification_badge);
                // A tap opens NotificationScreen, passing this screen's CodigoCrypt.
                linearLayNotificacion.Click += (sender, e) =>
                {
                    ActivaOpcion(CodigoCrypt, new Intent(this, typeof(NotificationScreen)));
                };

                // Decides whether the touch reaches the Click handler above: an event left
                // unhandled goes on to form a click, a handled one is consumed.
                linearLayNotificacion.Touch += (sender, e) =>
                {
                    bool handled = true;

                    switch (e.Event.Action)
                    {
                        // Down shows the pressed background, records the start point and leaves
                        // the event unhandled so a click can still form.
                        case MotionEventActions.Down:
                            ((LinearLayout)sender).SetBackgroundResource(Resource.Drawable.backgroundline);
                            _lastTouchX = e.Event.GetX();
                            _lastTouchY = e.Event.GetY();
                            handled = false;
                            break;
                        case MotionEventActions.Up:
                            ((LinearLayout)sender).SetBackgroundResource(Resource.Drawable.backgroundlineclr);

                            Console.WriteLine("X={0}", (_lastTouchX - e.Event.GetX()).ToString());
                            Console.WriteLine("Y={0}", (_lastTouchY - e.Event.GetY()).ToString());
                            // The click goes through only when start minus lift position is under
                            // 20 on both axes; e.g. down at X 100 and up at X 50 gives 50, so the
                            // touch is consumed and no click fires.
                            if ((_lastTouchX - e.Event.GetX()) < 20 && (_lastTouchY - e.Event.GetY()) < 20)
                                handled = false;

                            _lastTouchX = 0;
                            _lastTouchY = 0;
                            break;
                    }

                    // Actions other than Down and Up, such as moves, keep handled as true and are
                    // consumed.
                    e.Handled = handled;
                };
            }

        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int id = item.ItemId;

            switch (id)
            {
                // Android's home id is what the toolbar's up indicator sends.
                case Android.Resource.Id.Home: // Menu lateral
                    drawerLayout.OpenDrawer((int)GravityFlags.Start);
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        private void EventItemSelect(object sender, NavigationView.NavigationItemSelectedEventArgs e)
        {
            e.MenuItem.SetChecked(true);

            // Drawer targets get the hash stored on the application session object, not this
            // screen's CodigoCrypt.
            string sHashUsuario = ((GlobalSesion)ApplicationContext).HashUsuario;

            switch (e.MenuItem.ItemId)
            {
                case Resource.Id.NavMainMenu:
                    ActivaOpcion(sHashUsuario, new Intent(this, typeof(OptionMenu)));
                    break;
                case Resource.Id.NavCourses:
                    ActivaOpcion(sHashUsuario, new Intent(this, typeof(CourseScreen)));
                    break;
                case Resource.Id.NavAssistance:
                    ActivaOpcion(sHashUsuario, new Intent(this, typeof(CourseScreenAssistance)));
                    break;
                case Resource.Id.NavMark:
                    ActivaOpcion(sHashUsuario, new Intent(this, typeof(CourseScreenMark)));
                    break;
                case Resource.Id.NavNews:
                    ActivaOpcion(sHashUsuario, new Intent(this, typeof(NewsScreen)));
                    break;
                case Resource.Id.NavProctor:
                    ActivaOpcion(sHashUsuario, new Intent(this, typeof(ExamActivity)));
                    break;
                // Logout removes the saved keychain entry and cached keys, resets the session's
                // Noticiascargadas flag, ends this screen and opens the login screen.
                case Resource.Id.NavLogout:
                    var helper = new Plugin.KeyChain.KeyChainImplementation();
                    helper.DeleteKey("mivera.ubl");

                    ((GlobalSesion)ApplicationContext).Noticiascargadas = false;

                    this.Finish();
                    NorveLio.Utils.Functions.LimpiaKeys();
                    Intent nactivity = new Intent(BaseContext, typeof(MainActivity));
                    // NewTask is needed because the activity is started from BaseContext rather
                    // than from an activity.
                    nactivity.AddFlags(ActivityFlags.NewTask);
                    BaseContext.StartActivity(nactivity);
                    break;
            }

            // Runs after every choice, logout included.
            drawerLayout.CloseDrawers();
        }

        public void ActivaOpcion(string sHashUsuario, Intent oActivity)
        {
            oActivity.PutExtra("HASHUSER", sHashUsuario);
            // ClearTop brings back an instance of the target already in the task and closes the
            // screens above it, so moving between drawer entries does not stack activities.
            oActivity.AddFlags(ActivityFlags.ClearTop);

            StartActivity(oActivity);
        }
    }
}
