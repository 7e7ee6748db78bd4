/*
 * Edits one person record from the shared in-memory list GlobalData.Personas in a WPF window. On
 * load, each combo box is bound to a GlobalData lookup list and the controls are filled from the
 * matching person, with stored codes and ids turned into list positions. Picking a department
 * narrows the municipality list, the insurance checkbox shows or hides the EPS picker, and a
 * chosen birth date is checked against the ID type. The save button checks the required fields,
 * writes the values back into the same Persona object, serializes the whole list to
 * Data\Persona.xml under the current directory, and closes the window.
 */
using SELDANIA;
using SELDANIA.Model;
using SELDANIA.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace IXVINIA
{
    /// <summary>
    /// Interaction logic for EditPersona.xaml
    /// </summary>
    public partial class EditPersona : Window
    {
        /// <summary>
        /// Id of the person being edited, set once by the constructor; Window_Loaded and
        /// Button_Click each use it to look up the same record.
        /// </summary>
        decimal Ipersona;
        public EditPersona(decimal idpersona)
        {
            InitializeComponent();
            Ipersona = idpersona;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Municipalities start bound to the full list; CDepartamento_SelectionChanged is what
            // enables this combo and narrows it to one department.
            CMunicipio.IsEnabled = false;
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
            CMunicipio.ItemsSource = GlobalData.Municipios;

            EPS.DisplayMemberPath = "NombreEPS";
            EPS.ItemsSource = GlobalData.Epses;

            // The EPS picker starts hidden and is shown by Afiliado_salud_Checked.
            EPS.Visibility = Visibility.Hidden;
            LEPS.Visibility = Visibility.Hidden;


            // SingleOrDefault gives null when no person has this id and throws if two do; a null p
            // fails on the next line.
            var p = GlobalData.Personas.SingleOrDefault(z => z.IdPersona == Ipersona);
            var opcion = p.IdTipoIdentificacion;

            // The code becomes a position that relies on the order of
            // GlobalData.TipoIdentificacion: "TI" gives 2, "CE" gives 4, and any unlisted code
            // gives 5.
            int valorFormulario = opcion == "PA" ? 0 : opcion == "RC" ? 1 : opcion == "TI" ? 2 : opcion == "CC" ? 3: opcion== "CE"? 4:5;   //Conversión de eleccion de formulario
            TIdentificacion1.SelectedIndex = valorFormulario;


            NIdentificacion1.Text = p.NumeroIdentidad;
            PNombre1.Text = p.PrimerNombre;
            SNombre1.Text = p.SegundoNombre;
            PApellido1.Text = p.PrimerApellido;
            SApellido1.Text = p.SegundoApellido;
            Nrelacionamiento.Text = p.NombreRelacionamiento;

            // "M" maps to 0, "F" to 1 and any other value to 2, by position in GlobalData.Sexoes.
            Sexo1.SelectedIndex = p.Sexo.Equals("M") ? 0 : p.Sexo.Equals("F") ? 1 : 2;
            // IdGenero is treated as a 1-based position, so IdGenero 3 selects index 2; the
            // ethnicity id below is converted the same way.
            Genero.SelectedIndex = Convert.ToInt32(p.IdGenero-1);
            // "H" maps to 0, "O" to 1, "B" to 2 and anything else to 3.
            Ori_sexual.SelectedIndex = p.OrientacionSexual.Equals("H") ? 0 : p.OrientacionSexual.Equals("O") ? 1 : p.OrientacionSexual.Equals("B") ? 2 : 3;

            // When IdEtnia is null, no ethnicity is selected.
            P_etnica.SelectedIndex = p.IdEtnia != null ? Convert.ToInt32(p.IdEtnia - 1) : -1;
            // Disability is stored as 1 for yes and any other value reads as unchecked.
            Discapacidad.IsChecked=p.Discapacidad==1;

            //Fecha y Lugar de Nacimiento
            DPickerFecNac.Text = p.FechaNacimiento.ToString();

            // Linear search for the person's department position; if the match is the third
            // department, the loop breaks with contador at 2.
            var contador = 0;
            foreach (Departamento item in GlobalData.Departamentos)
            {
                if (item.IdDepartamento == p.IdDepartamento)
                {
                    break;
                }
                contador++;
            }
            CDepartamento.SelectedIndex = contador;

            // The position is counted only among municipalities of the person's department, so it
            // matches the filtered list that CDepartamento_SelectionChanged binds, not the full
            // list bound above.
            var contador1 = 0;
            IEnumerable<Municipio> M_agrupados = GlobalData.Municipios.Where(z => z.IdDepartamento == p.IdDepartamento);

            foreach(Municipio item in M_agrupados)
            {
                if (item.IdMunicipio == p.IdMunicipio)
                {
                    break;
                }
                contador1++;
            }
            CMunicipio.SelectedIndex = contador1;

            Direccion.Text = p.Direccion;
            // Seeds the shared address value that BDireccion_Click and VDireccion also use.
            GlobalData.Direccion = Direccion.Text;
            Telefono.Text = p.Telefono;
            Email.Text = p.Email;

            //Salud
            Afiliado_salud.IsChecked = p.RegimenSalud.Equals("1");
            // IdEPS is also a 1-based position; a null IdEPS converts to 0, which gives -1, no
            // selection.
            EPS.SelectedIndex = Convert.ToInt32(p.IdEPS)-1;
        }

        /// <summary>
        /// Each department pick replaces ItemsSource with that department's municipalities, so any
        /// earlier municipality choice is dropped.
        /// </summary>
        private void CDepartamento_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CMunicipio.IsEnabled = true;
            var iddep = ((Departamento)e.AddedItems[0]).IdDepartamento;
            var lst = GlobalData.Municipios.Where(z => z.IdDepartamento == iddep).ToList();

            CMunicipio.DisplayMemberPath = "NombreMunicipio";
            CMunicipio.ItemsSource = lst;
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Fetches the same object held in GlobalData.Personas and edits it in place, so the
            // serialization below writes the changes.
            var p = GlobalData.Personas.SingleOrDefault(z => z.IdPersona == Ipersona);

            // Each empty required field appends its label plus a comma to datos; the trailing
            // comma is cut off in the final message, e.g. " Primer nombre, Sexo," shows as "
            // Primer nombre, Sexo".
            bool validar = true;
            string datos = "";
            if (TIdentificacion1.Text == null || TIdentificacion1.Text == "")
            {
                datos = datos + " Identifiación,"; validar = false;
            }
            if (NIdentificacion1.Text == null || NIdentificacion1.Text == "")
            {
                datos = datos + " Numero de indentificación,"; validar = false;
            }
            if (PNombre1.Text == null || PNombre1.Text == "")
            {
                validar = false; datos = datos + " Primer nombre,";
            }
            if (PApellido1.Text == null || PApellido1.Text == "")
            {
                validar = false; datos = datos + " Primer apellido,";
            }
            if (Sexo1.Text == null || Sexo1.Text == "")
            {
                validar = false; datos = datos + " Sexo,";
            }
            if (Genero.Text == null || Genero.Text == "")
            {
                validar = false; datos = datos + " Género,";
            }
            if (Ori_sexual.Text == null || Ori_sexual.Text == "")
            {
                validar = false; datos = datos + " Orientación sexual,";
            }
            if (P_etnica.Text == null || P_etnica.Text == "")
            {
                validar = false; datos = datos + " Pertenencia étnica,";
            }
            if (CDepartamento.Text == null || CDepartamento.Text == "")
            {
                validar = false; datos = datos + " Departamento,";
            }
            if (CMunicipio.Text == null || CMunicipio.Text == "")
            {
                validar = false; datos = datos + " Municipio,";
            }

            if (validar)
            {//Datos Principales de la Persona

                // The casts treat SelectedValue as the bound lookup item itself and read its id.
                p.IdTipoIdentificacion = ((TipoIdentificacion)TIdentificacion1.SelectedValue).IdTipoIdentificacion;
                p.NumeroIdentidad = NIdentificacion1.Text;
                p.PrimerNombre = PNombre1.Text;
                // Empty optional text fields are stored as a single space, not an empty string.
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
                p.Sexo = ((Sexo)Sexo1.SelectedValue).idsexo;

                p.IdGenero = Convert.ToDecimal(((Genero)Genero.SelectedValue).idgenero);
                p.OrientacionSexual = ((OSexual)Ori_sexual.SelectedValue).idOsexual;
                // Ethnicity is saved as the item's own id, while loading reads it back as id minus
                // one for the position.
                p.IdEtnia = Convert.ToDecimal(((PEtnica)P_etnica.SelectedValue).idPEtnica);
                p.Discapacidad = Discapacidad.IsChecked.Value.Equals(true) ? 1 : 0;

                //Informacion de Localización 
                if (DPickerFecNac.Text == null || DPickerFecNac.Text == "")
                    p.FechaNacimiento = null; 
                else
                    p.FechaNacimiento = Convert.ToDateTime(DPickerFecNac.Text);
                p.IdDepartamento = ((Departamento)CDepartamento.SelectedValue).IdDepartamento;
                p.IdMunicipio = ((Municipio)CMunicipio.SelectedValue).IdMunicipio;
                p.Direccion = Direccion.Text;

                p.Telefono = Telefono.Text;
                p.Email = Email.Text;

                //Informacion de salud
                p.RegimenSalud = Convert.ToString(Afiliado_salud.IsChecked.Value.Equals(true) ? 1 : 0);
                // IdEPS is stored as null when the insurance box is unchecked or no EPS is selected.
                if (Afiliado_salud.IsChecked != true || EPS.Text == null || EPS.Text == "")
                    p.IdEPS = null;
                else
                    p.IdEPS = ((XIEps)EPS.SelectedValue).IdEPS;
                // The whole Personas list is rewritten each save, replacing the file's previous
                // content.
                XmlSerializer x = new XmlSerializer(typeof(List<SELDANIA.Model.Persona>));

                // The file location follows the process working directory, not the executable's
                // folder.
                var path = Environment.CurrentDirectory;
                var dest = path + "\\Data\\Persona.xml";
                TextWriter writer = new StreamWriter(dest);
                x.Serialize(writer, GlobalData.Personas);
                writer.Close();

                MessageBox.Show("Persona actualizada con éxito.", " Información de la persona");
                this.Close();

            }
            else
                MessageBox.Show("Por favor completa los campos obligatorios de :" + datos.Substring(0, datos.Length - 1), "Mensaje Informativo");

        }

        private void Afiliado_salud_Unchecked(object sender, RoutedEventArgs e)
        {
            LEPS.Visibility = Visibility.Hidden;
            EPS.Visibility = Visibility.Hidden;
        }

        private void Afiliado_salud_Checked(object sender, RoutedEventArgs e)
        {
            LEPS.Visibility = Visibility.Visible;
            EPS.Visibility = Visibility.Visible;
        }

        private void DPickerFecNac_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // The age check runs only once an ID type is selected.
            if (TIdentificacion1.SelectedValue != null)
                validarFechaNacimiento(((TipoIdentificacion)TIdentificacion1.SelectedValue).IdTipoIdentificacion);
        }
        /// <summary>
        /// Derives age in whole years by formatting both dates as dd/MM/yyyy and splitting out day,
        /// month and year. One year is taken off when this year's birthday has not come yet: with a
        /// year gap of 18, birth month 3 day 15 and today month 3 day 10, mes is 0 and dia is -5,
        /// so edad becomes 17.
        /// </summary>
        private void validarFechaNacimiento(string TipoId)
        {
            string fechadia = DateTime.Today.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            string fnacimiento = DPickerFecNac.SelectedDate == null ? "" : DPickerFecNac.SelectedDate.Value.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);
            decimal edad, mes, dia;
            if (fnacimiento != "")
            {
                edad = Convert.ToDecimal(fechadia.Split('/')[2]) - Convert.ToDecimal(fnacimiento.Split('/')[2]);
                mes = Convert.ToDecimal(fechadia.Split('/')[1]) - Convert.ToDecimal(fnacimiento.Split('/')[1]);
                dia = Convert.ToDecimal(fechadia.Split('/')[0]) - Convert.ToDecimal(fnacimiento.Split('/')[0]);

                if (mes < 0)
                    edad--;
                if (mes == 0)
                    if (dia < 0)
                        edad--;

                // Mismatches only show a warning; nothing is blocked, and saving still goes ahead:
                // RC at 6 or over, TI at 18 or over, CC under 18.
                if (TipoId.Equals("RC") && edad >= 6)
                    MessageBox.Show("El tipo de documento no concuerda con la edad de la persona: ");
                if (TipoId.Equals("TI") && edad >= 18)
                    MessageBox.Show("El tipo de documento no concuerda con la edad de la persona: ");
                if (TipoId.Equals("CC") && edad < 18)
                    MessageBox.Show("El tipo de documento no concuerda con la edad de la persona: ");
            }
        }

        private void BDireccion_Click(object sender, RoutedEventArgs e)
        {
            // GlobalData.Direccion carries the address into the modal VDireccion dialog and back,
            // so it must be set before ShowDialog and read after it returns; it is cleared
            // afterwards.
            VDireccion v = new VDireccion();
            GlobalData.Direccion = Direccion.Text;
            v.ShowDialog();
            this.Direccion.Text = GlobalData.Direccion;
            GlobalData.Direccion = "";
        }

        /// <summary>
        /// This and the four handlers below upper-case each name field when it loses focus, so
        /// saved names are stored in capitals.
        /// </summary>
        private void PNombre1_LostFocus(object sender, RoutedEventArgs e)
        {
            PNombre1.Text=PNombre1.Text.ToUpper();
        }

        private void SNombre1_LostFocus(object sender, RoutedEventArgs e)
        {
            SNombre1.Text=SNombre1.Text.ToUpper();
        }

        private void PApellido1_LostFocus(object sender, RoutedEventArgs e)
        {
            PApellido1.Text=PApellido1.Text.ToUpper();
        }

        private void SApellido1_LostFocus(object sender, RoutedEventArgs e)
        {
            SApellido1.Text=SApellido1.Text.ToUpper();
        }

        private void Nrelacionamiento_LostFocus(object sender, RoutedEventArgs e)
        {
            Nrelacionamiento.Text=Nrelacionamiento.Text.ToUpper();
        }

      
    }
}
