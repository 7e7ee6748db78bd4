/*
 * Holds one closure type entry with id, name, enabled flag and a TipoCierre1 text field.
 */
namespace SELDANIA.Model
{
    public class TipoCierre
    {
        public decimal IdTipoCierre { get; set; }
        public string NombreTipoCierre { get; set; }
        public decimal Habilitado { get; set; }
        public string TipoCierre1 { get; set; }
    }
}
