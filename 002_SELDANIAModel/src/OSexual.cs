/*
 * Holds one OSexual entry: a string id, a Name and a nullable decimal Habilitado, as plain get/set
 * properties over private fields.
 */
namespace SELDANIA.Model
{
    public class OSexual
    {
        public OSexual()
        {
        }
        decimal? habilitado;

        string idOSexual, name;

        public string idOsexual { get => idOSexual; set => idOSexual = value; }
        public string Name { get => name; set => name = value; }
        public decimal? Habilitado { get => habilitado; set => habilitado = value; }
    }
}
