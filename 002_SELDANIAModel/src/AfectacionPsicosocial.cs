/*
 * Plain data holder for one affectation entry: a decimal key, descriptive texts, an optional
 * numeric Habilitado value and an optional count, all settable with no validation.
 */
namespace SELDANIA.Model
{
    using System;

    public class AfectacionPsicosocial
    {
        public decimal IdAfectacion { get; set; }
        public string Descripcion { get; set; }
        public Nullable<decimal> Habilitado { get; set; }
        public string NombreCorto { get; set; }
        public string Tema { get; set; }
        public string Tipo { get; set; }
        public Nullable<decimal> Cantidad { get; set; }

        public AfectacionPsicosocial()
        {
        }
    }
}
