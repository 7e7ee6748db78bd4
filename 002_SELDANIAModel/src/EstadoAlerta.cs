/*
 * Plain data holder with a decimal id, a name string and a decimal Habilitado value, each stored
 * as given without checks.
 */
namespace SELDANIA.Model
{
    public class EstadoAlerta
    {
        public EstadoAlerta() { }

        private decimal _IdEstadoAlerta;
        public decimal IdEstadoAlerta { get { return _IdEstadoAlerta; } set { _IdEstadoAlerta = value; } }


        private string _NombreEstadoAlerta;
        public string NombreEstadoAlerta { get { return _NombreEstadoAlerta; } set { _NombreEstadoAlerta = value; } }

        /// <summary>
        /// Not nullable, so it reads 0 until set.
        /// </summary>
        private decimal _Habilitado;
        public decimal Habilitado { get { return _Habilitado; } set { _Habilitado = value; } }

    }
}
