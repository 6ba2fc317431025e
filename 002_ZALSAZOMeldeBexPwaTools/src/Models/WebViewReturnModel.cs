namespace ZALSAZO.MeldeBex.PwaTools.Models
{
    /// <summary>
    /// The answer handed back to the web app's callback.
    /// </summary>
    public class WebViewReturnModel
    {
        public bool IsSuccess { get; set; }
        public object Data { get; set; }
        public string DownloadPath { get; set; }
    }
}
