/*
 * Mutable data holder pairing a decimal IdEstadoPlan with a NombreEstadoPlan string and a decimal
 * Habilitado; setters store values unchecked.
 */
namespace SELDANIA.Model
{
    public class EstadoPlan
    {
        public EstadoPlan() { }

        private decimal _IdEstadoPlan;
        public decimal IdEstadoPlan { get { return _IdEstadoPlan; } set { _IdEstadoPlan = value; } }


        private string _NombreEstadoPlan;
        public string NombreEstadoPlan { get { return _NombreEstadoPlan; } set { _NombreEstadoPlan = value; } }

        /// <summary>
        /// Non-nullable decimal: reads 0 until assigned.
        /// </summary>
        private decimal _Habilitado;
        public decimal Habilitado { get { return _Habilitado; } set { _Habilitado = value; } }

    }
}
