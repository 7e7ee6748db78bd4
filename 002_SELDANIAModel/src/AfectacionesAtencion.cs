/*
 * Plain record linking an attention (IdAtencion) to an affectation (IdAfectacion) for a user, with
 * free-text observation and a registration time.
 */
namespace SELDANIA.Model
{
    using System;

    public class AfectacionesAtencion
    {
        public decimal IdAfectacionAte { get; set; }
        public decimal IdAtencion { get; set; }
        public decimal IdUsuario { get; set; }
        public decimal IdAfectacion { get; set; }
        public string Observacion { get; set; }
        public DateTime FechaRegistro { get; set; }
        /// <summary>
        /// Nullable here, whereas Atencion and CierrePlan store Sincronizado as a plain decimal.
        /// </summary>
        public Nullable<decimal> Sincronizado { get; set; }

        public AfectacionesAtencion()
        {
        }
    }
}
