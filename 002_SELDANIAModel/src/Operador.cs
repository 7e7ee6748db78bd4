/*
 * Holds a decimal idOperador, the strings DepOperador and NombreOperador, and a decimal
 * Habilitado, all through unchecked get/set properties.
 */
namespace SELDANIA.Model
{
    public class Operador
    {
        public Operador() { }
        private decimal _idOperador;
        public decimal idOperador { get { return _idOperador; } set { _idOperador = value; } }
        /// <summary>
        /// Typed as a string, so any text is accepted as given.
        /// </summary>
        private string _DepOperador;
        public string DepOperador { get { return _DepOperador; } set { _DepOperador = value; } }
        private string _NombreOperador;
        public string NombreOperador { get { return _NombreOperador; } set { _NombreOperador = value; } }
        /// <summary>
        /// Non-nullable, so it reads 0 until assigned.
        /// </summary>
        private decimal _Habilitado;
        public decimal Habilitado { get { return _Habilitado; } set { _Habilitado = value; } }
    }
}
