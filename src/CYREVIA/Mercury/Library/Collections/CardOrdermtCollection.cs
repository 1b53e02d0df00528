/*
 * Builds the card order list either empty or from a query over CARDORDERMT rows whose COM_RECSTAT
 * is 'A', passed to the base constructor with the CardOrdermt type.
 */
using System;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// 
    /// Classe que representa a lista de pedidos de cartões
    /// 
    /// </summary>
    /// <history>
    /// criado em: 08/12/2006 16:44:20
    /// </history>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class CardOrdermtCollection : CollectionBase
    {
        public CardOrdermtCollection()
            : base(new object[0])
        {

        }

        /// <summary>
        /// NUMBEROFCARDS is a correlated count of CARDORDERDT rows sharing the order's COM_ID and
        /// COM_SEQNBR, so an order without detail rows reports 0. Filter comes after COM_RECSTAT =
        /// 'A' and must be empty or start with AND, for example " AND PRV_ID = 3".
        /// </summary>
        public CardOrdermtCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.CardOrdermt), NumberofRegs, Page, "SELECT COM_ID,COM_SEQNBR,COM_VALUE,COM_RECSTAT,COM_REGDATE,COM_REGUSER,COM_STATUS,PRV_ID," +
                                  "(select count(1) from cardorderdt where cardorderdt.com_id = CARDORDERMT.COM_ID and cardorderdt.COM_SEQNBR = CARDORDERMT.COM_SEQNBR) as NUMBEROFCARDS" +
                                  " FROM CARDORDERMT WHERE  COM_RECSTAT = 'A' " + Filter)
        { }
    }
}
