/*
 * Implements a window for registering a new person. It can work on its own, or add the person as a
 * member of an existing plan. The load handler fills every combo from GlobalData. It also
 * preselects department and municipality from the logged-in user's person, or from the plan's
 * principal member when a plan is given. The save handler checks the required fields and builds a
 * Persona. It appends the Persona to GlobalData.Personas and rewrites the XML files under the Data
 * folder. It then creates a pending alert (no plan) or a PlanPersona link and updates the plan's
 * alert (with plan). The other handlers keep the form consistent while it is filled in: they
 * filter municipalities, check the document type against age, catch duplicate numbers and
 * upper-case names.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SELDANIA.Model;
using System.Linq;
using SELDANIA.Util;
using System.IO;
using System.Xml;
using System.Timers;
using WPF.MDI;
using IXVINIA.Control;

namespace IXVINIA
{
	/// <summary>
	/// Interaction logic for CPersona.xaml
	/// </summary>
	public partial class CPersona : Window
	{
        /// <summary>
        /// Host window, used after a standalone save to open the person's plans view in its MDI
        /// container.
        /// </summary>
        private MainWindow mainWindow;
        /// <summary>
        /// Idplan of 0 means a standalone person; any other value is the id of the plan the new
        /// person joins. That choice drives validation, defaults and what is written on save.
        /// </summary>
        public CPersona(MainWindow w, decimal Idplan)
        {
            this.InitializeComponent();
            this.IPLan = Idplan;
            this.mainWindow = w;
        }
        /// <summary>
        /// Read throughout as a mode switch: 0 takes the standalone paths, nonzero takes the plan
        /// paths.
        /// </summary>
        public decimal IPLan { get; set; }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

            // The new id is one above the highest existing IdPersona; for example, a top id of 57
            // gives 58. First throws if GlobalData.Personas is empty.
            decimal idPersona = 1;
            bool ban = true;

            idPersona += GlobalData.Personas.OrderByDescending(z => z.IdPersona).First().IdPersona;

            Persona p = new Persona();
            // Collects the label of each missing required field as " Label," so that every gap is
            // reported together in one message.
            string msg = "";
            p.IdPersona = idPersona;

            if (TIdentificacion1.Text == null || TIdentificacion1.Text == "")
            {
                msg = " Identifiación,"; ban = false;
            }
            if (NIdentificacion1.Text == null || NIdentificacion1.Text == "")
            {
                // When the form was opened for a plan (IPLan not zero) an empty identification
                // number is accepted, which lets a person without a document be added to a plan.
                if (IPLan == 0)
                {
                    msg = msg + " Numero de indentificación,"; ban = false;
                }
            }
            if (PNombre1.Text == null || PNombre1.Text == "")
            {
                ban = false; msg = msg + " Primer nombre,";
            }
            if (PApellido1.Text == null || PApellido1.Text == "")
            {
                ban = false; msg = msg + " Primer apellido,";
            }
            if (Sexo1.Text == null || Sexo1.Text == "")
            {
                ban = false; msg = msg + " Sexo,";
            }
            if (Genero.Text == null || Genero.Text == "")
            {
                ban = false; msg = msg + " Género,";
            }
            if (Ori_sexual.Text == null || Ori_sexual.Text == "")
            {
                ban = false; msg = msg + " Orientación sexual,";
            }
            if (P_etnica.Text == null || P_etnica.Text == "")
            {
                ban = false; msg = msg + " Pertenencia étnica,";
            }
            if (CDepartamento.Text == null || CDepartamento.Text == "")
            {
                ban = false; msg = msg + " Departamento,";
            }
            if (CMunicipio.Text == null || CMunicipio.Text == "")
            {
                ban = false; msg = msg + " Municipio,";
            }
            // Every later cast of a SelectedValue relies on these checks: a combo with text is
            // assumed to hold a selected item of the expected model type.
            if (ban)
            {
                p.IdTipoIdentificacion = ((TipoIdentificacion)TIdentificacion1.SelectedValue).IdTipoIdentificacion;
                p.NumeroIdentidad = NIdentificacion1.Text;
                p.PrimerNombre = PNombre1.Text;
                // Empty optional names and the relationship name are stored as a single space, not
                // as an empty string.
                if (SNombre1.Text == null || SNombre1.Text == "")
                    p.SegundoNombre = " ";
                else
                    p.SegundoNombre = SNombre1.Text;

                p.PrimerApellido = PApellido1.Text;

                if (SApellido1.Text == null || SApellido1.Text == "")
                    p.SegundoApellido = " ";
                else
                    p.SegundoApellido = SApellido1.Text;

                if (Nrelacionamiento.Text == null || Nrelacionamiento.Text == "")
                    p.NombreRelacionamiento = " ";
                else
                    p.NombreRelacionamiento = Nrelacionamiento.Text;

                p.Sexo = ((SELDANIA.Model.Sexo)Sexo1.SelectedValue).idsexo;

                p.IdGenero = Convert.ToDecimal(((SELDANIA.Model.Genero)Genero.SelectedValue).idgenero);

                p.OrientacionSexual = ((OSexual)Ori_sexual.SelectedValue).idOsexual;

                p.IdEtnia = Convert.ToDecimal(((PEtnica)P_etnica.SelectedValue).idPEtnica);

                // Discapacidad is stored as 1 or 0; RegimenSalud below stores the same flag for
                // health insurance as the string "1" or "0".
                p.Discapacidad = Discapacidad.IsChecked.Value.Equals(true) ? 1 : 0;

                // The date is parsed from the picker's display text, so it follows the current
                // culture's date format.
                if (DPickerFecNac.Text == null || DPickerFecNac.Text == "")
                    p.FechaNacimiento = null;
                else p.FechaNacimiento = Convert.ToDateTime(DPickerFecNac.Text);

                p.IdDepartamento = ((Departamento)CDepartamento.SelectedValue).IdDepartamento;

                p.IdMunicipio = ((Municipio)CMunicipio.SelectedValue).IdMunicipio;

                p.Direccion = TDireccion.Text;

                p.Telefono = Telefono.Text;

                p.Email = Email.Text;

                p.RegimenSalud = Convert.ToString(Afiliado_salud.IsChecked.Value.Equals(true) ? 1 : 0);

                // The EPS is only saved when the insurance box is checked and the combo shows text.
                if (Afiliado_salud.IsChecked != true || EPS.Text == null || EPS.Text == "")
                    p.IdEPS = null;
                else p.IdEPS = ((XIEps)EPS.SelectedValue).IdEPS;


                // The person is added to the in-memory list before any file is written, so the
                // list already holds it if serialization fails.
                SELDANIA.Util.GlobalData.Personas.Add(p);

                var filepath = System.Environment.CurrentDirectory;

                List<Persona> listaTemp = new List<Persona>();
                listaTemp.Add(p);

                // Temp.xml receives a list holding only the new person; Persona.xml below receives
                // the whole list.
                string FilePath = filepath + @"\" + @"Data" + @"\" + @"Temp.xml";

                TextWriter writer = new StreamWriter(FilePath);

                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(List<Persona>));

                try
                {
                    serializer.Serialize(writer, listaTemp);
                }

                catch (Exception)
                {
                    // On a serialization error the handler stops here. Persona.xml, the alert and
                    // the plan link are then not written, although GlobalData.Personas already
                    // holds the new person.
                    System.Windows.MessageBox.Show("Error.", " Mensaje de error.");
                    return;
                }

                writer.Close();
                /*guardar cambios en el archivo persona.xml*/
                var serializer2 = new System.Xml.Serialization.XmlSerializer(typeof(List<Persona>));
                string FilePath2 = filepath + @"\" + @"Data" + @"\" + @"Persona.xml";
                TextWriter writer2 = new StreamWriter(FilePath2);
                serializer2.Serialize(writer2, GlobalData.Personas);
                writer2.Close();

                System.Windows.MessageBox.Show("Persona creada con éxito.", " Información de la persona");

                // Standalone mode: each new person gets a pending alert of type 1 that points to
                // the person's own page.
                if (this.IPLan == 0)
                {
                    decimal idAlerta = 1;
                    List<Alerta> alertas2 = new List<Alerta>();
                    // When Alerta.xml does not exist, ids start at 1000. Otherwise the new id is
                    // the in-memory maximum plus one; for example, 1004 gives 1005.
                    if (!File.Exists(GlobalData.CurrentDirectory + '\\' + GlobalData.DataDir + '\\' + "Alerta.xml"))
                    {
                        idAlerta = 1000;
                    }
                    else
                    {
                        alertas2 = GlobalData.Alertas;
                        idAlerta += alertas2.OrderByDescending(z => z.IdAlerta).First().IdAlerta;
                    }
                    Alerta a = new Alerta();
                    a.IdAlerta = idAlerta;
                    a.IdEstadoAlerta = 1;
                    a.IdPersona = p.IdPersona;
                    a.IdTipoAlerta = 1;
                    a.UrlResolverProblema = "/Persona/Persona/" + p.IdPersona;
                    // SingleOrDefault expects exactly one loaded user. With none, reading
                    // IdUsuario on null throws; with several, the call throws.
                    a.IdUsuario = GlobalData.Usuarios.SingleOrDefault().IdUsuario;
                    a.FechaAlerta = DateTime.Today;
                    GlobalData.Alertas.Add(a);
                    var serializer3 = new System.Xml.Serialization.XmlSerializer(typeof(List<Alerta>));
                    TextWriter writer3 = new StreamWriter(SELDANIA.Util.GlobalData.CurrentDirectory + '\\' + SELDANIA.Util.GlobalData.DataDir + '\\' + "Alerta.xml", false, Encoding.UTF8);
                    serializer3.Serialize(writer3, GlobalData.Alertas);
                    writer3.Close();
                }
                else
                {
                    // Plan mode: the person is linked to the plan as a non-principal member
                    // (Principal 0), and the plan's alert is updated below.
                    decimal idPlanPersona = 1;
                    List<PlanPersona> planpersonas = new List<PlanPersona>();
                    // Same id rule as for alerts: 1000 when PlanPersona.xml is missing, otherwise
                    // the highest IdPlanPersona plus one.
                    if (!File.Exists(GlobalData.CurrentDirectory + '\\' + GlobalData.DataDir + '\\' + "PlanPersona.xml"))
                    {
                        idPlanPersona = 1000;
                    }
                    else
                    {
                        planpersonas = GlobalData.PlanPersonas;
                        idPlanPersona += planpersonas.OrderByDescending(z => z.IdPlanPersona).First().IdPlanPersona;
                    }
                    PlanPersona pp = new PlanPersona();
                    pp.IdPersona = p.IdPersona;
                    pp.IdPlan = IPLan;
                    pp.IdPlanPersona = idPlanPersona;
                    pp.IdUsuario = GlobalData.Usuarios.SingleOrDefault().IdUsuario;
                    pp.Principal = 0;
                    pp.Sincronizado = 1;
                    pp.FechaRegistro = DateTime.Now;
                    // This finds the person added above, since GlobalData.Personas already holds
                    // it.
                    pp.Persona = GlobalData.Personas.SingleOrDefault(z => z.IdPersona == pp.IdPersona);
                    pp.PlanAtencion = GlobalData.Planes.SingleOrDefault(z => z.IdPlan == pp.IdPlan);
                    GlobalData.PlanPersonas.Add(pp);
                    var serializer4 = new System.Xml.Serialization.XmlSerializer(typeof(List<PlanPersona>));
                    TextWriter writer4 = new StreamWriter(SELDANIA.Util.GlobalData.CurrentDirectory + '\\' + SELDANIA.Util.GlobalData.DataDir + '\\' + "PlanPersona.xml", false, Encoding.UTF8);
                    serializer4.Serialize(writer4, GlobalData.PlanPersonas);
                    writer4.Close();
                    System.Windows.MessageBox.Show("Persona agregada al plan con éxito. ", " Mensaje Informativo");
                    // The plan type picks the alert type: "F" plans use alert type 2, and all
                    // others use 3.
                    string tipoPlan = GlobalData.Planes.SingleOrDefault(z => z.IdPlan == IPLan).TipoPlan;

                    string urlPlan = "/Persona/PersonaPlan/" + IPLan;
                    decimal Tipoalerta;
                    if (tipoPlan.Equals("F"))
                    {
                        Tipoalerta = 2;
                    }
                    else
                    {
                        Tipoalerta = 3;
                    }
                    // With no member with Principal 1 no alert matches; with two this throws.
                    decimal? idRepresentante = GlobalData.PlanPersonas.SingleOrDefault(z => z.IdPlan == pp.IdPlan && z.Principal == 1)?.IdPersona;
                    /*Actualizo alerta para avisar que se agregaron nuevas personas al plan*/
                    Alerta alerta = GlobalData.Alertas.SingleOrDefault(z => z.IdPersona == idRepresentante && z.IdTipoAlerta == Tipoalerta && z.IdEstadoAlerta == 1 && z.UrlResolverProblema.Equals(urlPlan));
                    // The count includes the member just added. For example, an "F" plan with its
                    // principal plus this person counts 2.
                    decimal contar = GlobalData.PlanPersonas.Where(z => z.IdPlan == pp.IdPlan).Count();

                    if (alerta != null)
                    {
                        // An "F" plan with two or more members, or a "C" plan with ten or more,
                        // sets the alert to state 2. Otherwise it stays at state 1.
                        if (tipoPlan == "F" && contar >= 2)
                            alerta.IdEstadoAlerta = 2;
                        else
                        {
                            if (tipoPlan == "C" && contar >= 10)
                                alerta.IdEstadoAlerta = 2;
                            else
                                alerta.IdEstadoAlerta = 1;
                        }
                        var serializer5 = new System.Xml.Serialization.XmlSerializer(typeof(List<Alerta>));
                        // This path is built from Environment.CurrentDirectory, while the
                        // existence checks above use GlobalData.CurrentDirectory.
                        var filepath5 = System.Environment.CurrentDirectory;
                        string FilePath5 = filepath5 + @"\" + @"Data" + @"\" + @"Alerta.xml";

                        TextWriter writer5 = new StreamWriter(FilePath5);
                        serializer5.Serialize(writer5, GlobalData.Alertas);
                        writer5.Close();
                    }
                    this.Close();
                }

                // Only a standalone save opens the new person's plans view, so the person can be
                // added to a plan next.
                if (this.IPLan == 0)
                    mainWindow.Container.Children.Add(new MdiChild
                    {
                        Title = "Planes psicosociales para " + p.NombreCompleto + "(CC" + p.NumeroIdentidad + ")",
                        Content = new UCPlanPersona(mainWindow, p.IdPersona, 0, "")
                    });
                this.Close();
            }
            else
            {
                // Reached only when at least one field was missing, so msg is not empty; Substring
                // drops its trailing comma. For example, " Sexo, Municipio," is shown as " Sexo,
                // Municipio".
                System.Windows.MessageBox.Show("Por favor completa los campos obligatorios de :" + msg.Substring(0, msg.Length - 1), "Mensaje Informativo");
            }
        }

        private void Crear_PersonaPlan_Activated(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Restricts the municipality combo to the chosen department and enables it. The cast of
        /// AddedItems[0] expects the event to carry a newly selected Departamento.
        /// </summary>
        private void CDepartamento_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CMunicipio.IsEnabled = true;

            // The department is read from the event's added item rather than from CDepartamento,
            // because this handler runs while the selection is changing.
            decimal Ndep = ((Departamento)e.AddedItems[0]).IdDepartamento;

            List<Municipio> ListaDepConsul = (GlobalData.Municipios.Where(z => z.IdDepartamento == Ndep)).ToList();

            CMunicipio.DisplayMemberPath = "NombreMunicipio";
            CMunicipio.ItemsSource = ListaDepConsul;
        }

        /// <summary>
        /// Binds every lookup combo and hides the EPS picker until insurance is checked. It then
        /// preselects the location of a reference person.
        /// </summary>
        private void Crear_PersonaPlan_Loaded(object sender, RoutedEventArgs e)
        {
            CMunicipio.IsEnabled = false;
            // GlobalData.Direccion is the value shared with the address dialog; BDireccion_Click
            // clears it after each use.
            TDireccion.Text = GlobalData.Direccion;

            TIdentificacion1.DisplayMemberPath = "NombreTipoId";
            TIdentificacion1.ItemsSource = GlobalData.TipoIdentificacion;

            Sexo1.DisplayMemberPath = "Name";
            Sexo1.ItemsSource = GlobalData.Sexoes;

            Genero.DisplayMemberPath = "Name";
            Genero.ItemsSource = GlobalData.Generos;

            Ori_sexual.DisplayMemberPath = "Name";
            Ori_sexual.ItemsSource = GlobalData.OSexuales;

            P_etnica.DisplayMemberPath = "Name";
            P_etnica.ItemsSource = GlobalData.Etnias;

            CDepartamento.DisplayMemberPath = "NombreDepartamento";
            CDepartamento.ItemsSource = GlobalData.Departamentos;

            CMunicipio.DisplayMemberPath = "NombreMunicipio";
            // This full list is replaced by the department's municipalities as soon as
            // SelectedIndex is set on CDepartamento below.
            CMunicipio.ItemsSource = GlobalData.Municipios;

            EPS.DisplayMemberPath = "NombreEPS";
            EPS.ItemsSource = GlobalData.Epses;

            EPS.Visibility = System.Windows.Visibility.Hidden;
            LEPS.Visibility = System.Windows.Visibility.Hidden;

            // The index i counts positions up to the matching item. If no item matches, i ends
            // equal to the item count.
            int i = 0;
            // In standalone mode the reference person is the logged-in user's own person; p must
            // exist, because its fields are read without a null check.
            decimal u = GlobalData.Usuarios.SingleOrDefault().IdPersona;
            Persona p = GlobalData.Personas.SingleOrDefault(z => z.IdPersona == u);
            if (IPLan == 0)
            {

                foreach (Departamento d in SELDANIA.Util.GlobalData.Departamentos)
                {
                    if (d.IdDepartamento == p.IdDepartamento)
                    {
                        break;
                    }
                    else
                    {
                        i++;
                    }

                }
                // The department must be set first: its SelectionChanged handler binds the
                // filtered municipality list, and the municipality index below is counted within
                // that filtered list.
                CDepartamento.SelectedIndex = i;
                i = 0;
                // Counting over the same department filter keeps i aligned with the items of the
                // newly bound CMunicipio list.
                foreach (Municipio d in SELDANIA.Util.GlobalData.Municipios.Where(z => z.IdDepartamento == p.IdDepartamento))
                {
                    if (d.IdMunicipio == p.IdMunicipio)
                    {
                        break;
                    }
                    else
                    {
                        i++;
                    }
                }
                CMunicipio.SelectedIndex = i;

        }else
            {
                // In plan mode the reference is the plan's principal member. The call expects
                // exactly one member with Principal 1 and throws when there is none.
                decimal idpersona = GlobalData.PlanPersonas.SingleOrDefault(z => z.IdPlan == IPLan && z.Principal == 1).IdPersona;
                p = GlobalData.Personas.SingleOrDefault(z => z.IdPersona == idpersona);

                foreach (Departamento d in SELDANIA.Util.GlobalData.Departamentos)
                {
                    if (d.IdDepartamento == p.IdDepartamento)
                    {
                        break;
                    }
                    else
                    {
                        i++;
                    }

                }
                CDepartamento.SelectedIndex = i;
                i = 0;
                foreach (Municipio d in SELDANIA.Util.GlobalData.Municipios.Where(z => z.IdDepartamento == p.IdDepartamento))
                {
                    if (d.IdMunicipio == p.IdMunicipio)
                    {
                        break;
                    }
                    else
                    {
                        i++;
                    }
                }
                CMunicipio.SelectedIndex = i;
            }
        }

        /// <summary>
        /// The EPS label and picker show only while the insurance box is checked. Hiding them does
        /// not clear the chosen EPS; the save handler ignores it when the box is unchecked.
        /// </summary>
        private void Afiliado_salud_Checked(object sender, RoutedEventArgs e)
        {
            LEPS.Visibility = System.Windows.Visibility.Visible;
            EPS.Visibility = System.Windows.Visibility.Visible;
        }

        private void Afiliado_salud_Unchecked(object sender, RoutedEventArgs e)
        {
            LEPS.Visibility = System.Windows.Visibility.Hidden;
            EPS.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// The document type "IN" marks a person without a document. It disables the number field,
        /// and it hides the save button unless the form adds to a plan. Any other type re-enables
        /// both.
        /// </summary>
        private void TIdentificacion1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var idtipoid = ((TipoIdentificacion)TIdentificacion1.SelectedValue).IdTipoIdentificacion;
            if (idtipoid.Equals("IN"))
            {
                NIdentificacion1.IsEnabled = false;
                if (IPLan == 0)
                {
                    System.Windows.MessageBox.Show("No puede crear persona indocumentada, sin estar asociada a un plan.");
                    this.Bguardar.Visibility = Visibility.Hidden;
                }
                else
                    this.Bguardar.Visibility = Visibility.Visible;
            }
            else
            {
                NIdentificacion1.IsEnabled = true;
                Bguardar.Visibility = Visibility.Visible;
            }
            // The age check runs again on each type change, so a date chosen earlier is tested
            // against the new type.
            validarFechaNacimiento(idtipoid);
        }

        private void DPickerFecNac_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // A date change only triggers the age check once a document type has been chosen,
            // since the check needs the type id.
            if (TIdentificacion1.SelectedValue != null)
            {
                var idtipoid = ((TipoIdentificacion)TIdentificacion1.SelectedValue).IdTipoIdentificacion;
                validarFechaNacimiento(idtipoid);
            }
        }

        /// <summary>
        /// Computes the whole years of age and warns when it does not fit the type. Types "RC" and
        /// "TI" warn at 6 and 18 or more, and "CC" warns under 18. These are warnings only and
        /// never block saving.
        /// </summary>
        private void validarFechaNacimiento(string TipoId)
        {
            // Today's date and the chosen date are both written as day/month/year and split on '/'.
            string fechahoy = DateTime.Today.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            decimal edad, diferenciaM, diferenciaD;

            // No chosen date means no check at all.
            var fnaci = DPickerFecNac.SelectedDate == null ? "" : DPickerFecNac.SelectedDate.Value.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

            if (fnaci != "")
            {
                // Year, month and day are taken from their positions in the split text: index 2, 1
                // and 0.
                decimal anio = Convert.ToDecimal(fechahoy.Split('/')[2]) - Convert.ToDecimal(fnaci.Split('/')[2]);
                decimal mes = Convert.ToDecimal(fechahoy.Split('/')[1]) - Convert.ToDecimal(fnaci.Split('/')[1]);
                decimal dia = Convert.ToDecimal(fechahoy.Split('/')[0]) - Convert.ToDecimal(fnaci.Split('/')[0]);
                edad = anio;
                diferenciaM = mes;
                diferenciaD = dia;
                // One year is taken off when this year's birthday is still ahead. For example, ten
                // years apart with today in month 3 and birth in month 7 gives 9. The same month
                // with an earlier day than the birth day also gives 9.
                if (diferenciaM < 0)
                    edad--;
                if (diferenciaM == 0)
                    if (diferenciaD < 0)
                        edad--;
                if (TipoId.Equals("RC") && edad >= 6)
                    MessageBox.Show("El tipo de documento no concuerda con la edad de la persona: ");
                if (TipoId.Equals("TI") && edad >= 18)
                    MessageBox.Show("El tipo de documento no concuerda con la edad de la persona: ");
                if (TipoId.Equals("CC") && edad < 18)
                    MessageBox.Show("El tipo de documento no concuerda con la edad de la persona: ");
            }
        }

        /// <summary>
        /// The current text goes to the address dialog through GlobalData.Direccion, and the edited
        /// value is read back after the dialog closes.
        /// </summary>
        private void BDireccion_Click(object sender, RoutedEventArgs e)
        {
            VDireccion direccion = new VDireccion();
            GlobalData.Direccion = TDireccion.Text;
            direccion.ShowDialog();
            TDireccion.Text = GlobalData.Direccion;
            // Clearing the shared value after reading it keeps one form's address from showing up
            // as the next form's default.
            GlobalData.Direccion = "";
        }

        private void PNombre1_LostFocus(object sender, RoutedEventArgs e)
        {
            // Names and the relationship name are upper-cased when each field loses focus, so they
            // are stored in capitals.
            PNombre1.Text = PNombre1.Text.ToUpper();
        }

        private void SNombre1_LostFocus(object sender, RoutedEventArgs e)
        {
            SNombre1.Text = SNombre1.Text.ToUpper();
        }

        private void PApellido1_LostFocus(object sender, RoutedEventArgs e)
        {
            PApellido1.Text = PApellido1.Text.ToUpper();
        }

        private void SApellido1_LostFocus(object sender, RoutedEventArgs e)
        {
            SApellido1.Text = SApellido1.Text.ToUpper();
        }

        private void Nrelacionamiento_LostFocus(object sender, RoutedEventArgs e)
        {
            Nrelacionamiento.Text = Nrelacionamiento.Text.ToUpper();
        }

        private void TDireccion_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// In plan mode, leaving the municipality combo copies the address and phone of the plan's
        /// principal member. When no principal is found, nothing changes.
        /// </summary>
        private void CMunicipio_LostFocus(object sender, RoutedEventArgs e)
        {
            if (IPLan != 0)
            {
                // SingleOrDefault throws if the plan has more than one member with Principal 1.
                decimal? idpersona = GlobalData.PlanPersonas.SingleOrDefault(z => z.IdPlan == IPLan && z.Principal == 1)?.IdPersona;
                Persona p = GlobalData.Personas.SingleOrDefault(z => z.IdPersona == idpersona);
                if (p != null)
                {
                    TDireccion.Text = p.Direccion;
                    Telefono.Text = p.Telefono;
                }
            }
        }

        private void NIdentificacion1_LostFocus(object sender, RoutedEventArgs e)
        {
            // An empty number is not looked up, since people without a document are stored with
            // it empty. A stored null NumeroIdentidad would throw on Equals.
            Persona per = NIdentificacion1.Text == "" ? null : GlobalData.Personas.FirstOrDefault(z => z.NumeroIdentidad.Equals(NIdentificacion1.Text));
            if (per != null)
            {
                // A match means the number is already registered. The message names the existing
                // person, then the field is cleared and refocused so that a different number can
                // be entered.
                MessageBox.Show(per.NombreCompleto + "identificado con " + per.IdTipoIdentificacion + " " + per.NumeroIdentidad
                    + " ya se encuentra registrado en el sistema. Verifique la información");

                Keyboard.Focus(NIdentificacion1);
                NIdentificacion1.Text = "";
            }
        }
    }
}
