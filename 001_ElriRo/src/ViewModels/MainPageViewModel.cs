/*
 * Holds the web view source and raises PropertyChanged when it is replaced, so bound views update.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ElriRo.ViewModels
{
    internal class MainPageViewModel : INotifyPropertyChanged
    {

        #region Private Members

        private WebViewSource source;

        #endregion End Private Members


        #region Public Properties

        /// <summary>
        /// Gets or sets the Source of the PWA web view.
        /// </summary>
        public WebViewSource Source
        {
            get { return source; }
            set
            {
                // object.Equals handles null on either side, and assigning the current value again
                // raises no event.
                if (!Equals(source, value))
                {
                    source = value;
                    OnPropertyChanged();
                }
            }
        }


        #endregion Public Properties


        #region Event Handlers


        // Event Code
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the Source setter reports
        /// "Source" without passing it.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // The null-conditional invoke skips raising the event when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


        #endregion Event Handlers

    }
}
