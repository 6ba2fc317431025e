/*
 * Hosts the PWA web view, loads its endpoint URL once the page gets a parent, and answers script
 * requests by calling back into the page.
 */
using ElriRo.ViewModels;
using ZALSAZO.MeldeBex.PwaTools.Controls;
using ZALSAZO.MeldeBex.PwaTools.Models;

namespace ElriRo
{
    public partial class MainPage : ContentPage
    {

        MainPageViewModel vm;


        public MainPage()
        {
            InitializeComponent();

            vm = new MainPageViewModel();
            PwaView.BindingContext = vm;
            PwaView.JavaScriptAction += PwaView_JavaScriptAction;

        }

        protected override void OnParentSet()
        {
            base.OnParentSet();

            // If getting the URL fails, vm.Source stays unchanged.
            try
            {
                var url = PwaEndpoints.GetEndpointUrl();
                vm.Source = new UrlWebViewSource() { Url = url };
            }
            catch (Exception ex)
            {
                // Do nothing
            }
        }


        private async void PwaView_JavaScriptAction(object? sender, JavaScriptActionEventArgs e)
        {
            // Builds a call such as cb({"a":1}) from the callback name cb and the payload {"a":1},
            // inserting the payload as it is.
            await PwaView.EvaluateJavaScriptAsync(new EvaluateJavaScriptAsyncRequest(e.CallbackFunction + "(" + e.Payload + ")"));
        }
    }
}
