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
	public sealed class WholeSaleOrderMTCollection : CollectionBase
	{
		/// <summary>
		/// Construtor para instanciação vazia da coleção de Atendimento
		/// Data de Criação : 26/10/2014
		/// </summary>
		public WholeSaleOrderMTCollection() : base()
		{
		}

		/// <summary>
		/// Construtor para instanciação da coleção de Atendimento através de Query
		/// Data de Criação : 26/10/2014
		/// </summary>
		/// <param name="Page">Página</param>
		/// <param name="NumberofRegs">Número de Registros</param>
		/// <param name="Filter">Filtro</param>
		public WholeSaleOrderMTCollection(int Page,int NumberofRegs, string Filter) : base(typeof(WholeSaleOrderMT), NumberofRegs, Page, @"SELECT WOM_ID,PRV_ID,ROM_TRANID,ROM_SEQNBR,WOM_REGDATE,WOM_REGSTATUS,WOM_REGUSER FROM WHOLESALEORDERMT " + Filter + " ORDER BY WOM_REGDATE DESC,WOM_REGSTATUS")
		{
		}
	}
}
