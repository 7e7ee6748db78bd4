using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using SELDANIA.Model;
using SELDANIA.Util;
using System.Windows.Input;
using System.Reflection;
using System.Text;

namespace IXVINIA.Control
{
    /// <summary>
    /// Control para buscar personas registradas y vincularlas a un plan.
    /// Provee métodos y eventos para manejar la selección de un participante, vincularlo, o agregarlo si no existe al módulo de administración de la información de las personas.
    /// </summary>
    public partial class UCBuscarPersona
    {
        MainWindow mainWindow;
        public decimal IPLan { get; set; }

        public UCBuscarPersona(MainWindow w, decimal IdPlan)
        {
            InitializeComponent();
            IPLan = IdPlan;
            mainWindow = w;

            CTidentificacion.DisplayMemberPath = "NombreTipoId";
            CTidentificacion.ItemsSource = GlobalData.TipoIdentificacion;

            // Only these properties of Persona stay visible in the grid. OnAutoGeneratingColumn
            // collapses every other generated column. Names must match the property names exactly.
            visibleColumns = new List<string>();
            visibleColumns.Add("IdTipoIdentificacion");
            visibleColumns.Add("NumeroIdentidad");
            visibleColumns.Add("PrimerNombre");
            visibleColumns.Add("SegundoNombre");
            visibleColumns.Add("PrimerApellido");
            visibleColumns.Add("SegundoApellido");
        }

        /// <summary>
        /// Evento que se ejecuta al momento de hacer clic en el botón Buscar, busca una persona en la lista de los participantes vinculables.
        /// </summary>
        /// <param name="sender">Representa el botón Buscar.</param>
        /// <param name="e">Evento de clic.</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Links of the current plan. They are not used by the filter below, so people already
            // in the plan still appear and are caught on double-click.
            var idPlanPersonas = (GlobalData.PlanPersonas.Where(z=>z.IdPlan==IPLan)).ToList();
            List<Persona> personaLst = GlobalData.Personas;
            Persona personaEncontrada = new Persona();
            // inicialización de variables que controlan la selección de la persona
            string selectedTypeId = "";
            // With no type chosen, the empty string acts as a wildcard. Each text box works the
            // same way: an empty box matches everyone. A filled box needs an exact, case-sensitive
            // match.
            if (CTidentificacion.SelectedValue == null) selectedTypeId = "" ;
            else selectedTypeId = ((TipoIdentificacion)CTidentificacion.SelectedValue).IdTipoIdentificacion;

            // inicio la busqueda en la coleccion
            personaLst = personaLst.Where(z =>
                                              (z.IdTipoIdentificacion.Equals(selectedTypeId) || selectedTypeId == "") &&
                                              (z.NumeroIdentidad == TNumerodoc.Text || TNumerodoc.Text == "") &&
                                              (z.PrimerNombre == TPrimerN.Text || TPrimerN.Text == "") &&
                                              (z.SegundoNombre == TSegundoN.Text || TSegundoN.Text == "") &&
                                              (z.PrimerApellido == TPrimerA.Text || TPrimerA.Text == "") &&
                                              (z.SegundoApellido == TSegundoA.Text || TSegundoA.Text == "")
                                            ).ToList();

            // ToList never returns null, so this branch always runs. An empty result just clears
            // the grid.
            if (personaLst != null)
            {
                // The logged-in user's own person record is removed from the results. Single
                // requires exactly one user in GlobalData.Usuarios.
                decimal usuIdPersona = GlobalData.Usuarios.Single().IdPersona;
                personaLst = personaLst.Where(a => a.IdPersona != usuIdPersona).ToList();
                DGPersona.ItemsSource = personaLst;
                if (personaLst.Count == 0)
                    DGPersona.ItemsSource = null;
            }
            else
            {
                // el documento de esa persona no se encuentra dento de la lista de personas
                MessageBox.Show("La información no se encuentra registrada en el sistema. ");
            }
        }

