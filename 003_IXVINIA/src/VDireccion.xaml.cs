/*
 * Lets the user compose a street address from combo boxes and free-text boxes, with a live
 * uppercase preview in TDireccion. Window_Loaded fills the combos from lists in GlobalData and
 * shows the stored address. Every selection or text-box handler calls dirComplemento, which
 * rebuilds the preview from all controls plus the complements kept in agregarDir. The
 * add-complement button appends to agregarDir, the clear button resets everything, and the save
 * button writes the preview back to GlobalData.Direccion before closing.
 */
using SELDANIA.Model;
using SELDANIA.Util;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace IXVINIA
{
    /// <summary>
    /// Lógica de interacción para VDireccion.xaml
    /// </summary>
    public partial class VDireccion : Window
    {
        public VDireccion()
        {
            InitializeComponent();
        }

        // Complementos agregados a la dirección
        private string agregarDir;

        /// <summary>
        /// Must run before any selection handler can work, because dirComplemento casts
        /// SelectedValue to the model types bound here.
        /// </summary>
        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Se carga la direccion antereior

            TdirAnterior.Text = GlobalData.Direccion;
            // Añaden los datos para la dirección nueva 
            // No SelectedValuePath is set, so SelectedValue is the bound item itself;
            // dirComplemento relies on this to cast it to Dircorta.
            CdirCorta.DisplayMemberPath = "NombreDireccion";
            CdirCorta.ItemsSource = GlobalData.Dircortas;

            // One list backs all three letter combos, and a second list backs both cardinal-point
            // combos, so each combo in a group offers the same items.
            List<Letras> listLetras = GlobalData.Letrases;
            CLetras1.DisplayMemberPath = "NombreLetras";
            CLetras1.ItemsSource = listLetras;

            CLetras2.DisplayMemberPath = "NombreLetras";
            CLetras2.ItemsSource = listLetras;

            Cletras3.DisplayMemberPath = "NombreLetras";
            Cletras3.ItemsSource = listLetras;

            List<PCardinales> listPCardinales = GlobalData.Pcardinal;
            CPcardinales.DisplayMemberPath = "Descripcion";
            CPcardinales.ItemsSource = listPCardinales;

            CPcardinales1.DisplayMemberPath = "Descripcion";
            CPcardinales1.ItemsSource = listPCardinales;

            CBis.DisplayMemberPath = "Descripcion";
            CBis.ItemsSource = GlobalData.Biss;

            CDireccion.DisplayMemberPath = "Elemento";
            CDireccion.ItemsSource = GlobalData.Direcciones;

        
        }

        /// <summary>
        /// Each SelectionChanged handler below only triggers a full rebuild, so the order in which
        /// the user fills the controls never matters.
        /// </summary>
        private void CdirCorta_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            dirComplemento();
        }


        /// <summary>
        /// Rebuilds the preview from scratch on every call, so controls can change in any order. It
        /// reads the current controls and the complements already added in agregarDir.
        /// </summary>
        private void dirComplemento()
        {
            //dirCorta
            TDireccion.Text = (CdirCorta.SelectedValue == null) ? "" : ((Dircorta)CdirCorta.SelectedValue).NombreCorto;

            // A space is added only before non-empty text, so blank boxes add no extra separator.
            if (Tdireccion1.Text != "") TDireccion.Text = TDireccion.Text + " " + Tdireccion1.Text; else TDireccion.Text = TDireccion.Text + Tdireccion1.Text;

            //Letras1
            if (CLetras1.SelectedValue != null) TDireccion.Text = TDireccion.Text + " " + ((Letras)CLetras1.SelectedValue).NombreLetras; else TDireccion.Text = TDireccion.Text + "";

            //Bis
            if (CBis.SelectedValue != null) TDireccion.Text = TDireccion.Text + " " + ((Bis)CBis.SelectedValue).Descripcion; else TDireccion.Text = TDireccion.Text + "";

            //Letras2
            if (CLetras2.SelectedValue != null) TDireccion.Text = TDireccion.Text + " " + ((Letras)CLetras2.SelectedValue).NombreLetras; else TDireccion.Text = TDireccion.Text + "";

            //PCardinales
            if (CPcardinales.SelectedValue != null) TDireccion.Text = TDireccion.Text + " " + ((PCardinales)CPcardinales.SelectedValue).Descripcion; else TDireccion.Text = TDireccion.Text + "";

            if (Tdireccion2.Text != "") TDireccion.Text = TDireccion.Text + " " + Tdireccion2.Text; else TDireccion.Text = TDireccion.Text + Tdireccion2.Text;

            //Letras3
            if (Cletras3.SelectedValue != null) TDireccion.Text = TDireccion.Text + " " + ((Letras)Cletras3.SelectedValue).NombreLetras; else TDireccion.Text = TDireccion.Text + "";

            if (Tdireccion3.Text != "") TDireccion.Text = TDireccion.Text + " " + Tdireccion3.Text; else TDireccion.Text = TDireccion.Text + Tdireccion3.Text;

            //PCardinal
            if (CPcardinales1.SelectedValue != null) TDireccion.Text = TDireccion.Text + " " + ((PCardinales)CPcardinales1.SelectedValue).Descripcion; else TDireccion.Text = TDireccion.Text + "";

            //Direccion
            var direccion = (CDireccion.SelectedValue != null) ? ((Direccion)CDireccion.SelectedValue).Abreviatura : "";
            // agregarDir starts null, and C# concatenation treats null as empty. Example: with "X
            // 1 A" built so far, agregarDir " Y 2", abbreviation "Z" and Tdireccion4 "3", the
            // result is "X 1 A Y 2 Z 3".
            TDireccion.Text = TDireccion.Text + agregarDir + " " + direccion;

            // Tdireccion4 is appended after a space even when it is empty.
            TDireccion.Text = TDireccion.Text + " " + Tdireccion4.Text;

            TDireccion.Text = TDireccion.Text.ToUpper();
        }

        /// <summary>
        /// Uses the text box's SelectionChanged event, so the preview is also rebuilt on caret or
        /// selection moves, not only on edits.
        /// </summary>
        private void Tdireccion1_SelectionChanged(object sender, RoutedEventArgs e)
        {
            dirComplemento();
        }

       
        /// <summary>
        /// Clears every input and the stored complements, so the next dirComplemento or
        /// add-complement call starts from an empty address.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            CdirCorta.Text = "";
            TDireccion.Text = "";
            Tdireccion1.Text = "";
            CLetras1.Text = "";
            CBis.Text = "";
            CLetras2.Text = "";
            CPcardinales.Text = "";
            Tdireccion2.Text = "";
            Cletras3.Text = "";
            Tdireccion3.Text = "";
            CPcardinales1.Text = "";
            CDireccion.Text = "";
            Tdireccion4.Text = "";
            // Unless agregarDir is reset, complements from the previous address would still be
            // added to every later preview.
            agregarDir = "";
        }

        /// <summary>
        /// Appends the current complement (the CDireccion abbreviation plus Tdireccion4) to
        /// agregarDir, then rebuilds the preview. Except for the short-address combo, this rebuild
        /// uses the combos' displayed Text, not SelectedValue.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            //Dircorta
            TDireccion.Text = (CdirCorta.SelectedValue == null) ? "" : ((Dircorta)CdirCorta.SelectedValue).NombreCorto;

            if (Tdireccion1.Text != "") TDireccion.Text = TDireccion.Text + " " + Tdireccion1.Text; else TDireccion.Text = TDireccion.Text + Tdireccion1.Text;

            // Combo Text is the DisplayMemberPath value of the selected item, so this yields the
            // same word as NombreLetras in dirComplemento.
            if (CLetras1.Text != "") TDireccion.Text = TDireccion.Text + " " + CLetras1.Text; else TDireccion.Text = TDireccion.Text + CLetras1.Text;

            if (CBis.Text != "") TDireccion.Text = TDireccion.Text + " " + CBis.Text; else TDireccion.Text = TDireccion.Text + CBis.Text;

            if (CLetras2.Text != "") TDireccion.Text = TDireccion.Text + " " + CLetras2.Text; else TDireccion.Text = TDireccion.Text + CLetras2.Text;

            if (CPcardinales.Text != "") TDireccion.Text = TDireccion.Text + " " + CPcardinales.Text; else TDireccion.Text = TDireccion.Text + CPcardinales.Text;

            if (Tdireccion2.Text != "") TDireccion.Text = TDireccion.Text + " " + Tdireccion2.Text; else TDireccion.Text = TDireccion.Text + Tdireccion2.Text;

            if (Cletras3.Text != "") TDireccion.Text = TDireccion.Text + " " + Cletras3.Text; else TDireccion.Text = TDireccion.Text + Cletras3.Text;

            if (Tdireccion3.Text != "") TDireccion.Text = TDireccion.Text + " " + Tdireccion3.Text; else TDireccion.Text = TDireccion.Text + Tdireccion3.Text;

            if (CPcardinales1.Text != "") TDireccion.Text = TDireccion.Text + " " + CPcardinales1.Text; else TDireccion.Text = TDireccion.Text + CPcardinales1.Text;

            var direccion = (CDireccion.SelectedValue != null) ? ((Direccion)CDireccion.SelectedValue).Abreviatura : "";
            // agregarDir keeps growing with each click. Two clicks with "Z"/"3" and then "W"/"4"
            // give " Z 3 W 4".
            agregarDir = agregarDir + " " + direccion + " " + Tdireccion4.Text;
            TDireccion.Text = TDireccion.Text + " " + agregarDir;

            TDireccion.Text = TDireccion.Text.ToUpper();
            // Clears the complement inputs so the next complement can be typed without repeating
            // the last one in agregarDir.
            CDireccion.Text = "";
            Tdireccion4.Text = "";
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            // Closes without touching GlobalData.Direccion, so the stored address stays as it was.
            Close();
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            // Saving is the only place GlobalData.Direccion is written. Window_Loaded shows this
            // value as the previous address the next time the window opens.
            GlobalData.Direccion = TDireccion.Text.ToUpper();
            Close();
        }

        private void CLetras1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dirComplemento();
        }

        private void CBis_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dirComplemento();
        }

        private void CLetras2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dirComplemento();
        }

        private void CPcardinales_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dirComplemento();
        }

        private void Tdireccion2_SelectionChanged(object sender, RoutedEventArgs e)
        {
            dirComplemento();
        }

        private void Cletras3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dirComplemento();
        }

        private void Tdireccion3_SelectionChanged(object sender, RoutedEventArgs e)
        {
            dirComplemento();
        }

        /// <summary>
        /// Like the other handlers, this rebuilds the preview after the second cardinal-point combo
        /// changes.
        /// </summary>
        private void CPcardinales1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            dirComplemento();
        }
    }//Fin del Form
}//Fin del Namespace
