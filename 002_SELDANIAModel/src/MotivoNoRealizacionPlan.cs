/*
 * Data holder with a decimal id, a Descripcion string and a nullable decimal Habilitado.
 */
namespace SELDANIA.Model
{
    public class MotivoNoRealizacionPlan
    {
        public MotivoNoRealizacionPlan() { }

        /// <summary>
        /// Exposed publicly as IdMotivo, not under this field's longer name.
        /// </summary>
        private decimal _IdMotivoNoRealizacionPlan;
        public decimal IdMotivo { get { return _IdMotivoNoRealizacionPlan; } set { _IdMotivoNoRealizacionPlan = value; } }

        private string _Descripcion;
        public string Descripcion { get { return _Descripcion; } set { _Descripcion = value; } }

        /// <summary>
        /// Nullable, so it stays null until set rather than reading 0.
        /// </summary>
        private decimal? _Habilitado;
        public decimal? Habilitado { get { return _Habilitado; } set { _Habilitado = value; } }
    }
}
