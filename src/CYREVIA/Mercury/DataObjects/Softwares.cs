/*
 * Reads the software list as a DataTable. Caller-supplied filter values are bound as query
 * parameters, and rows are sorted by SF_ID ascending. Any exception is stored in the returned
 * OperationResult instead of being thrown.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class Softwares
    {
        #region Methods

        /// <summary>
        /// Get softwares list
        /// </summary>
        public static OperationResult List(DataFieldCollection pFilterValues
                                         , ConnectionInfo pConnInfo)
        {
            DataBase vDataBase = null;
            SqlQuery vSqlQuery = null;
            OperationResult vResult = new OperationResult();
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);

                vSqlQuery = new SqlQuery(vDataBase, SoftwaresQd.qList);
                vSqlQuery.AddParameter(pFilterValues);
                // The ORDER BY is appended to the query text after the parameters are added, so
                // SoftwaresQd.qList must end where an ORDER BY clause can follow.
                vSqlQuery.Query += " ORDER BY " + SoftwaresTd._SF_ID.Name + " ASC";
                vResult.ReturnObject = vSqlQuery.ExecuteDataTable();
            }
            catch (Exception vEx)
            {
                vResult.OperationException = new SerializableException(vEx);
            }
            return vResult;
        }

        #endregion
       
    }
}
