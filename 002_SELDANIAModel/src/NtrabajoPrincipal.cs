/*
 * Data holder whose idNtrabajo is a string rather than a decimal, alongside Modalidad, Descripcion
 * and a nullable decimal Habilitado.
 */
namespace SELDANIA.Model
{
    public class NtrabajoPrincipal
    {
        public NtrabajoPrincipal() { }

        private string _idNtrabajo;
        public string idNtrabajo { get { return _idNtrabajo; } set { _idNtrabajo = value; } }
        private string _Modalidad;
        public string Modalidad { get { return _Modalidad; } set { _Modalidad = value; } }
        
        private string _Descripcion;
        public string Descripcion { get { return _Descripcion; } set { _Descripcion = value; } }

        /// <summary>
        /// Stays null until set; no default of 0 applies.
        /// </summary>
        private decimal? _Habilitado;
        public decimal? Habilitado { get { return _Habilitado; } set { _Habilitado = value; } }
    }
}
