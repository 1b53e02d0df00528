using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Reads the web contents (e-mail bodies, terms, page texts) of a site.
    /// </summary>
    public static class WebContent
    {
        /// <summary>
        /// The active content of the software, type, group and form name given in
        /// pFieldWebContent (WebContentQd.qGetWebContent); other keys of the collection are not
        /// used. ReturnObject is the DataTable (WC_ID, WC_FORMNAME, WC_TITLE, WC_TEXT, ...).
        /// </summary>
        public static OperationResult GetWebContentByWebProduct(DataFieldCollection pFieldWebContent, ConnectionInfo pConnInfo)
        {
            OperationResult lOperationResult = new OperationResult();

            try
            {
                string lQuery = string.Format(WebContentQd.qGetWebContent,
                                              pFieldWebContent[WebContentTd._SF_ID].DBToDecimal(),
                                              pFieldWebContent[WebContentTd._WCT_ID].DBToDecimal(),
                                              pFieldWebContent[WebContentTd._WCG_ID].DBToDecimal(),
                                              pFieldWebContent[WebContentTd._WC_FORMNAME].DBToString());
                SqlQuery lSqlQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), lQuery);
                lOperationResult.ReturnObject = lSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }
    }
}
