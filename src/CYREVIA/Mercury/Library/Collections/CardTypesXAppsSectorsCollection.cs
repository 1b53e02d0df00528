/*
 * Builds the list of application sectors per card type, as empty, from a query narrowed by a
 * caller filter with page arguments, or from the whole CARDTYPESXAPPSSECTORS table, for the
 * CardTypesXAppsSectors type.
 */
using System;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// 
    /// Classe que representa a lista de setores das aplicações dos tipos de cartão
    /// 
    /// </summary>
    /// <history>
    /// criado em: 08/12/2006 16:44:20
    /// </history>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class CardTypesXAppsSectorsCollection : CollectionBase
    {
        public CardTypesXAppsSectorsCollection()
            : base(new object[0])
        {

        }

        /// <summary>
        /// Filter is appended after the table name and a space, so it must be empty or start with
        /// WHERE; NumberofRegs precedes Page in the base call.
        /// </summary>
        public CardTypesXAppsSectorsCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.CardTypesXAppsSectors), NumberofRegs, Page,
                          "SELECT ISS_ID,APP_ID,CTY_ID,CTYAPPSEC_SECTOR,CTYAPPSEC_SEQNBR,CTYAPPSEC_SECBU,CTYAPPSEC_STATUS,CTYAPPSEC_REGDATE,CTYAPPSEC_REGUSER FROM CARDTYPESXAPPSSECTORS " + Filter
              )
        { }

        /// <summary>
        /// No page arguments and no WHERE clause, so every row of CARDTYPESXAPPSSECTORS is
        /// selected.
        /// </summary>
        public CardTypesXAppsSectorsCollection(bool All)
            : base(typeof(CYREVIA.Mercury.Library.Class.CardTypesXAppsSectors),
                   "SELECT ISS_ID,APP_ID,CTY_ID,CTYAPPSEC_SECTOR,CTYAPPSEC_SEQNBR,CTYAPPSEC_SECBU,CTYAPPSEC_STATUS,CTYAPPSEC_REGDATE,CTYAPPSEC_REGUSER FROM CARDTYPESXAPPSSECTORS")
        { }
    }
}
