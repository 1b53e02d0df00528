/*
 * Lets the card design list start empty through the base constructor taking an object array, or
 * with a CARDDESIGN query for the CardDesign type.
 */
using System;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// 
    /// Classe que representa a lista de designs de cartão
    /// 
    /// </summary>
    /// <history>
    /// criado em: 08/12/2006 16:44:20
    /// </history>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class CardDesignCollection : CollectionBase
    {
        public CardDesignCollection(): base(new object[0])
        {

        }

        /// <summary>
        /// Filter follows the table name and a space, so it must be empty or begin with WHERE;
        /// NumberofRegs reaches the base ahead of Page.
        /// </summary>
        public CardDesignCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.CardDesign), NumberofRegs, Page,
                          "SELECT CD_ID,CD_DESC,CD_CERTIFICATE,CD_STATUS,CD_REGDATE,CD_REGUSER FROM CARDDESIGN " + Filter
              )
        { }
    }
}
