/*
 * Carries a decimal idLetras, a NombreLetras string and a decimal Habilitado in plain properties.
 */
namespace SELDANIA.Model
{
    public class Letras
    {
        public Letras() { }

        private decimal _idLetras;
        public decimal idLetras { get { return _idLetras; } set { _idLetras = value; } }
        private string _NombreLetras;
        public string NombreLetras { get { return _NombreLetras; } set { _NombreLetras = value; } }
        /// <summary>
        /// Reads 0 until set, unlike the nullable Habilitado in some sibling classes.
        /// </summary>
        private decimal _Habilitado;
        public decimal Habilitado { get { return _Habilitado; } set { _Habilitado = value; } }
    }
}
