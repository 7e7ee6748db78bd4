/*
 * Lets the current user change their password and saves the account back to Usuario.xml. The
 * account edited is the first entry in GlobalData.Usuarios. A new password is encrypted with
 * GlobalData.EKey only when it is non-empty and matches the confirmation. An empty password leaves
 * the stored one unchanged and the file is still rewritten.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Xml.Serialization;
using SELDANIA.Model;
using SELDANIA.Util;

namespace IXVINIA
{
    /// <summary>
    /// Lógica de interacción para Contrasena.xaml
    /// </summary>
    public partial class Contrasena : Window
    {
        MainWindow mainWindow;
        Usuario Usuario;
        Persona Persona;

        public Contrasena(MainWindow w)
        {
            InitializeComponent();
            mainWindow = w;
            Usuario = GlobalData.Usuarios[0];
            Persona = Usuario.Persona;
        }

        private void Guardar_Click(object sender, RoutedEventArgs e)
        {
            // An empty password skips the change but still saves the account.
            if (!TContrasena.Password.Equals(""))
            {
                if (!TContrasena.Password.Equals(ConfirmarContrasena.Password))
                {
                    MessageBox.Show("La confirmación de la contraseña es incorrecta");
                    return;
                }
                else
                    Usuario.Password = Encryption.Encrypt(TContrasena.Password, GlobalData.EKey);
            }
            
            // The in-memory user list is replaced by a list holding only this account, and that
            // list overwrites Usuario.xml.
            GlobalData.Usuarios = new List<Usuario>();
            GlobalData.Usuarios.Add(Usuario);

            XmlSerializer serializer = new XmlSerializer(typeof(List<Usuario>));
            TextWriter textWriter = new StreamWriter(GlobalData.CurrentDirectory + "\\" + GlobalData.DataDir + "\\Usuario.xml");
            serializer.Serialize(textWriter, GlobalData.Usuarios);

            MessageBox.Show("Se actualizó la contraseña de la cuenta");
            textWriter.Close();
            this.Close();
        }
    }
}
