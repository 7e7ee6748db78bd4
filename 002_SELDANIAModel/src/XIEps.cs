/*
 * Holds one EPS catalogue entry with a numeric id, code, name and decimal enabled flag.
 */
namespace SELDANIA.Model
{
    public class XIEps
    {
        public decimal IdEPS { get; set; }
        public string CodEPS { get; set; }
        public string NombreEPS { get; set; }
        public decimal Habilitado { get; set; }
    }
}
