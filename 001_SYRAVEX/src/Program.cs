using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Diagnostics;
using SELDANIA.Model;
using System.Xml.Serialization;
using System.Xml;
using System.Security.AccessControl;



namespace SYRAVEX
{
    class Program
    {
        static void Main(string[] args)
        {
            string mensajeActualizacion = "";

            string ultimaConexion = "";
            SYRAVEX.SYRAVEXSVC.SYRAVEXClient clienteSvc = new SYRAVEX.SYRAVEXSVC.SYRAVEXClient();
            string resClienteSvc = "";

            string actual = ReadSetting("VersionWPF");

            Console.WriteLine("Versión DOS actual: "+ReadSetting("VersionDOS"));
            Console.WriteLine("Versión WPF actual: " + actual);

            try
            {
                // obtener la versión actual de la base de datos de la apliacion de Escritorio


                resClienteSvc = clienteSvc.getCurrentVersionAppLocal();

                // This runs only after the service answered, so the offline grace period is
                // counted from the last successful contact.
                AddUpdateAppSettings("UltimaConexion", DateTime.Today.ToString("dd/MM/yyyy"));
                

            }

            catch (Exception ex)
            {
                // This is reached when the service call fails. resClienteSvc stays empty, so the
                // update step is skipped and the app starts if the grace check passes.
                ultimaConexion = ReadSetting("UltimaConexion");


                // si la última conexión registrada tiene mes 00, se guarda y se usa la fecha de hoy
                if (ultimaConexion.Length == 10 && ultimaConexion.Substring(3, 2).Equals("00"))
                    AddUpdateAppSettings("UltimaConexion", ultimaConexion = DateTime.Today.ToString("dd/MM/yyyy"));

                // preguntar si es obligatoria la actualización aunque no pueda concecatarse
                if ((ReadSetting("ActualizacionObligatoria").Equals("true") || ReadSetting("ActualizacionObligatoria").Equals("1")) || (ultimaConexion.Length != 10))
                {

                    Console.WriteLine("Necesita conectarse a Internet para seguir usando la aplicación.");
                    Console.ReadKey();
                    return;
                }

                // The stored text is read by position as dd/MM/yyyy: characters 0–1 are the day,
                // 3–4 the month, and 6 onward the year.
                DateTime fechaUltimaConexion = new DateTime(int.Parse(ultimaConexion.Substring(6)), int.Parse(ultimaConexion.Substring(3, 2)), int.Parse(ultimaConexion.Substring(0, 2)));


                // Up to 30 whole days since the last successful contact is still accepted; 31 days
                // blocks the app.
                if (((DateTime.Today) - fechaUltimaConexion).Days > 30)

                {

                    Console.WriteLine("Necesita conectarse a Internet para seguir usando la aplicación.");
                    Console.ReadKey();
                    return;

                }
            }

            if (!resClienteSvc.Equals(""))
            {
                // Deserialización del XML devuelvo en una clases VersionAppLocal (con todas estas clases se puede acceder al XML)

                XmlSerializer serializer = new XmlSerializer(typeof(VersionAppLocal));

                // Mando a leer el XML
                StringReader rdr = new StringReader(resClienteSvc);
                // DTDs are rejected and no external resources are resolved while reading the
                // reply.
                VersionAppLocal resultado = (VersionAppLocal)serializer.Deserialize(XmlReader.Create(rdr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));


                // Validar si la versión debe o no ser actualizada. Se compara la versión de la última disponible en el App Server
                // con la que se encuentra en el Escritorio

                if (!actual.Equals(resultado.CodVersion))
                {

                    Console.WriteLine("Se encontró version " + resultado.CodVersion + ". Se procederá a instalarla.");

                    // The flag is saved before any download, so if the run stops part way, later
                    // offline starts are refused until an update completes.
                    if (resultado.ActualizacionObligatoria == 1)
                        AddUpdateAppSettings("ActualizacionObligatoria", "1");


                    // otorgar al usuario actual permisos para crear archivos en path actual
                    string directorioActual = System.IO.Directory.GetCurrentDirectory();

                    String cuenta = System.Security.Principal.WindowsIdentity.GetCurrent().Name;

                    AddDirectorySecurity(directorioActual, cuenta, FileSystemRights.FullControl, AccessControlType.Allow);

                    
                    // Tomar los archivos nuevos que se encuentren en la versión y descargarlos en el disco de la máquina local.

                    foreach (ArchivoVersion archivo in resultado.ArchivoVersions)
                    {
                        WebClient webClient = new WebClient();
                        try
                        {
                            Console.WriteLine("Descargando " + archivo.NombreArchivo);
                            // A rejected name throws here and is handled by the catch below, the
                            // same way as a failed download.
                            string rutaDestino = RutaDentroDeDirectorio(directorioActual, archivo.NombreArchivo);
                            webClient.DownloadFile(archivo.RutaArchivo, rutaDestino);

                            Console.WriteLine("Descarga exitosa");
                        }
                        catch (Exception ex)
                        {
                            // Any failure keeps mensajeActualizacion non-empty, so the version is
                            // not recorded even when the update is optional and later files still
                            // download.
                            mensajeActualizacion = ex.Message;

                            Console.WriteLine(mensajeActualizacion);

                            if (resultado.ActualizacionObligatoria == 1)
                            {
                                Console.WriteLine("No se logró descargar actualización obligatoria. Verifique que tiene conexión a Internet.");
                                Console.ReadKey();
                                return;
                            }
                        }
                        finally
                        {
                            webClient.Dispose();
                        }

                    }

                    // si la actualización fue exitosa, se actualiza la versión en el archivo de settings y ya no queda una obligatoria pendiente

                    if (mensajeActualizacion.Equals(""))
                    {
                        AddUpdateAppSettings("VersionWPF", resultado.CodVersion);
                        AddUpdateAppSettings("ActualizacionObligatoria", "0");
                    }
                }
            }

            Process.Start("IXVINIA.exe", "X");
        }

