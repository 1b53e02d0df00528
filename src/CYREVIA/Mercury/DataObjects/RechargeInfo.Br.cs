/*
 * Looks up a user's RI_ID inside the caller's transaction and returns it as a decimal in
 * ReturnObject. A missing row and a thrown exception both come back as OperationException instead
 * of being raised.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class RechargeInfoBr
    {
        public static OperationResult ReturnRiIdByUsrId(Transaction pTransaction,
                                                   decimal pUsrId)
        {
            OperationResult lReturn = new OperationResult();

            try
            {
                SelectCommand lSelectCommand = new SelectCommand(
                            QueryDictionaries.RechargeInfoQd.qRechargeInfoByUsrId);

                lSelectCommand.Fields.Add(TableDefinitions.RechargeInfoTd._USR_ID.Name, pUsrId);

                DataTable lDataTable = lSelectCommand.ReturnData(pTransaction);
                // A null table and a table with no rows are handled the same way. When several
                // rows match, only the first row's RI_ID is used, converted from its string form
                // by Convert.ToDecimal.
                if (lDataTable == null || lDataTable.Rows.Count <= 0)
                    lReturn.OperationException = new SerializableException(
                            new Exception("Erro ao consultar RI_ID na tabela RECHARGEINFO."));
                else
                    lReturn.ReturnObject =
                            Convert.ToDecimal(lDataTable.Rows[0][TableDefinitions.RechargeInfoTd._RI_ID.Name].ToString());

            }
            catch (Exception e)
            {
                lReturn.OperationException = new SerializableException(e);
            }

            return lReturn;
        }
    }
}
