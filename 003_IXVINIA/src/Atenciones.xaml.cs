using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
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
            string archivo = GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Atencion.xml";
            if (!File.Exists(archivo)) return;
            TextReader reader = new StreamReader(archivo);
            var atenciones = (List<Atencion>)new XmlSerializer(typeof(List<Atencion>)).Deserialize(reader);
            reader.Close();
            DGAtenciones.ItemsSource = atenciones.Where(z => z.IdPlan == IPLan).ToList();
        }
    }
}
