/*
 * Lists card designs by running CardDesignQd.qListCardDesign with whatever filter fields the
 * caller supplies, ordered by design id. It returns the DataTable or the captured exception.
 */
using System;
using System.Data.OleDb;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class CardDesign
    {
        public static OperationResult List(DataFieldCollection pCardDesignValues, ConnectionInfo pConnInfo)
        {
            DataBase tDataBase;
            SqlQuery tSqlQuery;
            OperationResult tOperationResult = new OperationResult();

            try
            {
                tDataBase = Instance.CreateDatabase(pConnInfo);
                tSqlQuery = new SqlQuery(tDataBase, CardDesignQd.qListCardDesign);
                tSqlQuery.AddParameter(pCardDesignValues);
                // The ORDER BY is appended last, so it follows the query text as it stands after
                // the parameters are added.
                tSqlQuery.Query += " ORDER BY " + TableDefinitions.CardDesignTd._CD_ID.Name + " ASC";
                tOperationResult.ReturnObject = tSqlQuery.ExecuteDataTable();
            }
            catch (System.Exception ex)
            {
                tOperationResult.OperationException = new SerializableException(ex);
            }
            return tOperationResult;
        }
    }
}
