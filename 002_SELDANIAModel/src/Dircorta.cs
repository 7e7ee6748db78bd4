/*
 * Address entry with a decimal idDireccion, a full and a short name, and a non-nullable decimal
 * Habilitado, with no behavior beyond storage.
 */
namespace SELDANIA.Model
{
    public class Dircorta
    {
        public decimal idDireccion { get; set; }
        public string NombreDireccion { get; set; }
        public string NombreCorto { get; set; }
        public decimal Habilitado { get; set; }

        public Dircorta()
        {
        }
    }
}
