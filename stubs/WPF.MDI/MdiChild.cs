// Stand-in for the WPF.MDI package: only the members IXVINIA calls (Title, Content, WindowState, Focus).
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPF.MDI
{
    /// <summary>
    /// Ventana hija: un marco con la barra de título, un botón para cerrarla y su contenido.
    /// </summary>
    public class MdiChild : ContentControl
    {
        internal readonly Border Marco;
        internal MdiContainer Contenedor;
        readonly TextBlock titulo = new TextBlock { Margin = new Thickness(4), Foreground = Brushes.White };
        WindowState windowState = WindowState.Normal;

        public MdiChild()
        {
            Button cerrar = new Button { Content = "X", Width = 22 };
            cerrar.Click += (s, e) => Contenedor.Children.Remove(this);
            DockPanel barra = new DockPanel { Background = Brushes.SteelBlue };
            DockPanel.SetDock(cerrar, Dock.Right);
            barra.Children.Add(cerrar);
            barra.Children.Add(titulo);
            barra.MouseLeftButtonDown += (s, e) => Focus();

            DockPanel panel = new DockPanel();
            DockPanel.SetDock(barra, Dock.Top);
            panel.Children.Add(barra);
            panel.Children.Add(this);
            Marco = new Border { BorderBrush = Brushes.SteelBlue, BorderThickness = new Thickness(1), Background = Brushes.White, Child = panel };
            WindowState = WindowState.Normal;
        }

        public string Title
        {
            get { return titulo.Text; }
            set { titulo.Text = value; }
        }

        /// <summary>
        /// Maximizada ocupa todo el contenedor y pasa al frente; normal queda de tamaño fijo.
        /// </summary>
        public WindowState WindowState
        {
            get { return windowState; }
            set
            {
                windowState = value;
                bool maximizada = value == WindowState.Maximized;
                Marco.Width = maximizada ? double.NaN : 800;
                Marco.Height = maximizada ? double.NaN : 500;
                Marco.HorizontalAlignment = maximizada ? HorizontalAlignment.Stretch : HorizontalAlignment.Left;
                Marco.VerticalAlignment = maximizada ? VerticalAlignment.Stretch : VerticalAlignment.Top;
                if (maximizada)
                    Focus();
            }
        }

        public new bool Focus()
        {
            if (Contenedor != null)
                Contenedor.AlFrente(this);
            return base.Focus();
        }
    }
}
