/*
 * Minimal entry with a decimal key, a description and an optional numeric flag.
 */
namespace SELDANIA.Model
{
    using System;

    public class Bis
    {
        public decimal IdBis { get; set; }
        public string Descripcion { get; set; }
        public Nullable<decimal> Habilitado { get; set; }

        public Bis()
        {
        }
    }
}
