/*
 * Shows the password recovery screen. OnCreate starts App Center with Analytics and Crashes using
 * Vars.s_IDAppCenter. Its button opens the intranet's forgotten-password page in an external
 * browser through an ACTION_VIEW intent. Back goes to MainActivity with ClearTop, and NoHistory
 * keeps this screen off the back stack.
 */
using Android.App;
using Android.OS;
using Android.Support.V7.App;
using Android.Widget;
using Android.Views;
using Android.Content;
using Android.Text.Method;
using Android.Support.V4.Content;
using Android;
using Android.Content.PM;
using NorveLio.Models;
using System;
using AlertDialog = Android.Support.V7.App.AlertDialog;
using NorveLio.Data;
using Android.Net;
using Uri = Android.Net.Uri;
using ModernHttpClient;
using System.Net.Http;
using System.Net.Http.Headers;
using File = Java.IO.File;
using FileOutputStream = Java.IO.FileOutputStream;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace NorveLio
{
    [Activity(Label = "PwdRecoverActivity", Theme = "@style/Theme.DesignDemo", Icon = "@mipmap/icon", NoHistory = true)]
    public class PwdRecoverActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            AppCenter.Start(Vars.s_IDAppCenter,
 typeof(Analytics), typeof(Crashes));
            SetContentView(Resource.Layout.activitypwdrecover);

            var buttonOlvidoPass = FindViewById<Button>(Resource.Id.buttonOlvidopass);
            buttonOlvidoPass.Click += (object sender, EventArgs e) => {
                // The page opens outside the app, and no result comes back to this activity.
                var uri = Android.Net.Uri.Parse("http://www.intranet.campus.example/indexintranet.php?_pagina=pwdolvido");
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };
        }

        public override void OnBackPressed()
        {
            var backtomainact = new Intent(this, typeof(MainActivity));
            // ClearTop closes the activities above an existing MainActivity instead of creating
            // another one.
            backtomainact.AddFlags(ActivityFlags.ClearTop);
            StartActivity(backtomainact);
            OverridePendingTransition(Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight);
        }
    }
}
