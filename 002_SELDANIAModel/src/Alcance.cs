/*
 * Plain data holder for a scope entry: decimal key, description, short name, type text and an
 * optional numeric flag, with no logic.
 */
namespace SELDANIA.Model
{
    using System;

    public class Alcance
    {
        public decimal IdAlcances { get; set; }
        public string Descripcion { get; set; }
        public Nullable<decimal> Habilitado { get; set; }
        public string Tipo { get; set; }
        public string NombreCorto { get; set; }

        public Alcance()
        {
        }
    }
}
