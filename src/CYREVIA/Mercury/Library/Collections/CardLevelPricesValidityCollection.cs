/*
 * Lists CardLevelPricesValidity rows through CollectionBase, either one page at a time with caller
 * filter text appended to the SELECT, or all rows at once. The Obsolete attribute with error true
 * makes any reference a compile error.
 */
using System;
using CYREVIA.Mercury.Library.Attributes;
namespace CYREVIA.Mercury.Library.Collections
{
	[Serializable()]
	[Obsolete("Não deve ser utilizada", true)]
	public sealed class CardLevelPricesValidityCollection : CollectionBase
	{
		public CardLevelPricesValidityCollection() : base()
		{
			
		}

		/// <summary>
		/// NumberofRegs is passed to the base before Page, the reverse of this constructor's
		/// parameter order.
		/// </summary>
		public CardLevelPricesValidityCollection(int Page, int NumberofRegs, string Filter) : base(typeof(Mercury.Library.Class.CardLevelPricesValidity),NumberofRegs,Page,"SELECT CLP_ID,CLPVAL_SEQNBR,CLPVAL_STARTDATE,CLPVAL_ENDDATE,CLPVAL_PRICE,CLPVAL_STATUS,CLPVAL_REGDATE,CLPVAL_REGUSER FROM CARDLEVELPRICESVALIDITY "+Filter)
		{
			
		}
		public CardLevelPricesValidityCollection(bool All) : base(typeof(Mercury.Library.Class.CardLevelPricesValidity),"SELECT CLP_ID,CLPVAL_SEQNBR,CLPVAL_STARTDATE,CLPVAL_ENDDATE,CLPVAL_PRICE,CLPVAL_STATUS,CLPVAL_REGDATE,CLPVAL_REGUSER FROM CARDLEVELPRICESVALIDITY " + (All?" ":""))
		{}
	}
}
