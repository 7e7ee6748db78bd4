/*
 * File entry tying a resource id and version id to a file name and path, with a virtual link to
 * its VersionAppLocal.
 */
namespace SELDANIA.Model
{
    public class ArchivoVersion
    {
        public decimal IdRecurso { get; set; }
        public decimal IdVersion { get; set; }
        public string NombreArchivo { get; set; }
        public string RutaArchivo { get; set; }

        public virtual VersionAppLocal VersionAppLocal { get; set; }
    }
}
