/*
 * Holds an identification type keyed by a string id, with a name and an optional enabled flag.
 */
namespace SELDANIA.Model
{
    public class TipoIdentificacion
    {
        public string IdTipoIdentificacion { get; set; }
        public string NombreTipoId { get; set; }
        public decimal? Habilitado { get; set; }
    }
}
