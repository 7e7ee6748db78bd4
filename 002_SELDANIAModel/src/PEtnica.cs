/*
 * Holds one PEtnica entry as plain get/set properties over private fields: a string id, a Name and
 * a nullable decimal Habilitado.
 */
namespace SELDANIA.Model
{
    public  class PEtnica
    {
        public PEtnica()
        {
            
        }
        string idPertenenciaEtnica, name;
        decimal? habilitado;

        public string idPEtnica { get => idPertenenciaEtnica; set => idPertenenciaEtnica = value; }
        public string Name { get => name; set => name = value; }
        public decimal? Habilitado { get => habilitado; set => habilitado = value; }
    }
}
