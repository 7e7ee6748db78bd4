/*
 * Stores ids, a name and a nullable Habilitado, and resolves its Departamento by looking
 * IdDepartamento up in the shared GlobalData.Departamentos collection on every read.
 */
using SELDANIA.Util;
using System.Linq;

namespace SELDANIA.Model
{
    public class Municipio
    {
        public Municipio() { }
        private decimal _IdMunicipio;
        public decimal IdMunicipio { get { return _IdMunicipio; } set { _IdMunicipio = value; } }
        private decimal _IdDepartamento;
        public decimal IdDepartamento { get { return _IdDepartamento; } set { _IdDepartamento = value; } }
        private string _NombreMunicipio;
        public string NombreMunicipio { get { return _NombreMunicipio; } set { _NombreMunicipio = value; } }
        private decimal? _Habilitado;
        public decimal? Habilitado { get { return _Habilitado; } set { _Habilitado = value; } }

        /// <summary>
        /// SingleOrDefault yields the default value when nothing matches and throws when two
        /// entries share the id; the empty setter discards assignments, so change IdDepartamento
        /// instead.
        /// </summary>
        public Departamento Departamento
        {
            get 
            {
                return GlobalData.Departamentos.SingleOrDefault(z => z.IdDepartamento == IdDepartamento); 
            }
            set { }
        }

    }
}
