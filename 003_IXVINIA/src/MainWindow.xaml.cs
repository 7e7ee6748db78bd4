/*
 * On load, the main window points GlobalData at the process's current directory, loads the data
 * and opens a person-search child inside the MDI Container. The menu handlers open the other
 * windows, some modal with ShowDialog and some modeless with Show.
 */
using System;
using System.Windows;
using SELDANIA.Util;
using IXVINIA.Control;
using WPF.MDI;

namespace IXVINIA
{
    /// <summary>
    /// Ventana principal: carga los datos de la carpeta Data y aloja las ventanas hijas en Container.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Must be set before Cargar, which reads the data folder under CurrentDirectory.
            GlobalData.CurrentDirectory = Environment.CurrentDirectory;
            GlobalData.Cargar();
            // Reuses the menu handler so the first search panel appears without a click. Each call
            // adds a new child, so the menu can open several searches.
            BuscarPersonas_Click(sender, e);
        }

        private void BuscarPersonas_Click(object sender, RoutedEventArgs e)
        {
            Container.Children.Add(new MdiChild
            {
                Title = "Búsqueda de personas",
                Content = new UCBusqueda(this)
            });
        }

        private void Alertas_Click(object sender, RoutedEventArgs e)
        {
            new VAlerta(this).ShowDialog();
        }

        private void Busqueda_Click(object sender, RoutedEventArgs e)
        {
            new Busqueda().Show();
        }

        private void RegistroNovedades_Click(object sender, RoutedEventArgs e)
        {
            new RegistroNovedades().Show();
        }

        private void Contrasena_Click(object sender, RoutedEventArgs e)
        {
            new Contrasena(this).ShowDialog();
        }
    }
}
