/*
 * Data holder with a decimal IdPCardinales, a Descripcion string and a nullable decimal
 * Habilitado, stored without validation.
 */
namespace SELDANIA.Model
{
    public class PCardinales
    {
        public PCardinales() { }

        private decimal _IdPCardinales;
        public decimal IdPCardinales { get { return _IdPCardinales; } set { _IdPCardinales = value; } }

        private string _Descripcion;
        public string Descripcion { get { return _Descripcion; } set { _Descripcion = value; } }

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private decimal? _Habilitado;
        public decimal? Habilitado { get { return _Habilitado; } set { _Habilitado = value; } }
    }
}
