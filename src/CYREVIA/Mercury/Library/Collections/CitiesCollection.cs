namespace CYREVIA.Mercury.Library.Collections
{
	using System;
	using CYREVIA.Mercury.Library.Class;
	/// <summary>
	/// Coleção de Cidades
	/// Data de Criação : 16/07/2013
	/// </summary>
	[Serializable]
	[Obsolete("Não deve ser utilizada", true)]
	public sealed class CitiesCollection : CollectionBase
	{
		/// <summary>
		/// Construtor para instanciação vazia da coleção de Cidades
		/// Data de Criação : 16/07/2013
		/// </summary>
		public CitiesCollection() : base()
		{
		}
		/// <summary>
		/// Construtor para instanciação da coleção de Cidades através de Query
		/// Data de Criação : 16/07/2013
		/// </summary>
		/// <param name="Page">Página</param>
		/// <param name="NumberofRegs">Número de Registros</param>
		/// <param name="Filter">Filtro</param>
		public CitiesCollection(int Page,int NumberofRegs, string Filter) : base(typeof(Cities), NumberofRegs, Page, @"SELECT CIT_ID,CIT_DESC,ST_CODE,REG_ID,SUBREG_ID FROM CITIES " + Filter)
		{
		}
		/// <summary>
		/// Construtor para instanciação da coleção de Cidades através de All
		/// Data de Criação : 16/07/2013
		/// </summary>
		/// <param name="All">Todos</param>
		public CitiesCollection(bool All) : base(typeof(Cities), 1000, 1, @"SELECT CIT_ID,CIT_DESC,ST_CODE,REG_ID,SUBREG_ID FROM CITIES ORDER BY CIT_DESC ")
		{
		}
	}
}
