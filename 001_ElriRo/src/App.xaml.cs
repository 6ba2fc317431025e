/*
 * Creates the MAUI application object, records the endpoint instance ID formatted with "D", and
 * shows the shell as its main page.
 */
using ZALSAZO.MeldeBex.PwaTools.Models;

namespace ElriRo
{
    public partial class App : Application
    {
        public string InstanceID { get; set; }

        public App()
        {
            InitializeComponent();

            InstanceID = PwaEndpoints.GetInstanceID().ToString("D");
            MainPage = new AppShell();

        }
    }
}
