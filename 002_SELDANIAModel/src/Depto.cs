/*
 * Same three properties as Departamento, declared as a separate, unrelated type.
 */
namespace SELDANIA.Model
{
    public class Depto
    {
        public decimal IdDepartamento { get; set; }
        public string NombreDepartamento { get; set; }
        public decimal Habilitado { get; set; }

        public Depto()
        {
        }
    }
}
