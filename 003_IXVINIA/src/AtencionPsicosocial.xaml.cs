/*
 * A WPF window that records one attention entry for a person and plan, using XML files in the data
 * folder as its store. On load it fills combo boxes from lookup files and works out the plan type.
 * Choosing a department or a work level re-reads the matching file and narrows the list that
 * depends on it. The save button copies the chosen document into a dated folder, appends a new
 * Atencion record to Atencion.xml, then appends a record to AfectacionesAtencion.xml that links
 * that attention to the chosen topic. Each save reads and rewrites a whole file, and each new id
 * comes from the records already stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using IXVINIA;
using System.Xml.Serialization;
using SELDANIA.Model;
using SELDANIA.Util;
using Microsoft.Win32;

namespace IXVINIA
{
    /// <summary>
    /// Interaction logic for AtencionPsicosocial.xaml
    /// </summary>
    public partial class AtencionPsicosocial : Window
    {

        /// <summary>
        /// Both ids are stored before InitializeComponent. The plan id is used later by
        /// Window_Loaded to find the plan type, and by the save button as the record's IdPlan.
        /// </summary>
        public AtencionPsicosocial(decimal IdPersona, decimal IdPlan)
        {
            Ipersona = IdPersona;
            IPlan = IdPlan;
            InitializeComponent();
        }

        public decimal Ipersona { get; set; }

        /// <summary>
        /// Window_Loaded sets this from the plan's TipoPlan. NTrabajo_SelectionChanged filters
        /// topics by it, so it must be set before a work level is chosen.
        /// </summary>
        public string TipodePlan {get;set;}

        public decimal IPlan { get; set; }


        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // All lookup lists are read from the Data folder when the window loads.
            TextReader reader = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Departamento.xml");
            XmlSerializer serializer = new XmlSerializer(typeof(List<Departamento>));
            var departamentos = (List<Departamento>)serializer.Deserialize(reader);
            reader.Close();
            CDepartamento.DisplayMemberPath = "NombreDepartamento";
            CDepartamento.ItemsSource = departamentos;

            TextReader reader2 = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Municipio.xml");
            XmlSerializer serializer2 = new XmlSerializer(typeof(List<Municipio>));
            var municipios = (List<Municipio>)serializer2.Deserialize(reader2);
            reader2.Close();
            CMunicipio.DisplayMemberPath = "NombreMunicipio";
            CMunicipio.ItemsSource = municipios;

            TextReader reader3 = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\NtrabajoPrincipal.xml");
            XmlSerializer serializer3 = new XmlSerializer(typeof(List<NtrabajoPrincipal>));
            var nivelesTrabajo = (List<NtrabajoPrincipal>)serializer3.Deserialize(reader3);
            reader3.Close();

            TextReader reader4 = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\PlanAtencion.xml");
            XmlSerializer serializer4 = new XmlSerializer(typeof(List<PlanAtencion>));
            var planes = (List<PlanAtencion>)serializer4.Deserialize(reader4);
            reader4.Close();

            // SingleOrDefault picks the one plan whose IdPlan equals IPlan, and it throws if more
            // than one plan has that id.
            TipodePlan = (planes.Where(z => z.IdPlan == this.IPlan).SingleOrDefault().TipoPlan);

            // Work levels are filtered by modality. Plan type "F" maps to modality "I", and any
            // other type is used unchanged, so a plan of type "F" lists the levels marked "I".
            string modalidad;
            if (TipodePlan.Equals("F"))
                modalidad = "I";
            else
                modalidad = TipodePlan;

            
            nivelesTrabajo = nivelesTrabajo.Where(z => z.Modalidad.Equals(modalidad)).ToList();

            NTrabajo.DisplayMemberPath = "Descripcion";
            NTrabajo.ItemsSource = nivelesTrabajo;

            TextReader reader5 = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\AfectacionPsicosocial.xml");
            XmlSerializer serializer5 = new XmlSerializer(typeof(List<AfectacionPsicosocial>));
            var afectaciones = (List<AfectacionPsicosocial>)serializer5.Deserialize(reader5);
            reader5.Close();

            // At first the topic list holds every afectacion without a filter. It is narrowed only
            // once a work level is chosen.
            CTemas.DisplayMemberPath = "Descripcion";
            CTemas.ItemsSource = afectaciones;

        }

        /// <summary>
        /// Reloads the full afectacion list and keeps entries whose Tipo equals TipodePlan and
        /// whose Tema equals the chosen level's idNtrabajo. The result replaces the topic list.
        /// </summary>
        private void NTrabajo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            TextReader reader = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\AfectacionPsicosocial.xml");
            XmlSerializer serializer = new XmlSerializer(typeof(List<AfectacionPsicosocial>));
            var afectaciones = (List<AfectacionPsicosocial>)serializer.Deserialize(reader);
            reader.Close();


            // AddedItems[0] is the newly selected level. The handler reads it directly, so it
            // relies on the event carrying an added item.
            string idNtrabajo = ((NtrabajoPrincipal)e.AddedItems[0]).idNtrabajo;
            afectaciones = afectaciones.Where(z => z.Tipo.Equals(TipodePlan)).ToList();
            afectaciones = afectaciones.Where(z => z.Tema.Equals(idNtrabajo)).ToList();

            CTemas.DisplayMemberPath = "Descripcion";
            CTemas.ItemsSource = afectaciones;

        }

        /// <summary>
        /// Runs in this order: work out the next attention id, fill the record from the form, copy
        /// the document, rewrite Atencion.xml, then write the link record with its own id sequence.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            decimal Idatencion = new decimal(1);
            List<Atencion> atencion = new List<Atencion>();
            if (!(File.Exists(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Atencion.xml")))
            {
                Idatencion = 1000;
            }
            else
            {
                TextReader reader = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Atencion.xml");
                XmlSerializer serializer = new XmlSerializer(typeof(List<Atencion>));
                atencion = (List<Atencion>)serializer.Deserialize(reader);
                // The next id is one more than the highest stored IdAtencion, so stored ids 1000
                // and 1003 give 1004. With no file the first id is 1000. The list read here is the
                // one written back later with the new record added.
                Idatencion = Idatencion + (atencion.OrderByDescending(z => z.IdAtencion).First()).IdAtencion;
                reader.Close();
            }
                      
            Atencion miatencion = new Atencion();

            miatencion.IdAtencion = Idatencion;
            miatencion.IdPlan = IPlan;
            // Each selected value is cast to its model type, so every combo box needs a selection
            // before saving.
            miatencion.IdDepartamento = ((Departamento)CDepartamento.SelectedValue).IdDepartamento;
            miatencion.IdMunicipio = ((Municipio)CMunicipio.SelectedValue).IdMunicipio;
            miatencion.CentroPoblado = TCentroPoblado.Text;
            miatencion.NivelTrabajo = ((NtrabajoPrincipal)NTrabajo.SelectedValue).idNtrabajo;
            miatencion.Temas = ((AfectacionPsicosocial)CTemas.SelectedValue).IdAfectacion;
            miatencion.ObsSaludPsicosocial = TObservacion.Text;

            // Only the picked file's name is stored as NombreDocumento. The copy on disk gets a
            // random name.
            string NombreArchivo = System.IO.Path.GetFileName(TNombreDoc.Text);

            string DireccionRelativa = System.Environment.CurrentDirectory;

            // The folder name comes from the default string form of the current time: the text
            // before the first '/' is the leading number, and the third '/' part up to the space
            // is the year. For example, "5/14/2024 10:00:00" gives "5" and "2024". This relies on
            // the culture writing the date with '/' separators in that order.
            string Fecha = DateTime.Now.ToString();

            string MesAnno = Fecha;
            MesAnno = MesAnno.Split('/')[2];
            Fecha = Fecha.Split('/')[0];
            MesAnno = MesAnno.Split(' ')[0];
            decimal firstNumber = Convert.ToDecimal(Fecha);
            // The folder name is the year and the leading number in two digits, so "5" in 2024
            // gives "202405" and "12" gives "202412".
            if (firstNumber < 10)
                Fecha = "0" + Fecha;
            Fecha = MesAnno + Fecha;

            // The document copy goes under the working directory's Data\Document folder, beside the
            // XML files.
            DireccionRelativa = DireccionRelativa + "//Data//Document//" + Fecha;
            System.IO.Directory.CreateDirectory(DireccionRelativa);


            // A GUID string is 36 characters with hyphens. Its first 30 characters become the
            // copy's file name, with no extension.
            string Fichero = Guid.NewGuid().ToString().Substring(0, 30);



            // The copy is made before Atencion.xml is written, so if the copy throws, the stored
            // records stay as they were.
            File.Copy(TNombreDoc.Text, DireccionRelativa + "/" + Fichero);
            miatencion.NombreDocumento = NombreArchivo;
            // RutaDocumento is relative to the Data\Document folder: the dated folder name, a
            // slash, then the random file name.
            miatencion.RutaDocumento = Fecha + "/" + Fichero;

            atencion.Add(miatencion);
            
            XmlSerializer serializer2 = new XmlSerializer(typeof(List<Atencion>));

            // StreamWriter replaces the file's contents with the list read earlier plus the new
            // record.
            TextWriter textWriter = new StreamWriter(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Atencion.xml");
            serializer2.Serialize(textWriter, atencion);
            textWriter.Close();


            //AfectacionAtencion
            decimal Idatencionaf = new decimal(1);
            // The link record gets its own id with the same rule: 1000 when the file is missing,
            // otherwise the highest IdAfectacionAte plus one.
            List<AfectacionesAtencion> Afectacionesatencion = new List<AfectacionesAtencion>();
            AfectacionesAtencion miAfectacionesAtencion = new AfectacionesAtencion();
            if (!(File.Exists(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\AfectacionesAtencion.xml")))
            {
                Idatencionaf = 1000;
            }
            else
            {
                TextReader readeraf = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\AfectacionesAtencion.xml");
                XmlSerializer serializeraf = new XmlSerializer(typeof(List<AfectacionesAtencion>));
                Afectacionesatencion = (List<AfectacionesAtencion>)serializeraf.Deserialize(readeraf);
                Idatencionaf = Idatencionaf + (Afectacionesatencion.OrderByDescending(z => z.IdAfectacionAte).First()).IdAfectacionAte;
                readeraf.Close();
            }

            miAfectacionesAtencion.IdAfectacionAte = Idatencionaf;
            miAfectacionesAtencion.IdAtencion = miatencion.IdAtencion;
            // Every link record is written with IdUsuario 1.
            miAfectacionesAtencion.IdUsuario = new decimal(1);
            // Temas holds the chosen topic's IdAfectacion, which is converted to decimal for the
            // link record.
            miAfectacionesAtencion.IdAfectacion = Convert.ToDecimal(miatencion.Temas);

            Afectacionesatencion.Add(miAfectacionesAtencion);

            XmlSerializer serializeraf2 = new XmlSerializer(typeof(List<AfectacionesAtencion>));

            TextWriter textWriteraf = new StreamWriter(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\AfectacionesAtencion.xml");
            serializeraf2.Serialize(textWriteraf, Afectacionesatencion);
            textWriteraf.Close();


            // The window closes only after both files are written. Any exception earlier in the
            // method skips the message and leaves the window open.
            MessageBox.Show("Se creo la atención psicosocial ");
            this.Close();
        }

        /// <summary>
        /// Opens a file picker and puts the chosen path in TNombreDoc. The save button later copies
        /// the file from that path.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            OpenFileDialog openFiledto = new OpenFileDialog();
            // If the dialog is cancelled, the document box keeps what it had.
            if (openFiledto.ShowDialog() == true)
                TNombreDoc.Text = openFiledto.FileName;
        }

        /// <summary>
        /// Reloads every municipality and keeps those whose IdDepartamento equals the chosen
        /// department's, so CMunicipio lists only that department's municipalities.
        /// </summary>
        private void CDepartamento_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TextReader reader2 = new StreamReader(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Municipio.xml");
            XmlSerializer serializer2 = new XmlSerializer(typeof(List<Municipio>));
            var municipios = (List<Municipio>)serializer2.Deserialize(reader2);
            reader2.Close();

       

            decimal Ndep = ((Departamento)e.AddedItems[0]).IdDepartamento;

            municipios = municipios.Where(z => z.IdDepartamento == Ndep).ToList();

            CMunicipio.DisplayMemberPath = "NombreMunicipio";
            CMunicipio.ItemsSource = municipios;
        }
    }
}
