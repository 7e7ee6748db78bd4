/*
 * Lists the plans linked to one person, taken from GlobalData.PlanPersonas, and keeps plan IPLan
 * selected in the grid. IPLan comes from the constructor or, when that is 0, from the number at
 * the end of an alert url. Editing the person and adding people to the selected plan each open a
 * modal window. CargarPlanes runs again after the window closes, so the grid is rebuilt from
 * GlobalData.
 */
using System;
using System.Linq;
using System.Windows;
using SELDANIA.Model;
using SELDANIA.Util;

namespace IXVINIA.Control
{
    /// <summary>
    /// Planes psicosociales de una persona; desde aquí se edita la persona y se agregan personas al plan.
    /// </summary>
    public partial class UCPlanPersona : System.Windows.Controls.UserControl
    {
        MainWindow mainWindow;
        decimal IPersona;
        decimal IPLan;

        /// <summary>
        /// Con idPlan en 0, el plan seleccionado es el de la url de la alerta ("/Persona/PersonaPlan/&lt;IdPlan&gt;").
        /// </summary>
        public UCPlanPersona(MainWindow w, decimal idPersona, decimal idPlan, string url)
        {
            InitializeComponent();
            mainWindow = w;
            IPersona = idPersona;
            IPLan = idPlan;
            // With idPlan 0 and url "/Persona/PersonaPlan/12", the suffix "12" becomes IPLan 12. A
            // suffix that is not a number makes Convert.ToDecimal throw FormatException.
            if (IPLan == 0 && url != null && url.StartsWith("/Persona/PersonaPlan/"))
                IPLan = Convert.ToDecimal(url.Substring("/Persona/PersonaPlan/".Length));
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            CargarPlanes();
        }

        private void CargarPlanes()
        {
            // Links whose PlanAtencion is null are skipped, so no null row reaches the grid.
            var planes = GlobalData.PlanPersonas.Where(z => z.IdPersona == IPersona && z.PlanAtencion != null).Select(z => z.PlanAtencion).ToList();
            DGPlanes.ItemsSource = planes;
            // If no listed plan has IdPlan equal to IPLan (for example IPLan 0), FirstOrDefault
            // gives null and no row is selected.
            DGPlanes.SelectedItem = planes.FirstOrDefault(z => z.IdPlan == IPLan);
        }

        private void BEditarPersona_Click(object sender, RoutedEventArgs e)
        {
            new EditPersona(IPersona).ShowDialog();
            CargarPlanes();
        }

        private void BAgregarPersona_Click(object sender, RoutedEventArgs e)
        {
            PlanAtencion plan = DGPlanes.SelectedItem as PlanAtencion;
            if (plan == null) return;
            // Remembers the chosen plan so that CargarPlanes selects it again after the dialog
            // closes.
            IPLan = plan.IdPlan;
            VBuscarPersonas ventana = new VBuscarPersonas();
            ventana.Content = new UCBuscarPersona(mainWindow, plan.IdPlan);
            ventana.ShowDialog();
            // Rebuilds the list so that links added in the dialog show up.
            CargarPlanes();
        }
    }
}
