/*
 * Alert record whose NCompleto and Descripcion are looked up on every read from
 * GlobalData.Personas and GlobalData.TipoAlertas, so both collections must be loaded before those
 * properties are read.
 */
namespace SELDANIA.Model
{
    using SELDANIA.Util;
    using System;
    using System.Linq;

    public class Alerta
    {
        public decimal IdAlerta { get; set; }
        public decimal IdEstadoAlerta { get; set; }
        public decimal IdTipoAlerta { get; set; }
        public decimal IdUsuario { get; set; }
        public DateTime FechaAlerta { get; set; }

        /// <summary>
        /// The setter discards any value; the getter gives a two-digit day, two-digit month and
        /// four-digit year.
        /// </summary>
        public string sFechaAlerta
        {
            get { return FechaAlerta.ToString("dd/MM/yyyy"); }
            set { }
        }

        public string DocReferencia { get; set; }
        public string UrlResolverProblema { get; set; }
        public decimal IdPersona { get; set; }

        public string NCompleto
        {
            get
            {
                // SingleOrDefault throws if two people share IdPersona and returns null if none
                // match, and reading NombreCompleto on that null throws.
                return GlobalData.Personas.SingleOrDefault(z => z.IdPersona == this.IdPersona).NombreCompleto;
            }
            set { }
        }

        public string Descripcion
        {
            // Same lookup pattern as NCompleto: a duplicate IdTipoAlerta throws, and no match
            // dereferences null.
            get { return GlobalData.TipoAlertas.SingleOrDefault(z => z.IdTipoAlerta == this.IdTipoAlerta).DescripcionTipoAlerta; }
            set {; }
        }
    }
}
