/*
 * Window whose code-behind only loads its XAML-defined content and keeps no state or handlers.
 */
using IXVINIA.Control;
using System.Windows;
using System.Windows.Controls;

namespace IXVINIA
{
    /// <summary>
    /// Interaction logic for VBuscarPersonas.xaml
    /// </summary>
    public partial class VBuscarPersonas : Window
    {
        public VBuscarPersonas()
        {
            InitializeComponent();
        }
    }
}
