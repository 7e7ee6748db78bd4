/*
 * Attention record in which several decimal fields act as 0/1 flags, each paired with a bool
 * B-property that reads true only when the decimal is exactly 1 and writes back 1 or 0. The
 * s-prefixed string properties render dates as dd/MM/yyyy text and ignore anything assigned to
 * them.
 */
namespace SELDANIA.Model
{
    using System;

    public class Atencion
    {
        public bool BMostrar { get; set; }
        public decimal IdAtencion { get; set; }
        public decimal IdPlan { get; set; }
        public decimal IdDepartamento { get; set; }
        public decimal IdMunicipio { get; set; }
        public decimal IdUsuario { get; set; }
        public string ContadorAfe { get; set; }
        public Nullable<System.DateTime> FechaAtencion { get; set; }

        public string sFechaAtencion
        {
            // A null FechaAtencion yields an empty string rather than throwing.
            get { return this.FechaAtencion.HasValue ? ((DateTime) this.FechaAtencion).ToString("dd/MM/yyyy") : ""; }
            set { }
        }

        public string CentroPoblado { get; set; }
        public string ObsSaludFisica { get; set; }
        public string ObsSaludMental { get; set; }
        public string ObsSaludPsicosocial { get; set; }
        public Nullable<decimal> Temas { get; set; }
        public System.DateTime FechaRegistro { get; set; }

        public string sFechaRegistro
        {
            get {
                // FechaRegistro is non-nullable, so an unset value formats the DateTime default
                // instead of giving empty text.
                return FechaRegistro.ToString("dd/MM/yyyy"); }
            set { }
        }

        public decimal Sincronizado { get; set; }
        /// <summary>
        /// Any decimal other than 1, such as 2 or 0.5, reads as false, and assigning that false
        /// back rewrites the field to 0, so a round trip through the bool loses such values.
        /// </summary>
        public bool BSincronizado
        {
            get { return Sincronizado == 1; }

            set { Sincronizado = value ? 1 : 0; }
        }
        public string RutaDocumento { get; set; }
        public string NombreDocumento { get; set; }
        public decimal Asesoramiento { get; set; }

        /// <summary>
        /// Same exact-1 read and 1/0 write as BSincronizado; BAcompanamiento, BSaludMental,
        /// BEspMedicina and BOtros follow it too.
        /// </summary>
        public bool BAsesoramiento
        {
            get { return Asesoramiento == 1; }

            set { Asesoramiento = value ? 1 : 0; }
        }
        public decimal Acompanamiento { get; set; }
        public bool BAcompanamiento
        {
            get { return Acompanamiento == 1; }

            set { Acompanamiento = value ? 1 : 0; }
        }
        public decimal SaludMental { get; set; }
        public bool BSaludMental
        {
            get { return SaludMental == 1; }

            set { SaludMental = value ? 1 : 0; }
        }
        public decimal EspMedicina { get; set; }
        public bool BEspMedicina
        {
            get { return EspMedicina == 1; }

            set { EspMedicina = value ? 1 : 0; }
        }
        public decimal Otros { get; set; }
        public bool BOtros
        {
            get { return Otros == 1; }

            set { Otros = value ? 1 : 0; }
        }
        public string NivelTrabajo { get; set; }

        public Atencion()
        {
        }
    }
}
