using System;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Coleção de Atendimento
	/// Data de Criação : 26/10/2014
	/// </summary>
	[Serializable]
	[Obsolete("Não deve ser utilizada", true)]
	public sealed class WholeSaleOrderDTCollection : CollectionBase
	{
		/// <summary>
		/// Construtor para instanciação vazia da coleção de Atendimento
		/// Data de Criação : 26/10/2014
		/// </summary>
		public WholeSaleOrderDTCollection() : base()
		{
		}

		/// <summary>
		/// Construtor para instanciação da coleção de Atendimento através de Query
		/// Data de Criação : 26/10/2014
		/// </summary>
		/// <param name="Page">Página</param>
		/// <param name="NumberofRegs">Número de Registros</param>
		/// <param name="Filter">Filtro</param>
		public WholeSaleOrderDTCollection(int Page,int NumberofRegs, string Filter) : base(typeof(WholeSaleOrderDT), NumberofRegs, Page, @"SELECT WOM_ID,RI_ID,ROD_AMOUNT,WOD_REGDATE,WOD_REGUSER,WOD_REGSTATUS FROM WHOLESALEORDERDT " + Filter)
		{
		}
	}
}
