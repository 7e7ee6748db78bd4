using System;



namespace SELDANIA.Model
{
	///<summary >
    ///Columns Sexo
    ///</summary >
	public class Sexo 
	{
				///<summary>
		/// Column IDSEXO
		/// </summary>
		private string _idsexo;
		
		public string idsexo
		{
			get { return _idsexo; }
			set	{ _idsexo = value; }
		}

				///<summary>
		/// Column NAME
		/// </summary>
		private string _name;
		
		public string Name
		{
			get { return _name; }
			set	{ _name = value; }
		}

				///<summary>
		/// Column HABILITADO
		/// </summary>
		private System.Nullable<decimal> _habilitado;
		
		/// <summary>
		/// Nullable, so a missing value stays null and is not read as 0; callers must handle that
		/// case.
		/// </summary>
		public System.Nullable<decimal> Habilitado
		{
			get { return _habilitado; }
			set	{ _habilitado = value; }
		}


	}
}
