/*
 * Records the closing of an attention plan for one person. On load it fills the department,
 * municipality, closing-type and two scope lookups from XML files in the data folder, and narrows
 * the scope lists to the type of the plan passed in. The browse button stores the path of a
 * supporting document. On save, one record is appended to CierrePlan.xml and one to
 * CierrePlanPersona.xml, after the document is copied under a generated name into a year-and-month
 * style folder. Each XML file is read whole, extended in memory and written back whole.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using Microsoft.Win32;
using SELDANIA.Model;
using SELDANIA.Util;
namespace IXVINIA
{
    /// <summary>
    /// Lógica de interacción para Cierre.xaml
    /// </summary>
    public partial class Cierre : Window
    {
        /// <summary>
        /// Plan id from the caller; used to find the plan's type on load and stored as IdPlan of
        /// the closing record.
        /// </summary>
        public decimal IPLan { get; set; }
        /// <summary>
        /// Person id from the caller, written to the CierrePlanPersona link record.
        /// </summary>
        public decimal IPersona { get; set; }
        public Cierre(decimal idpersona,decimal idplan)
        {
            InitializeComponent();
            this.IPLan = idplan;
            this.IPersona = idpersona;
        }

        /// <summary>
        /// Puts the chosen file's full path in TNsoporte; on save that text is both the copy source
        /// and the origin of the stored document name.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            if (dialog.ShowDialog() == true)
                TNsoporte.Text = dialog.FileName;
        }

        /// <summary>
        /// Fills the lookups from the XML files in the Data folder. Municipio stays disabled until a
        /// department is chosen, which then narrows its list.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            CMunicipio.IsEnabled = false;
            TextReader reader = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Departamento.xml");
            XmlSerializer deserializer = new XmlSerializer(typeof(List<Departamento>));
            List<Departamento> departamentos = (List<Departamento>)deserializer.Deserialize(reader);
            reader.Close();
            CDepartamento.DisplayMemberPath = "NombreDepartamento";
            CDepartamento.ItemsSource = departamentos;
            
            // Every municipality is bound at first while the box is disabled; choosing a
            // department replaces this with a filtered list.
            TextReader reader2 = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Municipio.xml");
            XmlSerializer deserializer2 = new XmlSerializer(typeof(List<Municipio>));
            List<Municipio> municipios = (List<Municipio>)deserializer2.Deserialize(reader2);
            reader2.Close();
            CMunicipio.DisplayMemberPath = "NombreMunicipio";
            CMunicipio.ItemsSource = municipios;


            TextReader reader3 = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\TipoCierre.xml");
            XmlSerializer deserializer3 = new XmlSerializer(typeof(List<TipoCierre>));
            List<TipoCierre> cierres = (List<TipoCierre>)deserializer3.Deserialize(reader3);
            reader3.Close();
            CTipoCierre.DisplayMemberPath = "NombreTipoCierre";
            CTipoCierre.ItemsSource = cierres;

            TextReader reader4 = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\PlanAtencion.xml");
            XmlSerializer deserializer4 = new XmlSerializer(typeof(List<PlanAtencion>));
            List<PlanAtencion> planes = (List<PlanAtencion>)deserializer4.Deserialize(reader4);
            reader4.Close();
            // The plan's TipoPlan decides which scopes are offered below.
            string TipodePlan = planes.Where((z) => z.IdPlan == IPLan).SingleOrDefault().TipoPlan;

            TextReader reader5 = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Alcance.xml");
            XmlSerializer deserializer5 = new XmlSerializer(typeof(List<Alcance>));
            List<Alcance> alcances = (List<Alcance>)deserializer5.Deserialize(reader5);
            reader5.Close();

            // Keeps only scopes whose Tipo equals the plan type exactly, as a case-sensitive
            // string comparison.
            alcances = alcances.Where((z) => z.Tipo.Equals(TipodePlan)).ToList();

            Cresumen1.DisplayMemberPath = "Descripcion";
            Cresumen1.ItemsSource = alcances;

            // Both scope boxes share the same filtered list, so they offer the same choices.
            Cresumen2.DisplayMemberPath = "Descripcion";
            Cresumen2.ItemsSource = alcances;
        }

        private void CDepartamento_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            CMunicipio.IsEnabled = true;
            // Municipio.xml is read again on every department change instead of reusing the list
            // loaded at startup.
            TextReader reader = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Municipio.xml");
            XmlSerializer deserializer = new XmlSerializer(typeof(List<Municipio>));
            List<Municipio> municipios = (List<Municipio>)deserializer.Deserialize(reader);
            reader.Close();
            // AddedItems[0] is the department just selected.
            decimal Ndep = ((Departamento)e.AddedItems[0]).IdDepartamento;
            List<Municipio> municipalities = municipios.Where((z) => z.IdDepartamento == Ndep).ToList();
            CMunicipio.DisplayMemberPath = "NombreMunicipio";
            CMunicipio.ItemsSource = municipalities;
        }

        /// <summary>
        /// Saves the closing: builds the record from the form, copies the supporting file, then
        /// appends the closing and its person link to their XML files in that order, so the link
        /// can reuse the new closing id.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            decimal idcierre = 1;
            List<CierrePlan> cplan = new List<CierrePlan>();
            // With no file the first id is 1000; otherwise it is the highest IdCierre plus one, so
            // a maximum of 1005 gives 1006.
            if (!File.Exists(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\CierrePlan.xml"))
            {
                idcierre = 1000;
            }
            else
            {
                TextReader readcpla = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\CierrePlan.xml");
                cplan = (List<CierrePlan>)new XmlSerializer(typeof(List<CierrePlan>)).Deserialize(readcpla);
                idcierre += cplan.OrderByDescending((z) => z.IdCierre).First().IdCierre;
                readcpla.Close();
            }

            // The id of the second scope choice is kept as text in ObsSaludFisica; each check box
            // becomes 1 when checked and 0 otherwise.
            CierrePlan reg = new CierrePlan()
            {
                IdCierre = idcierre,
                IdPlan = IPLan,
                FechaCierre = Convert.ToDateTime(DFechacierre.Text),
                IdTipoCierre = ((TipoCierre)CTipoCierre.SelectedValue).IdTipoCierre,
                IdDepartamento = ((Departamento)CDepartamento.SelectedValue).IdDepartamento,
                IdMunicipio = ((Municipio)CMunicipio.SelectedValue).IdMunicipio,
                CentroPoblado = LCentroPoblado.Text,
                Asesoria = (CheckAsesoria.IsChecked == true ? 1 : 0),
                Acompaniamiento = (CheckAcompanamiento.IsChecked == true ? 1 : 0),
                Orientacion = (CheckOrientacion.IsChecked == true ? 1 : 0),
                IdAlcances = ((Alcance)Cresumen1.SelectedValue).IdAlcances,
                ObsSaludFisica = Convert.ToString(((Alcance)Cresumen2.SelectedValue).IdAlcances)
            };
            // The user's original file name is kept for display, while the copy on disk gets a
            // generated name.
            string name = Path.GetFileName(TNsoporte.Text);
            string direct = Environment.CurrentDirectory;
            // Builds the folder name from the current time's text: the year is the part after the
            // second '/' and before the space, and the first '/' part is padded to two digits, so
            // year YYYY and first part 3 give "YYYY03".
            string date = DateTime.Now.ToString();
            var arra = date.Split('/');
            var arra2 = arra[2].Split(' ');
            date = arra2[0];
            if (Convert.ToDecimal(arra[0]) < 10)
            {
                arra[0] = "0" + arra[0];
            }
            arra[0] = date + arra[0];
            direct = direct + "//Data//Document//" + arra[0];
            // CreateDirectory does nothing when the folder already exists, so closings in the same
            // period share one folder.
            Directory.CreateDirectory(direct);
            // The first 30 characters of a GUID's 36-character text become the stored file name.
            string newname = Guid.NewGuid().ToString().Substring(0,30);
            System.IO.File.Copy(TNsoporte.Text, direct + "/"+newname);
            reg.NombreDocumento = name;
            // The stored path is relative to the Document folder: period folder, then generated
            // name.
            reg.RutaDocumento = arra[0] + "/" + newname;
            cplan.Add(reg);
            XmlSerializer serializer = new XmlSerializer(typeof(List<CierrePlan>));
            // The whole list, old records plus the new one, overwrites CierrePlan.xml.
            TextWriter textWriter = new StreamWriter(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\CierrePlan.xml");
            serializer.Serialize(textWriter, cplan);
            textWriter.Close();

            CierrePlanPersona regp = new CierrePlanPersona();
            List<CierrePlanPersona> cpplan = new List<CierrePlanPersona>();
            // Link ids follow the same rule as closing ids: 1000 when the file is absent, else the
            // highest existing id plus one.
            decimal idcierrepersona = 1;
            if (!File.Exists(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\CierrePlanPersona.xml"))
            {
                idcierrepersona = 1000;
            }
            else
            {
                TextReader readcpplan = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\CierrePlanPersona.xml");
                cpplan = (List<CierrePlanPersona>)new XmlSerializer(typeof(List<CierrePlanPersona>)).Deserialize(readcpplan);
                idcierrepersona += cpplan.OrderByDescending((z) => z.IdCierrePlanPersona).First().IdCierrePlanPersona;
                readcpplan.Close();
            }

            // Ties the person to the closing just written.
            regp.IdCierre = idcierre;
            regp.IdCierrePlanPersona = idcierrepersona;
            regp.IdPersona = IPersona;
            // The registering user id is fixed at 1.
            regp.IdUsuario = 1;
            regp.FechaRegistro = DateTime.Now;
            cpplan.Add(regp);
            XmlSerializer serializerp = new XmlSerializer(typeof(List<CierrePlanPersona>));
            TextWriter textWriterp = new StreamWriter(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\CierrePlanPersona.xml");
            serializerp.Serialize(textWriterp, cpplan);
            textWriterp.Close();

            MessageBox.Show("Se realizo el cierre. ");
            // Closes the application's first window as well as this one.
            Application.Current.Windows[0].Close();
            this.Close();
        }
    }
}
