using System;



namespace SELDANIA.Model
{
    ///<summary >
    ///Columns Usuario
    ///</summary >
	public class Usuario 
	{
				///<summary>
		/// Column ID
		/// </summary>
		private decimal _idUsuario;
		
		public decimal IdUsuario
		{
			get { return _idUsuario; }
			set	{ _idUsuario = value; }
		}

				///<summary>
		/// Column IDPERSONA_ON
		/// </summary>
		private decimal _personaOn;
		
		public decimal PersonaOn
		{
			get { return _personaOn; }
			set	{ _personaOn = value; }
		}

				///<summary>
		/// Column IDPERSONA
		/// </summary>
		private decimal _idPersona;
		
		public decimal IdPersona
		{
			get { return _idPersona; }
			set	{ _idPersona = value; }
		}

				///<summary>
		/// Column IDPERFILPROFESIONAL
		/// </summary>
		private System.Nullable<decimal> _idPerfilProfesional;
		
		public System.Nullable<decimal> IdPerfilProfesional
		{
			get { return _idPerfilProfesional; }
			set	{ _idPerfilProfesional = value; }
		}

				///<summary>
		/// Column IDTIPOENTIDAD
		/// </summary>
		private decimal _idTipoEntidad;
		
		public decimal IdTipoEntidad
		{
			get { return _idTipoEntidad; }
			set	{ _idTipoEntidad = value; }
		}

				///<summary>
		/// Column IDTRAEOPE
		/// </summary>
		private decimal _idtraeOpe;
		
		public decimal IdtraeOpe
		{
			get { return _idtraeOpe; }
			set	{ _idtraeOpe = value; }
		}

				///<summary>
		/// Column IDUSUARIOCREA
		/// </summary>
		private System.Nullable<decimal> _idUsuarioCrea;
		
		public System.Nullable<decimal> IdUsuarioCrea
		{
			get { return _idUsuarioCrea; }
			set	{ _idUsuarioCrea = value; }
		}

				///<summary>
		/// Column NOMBREIPS
		/// </summary>
		private string _nombreIps;
		
		public string NombreIps
		{
			get { return _nombreIps; }
			set	{ _nombreIps = value; }
		}

				///<summary>
		/// Column LOGIN
		/// </summary>
		private string _login;
		
		public string Login
		{
			get { return _login; }
			set	{ _login = value; }
		}

				///<summary>
		/// Column IDOPEQUIPO
		/// </summary>
		private System.Nullable<decimal> _idOpEquipo;
		
		public System.Nullable<decimal> IdOpEquipo
		{
			get { return _idOpEquipo; }
			set	{ _idOpEquipo = value; }
		}

				///<summary>
		/// Column IPS
		/// </summary>
		private string _iPS;
		
		public string IPS
		{
			get { return _iPS; }
			set	{ _iPS = value; }
		}

				///<summary>
		/// Column FECHACADUCIDAD
		/// </summary>
		private System.Nullable<System.DateTime> _fechaCaducidad;
		
		public System.Nullable<System.DateTime> FechaCaducidad
		{
			get { return _fechaCaducidad; }
			set	{ _fechaCaducidad = value; }
		}

				///<summary>
		/// Column HABILITADO
		/// </summary>
		private decimal _habilitado;
		
		/// <summary>
		/// Not nullable, so a new instance starts at 0, which BHabilitado reports as false.
		/// </summary>
		public decimal Habilitado
		{
			get { return _habilitado; }
			set	{ _habilitado = value; }
		}

				///<summary>
		/// Column PASSWORD
		/// </summary>
		private string _password;
		
		public string Password
		{
			get { return _password; }
			set	{ _password = value; }
		}

				///<summary>
		/// Column FECHAREGISTRO
		/// </summary>
		private System.DateTime _fechaRegistro;
		
		/// <summary>
		/// Not nullable; if never assigned it holds DateTime.MinValue.
		/// </summary>
		public System.DateTime FechaRegistro
		{
			get { return _fechaRegistro; }
			set	{ _fechaRegistro = value; }
		}

				///<summary>
		/// Column FECHACADCONTRASENA
		/// </summary>
		private System.Nullable<System.DateTime> _fechaCadContrasena;
		
		public System.Nullable<System.DateTime> FechaCadContrasena
		{
			get { return _fechaCadContrasena; }
			set	{ _fechaCadContrasena = value; }
		}

				///<summary>
		/// Column MAC
		/// </summary>
		private string _mAC;
		
		public string MAC
		{
			get { return _mAC; }
			set	{ _mAC = value; }
		}

				///<summary>
		/// FK IDPERSONA
		/// </summary>
		private Persona _persona;
		
		/// <summary>
		/// Kept apart from IdPersona; setting one does not update the other.
		/// </summary>
		public Persona Persona
		{
			get { return _persona; }
			set	{ _persona = value; }
		}

        /// <summary>
        /// Read-only; change FechaCaducidad to change this text.
        /// </summary>
        public string sFechaCaducidad
        {
            // A missing date gives an empty string, never null. The "/" in the format is replaced
            // by the current culture's date separator.
            get { return FechaCaducidad.HasValue ? FechaCaducidad.Value.ToString("dd/MM/yyyy") : ""; }
        }

        public bool BHabilitado
        {
            // Only exactly 1 reads as true; 0, 2 or 0.5 all read as false. The setter writes only
            // 1 or 0, so reading back returns the bool just set.
            get { return Habilitado == 1 ? true : false; }
            set { Habilitado = value ? 1 : 0; }
        }
	}
}
