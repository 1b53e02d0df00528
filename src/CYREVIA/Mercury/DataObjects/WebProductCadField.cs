/*
 * Fetches the rows that qGetProductCadField returns for one web product id, bound under the WPD_ID
 * column name. It returns the DataTable in an OperationResult. A failure opening the database or
 * running the query is stored as OperationException instead of being thrown.
 */
using System;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public class WebProductCadField
    {
        public static OperationResult GetWebProductCadField(ConnectionInfo pConnectionInfo, decimal pWebProductId)
        {
            DataTable dataTable;
            DataBase db;
            OperationResult opResult = new OperationResult();

            string query = "";
            DataFieldCollection fields = new DataFieldCollection();

            try
            {
                db = Instance.CreateDatabase(pConnectionInfo);
                query = QueryDictionaries.WebProductCadFieldQd.qGetProductCadField;
                SqlQuery sqlQry = new SqlQuery(db, query);
                sqlQry.AddParameter(WebProductTd._WPD_ID.Name, pWebProductId);
                dataTable = sqlQry.ExecuteDataTable();

                // Unlike WebProduct.GetWebProduct, the table is returned even when it has no rows.
                opResult.ReturnObject = dataTable;
            }
            catch (Exception exception)
            {
                opResult.OperationException = new SerializableException(exception);
            }

            return opResult;
        }
    }
}
