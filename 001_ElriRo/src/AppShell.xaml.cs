/*
 * Defines the application shell, whose content comes from its XAML markup.
 */
namespace ElriRo
{
    public partial class AppShell : Shell
    {
        public AppShell()
        {
            InitializeComponent();
        }
    }
}
