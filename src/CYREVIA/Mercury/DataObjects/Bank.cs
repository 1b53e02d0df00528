/*
 * Looks up rows for a bank and a cedente by running BankQd.qReturnCedenteBank with two values
 * bound by column name. It returns the DataTable or, on failure, the captured exception.
 */
using System.Data.OleDb;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    public static class Bank
    {
        public static OperationResult ReturnBank(DataFieldCollection pFieldBank, ConnectionInfo pConnInfo)
        {
            CYREVIA.Framework.DataBase.SqlQuery tSqlQuery;
            CYREVIA.Framework.DataBase.DataBase tDataBase;
            OperationResult tOperationResult = new OperationResult();
            try
            {
                tDataBase = Instance.CreateDatabase(pConnInfo);
                tSqlQuery = new CYREVIA.Framework.DataBase.SqlQuery(tDataBase, BankQd.qReturnCedenteBank);
                // Both ids come from the same field collection, and the parameter names are the
                // column names of the bank and cedente tables.
                tSqlQuery.AddParameter(TableDefinitions.BankTd._BK_ID.Name, pFieldBank[TableDefinitions.BankTd._BK_ID]);
                tSqlQuery.AddParameter(TableDefinitions.CedenteTd._CED_ID.Name, pFieldBank[TableDefinitions.CedenteTd._CED_ID]);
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
