/*
 * Holds one Modalidad entry: a string id, a Name and a nullable decimal Habilitado, each a plain
 * get/set over a private field.
 */
namespace SELDANIA.Model
{
    public class Modalidad
    {
        public Modalidad()
        {
        }
        decimal? habilitado;

        string idModalidad, name;

        public string idmodalidad { get => idModalidad; set => idModalidad = value; }
        public string Name { get => name; set => name = value; }
        public decimal? Habilitado { get => habilitado; set => habilitado = value; }
    }
}
