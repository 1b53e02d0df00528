/*
 * Wraps three Oracle stored procedures that insert, delete and list rows pairing an
 * issuer/application with an external issuer/application, and reports each outcome through an
 * OperationResult instead of throwing. Insert and Delete first validate the caller's
 * DataFieldCollection. They then build a parameter list in a fixed order and run the procedure
 * inside the caller's Transaction. Afterwards they turn the P_RESULT and P_RESULT_MSG outputs into
 * an error or success message. List skips validation, opens its own DataBase from connection info,
 * and hands back the cursor output as a DataTable in ReturnObject. Output parameters are read back
 * by position, so the first three parameters of every call must stay in the same order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Holds no fields or shared state, so calls are independent; each one builds a fresh SqlQuery
    /// and parameter list.
    /// </summary>
    public static class ExternalIncompatibleAppDo
    {
		#region Private Methods

        /// <summary>
        /// Checks for conversion errors first and runs the required-field checks only if conversion
        /// passed, so a badly typed value yields conversion errors without a second wave of
        /// required-field errors. The seven required checks are not guarded individually, so every
        /// one of them runs and all their results land on the same pResult.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TableDefinitions.ExternalIncompatibleAppTd._ISS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ExternalIncompatibleAppTd._APP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ExternalIncompatibleAppTd._EIA_ISS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ExternalIncompatibleAppTd._EIA_APP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ExternalIncompatibleAppTd._EIA_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ExternalIncompatibleAppTd._EIA_REGUSER, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ExternalIncompatibleAppTd._EIA_STATUS, pValues, pResult);
            }
        }

        /// <summary>
        /// Delete only requires the two key columns ISS_ID and APP_ID; the EIA_* columns are never
        /// looked at for a delete.
        /// </summary>
        private static void ValidateDelete(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
				GenericDataObject.ValidateRequired(TableDefinitions.ExternalIncompatibleAppTd._ISS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TableDefinitions.ExternalIncompatibleAppTd._APP_ID, pValues, pResult);
            }
        }

		#endregion		

        #region Public Methods

        /// <summary>
        /// Returns an OperationResult whose messages tell success or failure. When validation
        /// fails, no query is built and the result carries only the validation output.
        /// </summary>
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pFieldValues)
        {
            OperationResult myResult = new OperationResult();
            List<IDataParameter> myParams = new List<IDataParameter>();

            try
            {
                ValidateDelete(pFieldValues, myResult);

                if (myResult.IsValid)
                {
                    // The query is bound to the caller's transaction, so committing or rolling
                    // back the delete is left to the caller.
                    SqlQuery myQuery = new SqlQuery(pTransaction, "DEL_EXTERNALINCOMPATIBLEAPP");

                    // P_PROC_VERSION must stay at index 0, because the status checks below read
                    // P_RESULT at index 1 and P_RESULT_MSG at index 2 by position, not by name.
                    IDataParameter myParameter = myQuery.DataBase.CreateParameter();
                    ((OracleParameter)myParameter).OracleType = OracleType.UInt32;
                    myParameter.ParameterName = "P_PROC_VERSION";
                    myParameter.Direction = ParameterDirection.Input;
                    myParameter.Value = 11001;
                    myParams.Add(myParameter);

                    // Seeded with 0 before the call, but the procedure's own value replaces it
                    // once ExecuteNonQueryProc returns.
                    myParameter = myQuery.DataBase.CreateParameter();
                    ((OracleParameter)myParameter).OracleType = OracleType.Int32;
                    myParameter.ParameterName = "P_RESULT";
                    myParameter.Direction = ParameterDirection.Output;
                    myParameter.Value = 0;
                    myParams.Add(myParameter);

                    // An output VarChar needs a Size so the provider knows how much room to
                    // reserve for the returned message; 1000 is the room set aside here.
                    myParameter = myQuery.DataBase.CreateParameter();
                    ((OracleParameter)myParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)myParameter).Size = 1000;
                    myParameter.ParameterName = "P_RESULT_MSG";
                    myParameter.Direction = ParameterDirection.Output;
                    myParameter.Value = string.Empty;
                    myParams.Add(myParameter);


                    myParameter = myQuery.DataBase.CreateParameter();
                    ((OracleParameter)myParameter).OracleType = OracleType.UInt32;
                    myParameter.ParameterName = "P_ISS_ID";
                    myParameter.Direction = ParameterDirection.Input;
                    // A key missing from the collection is sent as DBNull rather than skipped, so
                    // the procedure always receives the same set of parameters. A present value is
                    // converted through DBToDecimal.
                    if (pFieldValues.ContainsKey(TableDefinitions.ExternalIncompatibleAppTd._ISS_ID))
                        myParameter.Value = pFieldValues[TableDefinitions.ExternalIncompatibleAppTd._ISS_ID].DBToDecimal();
                    else
                        myParameter.Value = DBNull.Value;
                    myParams.Add(myParameter);

                    myParameter = myQuery.DataBase.CreateParameter();
                    ((OracleParameter)myParameter).OracleType = OracleType.UInt32;
                    myParameter.ParameterName = "P_APP_ID";
                    myParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.ExternalIncompatibleAppTd._APP_ID))
                        myParameter.Value = pFieldValues[TableDefinitions.ExternalIncompatibleAppTd._APP_ID].DBToDecimal();
                    else
                        myParameter.Value = DBNull.Value;
                    myParams.Add(myParameter);

                    // Parameters are collected in a list and added in one step after all of them
                    // are built, which keeps the indexes 0 to 4 in the order they were created.
                    myQuery.Parameters.AddRange(myParams);
                    myQuery.ExecuteNonQueryProc();

                    // Any status other than "0" counts as failure. For example, a returned -1 or 1
                    // adds the procedure's message text as an error, while 0 adds the
                    // DELETE_SUCCESFULLY operation message.
                    if (myQuery.Parameters[1].Value.ToString() != "0")
                        myResult.AddErrorMessage(myQuery.Parameters[2].Value.ToString());
                    else
                        myResult.AddOperationMessage("DELETE_SUCCESFULLY");
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from validation, parameter building or the database call,
                // is wrapped and stored on the result instead of being rethrown. Callers must
                // check OperationException as well as the messages.
                myResult.OperationException = new SerializableException(ex);
            }

            return myResult;
        }

        /// <summary>
        /// Mirrors Delete but needs all seven required fields and sends ten parameters to
        /// INS_EXTERNALINCOMPATIBLEAPP within the caller's transaction.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pFieldValues)
        {
            OperationResult myResult = new OperationResult();
            List<IDataParameter> myParams = new List<IDataParameter>();

            try
            {
                ValidateInsert(pFieldValues, myResult);

                if (myResult.IsValid)
                {
                    SqlQuery myQuery = new SqlQuery(pTransaction, "INS_EXTERNALINCOMPATIBLEAPP");

                    IDataParameter myParameter = myQuery.DataBase.CreateParameter();
                    ((OracleParameter)myParameter).OracleType = OracleType.UInt32;
                    myParameter.ParameterName = "P_PROC_VERSION";
                    myParameter.Direction = ParameterDirection.Input;
                    myParameter.Value = 11001;
                    myParams.Add(myParameter);

                    myParameter = myQuery.DataBase.CreateParameter();
                    ((OracleParameter)myParameter).OracleType = OracleType.Int32;
                    myParameter.ParameterName = "P_RESULT";
                    myParameter.Direction = ParameterDirection.Output;
                    myParameter.Value = 0;
                    myParams.Add(myParameter);

                    myParameter = myQuery.DataBase.CreateParameter();
                    ((OracleParameter)myParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)myParameter).Size = 1000;
                    myParameter.ParameterName = "P_RESULT_MSG";
                    myParameter.Direction = ParameterDirection.Output;
                    myParameter.Value = string.Empty;
                    myParams.Add(myParameter);

                    // P_EIA_ID is an output at index 3, seeded with DBNull. It sits between the
                    // status outputs and the inputs, so the status indexes 1 and 2 still hold.
                    myParameter = myQuery.DataBase.CreateParameter();
                    ((OracleParameter)myParameter).OracleType = OracleType.UInt32;
                    myParameter.ParameterName = "P_EIA_ID";
                    myParameter.Direction = ParameterDirection.Output;
                    myParameter.Value = DBNull.Value;
                    myParams.Add(myParameter);

                    // The four id inputs follow the same rule: a present value goes through
                    // DBToDecimal, and an absent key becomes DBNull.
                    myParameter = myQuery.DataBase.CreateParameter();
                    ((OracleParameter)myParameter).OracleType = OracleType.UInt32;
                    myParameter.ParameterName = "P_ISS_ID";
                    myParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.ExternalIncompatibleAppTd._ISS_ID))
                        myParameter.Value = pFieldValues[TableDefinitions.ExternalIncompatibleAppTd._ISS_ID].DBToDecimal();
                    else
                        myParameter.Value = DBNull.Value;
                    myParams.Add(myParameter);

                    myParameter = myQuery.DataBase.CreateParameter();
                    ((OracleParameter)myParameter).OracleType = OracleType.UInt32;
                    myParameter.ParameterName = "P_APP_ID";
                    myParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.ExternalIncompatibleAppTd._APP_ID))
                        myParameter.Value = pFieldValues[TableDefinitions.ExternalIncompatibleAppTd._APP_ID].DBToDecimal();
                    else
                        myParameter.Value = DBNull.Value;
                    myParams.Add(myParameter);

                    myParameter = myQuery.DataBase.CreateParameter();
                    ((OracleParameter)myParameter).OracleType = OracleType.UInt32;
                    myParameter.ParameterName = "P_EIA_ISS_ID";
                    myParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.ExternalIncompatibleAppTd._EIA_ISS_ID))
                        myParameter.Value = pFieldValues[TableDefinitions.ExternalIncompatibleAppTd._EIA_ISS_ID].DBToDecimal();
                    else
                        myParameter.Value = DBNull.Value;
                    myParams.Add(myParameter);

                    myParameter = myQuery.DataBase.CreateParameter();
                    ((OracleParameter)myParameter).OracleType = OracleType.UInt32;
                    myParameter.ParameterName = "P_EIA_APP_ID";
                    myParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.ExternalIncompatibleAppTd._EIA_APP_ID))
                        myParameter.Value = pFieldValues[TableDefinitions.ExternalIncompatibleAppTd._EIA_APP_ID].DBToDecimal();
                    else
                        myParameter.Value = DBNull.Value;
                    myParams.Add(myParameter);

                    // Status and register-user values are passed as their ToString text. Unlike
                    // P_RESULT_MSG, these input VarChars get no explicit Size.
                    myParameter = myQuery.DataBase.CreateParameter();
                    ((OracleParameter)myParameter).OracleType = OracleType.VarChar;
                    myParameter.ParameterName = "P_EIA_STATUS";
                    myParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.ExternalIncompatibleAppTd._EIA_STATUS))
                        myParameter.Value = pFieldValues[TableDefinitions.ExternalIncompatibleAppTd._EIA_STATUS].ToString();
                    else
                        myParameter.Value = DBNull.Value;
                    myParams.Add(myParameter);

                    // The register date is converted with DBToDateTime so it binds as an Oracle
                    // DateTime rather than as text.
                    myParameter = myQuery.DataBase.CreateParameter();
                    ((OracleParameter)myParameter).OracleType = OracleType.DateTime;
                    myParameter.ParameterName = "P_EIA_REGDATE";
                    myParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.ExternalIncompatibleAppTd._EIA_REGDATE))
                        myParameter.Value = pFieldValues[TableDefinitions.ExternalIncompatibleAppTd._EIA_REGDATE].DBToDateTime();
                    else
                        myParameter.Value = DBNull.Value;
                    myParams.Add(myParameter);

                    myParameter = myQuery.DataBase.CreateParameter();
                    ((OracleParameter)myParameter).OracleType = OracleType.VarChar;
                    myParameter.ParameterName = "P_EIA_REGUSER";
                    myParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(TableDefinitions.ExternalIncompatibleAppTd._EIA_REGUSER))
                        myParameter.Value = pFieldValues[TableDefinitions.ExternalIncompatibleAppTd._EIA_REGUSER].ToString();
                    else
                        myParameter.Value = DBNull.Value;
                    myParams.Add(myParameter);

                    myQuery.Parameters.AddRange(myParams);
                    myQuery.ExecuteNonQueryProc();
                    // Uses the same rule as Delete: "0" adds INSERT_SUCCESFULLY, and any other
                    // status adds P_RESULT_MSG as an error.
                    if (myQuery.Parameters[1].Value.ToString() != "0")
                        myResult.AddErrorMessage(myQuery.Parameters[2].Value.ToString());
                    else
                        myResult.AddOperationMessage("INSERT_SUCCESFULLY");

                }
            }
            catch (Exception ex)
            {
                myResult.OperationException = new SerializableException(ex);
            }

            return myResult;
        }

        /// <summary>
        /// Runs without any validation. Both ISS_ID and APP_ID are optional; each absent one is
        /// passed as DBNull, and the procedure decides how a null filter behaves.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult myResult = new OperationResult();
            List<IDataParameter> myParams = new List<IDataParameter>();
            DataTable myTable = null;
            // The database is created before the try block, so a failure in CreateDatabase reaches
            // the caller as an exception instead of being recorded on the result.
            DataBase myDatabase = Instance.CreateDatabase(pConnInfo);

            try
            {
                // No transaction is involved here; the query runs directly against the DataBase
                // built from pConnInfo.
                SqlQuery myQuery = new SqlQuery(myDatabase, "WADM_SEL_EXTINCOMPATIBLEAPP");

                IDataParameter myParameter = myQuery.DataBase.CreateParameter();
                ((OracleParameter)myParameter).OracleType = OracleType.UInt32;
                myParameter.ParameterName = "P_PROC_VERSION";
                myParameter.Direction = ParameterDirection.Input;
                myParameter.Value = "11001";
                myParams.Add(myParameter);

                // Unlike Insert and Delete, P_RESULT is declared UInt32 here, though it still sits
                // at index 1 for the check below.
                myParameter = myQuery.DataBase.CreateParameter();
                ((OracleParameter)myParameter).OracleType = OracleType.UInt32;
                myParameter.ParameterName = "P_RESULT";
                myParameter.Direction = ParameterDirection.Output;
                myParameter.Value = 0;
                myParams.Add(myParameter);

                myParameter = myQuery.DataBase.CreateParameter();
                ((OracleParameter)myParameter).OracleType = OracleType.VarChar;
                ((OracleParameter)myParameter).Size = 1000;
                myParameter.ParameterName = "P_RESULT_MSG";
                myParameter.Direction = ParameterDirection.Output;
                myParameter.Value = string.Empty;
                myParams.Add(myParameter);

                myParameter = myQuery.DataBase.CreateParameter();
                ((OracleParameter)myParameter).OracleType = OracleType.UInt32;
                myParameter.ParameterName = "P_ISS_ID";
                myParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(TableDefinitions.ExternalIncompatibleAppTd._ISS_ID))
                    myParameter.Value = pValues[TableDefinitions.ExternalIncompatibleAppTd._ISS_ID].DBToDecimal();
                else
                    myParameter.Value = DBNull.Value;
                myParams.Add(myParameter);

                myParameter = myQuery.DataBase.CreateParameter();
                ((OracleParameter)myParameter).OracleType = OracleType.UInt32;
                myParameter.ParameterName = "P_APP_ID";
                myParameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(TableDefinitions.ExternalIncompatibleAppTd._APP_ID))
                    myParameter.Value = pValues[TableDefinitions.ExternalIncompatibleAppTd._APP_ID].DBToDecimal();
                else
                    myParameter.Value = DBNull.Value;
                myParams.Add(myParameter);

                // The cursor output is last, at index 5. Its seeded value is the still-null
                // myTable, and the rows come back through the return value of ExecuteDataTableProc
                // rather than through this parameter object.
                myParameter = myQuery.DataBase.CreateParameter();
                ((OracleParameter)myParameter).OracleType = OracleType.Cursor;
                myParameter.ParameterName = "P_CUR";
                myParameter.Direction = ParameterDirection.Output;
                myParameter.Value = myTable;
                myParams.Add(myParameter);

                myQuery.Parameters.AddRange(myParams);
                myTable = myQuery.ExecuteDataTableProc();
                // ReturnObject is set before the status check, so the caller gets whatever table
                // came back even when the procedure reports an error.
                myResult.ReturnObject = myTable;

                // Only a status of exactly "1" becomes an error here, unlike Insert and Delete.
                // Any other non-zero value leaves the result without a message, and no success
                // message is ever added.
                if (myQuery.Parameters[1].Value.ToString() == "1")
                    myResult.AddErrorMessage(myQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // As in the other methods, exceptions raised after the database is created are
                // captured on the result, so a failed List returns a null ReturnObject.
                myResult.OperationException = new SerializableException(ex);
            }

            // The caller gets the result with ReturnObject still null whenever the query threw
            // before ExecuteDataTableProc finished.
            return myResult;
        }

		#endregion


    }
}
