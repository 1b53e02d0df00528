/*
 * Reads skin rows for a web product id, or lists skins matching a field collection sorted by
 * description. Both methods open a database from the connection info and run a SkinQd query. They
 * return the DataTable in an OperationResult and store any exception as its OperationException
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public class Skin
    {
        public static OperationResult GetSkinByWebProduct(ConnectionInfo pConnectionInfo, decimal pWebProductId)
        {
            string query = "";
            DataTable dataTable = null;
            DataBase dBase = null;
            DataFieldCollection WebProductListValues = new DataFieldCollection();

            OperationResult opResult = new OperationResult();

            try
            {
                dBase = Instance.CreateDatabase(pConnectionInfo);
                query = QueryDictionaries.SkinQd.qSkinListByWebProductId;

                SqlQuery sqlQ = new SqlQuery(dBase, query);
                // The product id is bound under the literal name WPD_ID, not a name taken from a
                // table definition.
                sqlQ.AddParameter("WPD_ID", pWebProductId);
                dataTable = sqlQ.ExecuteDataTable();

                opResult.ReturnObject = dataTable;
            }
            catch (Exception exception)
            {
                opResult.OperationException = new SerializableException(exception);
            }
            
            return opResult;
        }

        public static OperationResult List(DataFieldCollection pSkinValues, ConnectionInfo pConnInfo)
        {
            try
            {
                DataBase dbase = Instance.CreateDatabase(pConnInfo);
                OperationResult opResult = new OperationResult();
                SqlQuery sqlQ = new SqlQuery(dbase, QueryDictionaries.SkinQd.qListSkin);

                sqlQ.AddParameter(pSkinValues);
                // The sort clause is appended after the filter parameters are added, so rows come
                // back ordered by SKN_DESC ascending.
                sqlQ.Query += " ORDER BY " + SkinTd._SKN_DESC.Name + " ASC";


                opResult.ReturnObject = sqlQ.ExecuteDataTable();
                return opResult;
            }
            catch (Exception ex)
            {
                // A fresh result is built here, so nothing set on the try block's result survives
                // a failure.
                OperationResult iResult = new OperationResult();
                iResult.OperationException = new SerializableException(ex);
                return iResult;
            }
            
        }
    }
}
