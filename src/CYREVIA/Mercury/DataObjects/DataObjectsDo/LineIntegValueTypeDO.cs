/*
 * Runs the selection procedure for line integration value types with an optional status filter and
 * returns the rows as a table inside an OperationResult. Parameters are added in a fixed order so
 * that the result code and message can be read back at indexes 1 and 2, and exceptions are wrapped
 * into the result rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{   
    /// <summary>DO for line integration value types</summary>
    public static class LineIntegValueTypeDo
    {
        /// <summary>
        /// Status is the only filter, and DBNull is sent when it is absent. The sort expression is
        /// considered together with page and row count when choosing the executor. An error message
        /// is recorded only when the result code is exactly "1".
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, string pSortExpression, int pPage, int pRowCount)
        {
            OperationResult vOperationResult = new OperationResult();
            List<IDataParameter> vpParameters = new List<IDataParameter>();
            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery vSqlProc = new SqlQuery(vDataBase, "WADM_SEL_LINEINTEGVALUETYPE");
                //Procedure parameters
                IDataParameter vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.UInt32;
                vpParameter.ParameterName = "P_PROC_VERSION";
                vpParameter.Direction = ParameterDirection.Input;
                vpParameter.Value = "13001";
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.UInt32;
                vpParameter.ParameterName = "P_RESULT";
                vpParameter.Direction = ParameterDirection.Output;
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)vpParameter).Size = 1000;
                vpParameter.ParameterName = "P_RESULT_MSG";
                vpParameter.Direction = ParameterDirection.Output;
                vpParameters.Add(vpParameter);
                // Index 3: the status filter, typed as Char and sent as the value's string form.
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.Char;
                vpParameter.ParameterName = "P_LIVT_STATUS";
                vpParameter.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(LineIntegrationValueTypeTd._LIVT_STATUS))
                {
                    vpParameter.Value = pFieldValues[LineIntegrationValueTypeTd._LIVT_STATUS].ToString();
                }
                else
                {
                    vpParameter.Value = DBNull.Value;
                }
                vpParameters.Add(vpParameter);               
                // Index 4: the cursor output, declared after the only input filter.
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((OracleParameter)vpParameter).OracleType = OracleType.Cursor;
                vpParameter.ParameterName = "P_CUR";
                vpParameter.Direction = ParameterDirection.Output;
                vpParameters.Add(vpParameter);

                vSqlProc.Parameters.AddRange(vpParameters);

                // Example: a null or empty sort with page 0 and row count 0 runs the plain
                // executor. Any sort text, or any nonzero page or row count, sends all three
                // values to the sorting and paging overload.
                if (string.IsNullOrEmpty(pSortExpression) && pPage == 0 && pRowCount == 0)
                    vOperationResult.ReturnObject = vSqlProc.ExecuteDataTableProc();
                else
                    vOperationResult.ReturnObject = vSqlProc.ExecuteDataTableProc(pSortExpression, pPage, pRowCount);
                // A result code of "0", "2", or any value other than "1" adds no message here, and
                // the table already placed in ReturnObject is kept.
                if (vSqlProc.Parameters[1].Value.ToString() == "1")
                {
                    vOperationResult.AddErrorMessage(vSqlProc.Parameters[2].Value.ToString());
                }
            }
            catch (Exception vException)
            {
                // Exceptions from execution or from reading the outputs are stored rather than
                // thrown, so the caller must check OperationException.
                vOperationResult.OperationException = new SerializableException(vException);
            }

            return vOperationResult;
        }  
    }
}
