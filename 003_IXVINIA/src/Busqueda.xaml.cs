/*
 * A WPF search window that reads people from Persona.xml in the data directory, filters them by
 * identity number and four name fields, and shows the matches in a grid. When the window loads, it
 * fills the identification-type, department and municipality combo boxes from their own XML files.
 * Choosing a department rereads the municipalities and keeps only that department's. Grid headers
 * come from DisplayName attributes, and double-clicking a row opens a Planes_Persona window for
 * that person. Every handler rereads its XML file on each call, so no list is cached between
 * calls.
 */
namespace IXVINIA
{
    using SELDANIA.Model;
    using SELDANIA.Util;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml.Serialization;

    public partial class Busqueda : Window
    {
        public Busqueda()
        {
            this.InitializeComponent();
        }



        private void Button_Click(object sender, RoutedEventArgs e)
        {

            // The path is GlobalData.CurrentDirectory plus GlobalData.DataDir, joined with
            // backslash separators.
            TextReader reader = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Persona.xml");
            var per = (List<Persona>)new XmlSerializer(typeof(List<Persona>)).Deserialize(reader);
            reader.Close();

            // An empty text box matches any value for its field, so five empty boxes return every
            // person. Filled boxes must match exactly, including case. The identification-type,
            // department and municipality selections play no part in this filter.
            per = per.Where(z => (z.NumeroIdentidad == Cedula.Text || Cedula.Text == "") && ((z.PrimerNombre == Pnombre.Text || Pnombre.Text == "") && (z.SegundoNombre == SNombr.Text || SNombr.Text == "") && (z.PrimerApellido == PApellido.Text || PApellido.Text == "") && (z.SegundoApellido == SApellido.Text || SApellido.Text == ""))).ToList();
            // ToList always returns a list, so only an empty result reaches the message, and the
            // grid then keeps its previous rows.
            if (per != null && per.Count > 0)
            {
                RBusqueda.ItemsSource = per;
            }
            else
            {
                MessageBox.Show("La información no se encuentra registrada en el sistema. ");
            }
        }


        private void Window_Activated(object sender, EventArgs e)
        {
        }

        private void OnAutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            // When no display name is found, the column keeps the header WPF generated for it.
            string displayName = GetPropertyDisplayName(e.PropertyDescriptor);
            if (!string.IsNullOrEmpty(displayName))
            {
                e.Column.Header = displayName;
            }
        }
        /// <summary>
        /// Accepts either a PropertyDescriptor or a PropertyInfo. It returns null for any other
        /// object, or when the property has no DisplayName other than the default one.
        /// </summary>
        public static string GetPropertyDisplayName(object descriptor)
        {
            PropertyDescriptor pd = descriptor as PropertyDescriptor;

            if (pd != null)
            {

                DisplayNameAttribute displayName = pd.Attributes[typeof(DisplayNameAttribute)] as DisplayNameAttribute;
                if (displayName != null && displayName != DisplayNameAttribute.Default)
                {
                    return displayName.DisplayName;
                }

            }
            else
            {
                PropertyInfo pi = descriptor as PropertyInfo;

                if (pi != null)
                {

                    // Passing true also collects DisplayName attributes inherited from base-class
                    // declarations of the property. The first non-default one wins.
                    Object[] attributes = pi.GetCustomAttributes(typeof(DisplayNameAttribute), true);
                    for (int i = 0; i < attributes.Length; ++i)
                    {
                        DisplayNameAttribute displayName = attributes[i] as DisplayNameAttribute;
                        if (displayName != null && displayName != DisplayNameAttribute.Default)
                        {
                            return displayName.DisplayName;
                        }
                    }

                }
            }

            return null;
        }



        private void CDepartamento_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TextReader targetStream = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Municipio.xml");
            var lmuns = (List<Municipio>)new XmlSerializer(typeof(List<Municipio>)).Deserialize(targetStream);
            targetStream.Close();
            // Expects at least one added item, and that item must be a Departamento. Only the
            // first added item is used.
            decimal Ndep = ((Departamento)(e.AddedItems as System.Collections.IList)[0]).IdDepartamento;
            // For example, a department whose IdDepartamento is 5 keeps only the municipalities
            // whose IdDepartamento is 5.
            var lmun = lmuns.Where(z => z.IdDepartamento == Ndep).ToList();
            this.CMunicipio.DisplayMemberPath = "NombreMunicipio";
            this.CMunicipio.ItemsSource = lmun;

        }

        private void RBusqueda_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (RBusqueda.SelectedItem == null) return;
            Persona persona = RBusqueda.SelectedItem as Persona;
            // The new window receives only the person's IdPersona.
            Planes_Persona plan = new Planes_Persona(persona.IdPersona);
            plan.Show();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            TextReader tReader = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\TipoIdentificacion.xml");
            var tid = (List<TipoIdentificacion>)new XmlSerializer(typeof(List<TipoIdentificacion>)).Deserialize(tReader);
            tReader.Close();
            Tidentificacion.DisplayMemberPath = "NombreTipoId";
            Tidentificacion.ItemsSource = tid;


            TextReader dReader = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Departamento.xml");
            var cdep = (List<Departamento>)new XmlSerializer(typeof(List<Departamento>)).Deserialize(dReader);
            dReader.Close();
            CDepartamento.DisplayMemberPath = "NombreDepartamento";
            CDepartamento.ItemsSource = cdep;

            // The municipality box starts with every municipality, until
            // CDepartamento_SelectionChanged narrows it.
            TextReader targetStream = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Municipio.xml");
            var muns = (List<Municipio>)new XmlSerializer(typeof(List<Municipio>)).Deserialize(targetStream);
            targetStream.Close();
            this.CMunicipio.DisplayMemberPath = "NombreMunicipio";
            this.CMunicipio.ItemsSource = muns;

        }
    }
}
