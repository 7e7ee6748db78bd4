/*
 * Holds one alert type entry with id, name, description and a decimal enabled flag.
 */
namespace SELDANIA.Model
{
    public class TipoAlerta
    {
        public decimal IdTipoAlerta { get; set; }
        public string NombreTipoAlerta { get; set; }
        public string DescripcionTipoAlerta { get; set; }
        public decimal Habilitado { get; set; }
    }
}
