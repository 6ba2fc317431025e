using ZALSAZO.MeldeBex.PwaTools.Models;

namespace ZALSAZO.MeldeBex.PwaTools.ViewModels
{
    /// <summary>
    /// The message that the web app sends through the bridge.
    /// </summary>
    public class JsonToObjectViewModel
    {
        public string showFunction { get; set; }
        public string callbackFunction { get; set; }
        public GenericModel payload { get; set; }
    }
}
