/*
 * Department entry with a decimal id, a name and a non-nullable decimal Habilitado, set freely
 * without checks.
 */
namespace SELDANIA.Model
{
    public class Departamento
    {
        public decimal IdDepartamento { get; set; }
        public string NombreDepartamento { get; set; }
        public decimal Habilitado { get; set; }

        public Departamento()
        {
        }
    }
}
