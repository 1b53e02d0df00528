/*
 * Adds and changes rows of the ClrCreditTypesTd table. Each row also takes CLRCG_ID, ISS_ID and
 * APP_ID values, alongside its own description, status and registration data. Insert builds
 * provider-specific parameters in a fixed order for a stored procedure, picking Oracle or
 * SqlClient types from the transaction's DataBaseType. After execution it reads the status,
 * message and generated id back by index. Update builds an UpdateCommand whose condition comes
 * from the key fields and whose SET list comes from the other table fields present in pValues.
 * Every exception inside either method is caught and stored on the returned OperationResult, so
 * callers must check that object.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using System.Data;
    using System.Data.OracleClient;
    using System.Data.SqlClient;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;

    using CYREVIA.Framework.DataBase;

    public static class ClrCreditTypesDo
    {
        #region Metodos..
        /// <summary>
        /// Incluir 'ClrCreditTypesDo'
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            // The result is built up front so every exit path, including early return and caught
            // exceptions, returns the same tagged OperationResult.
            var lOPR = new OperationResult(ClrCreditTypesTd.TableName, "ClrCreditTypesDo");
            IDataParameter lParameter;
            var lParameters = new List<IDataParameter>();
            SqlQuery lProc = null;

            // An OperationResult that is invalid from construction stops the call before any
            // procedure or parameter is created.
            if (!lOPR.IsValid)
                return lOPR;

            try
            {
                // The procedure name is unqualified for Oracle and schema-qualified with MERCURY
                // for all other database types.
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    lProc = new SqlQuery(pTransaction, "INS_CLRCREDITTYPES");
                else
                    lProc = new SqlQuery(pTransaction, "MERCURY.INS_CLRCREDITTYPES");


                // The first four parameters are the version input, status output, message output
                // and id output, in that order. The code after execution depends on that order.
                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                else
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.Int;
                lParameter.ParameterName = "P_PROC_VERSION";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = "10001";
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                else
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.Int;
                // Initialized to 0 before the call. After ExecuteNonQueryProc it holds the
                // procedure's status, read as Parameters[1].
                lParameter.ParameterName = "P_RESULT";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = 0;
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle) {
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 200;
                }
                else {
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.VarChar;
                    ((SqlParameter)lParameter).Size = 200;
                }
                // Size 200 is required because a variable-length output parameter with no Size
                // cannot receive a value in ADO.NET. It also caps the error text returned.
                lParameter.ParameterName = "P_RESULT_MSG";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = string.Empty;
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                else
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.Int;
                // The procedure fills in the new id. It is the fourth parameter added, hence
                // Parameters[3] below.
                lParameter.ParameterName = "P_CLRCT_ID";
                lParameter.Direction = ParameterDirection.Output;
                lParameter.Value = 0;
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                else
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.Int;
                lParameter.ParameterName = "P_CLRCG_ID";
                lParameter.Direction = ParameterDirection.Input;
                // CLRCG_ID is converted with DBToDecimal before binding. ISS_ID and APP_ID below
                // are bound exactly as stored in pValues.
                lParameter.Value = pValues[ClrCreditTypesTd._CLRCG_ID].DBToDecimal();
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                else
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.Int;
                lParameter.ParameterName = "P_ISS_ID";
                lParameter.Direction = ParameterDirection.Input;
                // The raw stored object is passed, so any conversion to the declared integer type
                // happens in the provider.
                lParameter.Value = pValues[ClrCreditTypesTd._ISS_ID];
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    ((OracleParameter)lParameter).OracleType = OracleType.UInt32;
                else
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.Int;
                lParameter.ParameterName = "P_APP_ID";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = pValues[ClrCreditTypesTd._APP_ID];
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle) {
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 20;
                }
                else {
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.VarChar;
                    ((SqlParameter)lParameter).Size = 20;
                }
                lParameter.ParameterName = "P_CLRCT_DESC";
                lParameter.Direction = ParameterDirection.Input;
                // ToString on a null stored value throws here; the exception is caught and
                // reported through OperationException rather than sent to the procedure.
                lParameter.Value = pValues[ClrCreditTypesTd._CLRCT_DESC].ToString();
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle) {
                    ((OracleParameter)lParameter).OracleType = OracleType.Char;
                    ((OracleParameter)lParameter).Size = 1;
                }
                else {
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.Char;
                    ((SqlParameter)lParameter).Size = 1;
                }
                lParameter.ParameterName = "P_CLRCT_STATUS";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = pValues[ClrCreditTypesTd._CLRCT_STATUS].ToString();
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                    ((OracleParameter)lParameter).OracleType = OracleType.DateTime;
                else
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.DateTime;
                lParameter.ParameterName = "P_CLRCT_REGDATE";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = pValues[ClrCreditTypesTd._CLRCT_REGDATE].DBToDateTime();
                lParameters.Add(lParameter);

                lParameter = lProc.DataBase.CreateParameter();
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle) {
                    ((OracleParameter)lParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 20;
                }
                else {
                    ((SqlParameter)lParameter).SqlDbType = SqlDbType.VarChar;
                    ((SqlParameter)lParameter).Size = 20;
                }
                lParameter.ParameterName = "P_CLRCT_REGUSER";
                lParameter.Direction = ParameterDirection.Input;
                lParameter.Value = pValues[ClrCreditTypesTd._CLRCT_REGUSER].ToString();
                lParameters.Add(lParameter);



                // Adding the whole list in one call keeps the parameter positions equal to the
                // order in which they were built above.
                lProc.Parameters.AddRange(lParameters);
                lProc.ExecuteNonQueryProc();

                // For example, a status of 0 puts the new id from Parameters[3] into ReturnObject.
                // A status such as 2 adds the Parameters[2] message as an error, and ReturnObject
                // is not assigned.
                if (lProc.Parameters[1].Value.ToString() != "0")
                    lOPR.AddErrorMessage(lProc.Parameters[2].Value.ToString());
                else
                    lOPR.ReturnObject = lProc.Parameters[3].Value;
            
            
            }
            catch (Exception e)
            {
                // Exceptions from casts, null values or the database call are wrapped and kept on
                // the result instead of propagating.
                lOPR.OperationException = new SerializableException(e);
            }

            return lOPR;                        
        }
        /// <summary>
        /// Atualizar 'ClrCreditTypesDo'
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lOPR = new OperationResult(ClrCreditTypesTd.TableName, "ClrCreditTypesDo");

            if (!lOPR.IsValid)
                return lOPR;

            try
            {
                UpdateCommand lCmd = new UpdateCommand(ClrCreditTypesTd.TableName);

                // The condition names the CLRCT_ID column both as the column and after the <<
                // marker. Key values go into Conditions below under those same field names.
                lCmd.Condition = String.Format(" WHERE {0} = <<{0} ", ClrCreditTypesTd._CLRCT_ID.Name);

                foreach (DataField lField in pValues.Keys)
                {
                    // Each supplied field is checked against PKFields first, so a key never lands
                    // in the SET list. Fields outside both PKFields and TableFields are ignored
                    // without any message.
                    if(ClrCreditTypesTd.PKFields.Contains(lField))
                        { lCmd.Conditions.Add(lField.Name, pValues[lField], (ItemType)(int)lField.DBType); }
                    else if (ClrCreditTypesTd.TableFields.Contains(lField))
                        { lCmd.Fields.Add(lField.Name, pValues[lField], (ItemType) (int) lField.DBType); }

                }                
                lOPR.Trace("ClrCreditTypesDo: Executando o Update");
                // The update runs in the caller's transaction. Its outcome is not inspected here,
                // so a condition that matches no row is not reported by this method.
                lCmd.Execute(pTransaction);
            }
            catch (Exception e)
            {
                lOPR.OperationException = new SerializableException(e);
            }

            // The returned result carries no ReturnObject for updates. Only a caught exception,
            // stored in OperationException, signals that the update failed.
            return lOPR;
        }
        #endregion
    }
}
