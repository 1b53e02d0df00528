/*
 * Runs two read-only queries against a database built from connection info: one returns the
 * card-stock export list, the other checks for existing card stock using caller-supplied values.
 * Both put the DataTable or any thrown exception into an OperationResult, so callers check
 * OperationException rather than catching.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient; 
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    #region Class CardStockBr


    ///<summary>Business Rule for CardStockBR.</summary>
    public static class CardStockBr
    {
        public static OperationResult ReturnCardStockToExternalCardExport(ConnectionInfo pConnInfo)
        {
            string lQueryText;
            System.Data.DataTable lDataTable;
            DataBase lDataBase;
            SelectCommand lSelectCommand;

            OperationResult oResult = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                //Monta o select pela QD
                lQueryText = string.Format(QueryDictionaries.CardStockQd.qCardStockToExportList);
                lSelectCommand = new SelectCommand(lQueryText);

                //Solicita um datatable da query
                lDataTable = lSelectCommand.ReturnData(lDataBase);
                // ReturnObject holds the DataTable. On failure it stays unset and
                // OperationException carries the error.
                oResult.ReturnObject = lDataTable;
            }
            catch (Exception err)
            {
                oResult.OperationException = new SerializableException(err);
            }
            return oResult;
        }

        public static OperationResult VerifyCard(ConnectionInfo pConnectionInfo, DataFieldCollection pValues)
        {
            System.Data.DataTable lDataTable;

            DataBase lDataBase;

            OperationResult oResult = new OperationResult();
            string lQueryText = "";
            try
            {
                lDataBase = Instance.CreateDatabase(pConnectionInfo);
                lQueryText = QueryDictionaries.CardStockQd.qCardStockCheckExists;
                SqlQuery lSqlQuery = new SqlQuery(lDataBase, lQueryText);
                // Each key in pValues becomes a parameter named after its field, so the names must
                // match those used by qCardStockCheckExists. An empty collection sends the query
                // with no parameters.
                foreach (DataField lDataField in pValues.Keys)
                {
                    lSqlQuery.AddParameter(lDataField.Name, pValues[lDataField]);
                }
                lDataTable = lSqlQuery.ExecuteDataTable();
                // The table is returned as is, and callers judge existence from its rows.
                oResult.ReturnObject = lDataTable;
            }
            catch (Exception err)
            {
                oResult.OperationException = new SerializableException(err);
            }
            return oResult;
        }
    }
    #endregion Class CardStockBr
}
