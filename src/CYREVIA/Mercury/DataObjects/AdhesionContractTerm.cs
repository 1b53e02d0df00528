/*
 * Fetches web content for a web product through WebContent.GetWebContentByWebProduct. When that
 * call reports a valid result, the returned table is replaced by a field collection that holds
 * only the title and text of its first row. Any exception is recorded on the result instead of
 * escaping, including the one Rows[0] throws on an empty table.
 */
using System.Data;

namespace CYREVIA.Mercury.DataObjects
{
    public static class AdhesionContractTerm
    {
        public static OperationResult GetAdhesionContractTermByWebContent(DataFieldCollection pFieldWebContent, ConnectionInfo pConnInfo)
        {
            DataFieldCollection tFieldWebContent = null;
            OperationResult tOperationResult = new OperationResult();
            try
            {
                tOperationResult = WebContent.GetWebContentByWebProduct(pFieldWebContent, pConnInfo);
                if (tOperationResult.IsValid)
                {
                    tFieldWebContent = new DataFieldCollection();
                    tFieldWebContent.Add(TableDefinitions.WebContentTd._WC_TITLE, ((DataTable)tOperationResult.ReturnObject).Rows[0][TableDefinitions.WebContentTd._WC_TITLE.Name].ToString());
                    tFieldWebContent.Add(TableDefinitions.WebContentTd._WC_TEXT, ((DataTable)tOperationResult.ReturnObject).Rows[0][TableDefinitions.WebContentTd._WC_TEXT.Name].ToString());
                    // Callers get a DataFieldCollection here, not the DataTable that the lookup
                    // produced.
                    tOperationResult.ReturnObject = tFieldWebContent;
                }
            }
            catch (System.Exception ex)
            {
                tOperationResult.OperationException = new SerializableException(ex);
            }

            return tOperationResult;
        }
    }
}
