using Android.OS;
using Microsoft.Maui;
using ZALSAZO.MeldeBex.PwaTools.LocalStore;

namespace ZALSAZO.MeldeBex.PwaTools.Platforms.Android.Resources
{
    public class PwaToolsMainActivity : MauiAppCompatActivity
    {
        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Asks for the storage and microphone permissions; the answer is not waited for.
            _ = DataStore.RequestAndCheckPermission();
        }
    }
}
