/*
 * Holds two string values, Elemento and Abreviatura, through plain get/set properties with no
 * validation; both start null.
 */
namespace SELDANIA.Model
{
    public class Direccion
    {
        public Direccion() { }
        private string _Elemento;
        public string Elemento { get { return _Elemento; } set { _Elemento = value; } }
        private string _Abreviatura;
        public string Abreviatura { get { return _Abreviatura; } set { _Abreviatura = value; } }

    }
}
