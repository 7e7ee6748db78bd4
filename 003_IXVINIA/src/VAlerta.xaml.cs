/*
 * Lists alerts from GlobalData.Alertas. On a double-click it opens that person's plans as an MDI
 * child inside the main window passed to the constructor, then closes itself.
 */
using SELDANIA.Util;
using SELDANIA.Model;
using IXVINIA.Control;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WPF.MDI;

namespace IXVINIA
{
    /// <summary>
    /// Interaction logic for VAlerta.xaml
    /// </summary>
    public partial class VAlerta : Window
    {
        private MainWindow mainWindow;

        public VAlerta(MainWindow w)
        {
            InitializeComponent();
            mainWindow = w;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (GlobalData.Alertas != null)
            {
                // Lists only alerts whose IdEstadoAlerta equals 1. If GlobalData.Alertas is null,
                // the grid stays unbound.
                var alertasPendientes = GlobalData.Alertas.Where(z => z.IdEstadoAlerta == 1).ToList<Alerta>();
                DAlerta.ItemsSource = alertasPendientes;
            }
        }

        private void DAlerta_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (DAlerta.SelectedItem == null) return;

            var selectedAlert = DAlerta.SelectedItem as Alerta;
            if (selectedAlert != null)
            {
                var children = mainWindow.Container.Children;
                UCPlanPersona plan = new UCPlanPersona(mainWindow, selectedAlert.IdPersona, 0, selectedAlert.UrlResolverProblema);
                // The alert's IdPersona must match exactly one entry in GlobalData.Personas,
                // because the title reads NumeroIdentidad from that match. The title puts the name
                // and number together as name(CCnumber), with no space before the bracket.
                MdiChild child = new MdiChild()
                {
                    Content = plan,
                    Title = "Planes psicosociales para " + selectedAlert.NCompleto + "(CC" + GlobalData.Personas.SingleOrDefault(z => z.IdPersona == selectedAlert.IdPersona).NumeroIdentidad + ")"
                };
                children.Add(child);

                // Runs only after the child is added, so an exception while building it leaves
                // this window open.
                this.Close();
            }
        }        
    }
}
