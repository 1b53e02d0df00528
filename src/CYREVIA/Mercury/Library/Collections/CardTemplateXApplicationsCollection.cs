/*
 * Builds the list of applications linked to card templates, as empty, from a query narrowed by a
 * caller filter with page arguments, or from an unpaged query, always for the
 * CardTemplateXApplications type.
 */
using System;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// 
    /// Classe que representa a lista de aplicações dos modelos de cartão
    /// 
    /// </summary>
    /// <history>
    /// criado em: 08/12/2006 16:44:20
    /// </history>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class CardTemplateXApplicationsCollection : CollectionBase
    {
        public CardTemplateXApplicationsCollection()
            : base(new object[0])
        {

        }

        /// <summary>
        /// The line breaks and indentation inside the column list are plain whitespace to the
        /// database. Filter comes right after the table name and a space, so it must be empty or
        /// begin with WHERE, and NumberofRegs goes to the base before Page.
        /// </summary>
        public CardTemplateXApplicationsCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.CardTemplateXApplications), NumberofRegs, Page,
                          "SELECT CTE_ID,ISS_ID,APP_ID,PUT_ID,TG_ID,VP_ID,LG_ID,LM_ID,VT_ID,DS_ID,\r\n            CTA_VALDATEQTY,CTA_PERUSELIMIT,CTA_RESTRICT \r\n            FROM CARDTEMPLATESXAPPLICATIONS " + Filter
              )
        { }

        /// <summary>
        /// The text built here ends at the table name followed only by whitespace, so the query has
        /// no WHERE clause and carries no page arguments.
        /// </summary>
        public CardTemplateXApplicationsCollection(bool All)
            : base(typeof(CYREVIA.Mercury.Library.Class.CardTemplateXApplications),
                  "SELECT CTE_ID,ISS_ID,APP_ID,PUT_ID,TG_ID,VP_ID,LG_ID,LM_ID,VT_ID,DS_ID,\r\n            CTA_VALDATEQTY,CTA_PERUSELIMIT,CTA_RESTRICT \r\n            FROM CARDTEMPLATESXAPPLICATIONS" + ((All) ? " " : "" ))
        {

        }

    }
}
