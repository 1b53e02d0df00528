/*
 * Paged list of CardLevelPrices rows, built by CollectionBase from a SELECT on CARDLEVELPRICES
 * plus caller filter text; Obsolete with error true makes any use fail to compile.
 */
using System;
using CYREVIA.Mercury.Library.Attributes;
namespace CYREVIA.Mercury.Library.Collections
{
	[Serializable()]
    [Obsolete("Não deve ser utilizada", true)]
	public sealed class CardLevelPricesCollection : CollectionBase
	{
		public CardLevelPricesCollection() : base()
		{
			
		}

		public CardLevelPricesCollection(int Page, int NumberofRegs, string Filter) : base(typeof(Mercury.Library.Class.CardLevelPrices),NumberofRegs,Page,"SELECT CLP_ID,CLP_DESC,CLP_STATUS,CLP_REGDATE,CLP_REGUSER FROM CARDLEVELPRICES "+Filter)
		{
			
		}

	}
}
