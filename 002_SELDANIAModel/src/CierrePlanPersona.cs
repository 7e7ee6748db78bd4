/*
 * Row joining a person to a closure through IdCierre, the same key name as CierrePlan.IdCierre,
 * with the recording user, registration time and an optional Sincronizado value.
 */
namespace SELDANIA.Model
{
    using System;

    public class CierrePlanPersona
    {
        public decimal IdCierrePlanPersona { get; set; }
        public decimal IdPersona { get; set; }
        public decimal IdUsuario { get; set; }
        public decimal IdCierre { get; set; }
        public System.DateTime FechaRegistro { get; set; }
        public Nullable<decimal> Sincronizado { get; set; }

        public CierrePlanPersona()
        {
        }
    }
}
