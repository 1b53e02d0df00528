namespace CYREVIA.Mercury.Library.Collections
{
	using System;
	using CYREVIA.Mercury.Library.Class;

	/// <summary>
	/// Coleção de Tipo de Cartão
	/// Data de Criação : 19/02/2014
	/// </summary>
	[Serializable]
	[Obsolete("Não deve ser utilizada", true)]
	public sealed class CardTypeCollection : CollectionBase
	{
		/// <summary>
		/// Construtor para instanciação vazia da coleção de Tipo de Cartão
		/// Data de Criação : 19/02/2014
		/// </summary>
		public CardTypeCollection() : base()
		{
		}
		
		/// <summary>
		/// Construtor para instanciação da coleção de Tipo de Cartão através de Query
		/// Data de Criação : 19/02/2014
		/// </summary>
		/// <param name="Page">Página</param>
		/// <param name="NumberofRegs">Número de Registros</param>
		/// <param name="Filter">Filtro</param>
		public CardTypeCollection(int Page,int NumberofRegs, string Filter) : base(typeof(CardType), NumberofRegs, Page, @"SELECT CTY_ID,CTY_DESC,CTY_SECTORQTY,CTY_BLOCKSIZE,CTY_BLOCKSPERSECTOR,CTY_STATUS,CTY_REGDATE,CTY_REGUSER,CTY_TAGTYPE FROM CARDTYPES " + Filter)
		{
		}

		/// <summary>
		/// Construtor para instanciação da coleção de Tipo de Cartão através de All
		/// Data de Criação : 19/02/2014
		/// </summary>
		/// <param name="All">Todos</param>
		public CardTypeCollection(bool All) : base(typeof(CardType), 1000, 1, @"SELECT CTY_ID,CTY_DESC,CTY_SECTORQTY,CTY_BLOCKSIZE,CTY_BLOCKSPERSECTOR,CTY_STATUS,CTY_REGDATE,CTY_REGUSER,CTY_TAGTYPE FROM CARDTYPES " + " " + (All ? " " : "WHERE CTY_STATUS = 'A'") + " ORDER BY CTY_DESC ")
		{
		}
	}
}
