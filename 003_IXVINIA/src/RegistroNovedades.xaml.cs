using SELDANIA.Util;
using SELDANIA.DataContracts.Messages;
using SELDANIA.Model;
using IXVINIA.Control;
using IXVINIA.Correspondencia;
using System.Windows;
using System.Windows.Controls;
using WPF.MDI;
using System.Xml.Serialization;
using System.ServiceModel;
using IXVINIA.WCF;
using SELDANIA.Managers;
using IXVINIA.WCF_Lordador;

namespace IXVINIA
{
    /// <summary>
    /// Interaction logic for RegistroNovedades.xaml
    /// </summary>
    public partial class RegistroNovedades : Window
    {
        /// <summary>
        /// Only loads the XAML. The observation text box is not read or saved in this class.
        /// </summary>
        public RegistroNovedades()
        {
            InitializeComponent();
        }
    }
}
