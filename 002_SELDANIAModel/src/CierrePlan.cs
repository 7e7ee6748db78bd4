/*
 * Plan-closure record with the same layout as Atencion: location ids, observation texts,
 * registration time, document path and name, and decimal 0/1 fields, each wrapped by a bool
 * property. The B-properties read true only for exactly 1 and write back 1 or 0. sFechaCierre
 * renders FechaCierre as dd/MM/yyyy, gives empty text when it is null, and ignores assignments.
 */
namespace SELDANIA.Model
{
    using System;


    public class CierrePlan
    {
        public decimal IdCierre { get; set; }
        public decimal IdPlan { get; set; }
        public decimal IdUsuario { get; set; }
        public decimal IdDepartamento { get; set; }
        public decimal IdMunicipio { get; set; }
        public Nullable<System.DateTime> FechaCierre { get; set; }

        public string sFechaCierre
        {
            get { return this.FechaCierre.HasValue ? ((DateTime)this.FechaCierre).ToString("dd/MM/yyyy") : ""; }
            set { }
        }

        public string CentroPoblado { get; set; }
        public string ObsSaludFisica { get; set; }
        public string ObsSaludMental { get; set; }
        public string ObsSaludPsicosocial { get; set; }
        public System.DateTime FechaRegistro { get; set; }
        public decimal IdTipoCierre { get; set; }
        public decimal Sincronizado { get; set; }

        /// <summary>
        /// A stored value such as 2 reads as false and becomes 0 if that false is assigned back.
        /// </summary>
        public bool BSincronizado
        {
            get { return Sincronizado == 1; }

            set { Sincronizado = value ? 1 : 0; }
        }
        public string RutaDocumento { get; set; }
        public string NombreDocumento { get; set; }
        /// <summary>
        /// Shares the key name IdAlcances with Alcance, but nothing in this class checks the value
        /// against it.
        /// </summary>
        public decimal IdAlcances { get; set; }
        public decimal Asesoria { get; set; }

        /// <summary>
        /// BAsesoria, BAcompaniamiento, BOrientacion and BCcomunitario use the same exact-1 test
        /// and 1/0 write as BSincronizado.
        /// </summary>
        public bool BAsesoria
        {
            get { return Asesoria == 1; }

            set { Asesoria = value ? 1 : 0; }
        }
        public decimal Acompaniamiento { get; set; }

        public bool BAcompaniamiento
        {
            get { return Acompaniamiento == 1; }

            set { Acompaniamiento = value ? 1 : 0; }
        }
        public decimal Orientacion { get; set; }

        public bool BOrientacion
        {
            get { return Orientacion == 1; }

            set { Orientacion = value ? 1 : 0; }
        }
        public decimal Ccomunitario { get; set; }

        public bool BCcomunitario
        {
            get { return Ccomunitario == 1; }

            set { Ccomunitario = value ? 1 : 0; }
        }

        public CierrePlan()
        {
        }
    }
}
