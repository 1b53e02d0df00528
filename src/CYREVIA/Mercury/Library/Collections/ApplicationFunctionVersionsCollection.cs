namespace CYREVIA.Mercury.Library.Collections
{
	using System;
	using CYREVIA.Mercury.Library.Class;
	/// <summary>
	/// Coleção de Versão da Função da Aplicação
	/// Data de Criação : 13/01/2014
	/// </summary>
	[Serializable]
	[Obsolete("Não deve ser utilizada", true)]
	public sealed class ApplicationFunctionVersionsCollection : CollectionBase
	{
		/// <summary>
		/// Construtor para instanciação vazia da coleção de Versão da Função da Aplicação
		/// Data de Criação : 13/01/2014
		/// </summary>
		public ApplicationFunctionVersionsCollection() : base()
		{

		}
		/// <summary>
		/// Construtor para instanciação da coleção de Versão da Função da Aplicação através de Query
		/// Data de Criação : 13/01/2014
		/// </summary>
		/// <param name="Page">Página</param>
		/// <param name="NumberofRegs">Número de Registros</param>
		/// <param name="Filter">Filtro</param>
		public ApplicationFunctionVersionsCollection(int Page,int NumberofRegs, string Filter)
			: base(typeof(ApplicationFunctionVersions), NumberofRegs, Page, @"SELECT AF_ID,AFV_VERSIONNBR,AFV_VALIDITY,AFV_SAMMIRROR,AFV_STATUS,AFV_REGDATE,AFV_REGUSER FROM APPLICATIONFUNCTIONVERSIONS " + Filter)
		{
		}
	}
}
