/*
 * Shows a video notice notification. After NotificaBase's setup, OnCreate inflates the screen into
 * the body container. MuestraDatos fetches the notice through LlamadasWS, fills in the title,
 * detail and date, and plays a YouTube link in an embedded WebView. FnGetVideoID pulls the video
 * id out of the link, which becomes an embed address inside a small HTML page whose iframe height
 * comes from the screen height in dp. Leaving the screen, or swiping to another notification,
 * blanks and stops the WebView so playback does not continue.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Microsoft.AppCenter.Analytics;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using NorveLio.Models;
using NorveLio.Security;

namespace NorveLio
{
    [Activity(Label = "NotificaAvisosScreen", Theme = "@style/Theme.DesignDemo")]
    public class NotificaAvisoVideoScreen : NotificaBase
    {
        /// <summary>
        /// Video link from the notice, replaced by the embed address when a video id is found.
        /// </summary>
        string sUrl = string.Empty;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ToolBar);

            var toolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetDisplayShowTitleEnabled(false);
            SupportActionBar.SetHomeButtonEnabled(true);
            FindViewById<TextView>(Resource.Id.toolbar_title).Text = "NOTIFICACIÓN: NUEVO AVISO VIDEO";

            //envia mensaje analytics
            string sNombreEvento = "Notificacion Click";
            string sDetalle = "Aviso Notificacion Video";
            var eventProperties = new Dictionary<string, string> { { "Aviso Notificacion Video", sDetalle } };
            Analytics.TrackEvent(sNombreEvento, eventProperties);

            oView = (ViewGroup)FindViewById(Resource.Id.linearLayoutCuerpo);
            SupportActionBar.SetHomeAsUpIndicator(Resource.Mipmap.btnback);
            LinearLayout ll = (LinearLayout)LayoutInflater.Inflate(Resource.Layout.NotificaAvisoVideoScreen, null);
            oView.AddView(ll);

            MuestraDatos();
        }

        public TableItemsNotificaAvisoVideo MuestraDatos()
        {
            TableItemsNotificaAvisoVideo ollistvideo = new TableItemsNotificaAvisoVideo();
            string sIdAvisoVideo = string.Empty;

            // Also sets the fields NotificaBase uses to find this notification when the user
            // swipes.
            this.sUsuarioHash = this.Intent.GetStringExtra("HASHUSER");
            sIdAvisoVideo = this.Intent.GetStringExtra("IDAVISOVIDEO");
            this.nIdNotificacion = Convert.ToInt32(this.Intent.GetStringExtra("IDNOTIFICACION"));

            LlamadasWS oLlamadasWS = new LlamadasWS(this.sUsuarioHash);
            ollistvideo = oLlamadasWS.AvisoVideoSelId(sIdAvisoVideo);

            oView.FindViewById<TextView>(Resource.Id.txttitle).Text = ollistvideo.Titulo;
            oView.FindViewById<TextView>(Resource.Id.txtdetalle).Text = ollistvideo.Detalle;
            // The date is shown as day/month/year, with two-digit day and month.
            oView.FindViewById<TextView>(Resource.Id.txtfecha).Text = string.Format("{0:dd/MM/yyyy}", ollistvideo.Fechahora);

            sUrl = ollistvideo.Url;
            // A null or empty Url hides the player.
            if (!string.IsNullOrEmpty(sUrl))
            {
                WebView webView = FindViewById<WebView>(Resource.Id.webView);

                WebSettings WebSettings = webView.Settings;

                // If no id is found, a toast is shown and the original link is kept and loaded as
                // it is.
                var sVideoID = FnGetVideoID(this.sUrl);
                if (!string.IsNullOrEmpty(sVideoID))
                {
                    this.sUrl = $"https://youtube.com/embed/{sVideoID}";
                }
                else
                {
                    Toast.MakeText(this, "Video url is not in correct format", ToastLength.Long).Show();
                }

                // Screen height in pixels divided by density. 1920 px at density 3.0 gives 640,
                // which is used both as the minimum height and as the iframe height.
                int videoHeight = FnConvertPixelsToDp(this.Resources.DisplayMetrics.HeightPixels);
                webView.SetMinimumHeight(videoHeight);

                string html = "<html><body><iframe width=\"100%\" height=\"videoHeight\" src=\"strUrl\"></iframe></body></html>";

                // JavaScript and DOM storage are turned on for the embedded player page.
                WebSettings.JavaScriptEnabled = true;
                WebSettings.UseWideViewPort = true;
                WebSettings.LoadWithOverviewMode = true;
                WebSettings.JavaScriptCanOpenWindowsAutomatically = true;
                WebSettings.DomStorageEnabled = true;
                WebSettings.SetRenderPriority(WebSettings.RenderPriority.High);
                WebSettings.BuiltInZoomControls = false;
                WebSettings.JavaScriptCanOpenWindowsAutomatically = true;
                WebSettings.AllowFileAccess = true;
                WebSettings.SetPluginState(WebSettings.PluginState.On);
                webView.SetWebChromeClient(new WebChromeClient());

                // The placeholders "videoHeight" and "strUrl" in the template are replaced by
                // plain text substitution; the Url is HTML-encoded for its attribute.
                var htmlData = html.Replace("videoHeight", videoHeight.ToString()).Replace("strUrl", System.Net.WebUtility.HtmlEncode(this.sUrl));
                // With a null base URL the page is loaded from the string itself, and the iframe
                // points at the video address.
                webView.LoadDataWithBaseURL(null, htmlData, "text/html", "UTF-8", null);
            }
            else
            {
                FindViewById<WebView>(Resource.Id.webView).Visibility = ViewStates.Gone;
            }

            return ollistvideo;
        }

        private int FnConvertPixelsToDp(float pixelValue)
        {
            // The cast truncates toward zero, so 1000 px at density 2.625 gives 380.
            int dp = (int)(pixelValue / this.Resources.DisplayMetrics.Density);
            return dp;
        }

        private static string FnGetVideoID(string strVideoURL)
        {
            // Group 1 is the id after youtu.be/ or youtube.com/, taken after v= or v/, or as the
            // last path part. It stops at the first character that is not a letter, digit, '-' or
            // '_', so v=abc123&t=5 yields abc123.
            var regex = new Regex(@"youtu(?:\.be|be\.com)/(?:.*v(?:/|=)|(?:.*/)?)([a-zA-Z0-9-_]+)");
            var match = regex.Match(strVideoURL);
            // Returns null when the text holds no YouTube link.
            return match.Success ? match.Groups[1].Value : null;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Android.Resource.Id.Home:
                    onback();
                    return true;
            }
            return base.OnOptionsItemSelected(item);
        }
        public override void onback()
        {
            // Blanking and stopping the WebView before leaving ends playback of the current video.
            WebView webView = FindViewById<WebView>(Resource.Id.webView);
            webView.LoadUrl("");
            webView.StopLoading();
            base.onback();
        }

        public override void OnBackPressed()
        {
            onback();
        }

        public override void GestureLeft()
        {
            // The video is stopped only when CambiaNotificacion has actually moved to another
            // notification.
            if (CambiaNotificacion(-1))
            {
                WebView webView = FindViewById<WebView>(Resource.Id.webView);
                webView.LoadUrl("");
                webView.StopLoading();
            }
        }

        public override void GestureRight()
        {

            if (CambiaNotificacion(1))
            {
                WebView webView = FindViewById<WebView>(Resource.Id.webView);
                webView.LoadUrl("");
                webView.StopLoading();
            }
        }


    }
}
