/*
 * Shows one person's record, the attention plans linked to that person and, once a plan is
 * double-clicked, that plan's records and closures, all read from XML files under
 * GlobalData.CurrentDirectory and GlobalData.DataDir. The constructor fixes the person id and the
 * property-name lists that the AutoGeneratingColumn handlers use to hide or relabel columns.
 * Window_Loaded fills the person and plan grids and hides the lower section.
 * DGPlanes_MouseDoubleClick fills and reveals that section and stores the chosen plan in IPLan,
 * which the three buttons pass to the windows they open.
 */
using SELDANIA.Model;
using SELDANIA.Util;
using IXVINIA.Control;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Serialization;
using System.IO;

namespace IXVINIA
{
    /// <summary>
    /// Interaction logic for Planes_Persona.xaml
    /// </summary>
    public partial class Planes_Persona : Window
    {
        /// <summary>
        /// Id of the person shown, set by the constructor and used to filter Persona.xml and
        /// PlanPersona.xml.
        /// </summary>
        public decimal Ipersona { get; set; }
        /// <summary>
        /// Plan id handed to the child windows. The constructor leaves it at the decimal default of
        /// 0 unless a caller sets it, and each double-click on a plan row overwrites it.
        /// </summary>
        public decimal IPLan { get; set; }
        public Planes_Persona(decimal IdPersona)
        {
            InitializeComponent();
            Ipersona = IdPersona;
            // Property names that OnAutoGeneratingColumn keeps visible, matched exactly and
            // case-sensitively; every other generated column is collapsed.
            visibleColumns = new List<string>();
            visibleColumns.Add("IdTipoIdentificacion");
            visibleColumns.Add("NumeroIdentidad");
            visibleColumns.Add("NombreCompleto");
            visibleColumns.Add("NombreRelacionamiento");
            visibleColumns.Add("IdGenero");
            visibleColumns.Add("FechaNacimiento");
            visibleColumns.Add("IdDepartamento");
            visibleColumns.Add("IdMunicipio");
            visibleColumns.Add("Direccion");
            visibleColumns.Add("Telefono");

            // List for DGPlanes_AutoGeneratingColumn. Only membership counts, so neither the order
            // nor repeats of entries change the grid.
            visibleColumnsPlanes = new List<string>();
            visibleColumnsPlanes.Add("FechaPlan");
            visibleColumnsPlanes.Add("TipoPlanFull");
            visibleColumnsPlanes.Add("IdDepartamento");
            visibleColumnsPlanes.Add("IdMunicipio");
            visibleColumnsPlanes.Add("NivelTrabajo");
            visibleColumnsPlanes.Add("IdMotivo");
            visibleColumnsPlanes.Add("NombreFamiliaComu");
            visibleColumnsPlanes.Add("FechaPlan");
            visibleColumnsPlanes.Add("FechaPlan");
        }
        private void Window_Activated(object sender, EventArgs e)
        {

        }
        private void DataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }
        List<string> visibleColumns;
        List<string> visibleColumnsPlanes;
        /// <summary>
        /// Runs once per generated column. A listed property keeps its generated header unless
        /// GetPropertyDisplayName returns a non-empty name. Any other property is collapsed rather
        /// than cancelled, so it stays in the grid's column list.
        /// </summary>
        private void OnAutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            var displayName = GetPropertyDisplayName(e.PropertyDescriptor);
            if (visibleColumns.Where(z => z.Equals(e.PropertyName)).Count() > 0)
            {
                if (!string.IsNullOrEmpty(displayName))
                    e.Column.Header = displayName;
            }
            else
                e.Column.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Resolves a header from a DisplayName attribute on either a PropertyDescriptor or a
        /// PropertyInfo. Any other input, or a property without a usable attribute, gives null, and
        /// the callers then keep the default header.
        /// </summary>
        public static string GetPropertyDisplayName(object descriptor)
        {
            var pd = descriptor as System.ComponentModel.PropertyDescriptor;

            if (pd != null)
            {
                // Check for DisplayName attribute and set the column header accordingly
                var displayName = pd.Attributes[typeof(System.ComponentModel.DisplayNameAttribute)]
                                        as System.ComponentModel.DisplayNameAttribute;

                // Skips the attribute when it is DisplayNameAttribute.Default, whose name is
                // empty.
                if (displayName != null && displayName != System.ComponentModel.DisplayNameAttribute.Default)
                {
                    return displayName.DisplayName;
                }

            }
            else
            {
                var pi = descriptor as System.Reflection.PropertyInfo;

                if (pi != null)
                {
                    // Check for DisplayName attribute and set the column header accordingly
                    Object[] attributes = pi.GetCustomAttributes(typeof(System.ComponentModel.DisplayNameAttribute), true);
                    for (int i = 0; i < attributes.Length; ++i)
                    {

                        var displayName = attributes[i] as System.ComponentModel.DisplayNameAttribute;

                        if (displayName != null && displayName != System.ComponentModel.DisplayNameAttribute.Default)
                        {
                            return displayName.DisplayName;
                        }
                    }
                }

            }
            return null;
        }