        /// <summary>
        /// Resolves a file name under the base directory and rejects any result outside it,
        /// including rooted names and ".." segments. The trailing separator keeps "C:\app" from
        /// matching "C:\app2\x".
        /// </summary>
        private static string RutaDentroDeDirectorio(string directorioBase, string nombreArchivo)
        {
            string baseCompleta = Path.GetFullPath(directorioBase);
            if (!baseCompleta.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseCompleta += Path.DirectorySeparatorChar;
            string ruta = Path.GetFullPath(Path.Combine(baseCompleta, nombreArchivo));
            if (!ruta.StartsWith(baseCompleta, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException("Nombre de archivo no válido: " + nombreArchivo);
            return ruta;
        }

        public static void AddDirectorySecurity(string FileName, string Account, FileSystemRights Rights, AccessControlType ControlType)
        {
            // Create a new DirectoryInfo object.
            DirectoryInfo dInfo = new DirectoryInfo(FileName);
            // Get a DirectorySecurity object that represents the 
            // current security settings.
            DirectorySecurity dSecurity = dInfo.GetAccessControl();
            // Add the FileSystemAccessRule to the security settings. 
            dSecurity.AddAccessRule(new FileSystemAccessRule(Account, Rights, ControlType));
            // Set the new access settings.
            dInfo.SetAccessControl(dSecurity);

        }

        /// <summary>
        /// Returns sentinel text instead of null, so callers compare strings and never receive
        /// null.
        /// </summary>
        static string ReadSetting(string key)
        {
            try
            {
                var appSettings = ConfigurationManager.AppSettings;
                string result = appSettings[key] ?? "Not Found";
                return result;
            }
            catch (ConfigurationErrorsException)
            {
                return "Error reading app settings";
            }
        }

        static string AddUpdateAppSettings(string key, string value)
        {
            try
            {

                Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                var settings = configuration.AppSettings.Settings;
                  if (settings[key] == null)
                {
                    settings.Add(key, value);
                }
                else
                {
                    settings[key].Value = value;
                }

                configuration.Save(ConfigurationSaveMode.Modified);
                // Without this, ConfigurationManager.AppSettings keeps returning the cached old
                // value.
                ConfigurationManager.RefreshSection(configuration.AppSettings.SectionInformation.Name);

                return "";
            }
            catch (ConfigurationErrorsException)
            {
                return "Error writing app settings";
            }
        }


    }
}
