/*
 * Links one person to one attention plan, with decimal flags for representative role, enablement
 * and sync, plus optional references to the full Persona and PlanAtencion objects.
 */
using System;

namespace SELDANIA.Model
{
    public class PlanPersona
    {
        public decimal IdPlanPersona { get; set; }
        public decimal IdUsuario { get; set; }
        public decimal IdPlan { get; set; }
        public decimal IdPersona { get; set; }
        public decimal Principal { get; set; }
        /// <summary>
        /// Only a Principal value of exactly 1 shows "Representante"; any other number gives an
        /// empty string.
        /// </summary>
        public string sPrincipal { get { if (this.Principal==1) return "Representante"; else return ""; } }
        public decimal Habilitado { get; set; }
        public DateTime FechaRegistro { get; set; }
        public decimal Sincronizado { get; set; }
        public string Eliminar { get { return "Eliminar"; } set { } }
        public string Edit { get { return "Editar"; } set { } }
        public Persona Persona { get; set; }
        public PlanAtencion PlanAtencion { get; set; }
    }
}
