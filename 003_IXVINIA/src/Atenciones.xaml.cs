/*
 * Shows in the DGAtenciones grid the Atencion records from GlobalData.Leer whose IdPlan equals the
 * plan id given to the constructor.
 */
using System.Linq;
using System.Windows;
using SELDANIA.Model;
using SELDANIA.Util;

namespace IXVINIA
{
    /// <summary>
    /// Atenciones registradas en un plan, leídas de Atencion.xml (lo escribe AtencionPsicosocial).
    /// </summary>
    public partial class Atenciones : Window
    {
        public decimal Ipersona { get; set; }
        public decimal IPLan { get; set; }

        public Atenciones(decimal IdPersona, decimal IdPlan)
        {
            InitializeComponent();
            Ipersona = IdPersona;
            IPLan = IdPlan;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The query runs once, when the window loads, and ToList fixes the rows, so records
            // saved later appear only in a newly opened window.
            DGAtenciones.ItemsSource = GlobalData.Leer<Atencion>().Where(z => z.IdPlan == IPLan).ToList();
        }
    }
}