        /// <summary>
        /// Opens Atenciones modally, so this window waits until it closes. IPLan is the plan last
        /// double-clicked, or its initial value if none was.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {

            var w = new Atenciones(Ipersona, IPLan);

            w.ShowDialog();
        }

        /// <summary>
        /// Each XML file is deserialized in full and then filtered in memory. A missing or
        /// malformed file throws from here, and because Inf_Persona is bound last, any such failure
        /// leaves the person grid empty.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // Records and closures depend on a chosen plan, so their labels, grids and create
            // buttons stay hidden until DGPlanes_MouseDoubleClick shows them.
            Latenciones.Visibility = Visibility.Hidden;
            DGAtenciones.Visibility = Visibility.Hidden;
            BCrearAtenciones.Visibility = Visibility.Hidden;
            LCierres.Visibility = Visibility.Hidden;
            DGCierres.Visibility = Visibility.Hidden;
            BCrearCierres.Visibility = Visibility.Hidden;

            //Listado de personas
            TextReader readerP = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Persona.xml");
            XmlSerializer serializerP = new XmlSerializer(typeof(List<Persona>));
            var personas = (List<Persona>)serializerP.Deserialize(readerP);
            readerP.Close();
            // Keeps only this person's rows. An empty result leads to the message at the end
            // instead of filling Inf_Persona.
            personas = personas.Where(z => z.IdPersona == Ipersona).ToList<Persona>();
            //Listado de planes
            TextReader readerPP = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\PlanPersona.xml");
            XmlSerializer serializerPP = new XmlSerializer(typeof(List<PlanPersona>));
            var planesPersona = (List<PlanPersona>)serializerPP.Deserialize(readerPP);            
            readerPP.Close();
            var planes = planesPersona.Where(z => z.IdPersona == Ipersona).ToList<PlanPersona>();
            //Listado de Cierres de Atencion
            TextReader readerPPF = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\CierrePlan.xml");
            XmlSerializer serializerPPF = new XmlSerializer(typeof(List<CierrePlan>));
            var CierresPlan = (List<CierrePlan>)serializerPPF.Deserialize(readerPPF);
            readerPPF.Close();
            // Filtered by IPLan, which at load time is the value given before opening (0 if none),
            // not a plan picked in DGPlanes.
            var CierressFinal = CierresPlan.Where(z => z.IdPlan == IPLan).ToList<CierrePlan>();

            //Si la Persona posee un plan Mostrar en el datagrid            
            if (planes.Count > 0)
            {
                var cierresFinales = new List<CierrePlan>();
                var planRelacionado = new List<PlanAtencion>();
                //Listado de Planes Atención
                TextReader readerPA = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\PlanAtencion.xml");
                XmlSerializer serializerPA = new XmlSerializer(typeof(List<PlanAtencion>));
                var planesAtencion = (List<PlanAtencion>)serializerPA.Deserialize(readerPA);
                readerPA.Close();
                //Obtengo los planes ligados a la persona
                foreach (var item in planes)
                {
                    // Maps each PlanPersona link to its PlanAtencion by IdPlan, and links with no
                    // match are skipped. SingleOrDefault throws if PlanAtencion.xml holds two
                    // plans with one IdPlan. Example: links to plans 3 and 7 with only plan 3 in
                    // the file give one row in DGPlanes.
                    PlanAtencion plan = planesAtencion.Where(z => z.IdPlan == item.IdPlan).SingleOrDefault();
                    if (plan != null)
                        planRelacionado.Add(plan);
                }
                //Cargo planes en el datagrid
                if (planesAtencion != null)
                    DGPlanes.ItemsSource = planRelacionado;
                //Obtener cierres
                foreach (var item in CierressFinal)
                {
                    // Looks each closure up again by IdCierre in the same list; SingleOrDefault
                    // throws if two closures share an IdCierre.
                    CierrePlan cierre = CierresPlan.Where(z => z.IdCierre == item.IdCierre).SingleOrDefault();
                    if (cierre != null)
                        cierresFinales.Add(cierre);
                }
                //Cargo cierres en el datagrid
                DGCierres.ItemsSource = CierressFinal;
            }
            else
            {
                // With no plan linked, the plan grid and its heading are hidden. Nothing can then
                // be double-clicked, so the per-plan section stays hidden.
                DGPlanes.Visibility = Visibility.Hidden;
                LAperturaAtencion.Visibility = Visibility.Hidden;
            }
            //Si existe una persona para cargar mostrar datos en el datagrid, sino mostrar mensaje
            if (personas.Count > 0)
            {
                Inf_Persona.ItemsSource = personas;
            }
            else
            {
                // Shown after the plan grids are set, so the window still opens, just without
                // person data.
                MessageBox.Show("La información no se encuentra registrada en el sistema. ");
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Opens AtencionPsicosocial without blocking. The decimal values are copied, so a
            // later double-click changes IPLan but not the window already open.
            var a = new AtencionPsicosocial(Ipersona,IPLan);
            a.Show();
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            // Same modeless pattern for Cierre, with the current Ipersona and IPLan.
            var c = new Cierre(Ipersona, IPLan);
            c.Show();
        }

        private void DataGrid_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Both XML files are re-read on every double-click, so changes saved to them since loading
        /// show up here.
        /// </summary>
        private void DGPlanes_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // With no selected row nothing is loaded and the section stays as it was.
            if (DGPlanes.SelectedItem == null) return;

            var selectedPlan = DGPlanes.SelectedItem as PlanAtencion;
            if (selectedPlan != null)
            {
                TextReader readerPA = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\PlanAtencion.xml");
                XmlSerializer serializerPA = new XmlSerializer(typeof(List<PlanAtencion>));
                var planesAtencion = (List<PlanAtencion>)serializerPA.Deserialize(readerPA);
                readerPA.Close();
                if (planesAtencion != null)
                {
                    //Filtro las atenciones generadas en determinado plan
                    DGAtenciones.ItemsSource = planesAtencion.Where(z => z.IdPlan == selectedPlan.IdPlan).ToList();
                    // Set before the closure filter below reads IPLan, so the closures shown match
                    // the clicked plan. DGAtenciones gets every PlanAtencion row sharing that
                    // IdPlan.
                    IPLan = selectedPlan.IdPlan;
                    //Filtro el cierre generado en determinado plan
                    TextReader readerPF = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\CierrePlan.xml");
                    XmlSerializer serializerPF = new XmlSerializer(typeof(List<CierrePlan>));
                    var planCierre = (List<CierrePlan>)serializerPF.Deserialize(readerPF);
                    readerPF.Close();
                    var cierresPersona = planCierre.Where(z => z.IdPlan == IPLan).ToList<CierrePlan>();
                    var cierreFinal = new List<CierrePlan>();
                    foreach (var item in cierresPersona)
                    {
                        CierrePlan cierre = planCierre.Where(z => z.IdCierre == item.IdCierre).SingleOrDefault();
                        if (cierre != null)
                            cierreFinal.Add(cierre);
                    }

                    DGCierres.ItemsSource = cierresPersona;                    
                }
            }
            // Runs for any selected row, even one that is not a PlanAtencion; in that case the
            // grids keep their previous sources.
            Latenciones.Visibility = Visibility.Visible;
            DGAtenciones.Visibility = Visibility.Visible;
            BCrearAtenciones.Visibility = Visibility.Visible;
            LCierres.Visibility = Visibility.Visible;
            DGCierres.Visibility = Visibility.Visible;
            BCrearCierres.Visibility = Visibility.Visible;
        }

        private void DGAtenciones_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Same rule as OnAutoGeneratingColumn, checked against visibleColumnsPlanes for the plan
        /// grid.
        /// </summary>
        private void DGPlanes_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            var displayName = GetPropertyDisplayName(e.PropertyDescriptor);
            if (visibleColumnsPlanes.Where(z => z.Equals(e.PropertyName)).Count() > 0)
            {
                if (!string.IsNullOrEmpty(displayName))
                    e.Column.Header = displayName;
            }
            else
                e.Column.Visibility = Visibility.Collapsed;
        }
    }
}
