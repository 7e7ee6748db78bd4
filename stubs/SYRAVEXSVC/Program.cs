// Stand-in for the update web service behind SYRAVEXClient (contract SYRAVEXSVC.ISYRAVEX), which
// cannot be had here. It answers only getCurrentVersionAppLocal, over basicHttpBinding, from its own
// folder of published versions: <carpeta>\Versiones.xml (a List<VersionAppLocal>) and the files of each
// version under <carpeta>\<CodVersion>\.
// Uso: SYRAVEXSVC.exe <puerto> <carpeta de versiones>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using SELDANIA.Model;

namespace SYRAVEXSVC
{
    [ServiceContract]
    public interface ISYRAVEX
    {
        [OperationContract]
        string getCurrentVersionAppLocal();
    }

    public class SYRAVEX : ISYRAVEX
    {
        public static string Carpeta;

        // La versión publicada más reciente por FechaVersion, con la ruta de descarga de cada archivo.
        public string getCurrentVersionAppLocal()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(List<VersionAppLocal>));
            List<VersionAppLocal> versiones;
            using (TextReader reader = new StreamReader(Path.Combine(Carpeta, "Versiones.xml")))
                versiones = (List<VersionAppLocal>)serializer.Deserialize(reader);

            VersionAppLocal actual = versiones.OrderByDescending(z => z.FechaVersion).First();
            foreach (ArchivoVersion archivo in actual.ArchivoVersions)
                archivo.RutaArchivo = new Uri(Path.GetFullPath(Path.Combine(Carpeta, actual.CodVersion, archivo.NombreArchivo))).AbsoluteUri;

            StringWriter writer = new StringWriter();
            new XmlSerializer(typeof(VersionAppLocal)).Serialize(writer, actual);
            return writer.ToString();
        }
    }

    class Program
    {
        static void Main(string[] args)
        {
            SYRAVEX.Carpeta = args[1];
            ServiceHost host = new ServiceHost(typeof(SYRAVEX), new Uri("http://localhost:" + args[0] + "/SYRAVEX.svc"));
            host.AddServiceEndpoint(typeof(ISYRAVEX), new BasicHttpBinding(), "");
            host.Open();
            Console.WriteLine("SYRAVEXSVC escuchando en " + host.BaseAddresses[0]);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
