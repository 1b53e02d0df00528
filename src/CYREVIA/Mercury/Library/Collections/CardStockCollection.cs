/*
 * Builds the card stock list as empty, from a CARDSTOCK query narrowed by a caller filter together
 * with page arguments, or from the whole table, always for the CardStock type.
 */
using System;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// 
    /// Classe que representa a lista do estoque de cartões
    /// 
    /// </summary>
    /// <history>
    /// criado em: 08/12/2006 16:44:20
    /// </history>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class CardStockCollection : CollectionBase
    {
        public CardStockCollection()
            : base(new object[0])
        {

        }

        /// <summary>
        /// Filter is appended after the table name and a space, so it must be empty or start with
        /// WHERE; NumberofRegs is passed before Page.
        /// </summary>
        public CardStockCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.CardStock), NumberofRegs, Page,
                          "SELECT ISS_ID,CD_ID,CRD_SNR,CRD_INTSNR,CRDSTK_STATUS,CRDSTK_REGDATE,CRDSTK_REGUSER FROM CARDSTOCK " + Filter
              )
        { }

        /// <summary>
        /// This overload passes no page arguments, and its query has no WHERE clause, so it selects
        /// every CARDSTOCK row.
        /// </summary>
        public CardStockCollection(bool All)
            : base(typeof(CYREVIA.Mercury.Library.Class.CardStock),
                  "SELECT ISS_ID,CD_ID,CRD_SNR,CRD_INTSNR,CRDSTK_STATUS,CRDSTK_REGDATE,CRDSTK_REGUSER FROM CARDSTOCK")
        { }
    }
}
