/*
 * Holds one Genero entry as get/set properties over private fields: a string id, a Name and a
 * nullable decimal Habilitado.
 */
namespace SELDANIA.Model
{
    public class Genero
    {
        public Genero()
        {
        }

        decimal? habilitado;

        string idGenero, name;

        public string idgenero { get => idGenero; set => idGenero = value; }
        public string Name { get => name; set => name = value; }
        public decimal? Habilitado { get => habilitado; set => habilitado = value; }
    }
}
