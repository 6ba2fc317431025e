/*
 * Provides the Android application entry point, which builds the MAUI app through MauiProgram.
 */
using Android.App;
using Android.Runtime;
using Microsoft.Maui;
using Microsoft.Maui.Hosting;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Hosting;
using ZALSAZO.MeldeBex.PwaTools.Controls;
using ZALSAZO.MeldeBex.PwaTools.Platforms.Droid.Handlers;
using System;


namespace ElriRo
{
    [Application]
    public class MainApplication : MauiApplication
    {
        /// <summary>
        /// The Android runtime calls this constructor when it creates the managed peer for the
        /// native application object.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership ownership)
            : base(handle, ownership)
        {
        }


        protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
    }
}
