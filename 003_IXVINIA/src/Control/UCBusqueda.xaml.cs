/*
 * Builds a search screen that filters the global list of plan assignments and people by
 * identification, name parts, department, municipality and plan modality, then shows the matches
 * in the RBusqueda grid. People with no user account and no plan are added to the results as
 * placeholder rows with an empty PlanAtencion. Double-clicking a row opens an MDI child for that
 * person, or focuses the one already open. A short DispatcherTimer then maximizes and focuses that
 * child, using GlobalData.LastWindow as the index that the click handler and the tick share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Threading;
using SELDANIA.Model;
using SELDANIA.Util;
using WPF.MDI;

namespace IXVINIA.Control
{
    /// <summary>
    /// Lógica de interacción para UCBusqueda.xaml
    /// </summary>
    public partial class UCBusqueda : System.Windows.Controls.UserControl
    {
        List<String> visibleColumns;
        MainWindow mainWindow;
        DispatcherTimer dispatcherTimer;
        /// <summary>
        /// Keeps the main window so that later handlers can reach its MDI container.
        /// </summary>
        public UCBusqueda(MainWindow w)
        {
            mainWindow = w;
            InitializeComponent();
            //Este arreglo tiene las columnas que se verán en el grid.
            visibleColumns = new List<String>();
            visibleColumns.Add("IdPersona");            
        }

       
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            //se agregan las personas filtradas x tipo id, nombre...
            string ntplan = "";
            // With no SelectedValuePath set, SelectedValue is the Modalidad item itself, so the
            // cast reads its idmodalidad; an empty ntplan means any plan type.
            if (CTipoPlan.SelectedValue == null) ntplan = ""; else ntplan = ((SELDANIA.Model.Modalidad)CTipoPlan.SelectedValue).idmodalidad;
            // Shows the button that creates a person once a search has run.
            BCrearPersona.Visibility = Visibility.Visible;
            // Each text filter is a case-insensitive substring match, so "ana" matches "MARIANA".
            // A blank box or an unselected combo (index -1) skips its condition.
            List<PlanPersona> listaResult = GlobalData.PlanPersonas.Where(z=>(Tidentificacion.SelectedIndex < 0 || z.Persona.IdTipoIdentificacion.Equals(((TipoIdentificacion)Tidentificacion.SelectedValue).IdTipoIdentificacion)) && 
            (z.Persona.NumeroIdentidad.IndexOf(Cedula.Text) >= 0 || Cedula.Text == "") &&
            (z.Persona.PrimerNombre.ToUpper().IndexOf(Pnombre.Text.ToUpper()) >= 0 || Pnombre.Text == "") &&
            (z.Persona.SegundoNombre.ToUpper().IndexOf(SNombr.Text.ToUpper()) >= 0 || SNombr.Text == "") &&
            (z.Persona.PrimerApellido.ToUpper().IndexOf(PApellido.Text.ToUpper()) >= 0 || PApellido.Text == "") &&
            (z.Persona.SegundoApellido.ToUpper().IndexOf(SApellido.Text.ToUpper()) >= 0 || SApellido.Text == "") &&
			(z.PlanAtencion.TipoPlan.Equals(ntplan) || ntplan == "") &&
            (CDepartamento.SelectedIndex < 0 || (z.Persona.Municipio != null && z.Persona.Municipio.IdDepartamento == ((Departamento)CDepartamento.SelectedValue).IdDepartamento))
            && (CMunicipio.SelectedIndex < 0 || (z.Persona.Municipio != null && z.Persona.Municipio.IdMunicipio == ((Municipio)CMunicipio.SelectedValue).IdMunicipio))).ToList();
            // Runs the same filters over all people, minus the plan-type condition, to find people
            // who may have no plan yet.
            List<Persona> listaPersonas = GlobalData.Personas.Where(z => (Tidentificacion.SelectedIndex < 0 || z.IdTipoIdentificacion.Equals(((TipoIdentificacion)Tidentificacion.SelectedValue).IdTipoIdentificacion)) &&
            (z.NumeroIdentidad.IndexOf(Cedula.Text) >= 0 || Cedula.Text == "") &&
            (z.PrimerNombre.ToUpper().IndexOf(Pnombre.Text.ToUpper()) >= 0 || Pnombre.Text == "") &&
            (z.SegundoNombre.ToUpper().IndexOf(SNombr.Text.ToUpper()) >= 0 || SNombr.Text == "") &&
            (z.PrimerApellido.ToUpper().IndexOf(PApellido.Text.ToUpper()) >= 0 || PApellido.Text == "") &&
            (z.SegundoApellido.ToUpper().IndexOf(SApellido.Text.ToUpper()) >= 0 || SApellido.Text == "") &&
            (CDepartamento.SelectedIndex < 0 || (z.Municipio != null && z.Municipio.IdDepartamento == ((Departamento)CDepartamento.SelectedValue).IdDepartamento))
            && (CMunicipio.SelectedIndex < 0 || (z.Municipio != null && z.Municipio.IdMunicipio == ((Municipio)CMunicipio.SelectedValue).IdMunicipio))).ToList();
			
			foreach (var p in listaPersonas) {
				// People who match a user account by NumeroIdentidad get no placeholder row.
				var u = GlobalData.Usuarios.Where(z => z.Persona.NumeroIdentidad.Equals(p.NumeroIdentidad)).Count();
				if ( u == 0) {
					// A placeholder is only built when the person has no PlanPersona at all, so
					// people who already have plans are not listed twice.
					var pl = GlobalData.PlanPersonas.Where(z => z.Persona.NumeroIdentidad.Equals(p.NumeroIdentidad)).Count();
					if ( pl == 0)
					{
						var nuevo = new PlanPersona();
						nuevo.Persona = p;
						nuevo.PlanAtencion = new PlanAtencion();
						listaResult.Add(nuevo);
					}
				} 
			}
			
            // With a plan type chosen, only entries whose PlanAtencion has a TipoPlan are shown.
            // This drops any placeholder whose new PlanAtencion leaves TipoPlan null.
            if ( ntplan== "") RBusqueda.ItemsSource = listaResult;
            else RBusqueda.ItemsSource = listaResult.Where(z => z.PlanAtencion.TipoPlan != null);
            
        }

        //Este metodo lo que hace es controlar que campos se verán en el grid.
        private void OnAutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            #region
            string nombreCampo;

            // The DisplayName attribute, if any, becomes the header of a visible column.
            nombreCampo = GetPropertyDisplayName(e.PropertyDescriptor);
            // Example: with the list holding only "IdPersona", a property named "Persona" goes to
            // the else branch and its column is hidden.
            if (visibleColumns.Where(z => z.Equals(e.PropertyName)).Count() > 0)
            {


                if (!System.String.IsNullOrEmpty(nombreCampo))
                    e.Column.Header = nombreCampo;
            }
            else
                e.Column.Visibility = Visibility.Hidden;
            #endregion
        }

        /// <summary>
        /// Accepts either a PropertyDescriptor or a PropertyInfo. It returns null for any other
        /// object, or when there is no DisplayName, or when the DisplayName is the default one.
        /// </summary>
        public static string GetPropertyDisplayName(Object descriptor)
        {
            #region
            PropertyDescriptor pd = descriptor as PropertyDescriptor;
            DisplayNameAttribute displayName;

            if (pd != null)
            {
                // See if the attribute exists
                displayName = pd.Attributes[typeof(DisplayNameAttribute)] as DisplayNameAttribute;
                if (displayName != null
                        && displayName != DisplayNameAttribute.Default)
                {
                    return displayName.DisplayName;
                }

            }
            else
            {
                PropertyInfo pi = descriptor as PropertyInfo;

                if (pi != null)
                {
                    // Search the Display name custom attribute
                    Object[] attributes = pi.GetCustomAttributes(typeof(DisplayNameAttribute), true);
                    // Returns the first DisplayNameAttribute found that is not the default,
                    // including inherited ones.
                    for (int i = 0; i < attributes.Length; ++i)
                    {
                        displayName = attributes[i] as DisplayNameAttribute;
                        if (displayName != null
                                && displayName != DisplayNameAttribute.Default)
                        {
                            return displayName.DisplayName;
                        }
                    }
                }
            }

            return null;
            #endregion
        }

       
        private void CDepartamento_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the selection gives a null SelectedItem, so the municipality list is left
            // as it was.
            if (CDepartamento.SelectedItem != null)
            {
                    // AddedItems[0] is the newly chosen department; its municipalities replace the
                    // CMunicipio list.
                    decimal Ndep = ((Departamento)e.AddedItems[0]).IdDepartamento;
                    List<Municipio> listaMunicipios = GlobalData.Municipios.Where(z => z.IdDepartamento == Ndep).ToList();
                    CMunicipio.DisplayMemberPath = "NombreMunicipio";
                    CMunicipio.ItemsSource = listaMunicipios;
            }
        }

        private void RBusqueda_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (RBusqueda.SelectedItem == null) return;
            if (!RBusqueda.SelectedItem.GetType().Name.Equals("PlanPersona")) return;
            PlanPersona planPersona = RBusqueda.SelectedItem as PlanPersona;
			// A placeholder row starts with IdPersona 0, so it takes the id from its Persona
			// before the plan view is opened.
			if (planPersona.IdPersona == 0 && planPersona.Persona.IdPersona != 0) {
				planPersona.IdPersona = planPersona.Persona.IdPersona;
			}
            Boolean existe = false;
            int i = 0;
            GlobalData.LastWindow = 0;
            // Matches open children by identity number inside the title. If several match, the
            // last one's index is kept.
            foreach(MdiChild hija in mainWindow.Container.Children)
            {
                if (hija.Title.IndexOf(planPersona.Persona.NumeroIdentidad)>=0)
                {
                    existe = true;
                    GlobalData.LastWindow = i;
                }
                i++;
            }
            if (existe==false)
            {
                // The title embeds "(CC" plus the identity number, which is what the search above
                // looks for.
                mainWindow.Container.Children.Add(new MdiChild
                {
                    Title = "Planes psicosociales para " + planPersona.Persona.NombreCompleto + "(CC" + planPersona.Persona.NumeroIdentidad + ")",
                    Content = new UCPlanPersona(mainWindow, planPersona.IdPersona, planPersona.IdPlan,""),
                });
                // The new child is appended, so its index is the last position.
                GlobalData.LastWindow = (mainWindow.Container.Children.Count - 1);
                
            }
            else
            {
                mainWindow.Container.Children[GlobalData.LastWindow].Focus();
            }
            // Maximizing and focusing are deferred 100 ms through the tick handler. Each
            // double-click replaces the field with a new timer.
            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            dispatcherTimer.Start();
        }

        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Reads the index that the double-click stored in GlobalData.LastWindow.
            mainWindow.Container.Children[GlobalData.LastWindow].WindowState = WindowState.Maximized;
            mainWindow.Container.Children[GlobalData.LastWindow].Focus();
            // Stopping on the first tick makes the timer run once.
            dispatcherTimer.Stop();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //BCrearPersona va oculto hasta que se realice una búsqueda.
            BCrearPersona.Visibility = Visibility.Hidden;

            // The combos show the named property and hold the model objects, which the search
            // handler casts back.
            Tidentificacion.DisplayMemberPath = "NombreTipoId";
            Tidentificacion.ItemsSource = GlobalData.TipoIdentificacion;

            CDepartamento.DisplayMemberPath = "NombreDepartamento";
            CDepartamento.ItemsSource = GlobalData.Departamentos;

            CMunicipio.DisplayMemberPath = "NombreMunicipio";
            // Before any department is chosen, the municipality list holds only entries with
            // IdDepartamento 0.
            CMunicipio.ItemsSource = GlobalData.Municipios.Where(z => z.IdDepartamento == 0).ToList();

            CTipoPlan.DisplayMemberPath = "Name";
            CTipoPlan.ItemsSource = GlobalData.Modalidades;
        }

        private void BCrearPersona_Click(object sender, RoutedEventArgs e)
        {
            // Opens the person form modally, so this screen waits until it closes.
            CPersona ventanaPersona = new CPersona(mainWindow,0);
            ventanaPersona.ShowDialog();
        }

        private void BBorrar_Click(object sender, RoutedEventArgs e)
        {
            // Clears the results grid along with every filter.
            RBusqueda.ItemsSource = null;
            Cedula.Text = "";
            Pnombre.Text = "";
            SNombr.Text = "";
            PApellido.Text = "";
            SApellido.Text = "";
            // Clearing Text or giving the same list again leaves the selections in place, so
            // they are reset here.
            CDepartamento.Text = "";
            CMunicipio.Text = "";
			CTipoPlan.Text = "";
            Tidentificacion.SelectedIndex = -1;
            CDepartamento.SelectedIndex = -1;
            CTipoPlan.SelectedIndex = -1;
			
			// The sources are bound again with the same values as on load, so the screen returns
			// to its first state.
			Tidentificacion.DisplayMemberPath = "NombreTipoId";
            Tidentificacion.ItemsSource = GlobalData.TipoIdentificacion;

            CDepartamento.DisplayMemberPath = "NombreDepartamento";
            CDepartamento.ItemsSource = GlobalData.Departamentos;

            CMunicipio.DisplayMemberPath = "NombreMunicipio";
            // The municipality list goes back to the entries with department 0, undoing any list
            // loaded by a department selection.
            CMunicipio.ItemsSource = GlobalData.Municipios.Where(z => z.IdDepartamento == 0).ToList();

            CTipoPlan.DisplayMemberPath = "Name";
            CTipoPlan.ItemsSource = GlobalData.Modalidades;
        }
    }
}
