// Stand-in for the WPF.MDI package: only the members IXVINIA calls (Children).
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Controls;

namespace WPF.MDI
{
    /// <summary>
    /// Area donde se muestran las ventanas hijas; agregar o quitar de Children las muestra u oculta.
    /// </summary>
    public class MdiContainer : UserControl
    {
        readonly Grid area = new Grid();
        int zMaximo;

        public ObservableCollection<MdiChild> Children { get; } = new ObservableCollection<MdiChild>();

        public MdiContainer()
        {
            Content = area;
            Children.CollectionChanged += Children_CollectionChanged;
        }

        void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (MdiChild hija in e.OldItems)
                    area.Children.Remove(hija.Marco);
            if (e.NewItems != null)
                foreach (MdiChild hija in e.NewItems)
                {
                    hija.Contenedor = this;
                    area.Children.Add(hija.Marco);
                    AlFrente(hija);
                }
        }

        internal void AlFrente(MdiChild hija)
        {
            Panel.SetZIndex(hija.Marco, ++zMaximo);
        }
    }
}
