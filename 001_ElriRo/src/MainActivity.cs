/*
 * Declares the Android launcher activity, which takes all of its behavior from
 * PwaToolsMainActivity.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Microsoft.Maui;
using ZALSAZO.MeldeBex.PwaTools.Platforms.Android.Resources;

namespace ElriRo
{
    /// <summary>
    /// ConfigurationChanges lists the changes this activity handles itself, so rotation or density
    /// changes don't recreate it and reload the page.
    /// </summary>
    [Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
    public class MainActivity : PwaToolsMainActivity
    {
        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
    }
}
