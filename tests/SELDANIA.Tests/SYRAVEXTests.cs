/*
 * Runs the built SYRAVEX.exe under mono against the SYRAVEXSVC update service, started as a
 * separate process. It checks what SYRAVEX prints, its exit code and the settings it writes back
 * to its config. Each run gets a new temporary folder holding copies of SYRAVEX.exe,
 * SELDANIAModel.dll and IXVINIA.exe, plus a config whose UltimaConexion, ActualizacionObligatoria
 * and endpoint address are set for the case. The service is fed a Versiones.xml built from the
 * given versions and is killed in finally. The cases without a service point SYRAVEX at a free
 * port where nothing listens.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using System.Xml.Serialization;
using SELDANIA.Model;
using Xunit;

namespace SELDANIA.Tests
{
    /// <summary>
    /// Ejecuta el SYRAVEX.exe construido, con mono, en una carpeta propia con copia de su configuración.
    /// </summary>
    public class SYRAVEXTests
    {
        static readonly string Raiz = BuscarRaiz();
        static readonly string Instalacion = Path.Combine(Raiz, "bin");

        static string BuscarRaiz()
        {
            DirectoryInfo carpeta = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test output folder until it finds SELDANIA.sln; Parent becomes
            // null at the root, so running outside the solution tree throws.
            while (!File.Exists(Path.Combine(carpeta.FullName, "SELDANIA.sln")))
                carpeta = carpeta.Parent;
            return carpeta.FullName;
        }

        static int PuertoLibre()
        {
            // Port 0 makes the OS pick a free loopback port. It is read and released at once, so
            // the port is only likely to be free when it is used.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int puerto = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return puerto;
        }

        static string Hoy => DateTime.Today.ToString("dd/MM/yyyy");

        static Process Mono(string argumentos, string carpeta)
        {
            // UseShellExecute false is required to redirect the streams that the tests read.
            return Process.Start(new ProcessStartInfo("mono", argumentos)
            {
                WorkingDirectory = carpeta, UseShellExecute = false,
                RedirectStandardOutput = true, RedirectStandardError = true, RedirectStandardInput = true
            });
        }

        /// <summary>
        /// Inicia el servicio de actualización con las versiones dadas y devuelve su proceso.
        /// </summary>
        static Process IniciarServicio(int puerto, params VersionAppLocal[] versiones)
        {
            string carpeta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            using (TextWriter writer = new StreamWriter(Path.Combine(carpeta, "Versiones.xml")))
                new XmlSerializer(typeof(List<VersionAppLocal>)).Serialize(writer, versiones.ToList());
            Process servicio = Mono("\"" + Path.Combine(Raiz, "stubs", "SYRAVEXSVC", "bin", "SYRAVEXSVC.exe") + "\" " + puerto + " \"" + carpeta + "\"", carpeta);
            // Waits for the service's first line, so SYRAVEX is not started before the endpoint is
            // open.
            Assert.Contains("escuchando", servicio.StandardOutput.ReadLine());
            return servicio;
        }

        static VersionAppLocal Version(string codigo, int diasAtras, decimal obligatoria)
        {
            // The version has no files, and its date is diasAtras days before today.
            return new VersionAppLocal { CodVersion = codigo, FechaVersion = DateTime.Today.AddDays(-diasAtras), ActualizacionObligatoria = obligatoria, ArchivoVersions = new List<ArchivoVersion>() };
        }

        /// <summary>
        /// Ejecuta SYRAVEX con los ajustes dados; devuelve lo que imprimió, su código de salida y sus ajustes al terminar.
        /// </summary>
        static (string salida, int codigo, Dictionary<string, string> ajustes) Ejecutar(int puerto, string ultimaConexion, string obligatoria)
        {
            string carpeta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            foreach (string archivo in new[] { "SYRAVEX.exe", "SELDANIAModel.dll", "IXVINIA.exe" })
                File.Copy(Path.Combine(Instalacion, archivo), Path.Combine(carpeta, archivo));
            XDocument config = XDocument.Load(Path.Combine(Instalacion, "SYRAVEX.exe.config"));
            // Single throws if the key is missing or repeated, so a changed config fails the test.
            config.Descendants("add").Single(z => (string)z.Attribute("key") == "UltimaConexion").SetAttributeValue("value", ultimaConexion);
            config.Descendants("add").Single(z => (string)z.Attribute("key") == "ActualizacionObligatoria").SetAttributeValue("value", obligatoria);
            // Points the client at this test's port, whether or not a service listens there.
            config.Descendants("endpoint").Single().SetAttributeValue("address", "http://localhost:" + puerto + "/SYRAVEX.svc");
            config.Save(Path.Combine(carpeta, "SYRAVEX.exe.config"));

            Process syravex = Mono("SYRAVEX.exe", carpeta);
            // Both streams are read to the end before waiting and are joined into one string for
            // the Contains checks.
            string salida = syravex.StandardOutput.ReadToEnd() + syravex.StandardError.ReadToEnd();
            // Allows two minutes; ExitCode is read only after the process has ended.
            Assert.True(syravex.WaitForExit(120000));
            // Reads the config SYRAVEX saved as key → value, to see what it recorded.
            var ajustes = XDocument.Load(Path.Combine(carpeta, "SYRAVEX.exe.config")).Descendants("add").ToDictionary(z => (string)z.Attribute("key"), z => (string)z.Attribute("value"));
            return (salida, syravex.ExitCode, ajustes);
        }

        [Fact]
        public void ServicioConLaMismaVersion_RegistraLaConexionYArrancaIXVINIA()
        {
            int puerto = PuertoLibre();
            // 1.0.0, ten days old, is the newest version and so the one the service reports; the
            // older 0.9.0 being obligatory does not matter.
            Process servicio = IniciarServicio(puerto, Version("0.9.0", 60, 1), Version("1.0.0", 10, 0));
            try
            {
                var r = Ejecutar(puerto, "01/01/2026", "0");

                // A successful contact replaces the old UltimaConexion with today.
                Assert.Equal(Hoy, r.ajustes["UltimaConexion"]);
                Assert.DoesNotContain("Se encontró", r.salida);
                Assert.DoesNotContain("Necesita conectarse", r.salida);
                // Process.Start("IXVINIA.exe") solo termina bien si lo encontró y lo inició.
                Assert.Equal(0, r.codigo);
            }
            finally { servicio.Kill(); }
        }

        [Fact]
        public void ServicioConVersionNuevaObligatoria_LaAnunciaYLaRegistraComoObligatoria()
        {
            int puerto = PuertoLibre();
            // 2.0.0, one day old, is newer than 1.0.0 and marked obligatory (1).
            Process servicio = IniciarServicio(puerto, Version("1.0.0", 60, 0), Version("2.0.0", 1, 1));
            try
            {
                var r = Ejecutar(puerto, Hoy, "0");

                Assert.Contains("Se encontró version 2.0.0", r.salida);
                // The found version's obligatory flag is stored, while VersionWPF keeps the
                // installed 1.0.0.
                Assert.Equal("1", r.ajustes["ActualizacionObligatoria"]);
                Assert.Equal("1.0.0", r.ajustes["VersionWPF"]);
            }
            finally { servicio.Kill(); }
        }

        /// <summary>
        /// With no service: 10 days offline continues and 40 days stops. A pending obligatory
        /// update stops even at 0 days. "00/00/0000" continues, and an empty date stops.
        /// </summary>
        [Theory]
        [InlineData(10, "0", false)]
        [InlineData(40, "0", true)]
        [InlineData(0, "1", true)]
        [InlineData(0, "0", false, "00/00/0000")]
        [InlineData(0, "0", true, "")]
        public void SinServicio_SeguirODetenerse(int diasSinConexion, string obligatoria, bool seDetiene, string ultimaConexion = null)
        {
            // InvariantCulture keeps "/" as the separator in any culture; rows that give an
            // explicit date skip this.
            ultimaConexion = ultimaConexion ?? DateTime.Today.AddDays(-diasSinConexion).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);

            var r = Ejecutar(PuertoLibre(), ultimaConexion, obligatoria);

            // Stopping is detected only by the message, since the exit code is 0 either way.
            Assert.Equal(seDetiene, r.salida.Contains("Necesita conectarse a Internet"));
            Assert.Equal(0, r.codigo);
            // The "00/00/0000" value is replaced by today even though no service answered.
            if (ultimaConexion == "00/00/0000")
                Assert.Equal(Hoy, r.ajustes["UltimaConexion"]);
        }
    }
}
