/*
 * Saves and lists pending document records through two Oracle stored procedures. Each call sends a
 * procedure version, then declares P_RESULT and P_RESULT_MSG outputs at indexes 1 and 2, which are
 * read after execution. Save runs inside the caller's Transaction and hands back the P_PEND_ID
 * value the procedure returns, while List opens its own database from connection info and returns
 * a DataTable, paged or not. Procedure errors become error messages on the result, and exceptions
 * are caught into OperationException instead of being thrown.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    public static class PendingDocDo
    {
        #region Save

        /// <summary>
        /// P_PEND_ID is sent as the stored id converted to decimal, or as DBNull when the key is
        /// absent; because it is InputOutput, the procedure's value is read back after execution.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // Unlike the List methods, this result is created with the table name and the class
            // name.
            OperationResult lRes = new OperationResult(PendingDocTd.TableName, "PendingDocDo");
            IDataParameter lParam;
            List<IDataParameter> oParams = new List<IDataParameter>();

            try
            {
                SqlQuery lSql = new SqlQuery(pTransaction,
                    "WADM_SAVE_PENDINGDOCS");

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_PROC_VERSION";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = 15001;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_RESULT";
                lParam.Direction = ParameterDirection.Output;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lParam).Size = 1000;
                lParam.ParameterName = "P_RESULT_MSG";
                lParam.Direction = ParameterDirection.Output;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_PEND_ID";
                // InputOutput lets the same parameter carry the caller's id in and the procedure's
                // id back out at index 3.
                lParam.Direction = ParameterDirection.InputOutput;

                if (pValues.ContainsKey(PendingDocTd._PEND_ID))
                    lParam.Value = pValues[PendingDocTd._PEND_ID].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;

                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_PEND_DESCRIPTION";
                lParam.Direction = ParameterDirection.Input;
                // Unlike P_PEND_ID, description, status and registering user are read without a
                // ContainsKey check and are always sent as the text from ToString().
                lParam.Value = pValues[PendingDocTd._PEND_DESCRIPTION].ToString();
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_PEND_STATUS";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = pValues[PendingDocTd._PEND_STATUS].ToString(); ;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_PEND_REGUSER";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = pValues[PendingDocTd._PEND_REGUSER].ToString(); ;
                oParams.Add(lParam);

                lSql.Parameters.AddRange(oParams);
                lSql.ExecuteNonQueryProc();

                // ReturnObject is set only when P_RESULT is "0"; on failure it stays unset and
                // only the message is recorded.
                if (lSql.Parameters[1].Value.ToString() != "0")
                    lRes.AddErrorMessage(lSql.Parameters[2].Value.ToString());
                else
                    lRes.ReturnObject = lSql.Parameters[3].Value;
            }
            catch (Exception e)
            {
                lRes.OperationException = new SerializableException(e);
            }

            return lRes;
        }

        #endregion Save

        #region List

        /// <summary>
        /// Passing 0 for both page and row count makes the other overload return all rows unpaged.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            return List(pConnInfo, pFieldValues, 0, 0);
        }

        /// <summary>
        /// Filters by id and description. Paging here is done through the SqlQuery overload instead
        /// of procedure parameters, and no total count is returned.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues,
            int pPage, int pRowCount)
        {
            OperationResult lRes = new OperationResult();
            List<IDataParameter> oParams = new List<IDataParameter>();
            CYREVIA.Framework.DataBase.DataBase lDb = Instance.CreateDatabase(pConnInfo);

            try
            {
                SqlQuery lSql = new SqlQuery(lDb, "WADM_SEL_PENDINGDOCS");

                IDataParameter lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_PROC_VERSION";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = 15001;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_RESULT";
                lParam.Direction = ParameterDirection.Output;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lParam).Size = 1000;
                lParam.ParameterName = "P_RESULT_MSG";
                lParam.Direction = ParameterDirection.Output;
                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                lParam.ParameterName = "P_PEND_ID";
                lParam.Direction = ParameterDirection.Input;

                // A missing id or description is sent as DBNull; present values are converted with
                // DBToDecimal and DBToString.
                if (pFieldValues.ContainsKey(PendingDocTd._PEND_ID))
                    lParam.Value = pFieldValues[PendingDocTd._PEND_ID].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;

                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_PEND_DESCRIPTION";
                lParam.Direction = ParameterDirection.Input;

                if (pFieldValues.ContainsKey(PendingDocTd._PEND_DESCRIPTION))
                    lParam.Value = pFieldValues[PendingDocTd._PEND_DESCRIPTION].DBToString();
                else
                    lParam.Value = DBNull.Value;

                oParams.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Cursor;
                // The cursor here is named P_CUR, not P_CURSOR as in the other procedures, and it
                // has no initial value.
                lParam.ParameterName = "P_CUR";
                lParam.Direction = ParameterDirection.Output;
                oParams.Add(lParam);

                lSql.Parameters.AddRange(oParams);

                // Paging is skipped only when both values are 0: (0, 0) runs unpaged, while (2, 0)
                // or (0, 20) still call the paged overload.
                if (pPage == 0 && pRowCount == 0)
                    lRes.ReturnObject = lSql.ExecuteDataTableProc();
                else
                    lRes.ReturnObject = lSql.ExecuteDataTableProc(pPage, pRowCount);

                // The status is checked after the table is assigned, so a failed call can return
                // rows together with an error message.
                if (lSql.Parameters[1].Value.ToString() != "0")
                    lRes.AddErrorMessage(lSql.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                lRes.OperationException = new SerializableException(e);
            }

            return lRes;
        }

        #endregion List
    }
}
