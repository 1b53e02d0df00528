/*
 * Wraps two Oracle stored procedures for device supplier records: one adds a record inside a
 * caller-supplied transaction, and one selects records into a table through a database created
 * from connection info. Both methods build their parameter list in a fixed order: a version
 * number, the result code and message outputs, then the procedure's own inputs, with a cursor
 * output last for the select. After execution both read the result code at index 1 and the message
 * at index 2, so the order in which parameters are added is a contract with those reads. A nonzero
 * result code becomes an error message on the returned OperationResult, and a thrown exception is
 * wrapped into its OperationException; neither method rethrows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    public static class DeviceSupplierDo
    {
        /// <summary>
        /// Runs the add procedure on the connection of pTransaction, so committing or rolling back
        /// is left to the caller. Every field is read from pValues through the indexer with no
        /// ContainsKey guard, unlike List, so all five supplier fields are expected to be present.
        /// The returned OperationResult carries the procedure's error message, the wrapped
        /// exception, or on success the value of parameter index 3.
        /// </summary>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // The result is tagged with the table name and this class name, whereas List uses the
            // parameterless constructor.
            OperationResult vOperationResult = new OperationResult(DeviceSupplierTd.TableName, "DeviceSupplierDo");
            IDataParameter vpParameter;
            List<IDataParameter> vpParameters = new List<IDataParameter>();

            try
            {
                SqlQuery vSqlProc = new SqlQuery(pTransaction, "WADM_ADD_DEVICESUPPLIER");
                // Index 0 of the final list. List sends the same version value, 13001.
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vpParameter).OracleType = System.Data.OracleClient.OracleType.Number;
                vpParameter.ParameterName = "P_PROC_VERSION";
                vpParameter.Direction = System.Data.ParameterDirection.Input;
                vpParameter.Value = 13001;
                vpParameters.Add(vpParameter);
                // Index 1: the numeric result code that the procedure writes. It is compared with
                // "0" after execution.
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vpParameter).OracleType = System.Data.OracleClient.OracleType.Number;
                vpParameter.ParameterName = "P_RESULT";
                vpParameter.Direction = System.Data.ParameterDirection.Output;
                vpParameters.Add(vpParameter);
                // Index 2: the message output. It is given a size of 1000 so that the driver can
                // return text up to that length.
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vpParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((System.Data.OracleClient.OracleParameter)vpParameter).Size = 1000;
                vpParameter.ParameterName = "P_RESULT_MSG";
                vpParameter.Direction = System.Data.ParameterDirection.Output;
                vpParameters.Add(vpParameter);

                // Index 3: the supplier code, converted to decimal for the Number type. On
                // success, its value becomes ReturnObject.
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vpParameter).OracleType = System.Data.OracleClient.OracleType.Number;
                vpParameter.ParameterName = "P_DSU_CODE";
                vpParameter.Direction = System.Data.ParameterDirection.Input;
                vpParameter.Value = pValues[DeviceSupplierTd._DSU_CODE].DBToDecimal();
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vpParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                vpParameter.ParameterName = "P_DSU_NAME";
                vpParameter.Direction = System.Data.ParameterDirection.Input;
                vpParameter.Value = pValues[DeviceSupplierTd._DSU_NAME].ToString();
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vpParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                vpParameter.ParameterName = "P_DSU_STATUS";
                vpParameter.Direction = System.Data.ParameterDirection.Input;
                vpParameter.Value = pValues[DeviceSupplierTd._DSU_STATUS].ToString();
                vpParameters.Add(vpParameter);
                // The registration date is converted with DBToDateTime to match the DateTime
                // Oracle type declared above.
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vpParameter).OracleType = System.Data.OracleClient.OracleType.DateTime;
                vpParameter.ParameterName = "P_DSU_REGDATE";
                vpParameter.Direction = System.Data.ParameterDirection.Input;
                vpParameter.Value = pValues[DeviceSupplierTd._DSU_REGDATE].DBToDateTime();
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vpParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                vpParameter.ParameterName = "P_DSU_REGUSER";
                vpParameter.Direction = System.Data.ParameterDirection.Input;
                vpParameter.Value = pValues[DeviceSupplierTd._DSU_REGUSER].ToString();
                vpParameters.Add(vpParameter);


                // All eight parameters are attached in one call after they are built, so they keep
                // positions 0 through 7 in the order they were added.
                vSqlProc.Parameters.AddRange(vpParameters);
                vSqlProc.ExecuteNonQueryProc();
                // Any result code other than "0" counts as a failure: the procedure's message is
                // recorded and ReturnObject stays unset.
                if (vSqlProc.Parameters[1].Value.ToString() != "0")
                {
                    vOperationResult.AddErrorMessage(vSqlProc.Parameters[2].Value.ToString());
                }
                else
                {
                    // Reads parameter index 3, which is the P_DSU_CODE input set above rather than
                    // one of the outputs.
                    vOperationResult.ReturnObject = vSqlProc.Parameters[3].Value;
                }
            }
            catch (Exception vException)
            {
                // Every exception from building parameters, executing, or reading results ends
                // here, so callers must inspect OperationException as well as the error messages.
                vOperationResult.OperationException = new SerializableException(vException);
            }

            return vOperationResult;
        }
        /// <summary>
        /// Passes page 0 and row count 0, which selects the unpaged execution path of the full
        /// overload.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            return List(pConnInfo, pFieldValues, 0, 0);
        }
        /// <summary>
        /// Selects suppliers through a database created from pConnInfo, with no transaction. Code
        /// and name are optional filters, and a missing key sends DBNull instead of a value. The
        /// table is stored in ReturnObject before the result code is checked, so a failed call can
        /// carry both a table and an error message.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            OperationResult vOperationResult = new OperationResult();
            List<IDataParameter> vpParameters = new List<IDataParameter>();
            DataBase vDataBase = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery vSqlProc = new SqlQuery(vDataBase, "WADM_SEL_DEVICESUPPLIER");
                //Procedure parameters
                IDataParameter vpParameter = vSqlProc.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vpParameter).OracleType = System.Data.OracleClient.OracleType.Number;
                vpParameter.ParameterName = "P_PROC_VERSION";
                vpParameter.Direction = System.Data.ParameterDirection.Input;
                vpParameter.Value = 13001;
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vpParameter).OracleType = System.Data.OracleClient.OracleType.Number;
                vpParameter.ParameterName = "P_RESULT";
                vpParameter.Direction = System.Data.ParameterDirection.Output;
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vpParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((System.Data.OracleClient.OracleParameter)vpParameter).Size = 1000;
                vpParameter.ParameterName = "P_RESULT_MSG";
                vpParameter.Direction = System.Data.ParameterDirection.Output;
                vpParameters.Add(vpParameter);

                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vpParameter).OracleType = System.Data.OracleClient.OracleType.Number;
                vpParameter.ParameterName = "P_DSU_CODE";
                vpParameter.Direction = System.Data.ParameterDirection.Input;
                // ContainsKey guards the indexer here, unlike Save, so a filter is converted only
                // when the caller supplied it.
                if (pFieldValues.ContainsKey(DeviceSupplierTd._DSU_CODE))
                {
                    vpParameter.Value = pFieldValues[DeviceSupplierTd._DSU_CODE].DBToDecimal();
                }
                else
                {
                    vpParameter.Value = DBNull.Value;
                }
                vpParameters.Add(vpParameter);
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vpParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                vpParameter.ParameterName = "P_DSU_NAME";
                vpParameter.Direction = System.Data.ParameterDirection.Input;
                if (pFieldValues.ContainsKey(DeviceSupplierTd._DSU_NAME))
                {
                    vpParameter.Value = pFieldValues[DeviceSupplierTd._DSU_NAME].ToString();
                }
                else
                {
                    vpParameter.Value = DBNull.Value;
                }
                vpParameters.Add(vpParameter);

                // Index 5: the cursor output, declared after the two filter inputs.
                vpParameter = vSqlProc.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)vpParameter).OracleType = System.Data.OracleClient.OracleType.Cursor;
                vpParameter.ParameterName = "P_CUR";
                vpParameter.Direction = System.Data.ParameterDirection.Output;
                vpParameters.Add(vpParameter);


                vSqlProc.Parameters.AddRange(vpParameters);
                // Example: List(conn, values) passes 0 and 0, so the plain executor runs, while
                // List(conn, values, 2, 20) uses the paged overload with page 2 and 20 rows. A
                // single nonzero value, such as page 1 with row count 0, also takes the paged
                // branch.
                if (pPage == 0 && pRowCount == 0)
                    vOperationResult.ReturnObject = vSqlProc.ExecuteDataTableProc();
                else
                    vOperationResult.ReturnObject = vSqlProc.ExecuteDataTableProc(pPage, pRowCount);
                // This check runs only after execution, so the code and message come from the
                // outputs the procedure filled. Any value other than "0" is a failure.
                if (vSqlProc.Parameters[1].Value.ToString() != "0")
                {
                    vOperationResult.AddErrorMessage(vSqlProc.Parameters[2].Value.ToString());
                }
            }
            catch (Exception vException)
            {
                vOperationResult.OperationException = new SerializableException(vException);
            }

            return vOperationResult;
        }
    }
}
