/*
 * Window whose code-behind only loads its XAML-defined content in the constructor, adding no
 * handlers or state of its own.
 */
using SELDANIA.Util;
using SELDANIA.Model;
using IXVINIA.Control;
using System.Windows;
using System.Windows.Controls;
using WPF.MDI;
using System.Xml.Serialization;

namespace IXVINIA
{
    /// <summary>
    /// Interaction logic for RegistroNovedades.xaml
    /// </summary>
    public partial class RegistroNovedades : Window
    {
        public RegistroNovedades()
        {
            InitializeComponent();
        }
    }
}