        /// <summary>
        /// Evento que se ejecuta al momento de cargarse la página
        /// </summary>
        /// <param name="sender">Representa la misma página</param>
        /// <param name="e">Evento de carga de la página</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Evento que se ejecuta al momento de hacer clic en el botón Agregar, el cual se encarga de ir a la pantalla referente a la información de persona.
        /// </summary>
        /// <param name="sender">Representa el botón Agregar</param>
        /// <param name="e">Evento de clic.</param>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // The registration dialog is modal. This window closes only after that dialog returns,
            // whatever the user did there.
            CPersona cPersona = new CPersona(mainWindow, IPLan);
            cPersona.ShowDialog();
            ((Window)(this.Parent)).Close();
        }

        /// <summary>
        /// Lista de columnas visibles para los DataGrid
        /// </summary>
        private List<string> visibleColumns;


        /// <summary>
        /// Evento que se ejecuta cuando una columna en el data grid es autogenerada.
        /// Esto permite controlar el encabezado, visibilidad, y otras propiedades de las columnas
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            string header = GetPropertyDisplayName(e.PropertyDescriptor);

            // Determinamos si la columna debe ser visible o no.
            // no necesitamos el else por que es el valor por defecto en las columnas del data grid
            if (visibleColumns.Where(z => z.Equals(e.PropertyName)).Count() > 0)
            {
                // Properties without a DisplayNameAttribute keep the default header, which is the
                // property name.
                if (!string.IsNullOrEmpty(header))
                    e.Column.Header = header;
            }
            else
                e.Column.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Esta función se encarga de verificar si el <paramref name="descriptor"/> proporcionado
        /// si es un System.ComponentModel.PropertyDescriptor o un <see cref="System.Reflection.PropertyInfo"/>,
        /// y de extraer el correspondiente <see cref="DisplayNameAttribute"/> en la propiedad definida.
        /// </summary>
        /// <param name="descriptor"></param>
        /// <returns></returns>
        public static string GetPropertyDisplayName(object descriptor)
        {
            PropertyDescriptor pd = descriptor as PropertyDescriptor;
            if (pd != null)
            {
                // Verificamos si el valor del PropertyDescriptor ya viene cargado
                DisplayNameAttribute attr = pd.Attributes[typeof(DisplayNameAttribute)] as DisplayNameAttribute;
                // The default attribute, which has an empty name, counts as no name, so the caller
                // keeps its own header.
                if (attr != null && attr != DisplayNameAttribute.Default)
                {
                    return attr.DisplayName;
                }
            }
            else
            {
                // The PropertyInfo branch is reached only when the descriptor is not a
                // PropertyDescriptor. Inherited attributes are included in the search.
                PropertyInfo pi = descriptor as PropertyInfo;
                if (pi != null)
                {
                    // Buscamos en los atributors personalizados de las propiedades
                    object[] attrs = pi.GetCustomAttributes(typeof(DisplayNameAttribute), true);
                    for (int i = 0; i < attrs.Length; ++i)
                    {
                        DisplayNameAttribute attr = attrs[i] as DisplayNameAttribute;
                        if (attr != null && attr != DisplayNameAttribute.Default)
                        {
                            return attr.DisplayName;
                        }
                    }
                }
            }

            // Null means no usable display name, or a descriptor of another type.
            return null;
        }

        private void DGPersona_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (DGPersona.SelectedItem == null) return;
            Persona selectedPerson = DGPersona.SelectedItem as Persona;

            // Rows whose person id is 0 are ignored. The double-click also does nothing if the
            // selected row is not a Persona.
            if (selectedPerson != null && selectedPerson.IdPersona != 0)
            {
                var vinculos =
               GlobalData
               .PlanPersonas
               .Where(z =>
                      z.IdPersona == selectedPerson.IdPersona &&
                      z.IdPlan == IPLan).ToList();
                if (vinculos != null)
                    if (vinculos.Count != 0)
                    {
                        MessageBox.Show("Esta persona ya se encuentra vinculada al plan", " Mensaje Informativo");
                    }
                    else
                    {

                        // Only an explicit No cancels. The dialog offers Yes and No only.
                        MessageBoxResult MR = MessageBox.Show("¿Desea agregar la persona al plan?", " Mensaje Informativo ", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                        if (MR == MessageBoxResult.No)
                            return;

                        // en caso de seleccionar yes

                        decimal NewId = (GlobalData.PlanPersonas.OrderByDescending(z => z.IdPlanPersona).FirstOrDefault()?.IdPlanPersona ?? 0) + 1;

                        PlanPersona pp1 = new PlanPersona();
                        pp1.IdPersona = selectedPerson.IdPersona;
                        pp1.IdPlan = IPLan;
                        // Campo IdPlanPersona debe ser auto numerico, pero en este momento no lo es, así que se lo estoy ingresando aqui
                        pp1.IdPlanPersona = NewId;
                        // Campo IdUsuario debe ser auto numerico, pero en este momento no lo es, así que se lo estoy ingresando aqui.
                        pp1.IdUsuario = GlobalData.Usuarios.SingleOrDefault().IdUsuario;

                        // New links are enabled and never principal, so adding someone cannot
                        // change who represents the plan.
                        pp1.Habilitado = 1;
                        pp1.Principal = 0;
                        pp1.Persona = GlobalData.Personas.SingleOrDefault(z => z.IdPersona == pp1.IdPersona);
                        pp1.PlanAtencion = GlobalData.Planes.SingleOrDefault(z => z.IdPlan == IPLan);


                        // The link is added to the shared in-memory list before the file is
                        // written. The member count below therefore sees it even if the save
                        // fails.
                        GlobalData.PlanPersonas.Add(pp1);
                        XmlSerializer XmlWSerializer = new XmlSerializer(typeof(List<PlanPersona>));
                        // The whole list is rewritten in UTF-8, replacing the file. The path is
                        // built from GlobalData.CurrentDirectory and DataDir.
                        TextWriter XmlWTextWriter = new StreamWriter(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\" + "PlanPersona.xml", false, Encoding.UTF8);
                        XmlWSerializer.Serialize(XmlWTextWriter, GlobalData.PlanPersonas);
                        XmlWTextWriter.Close();          
                        
                        string TipoPlan = GlobalData.Planes.SingleOrDefault(z => z.IdPlan == IPLan).TipoPlan;

                        string urlPlan = "/Persona/PersonaPlan/" + IPLan;

                        decimal Tipoalerta;
                       
                        // Alert type 2 goes with family plans ("F") and 3 with every other plan
                        // type. The later lookup depends on this mapping.
                        if (TipoPlan.Equals("F"))
                        {
                            Tipoalerta = 2;
                        }
                        else
                        {
                            Tipoalerta = 3;
                        }

                        // Single lookup of the plan's principal member, the one with Principal ==
                        // 1. The alert belongs to that person and not to the person being linked.
                        // With no principal no alert matches; with two principals SingleOrDefault
                        // throws.
                        decimal? idRepresentante = GlobalData.PlanPersonas.SingleOrDefault(z => z.IdPlan == pp1.IdPlan && z.Principal == 1)?.IdPersona;

                        // Only an open alert (state 1) for this exact plan is matched. The plan is
                        // identified by its resolution URL, so urlPlan must keep the same format
                        // as wherever the alert was created. With no match, the alert file is not
                        // rewritten.
                        var alertaL =
                            GlobalData
                            .Alertas
                            .SingleOrDefault(z =>
                                          z.IdPersona == idRepresentante &&
                                          z.IdTipoAlerta == Tipoalerta &&
                                          z.IdEstadoAlerta == 1 &&
                                          z.UrlResolverProblema.Equals(urlPlan));

                        // The count already includes the new member, because it was added to the
                        // list above. So a family plan reaching 2 members, or a plan of type "C"
                        // reaching 10, moves the alert to state 2, and anything else keeps it at
                        // state 1.
                        decimal cantidad = GlobalData.PlanPersonas.Where(z => z.IdPlan == IPLan).Count();
                        if (alertaL != null)
                        {
                            if ((TipoPlan == "F") && (cantidad >= 2))
                            {
                                alertaL.IdEstadoAlerta = 2;
                            }
                            else
                            {
                                if ((TipoPlan == "C") && (cantidad >= 10))
                                {
                                    alertaL.IdEstadoAlerta = 2;
                                }
                                else
                                {
                                    alertaL.IdEstadoAlerta = 1;
                                }
                            }

                            XmlSerializer XmlWSerializer1 = new XmlSerializer(typeof(List<Alerta>));
                            // This file is located from Environment.CurrentDirectory and a fixed
                            // "Data" folder, not from the GlobalData paths used for
                            // PlanPersona.xml.
                            string DataDir = Environment.CurrentDirectory;
                            string DataFile = DataDir + @"\Data\Alerta.xml";
                            TextWriter XmlWTextWriter1 = new StreamWriter(DataFile);
                            XmlWSerializer1.Serialize(XmlWTextWriter1, GlobalData.Alertas);
                            XmlWTextWriter1.Close();
                        }

                        MessageBox.Show("Se agregó la persona al plan. ");

                        ((Window)(this.Parent)).Close();
                    }
            }
        }


        private void BCerrar_Click(object sender, RoutedEventArgs e)
        {
            ((Window)(this.Parent)).Close();
        }
    }
}
