/*
 * Runs two stored procedures through the framework's SqlQuery to add and remove payment gateway
 * request rows, and returns each outcome in an OperationResult instead of throwing. Add and Delete
 * build the same first three parameters: a fixed procedure version input, then a numeric status
 * output and a message output. Each then appends its own fields, runs the procedure on the
 * caller's Transaction and reads the outputs back by position. Because results are read as
 * Parameters[1], [2] and [3], the order in which parameters are added is part of the contract with
 * the procedures. Any exception is captured into OperationException, so callers must inspect the
 * result rather than expect a throw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Holds no state; each call creates its own query, parameter list and result object.
    /// </summary>
    public static class PayGateRequestDo
    {
        /// <summary>
        /// Validates the values that are going to be used in the insert process
        /// </summary>
        /// <param name="pValues">New request values</param>
        /// <param name="pResult">Request validation result</param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Hands all work to GenericDataObject.ValidateConversion with the same result object,
            // so any findings are recorded in pResult rather than returned.
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        /// <summary>
        /// Adds a new payment gateway request.
        /// </summary>
        /// <param name="pValues">New request values</param>
        /// <param name="pTransaction">Transaction object to be used (just in case it's necesary to work in a bigger transaction).</param>
        /// <returns>Query operation result</returns>
        public static OperationResult Add(DataFieldCollection pValues, Transaction pTransaction)
        {
            // The result is labelled with ProductsTd.TableName and "PayGateRequest". Its IsValid
            // value decides whether the procedure is called at all.
            OperationResult lResult = new OperationResult(ProductsTd.TableName, "PayGateRequest");

            IDataParameter lParameter;
            List<IDataParameter> lParameters = new List<IDataParameter>();
            SqlQuery lQuery = null;

            if (lResult.IsValid)
            {
                try
                {
                    // The query is bound to the caller's Transaction, so the insert takes part in
                    // whatever larger unit of work the caller has open.
                    lQuery = new SqlQuery(pTransaction, "INS_PAYGATEREQUEST");
                    /* PROC VERSION */
                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    // Parameter index 0 is a fixed literal that does not come from pValues, and it
                    // is the same in every call.
                    lParameter.ParameterName = "P_PROC_VERSION";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = "13001";
                    lParameters.Add(lParameter);
                    /* RESULT */
                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    // P_RESULT must stay at index 1, because the status check after execution
                    // reads Parameters[1]. The initial 0 is only a placeholder until the procedure
                    // writes the output.
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 200;
                    // Index 2 is the message text passed to AddErrorMessage when the status is not
                    // "0". Size 200 sets the buffer for the returned string.
                    lParameter.ParameterName = "P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    // Index 3 is read as ReturnObject on success, so Add hands back whatever the
                    // procedure writes into P_PGR_ID.
                    lParameter.ParameterName = "P_PGR_ID";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;
                    lParameters.Add(lParameter);
                    

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_OD_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    // Both order ids are sent as strings from ToString on the collection entries.
                    // There is no ContainsKey check, so these fields are read unconditionally.
                    lParameter.Value = (pValues[PayGateRequestTd._OD_ID].ToString());
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_PGR_PAYGATEORDERID";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = (pValues[PayGateRequestTd._PGR_PAYGATEORDERID].ToString());
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.DateTime;
                    lParameter.ParameterName = "P_PGR_DATE";
                    lParameter.Direction = ParameterDirection.Input;
                    // The date is converted with DBToDateTime so the value matches the parameter's
                    // DateTime type.
                    lParameter.Value = pValues[PayGateRequestTd._PGR_DATE].DBToDateTime();
                    lParameters.Add(lParameter);                    

                    // The list is added in build order, which fixes the positional indexes read
                    // below.
                    lQuery.Parameters.AddRange(lParameters);

                    //execute the query
                    lQuery.ExecuteNonQueryProc();
                    //result processing
                    if (lQuery.Parameters[1].Value.ToString() != "0")
                    {
                        // Any status text other than "0" counts as failure. For example, a
                        // returned 1 or -1 both record the procedure's message, and ReturnObject
                        // stays unset.
                        lResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        // On success the caller receives the P_PGR_ID output value, which is not
                        // converted here.
                        lResult.ReturnObject = lQuery.Parameters[3].Value;
                    }
                }
                catch (Exception e)
                {
                    // This catches exceptions from creating parameters, from the casts to
                    // OracleParameter and from execution. The result is returned with
                    // OperationException set instead of propagating.
                    lResult.OperationException = new SerializableException(e);
                }
            }

            return lResult;
        }

        /// <summary>
        /// Deletes the specified payment gateway request
        /// </summary>
        /// <param name="pTransaction">Transaction object to be used</param>
        /// <param name="pValues">Request values</param>
        /// <returns>Query operation result</returns>
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Uses the same table name and label as Add, so results from both operations report
            // under one identity.
            OperationResult lResult = new OperationResult(ProductsTd.TableName, "PayGateRequest");

            IDataParameter lParameter;
            List<IDataParameter> lParameters = new List<IDataParameter>();
            SqlQuery lQuery = null;

            if (lResult.IsValid)
            {
                try
                {
                    // DEL_PAYGATEREQUEST runs on the caller's Transaction in the same way as the
                    // insert.
                    lQuery = new SqlQuery(pTransaction, "DEL_PAYGATEREQUEST");

                    /* PROC VERSION */
                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_PROC_VERSION";
                    lParameter.Direction = ParameterDirection.Input;
                    lParameter.Value = "13001";
                    lParameters.Add(lParameter);
                    /* RESULT */
                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_RESULT";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = 0;
                    lParameters.Add(lParameter);

                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.VarChar;
                    ((OracleParameter)lParameter).Size = 200;
                    lParameter.ParameterName = "P_RESULT_MSG";
                    lParameter.Direction = ParameterDirection.Output;
                    lParameter.Value = string.Empty;
                    lParameters.Add(lParameter);

                    /* ID */
                    lParameter = lQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParameter).OracleType = System.Data.OracleClient.OracleType.UInt32;
                    lParameter.ParameterName = "P_PGR_ID";
                    lParameter.Direction = ParameterDirection.Input;
                    // Only _PGR_ID is read from pValues, with no ContainsKey check; any other
                    // entries in the collection are ignored.
                    lParameter.Value = pValues[PayGateRequestTd._PGR_ID].ToString();
                    lParameters.Add(lParameter);

                    lQuery.Parameters.AddRange(lParameters);

                    //execute the query
                    lQuery.ExecuteNonQueryProc();
                    //result processing
                    if (lQuery.Parameters[1].Value.ToString() != "0")
                    {
                        lResult.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                    }
                    else
                    {
                        // There are only four parameters here, so Parameters[3] is the input
                        // P_PGR_ID. On success ReturnObject therefore holds the id string that was
                        // bound for the delete.
                        lResult.ReturnObject = lQuery.Parameters[3].Value;
                    }
                }
                catch (Exception e)
                {
                    // Exceptions are captured in the same way as in Add, so a failed delete still
                    // returns a result object.
                    lResult.OperationException = new SerializableException(e);
                }
            }

            return lResult;
        }

    }
}
