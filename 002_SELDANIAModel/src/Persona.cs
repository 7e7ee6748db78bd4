/*
 * Holds one person's identification, name, contact and registration data as get/set properties
 * over private fields, plus derived read-only views. Discapacidad, ExisteRUV and Sincronizado are
 * decimal 0/1 flags, and the B-prefixed bool properties read and write them. NombreCompleto, sSexo
 * and sFechaNacimiento build display strings and carry DisplayName captions; their setters discard
 * input. Municipio searches the shared GlobalData.Municipios list on each read, matching both
 * IdDepartamento and IdMunicipio.
 */
using System;
using System.Linq;

namespace SELDANIA.Model
{
    public class Persona
    {
        public Persona()
        {
        }

        /// <summary>
        /// Nullable ids stay null until assigned, unlike the non-nullable decimals below, which
        /// default to 0.
        /// </summary>
        decimal? idRoll, idEtnia, idEPS, idVivanto;

        decimal idPersona, salto, idUsuario, discapacidad, idGenero, idDepartamento, idMunicipio,
            existeRUV, sincronizado;

        string idTipoIdentificacion, numeroIdentidad, primerNombre, segundoNombre, primerApellido, segundoApellido,
            nombreRelacionamiento, direccion, telefono, sexo, regimenSalud, email, orientacionSexual, contrasena, confirmarContrasena;
        DateTime? fechaNacimiento, fechaRegistro;

        public decimal? idroll { get => idRoll; set => idRoll = value; }
        public decimal IdPersona { get => idPersona; set => idPersona = value; }
        public decimal Salto { get => salto; set => salto = value; }
        public decimal IdUsuario { get => idUsuario; set => idUsuario = value; }
        public decimal? IdEtnia { get => idEtnia; set => idEtnia = value; }
        public decimal? IdEPS { get => idEPS; set => idEPS = value; }
        /// <summary>
        /// DisplayName gives the caption that components reading DisplayNameAttribute show in place
        /// of the property name.
        /// </summary>
        [System.ComponentModel.DisplayName("Tipo doc")]
        public string IdTipoIdentificacion { get => idTipoIdentificacion; set => idTipoIdentificacion = value; }
        [System.ComponentModel.DisplayName("Num doc")]
        public string NumeroIdentidad { get => numeroIdentidad; set => numeroIdentidad = value; }
        public string PrimerNombre { get => primerNombre; set => primerNombre = value; }
        public string SegundoNombre { get => segundoNombre; set => segundoNombre = value; }
        public string PrimerApellido { get => primerApellido; set => primerApellido = value; }
        public string SegundoApellido { get => segundoApellido; set => segundoApellido = value; }
        [System.ComponentModel.DisplayName("Nombre")]
        public string NombreCompleto
        {
            // Joins the four parts with single spaces, and a null part becomes empty, so parts
            // "A", null, "B", "C" give "A  B C" with a double space.
            get => PrimerNombre +" "+
                   SegundoNombre +" "+
                   PrimerApellido +" "+
                   SegundoApellido;
            // Assignments are discarded; change the four name properties instead.
            set
            {

            }
        }
        public string NombreRelacionamiento { get => nombreRelacionamiento; set => nombreRelacionamiento = value; }
        public string Direccion { get => direccion; set => direccion = value; }
        public string Telefono { get => telefono; set => telefono = value; }
        public decimal Discapacidad { get => discapacidad; set => discapacidad = value; }
        public bool BDiscapacidad
        {
            // Only a stored 1 reads as true; 0, 2 or any other value reads as false.
            get => Discapacidad==1;
            // Writes 1 for true and 0 for false, keeping the decimal within the values the getter
            // expects.
            set => Discapacidad = value?1:0;
        }

        public string Sexo { get => sexo; set => sexo = value; }
        [System.ComponentModel.DisplayName("Sexo")]
        public string sSexo
        {
            // "M" gives HOMBRE, "F" gives MUJER and null gives an empty string; every other value,
            // including "" or lowercase "m", gives INTERSEXUAL, because Equals compares ordinally
            // and case-sensitively.
            get=> Sexo==null?"": Sexo.Equals("M")?"HOMBRE": Sexo.Equals("F")?"MUJER":"INTERSEXUAL";
                
            
            // Assignments are discarded; set Sexo instead.
            set
            {

            }

        }
        public decimal IdGenero { get => idGenero; set => idGenero = value; }
        public DateTime? FechaNacimiento { get => fechaNacimiento; set => fechaNacimiento = value; }
        [System.ComponentModel.DisplayName("Fecha Nac")]
        public string sFechaNacimiento
        {
            get
            {
                // With no date, the result is an empty string rather than a formatted default
                // date.
                if (!FechaNacimiento.HasValue)
                    return "";
                // Day, month and four-digit year, so 5 March 1990 gives 05/03/1990; the "/"
                // becomes the current culture's date separator.
                return FechaNacimiento.Value.ToString("dd/MM/yyyy");
            }
            set
            {

            }
        }
        [System.ComponentModel.DisplayName("Departmento")]
        public decimal IdDepartamento { get => idDepartamento; set => idDepartamento = value; }
        [System.ComponentModel.DisplayName("Municipio")]
        public decimal IdMunicipio { get => idMunicipio; set => idMunicipio = value; }
        public string RegimenSalud { get => regimenSalud; set => regimenSalud = value; }
        public decimal ExisteRUV { get => existeRUV; set => existeRUV = value; }
        public bool BExisteRUV
        {
            // Same 1-means-true rule as BDiscapacidad.
            get => ExisteRUV==1;
            set => ExisteRUV = value?1:0;
        }
        public decimal Sincronizado { get => sincronizado; set => sincronizado = value; }
        public bool BSincronizado
        {
            // Same 1-means-true rule; the setter stores 1 or 0.
            get => Sincronizado==1;
            set =>	Sincronizado = value?1:0;
        }
        public DateTime? FechaRegistro { get => fechaRegistro; set => fechaRegistro = value; }
        public decimal? IdVivanto { get => idVivanto; set => idVivanto = value; }
        public string Email { get => email; set => email = value; }
        public string OrientacionSexual { get => orientacionSexual; set => orientacionSexual = value; }
        public string Contrasena { get => contrasena; set => contrasena = value; }
        public string ConfirmarContrasena { get => confirmarContrasena; set => confirmarContrasena = value; }


        public Municipio Municipio
        {
            // Reads the list again on each get; returns null when no entry matches both ids, and
            // SingleOrDefault throws InvalidOperationException if more than one matches.
            get=> 
                SELDANIA.Util.GlobalData.Municipios
                .SingleOrDefault(z => z.IdDepartamento == IdDepartamento
                            && z.IdMunicipio == IdMunicipio);
            // Assignments are discarded; set IdDepartamento and IdMunicipio to change the result.
            set
            {

            }
        }
}
}
