/*
 * Builds the card template list as empty, from a query narrowed by a caller filter together with
 * page arguments, or from a full query in which a flag decides whether inactive templates are
 * included.
 */
using System;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// 
    /// Classe que representa a lista de modelos de cartão
    /// 
    /// </summary>
    /// <history>
    /// criado em: 08/12/2006 16:44:20
    /// </history>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class CardTemplateCollection : CollectionBase
    {
        public CardTemplateCollection()
            : base(new object[0])
        {
        }

        /// <summary>
        /// Filter follows FROM CARDTEMPLATES and a space, so it must be empty or start with WHERE.
        /// </summary>
        public CardTemplateCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.CardTemplate), NumberofRegs, Page,
                          "SELECT CTE_ID,UT_ID,CTE_DESC,CTY_ID,CTE_STATUS,CTE_REGDATE,CTE_REGUSER FROM CARDTEMPLATES " + Filter
              )
        { }

        /// <summary>
        /// All set to true appends only a space and selects every template; false appends WHERE
        /// CTE_STATUS = 'A' and keeps only active ones.
        /// </summary>
        public CardTemplateCollection(bool All)
            : base(typeof(CYREVIA.Mercury.Library.Class.CardTemplate),
                  "SELECT CTE_ID,UT_ID,CTE_DESC,CTY_ID,CTE_STATUS,CTE_REGDATE,CTE_REGUSER FROM CARDTEMPLATES" + ((All) ? " " : " WHERE CTE_STATUS = 'A' "))
        {

        }
    }
}
