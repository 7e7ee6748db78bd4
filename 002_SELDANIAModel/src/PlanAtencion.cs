/*
 * Holds one attention plan record (its ids, type code, dates, health notes and decimal flags) and
 * derives display values from them. The derived text and bool properties are computed from the
 * stored fields on every read. Their setters either do nothing or, for the bool wrappers, write
 * the matching decimal back. Municipio, MotivoNoRealizacionPlan, EstadoPlan and Tprincipal query
 * the shared lookup lists in GlobalData on each read, so those lists must be loaded before these
 * properties are used, and later changes to the lists show up at once.
 */
using System;
using System.Linq;
using SELDANIA.Util;

namespace SELDANIA.Model
{
    public class PlanAtencion
    {
        public decimal IdPlan { get; set; }
        public decimal IdDepartamento { get; set; }
        public decimal IdMunicipio { get; set; }
        public decimal IdUsuario { get; set; }
        public decimal? IdMotivo { get; set; }
        public string TipoPlan { get; set; }
        public string Cfamilia { get; set; }

        public string TipoPlanFull {
            get {
                // A null code gives null; "I", "F" and "C" map to their names, and any other code,
                // including an empty string, falls through to "Grupal".
                return this.TipoPlan == null ? null : this.TipoPlan.Equals("I")?"Individual":this.TipoPlan.Equals("F")?"Familiar":this.TipoPlan.Equals("C")?"Comunitario":"Grupal";
            }
            // The empty setter lets the property be assigned without effect; the value always
            // comes from TipoPlan.
            set { }
        }
        public DateTime FechaPlan { get; set; }
        public string sFechaPlan
        {
            get
            {
                // An unset DateTime has year 1, so a plan with no date shows an empty string
                // instead of "01/01/0001".
                if (this.FechaPlan.Year == 1) 
                    return "";
                return FechaPlan.ToString("dd/MM/yyyy");
            }
            set
            {
                
            }
        } 
        public string CentroPoblado { get; set; }
        public string ObsSaludFisica { get; set; }
        public string ObsSaludMental { get; set; }
        public string ObsSaludPsicosocial { get; set; }
        public DateTime FechaRegistro { get; set; }
        public decimal Sincronizado { get; set; }
        public bool BSincronizado
        { 
            get
            {
                // Only a stored value of exactly 1 reads as true; 0, 2 or any other number reads
                // as false. Setting true or false writes back 1 or 0.
                if (this.Sincronizado==1)
                    return true;
                return false;
            }
            set
            {
                // Writing through this wrapper normalizes the decimal to 1 or 0, the same scheme
                // used by the other B-prefixed flags below.
                this.Sincronizado = value ? 1: 0;
            }
        }
        public string NombreFamiliaComu { get; set; }
        public decimal IdEstadoPlan { get; set; }
        public string RutaDocumento { get; set; }
        public string NombreDocumento { get; set; }
        public decimal Asesoria { get; set; }
        public bool BAsesoria
        {
            get
            {
                if (this.Asesoria == 1)
                    return true;
                return false;
            }
            set
            {
                this.Asesoria = value ? 1 : 0;
            }
        }
        public decimal Acompanamiento { get; set; }
        public bool BAcompanamiento
        {
            get
            {
                if (this.Acompanamiento == 1)
                    return true;
                return false;
            }
            set
            {
                this.Acompanamiento = value ? 1 : 0;
            }
        }
        public decimal SaludMental { get; set; }
        public bool BSaludMental
        {
            get
            {
                if (this.SaludMental == 1)
                    return true;
                return false;
            }
            set
            {
                this.SaludMental = value ? 1 : 0;
            }
        }
        public decimal EspMedicina { get; set; }
        public bool BEspMedicina
        {
            get
            {
                if (this.EspMedicina == 1)
                    return true;
                return false;
            }
            set
            {
                this.EspMedicina = value ? 1 : 0;
            }
        }
        public decimal Otros { get; set; }
        public bool BOtros
        {
            get
            {
                if (this.Otros == 1)
                    return true;
                return false;
            }
            set
            {
                this.Otros = value ? 1 : 0;
            }
        }
        public string NivelTrabajo { get; set; }
        /// <summary>
        /// These three return fixed label text, and assigning to them has no effect.
        /// </summary>
        public string Eliminar { get { return "Eliminar";  } set { } }
        public string Documento { get { return "Abrir"; } set { } }
        public string Edit { get { return "Editar"; } set { } }

        public Municipio Municipio
        {
            get
            {
                // A municipality matches only when both the department id and the municipality id
                // are equal. SingleOrDefault gives null when nothing matches and throws if the
                // list holds two matching entries.
                return GlobalData.Municipios.Where(z => z.IdDepartamento.Equals(this.IdDepartamento) && z.IdMunicipio.Equals(this.IdMunicipio)).SingleOrDefault();
            }
            set { }
        }

        public MotivoNoRealizacionPlan MotivoNoRealizacionPlan
        {
              get
              {
                  // IdMotivo is nullable, so a plan with no reason recorded usually resolves to no
                  // entry and returns null.
                  return GlobalData.MotivosNoRealizacionPlan.Where(z => z.IdMotivo == this.IdMotivo).SingleOrDefault();
              }
             set { }
        }

        public EstadoPlan EstadoPlan
        {
            get
            {
                // Resolves the plan state by id, giving null when no matching entry exists.
                return GlobalData.EstadoPlan.Where(z => z.IdEstadoPlan == this.IdEstadoPlan).SingleOrDefault();
            }
            set { }
        }

        public NtrabajoPrincipal Tprincipal
        {
            get
            {
                // Family plans ("F") look up entries under modality "I", so they share the
                // individual work levels; other codes are matched as they are. TipoPlan must not
                // be null here, because Equals is called on it.
                return GlobalData.NtraPrincipal.Where(z => z.Modalidad == (this.TipoPlan.Equals("F")?"I":this.TipoPlan) && z.idNtrabajo == this.NivelTrabajo).SingleOrDefault();
            }
            set { }
        }
    }
}
