/*
 * Closes the WPF application at startup with an error box when it is launched without command-line
 * arguments.
 */
using System.Windows;

namespace IXVINIA
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        void Application_Startup(object sender, StartupEventArgs e)
        {
            if ((e.Args.Length == 0))
            {
                MessageBox.Show("No se puede iniciar la aplicación, consulte con el Administrador", "Error");
                // Runs only once the modal box is dismissed.
                Shutdown();
            }
        }
    }
}
