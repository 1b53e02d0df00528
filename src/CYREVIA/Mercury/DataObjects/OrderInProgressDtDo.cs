/*
 * Inserts one order-in-progress detail row by calling the stored procedure
 * WCORP_INS_ORDERINPROGRESSDT inside the caller's transaction. The Insert method builds Oracle
 * parameters in a fixed order from a DataFieldCollection keyed by table-definition constants, and
 * sends DBNull for any key the caller did not supply. After the call it reads the procedure's
 * status and message outputs by position. Success or failure goes into an OperationResult, and
 * exceptions are stored there instead of being thrown.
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
	/// Stateless: it has only a static method, so each call builds its own query and parameter
	/// list.
	/// </summary>
	public static class OrderInProgressDtDo
	{

        /// <summary>
        /// The result carries either the procedure's error text or the operation message
        /// "INSERT_SUCCESFULLY". It returns no ReturnObject, so the new row's id is not handed
        /// back. The caller owns pTransaction, and this method neither commits nor rolls back.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pFieldValues)
        {

            OperationResult tOperationResult = new OperationResult();
            #region Fill Parameters

            // List order is significant: the status and message are read later as Parameters[1]
            // and Parameters[2]. PROC_VERSION, RESULT and RESULT_MSG must therefore stay the first
            // three entries.
            List<IDataParameter> tParameters = new List<IDataParameter>();

            try
            {

                // Database work runs only when the result object reports itself valid. If it does
                // not, the method returns the result untouched.
                if (tOperationResult.IsValid)
                {
                    SqlQuery tSqlQuery = new SqlQuery(pTransaction, "WCORP_INS_ORDERINPROGRESSDT");

                    // Only this first parameter is created outside its region; each later region
                    // makes a new one. The casts to OracleParameter throw if the DataBase creates
                    // another provider's parameters, and the catch below records that exception.
                    IDataParameter tParameter = tSqlQuery.DataBase.CreateParameter();

                    #region PROC_VERSION
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_PROC_VERSION";
                    tParameter.Direction = ParameterDirection.Input;
                    // A fixed input value sent on every call; the procedure receives it as
                    // P_PROC_VERSION.
                    tParameter.Value = 13001;
                    tParameters.Add(tParameter);
                    #endregion

                    #region RESULT
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.Int32;
                    tParameter.ParameterName = "P_RESULT";
                    tParameter.Direction = ParameterDirection.Output;
                    // Placeholder only. After execution this output holds the procedure's status,
                    // which is tested against "0" below.
                    tParameter.Value = 0;
                    tParameters.Add(tParameter);
                    #endregion

                    #region RESULT_MSG
                    // An output VarChar needs an explicit Size so the provider reserves room for
                    // the returned text, here up to 1000 characters.
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.VarChar;
                    ((OracleParameter)tParameter).Size = 1000;
                    tParameter.ParameterName = "P_RESULT_MSG";
                    tParameter.Direction = ParameterDirection.Output;
                    tParameter.Value = string.Empty;
                    tParameters.Add(tParameter);
                    #endregion

                    #region P_OIPD_ID
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_OIPD_ID";
                    // Declared as output, so the value assigned below is not what the procedure
                    // works from. This method also does not read this parameter back after
                    // execution.
                    tParameter.Direction = ParameterDirection.Output;
                    if (pFieldValues.ContainsKey(OrderInProgressDTTd._OIPD_ID))
                        tParameter.Value = pFieldValues[OrderInProgressDTTd._OIPD_ID].DBToDecimal();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_ISS_ID
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_ISS_ID";
                    tParameter.Direction = ParameterDirection.Input;
                    // The issuer, card and card serial keys come from CardTd, not
                    // OrderInProgressDTTd. The caller must store those three values under the card
                    // table's key constants.
                    if (pFieldValues.ContainsKey(CardTd._ISS_ID))
                        tParameter.Value = pFieldValues[CardTd._ISS_ID].DBToDecimal();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_CD_ID
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_CD_ID";
                    tParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(CardTd._CD_ID))
                        tParameter.Value = pFieldValues[CardTd._CD_ID].DBToDecimal();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_CRD_SNR
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_CRD_SNR";
                    tParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(CardTd._CRD_SNR))
                        tParameter.Value = pFieldValues[CardTd._CRD_SNR].DBToDecimal();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_OIPM_ID
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_OIPM_ID";
                    tParameter.Direction = ParameterDirection.Input;
                    // Links the detail to its master row; DBNull is sent when the caller gives no
                    // master id.
                    if (pFieldValues.ContainsKey(OrderInProgressDTTd._OIPM_ID))
                        tParameter.Value = pFieldValues[OrderInProgressDTTd._OIPM_ID].DBToDecimal();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_PRV_ID
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_PRV_ID";
                    tParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(OrderInProgressDTTd._PRV_ID))
                        tParameter.Value = pFieldValues[OrderInProgressDTTd._PRV_ID].DBToDecimal();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_OIPD_RECHARGEVALUE
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.Number;
                    tParameter.ParameterName = "P_OIPD_RECHARGEVALUE";
                    tParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(OrderInProgressDTTd._OIPD_RECHARGEVALUE))
                        tParameter.Value = pFieldValues[OrderInProgressDTTd._OIPD_RECHARGEVALUE].DBToDecimal();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_PRVGRP_SEQNBR
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.UInt32;
                    tParameter.ParameterName = "P_PRVGRP_SEQNBR";
                    tParameter.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(OrderInProgressDTTd._PRVGRP_SEQNBR))
                        tParameter.Value = pFieldValues[OrderInProgressDTTd._PRVGRP_SEQNBR].DBToDecimal();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_OIPD_STATUS
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.Char;
                    tParameter.ParameterName = "P_OIPD_STATUS";
                    tParameter.Direction = ParameterDirection.Input;
                    // Status is sent as Char using the field's ToString form.
                    if (pFieldValues.ContainsKey(OrderInProgressDTTd._OIPD_STATUS))
                        tParameter.Value = pFieldValues[OrderInProgressDTTd._OIPD_STATUS].ToString();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_OIPD_REGDATE
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.DateTime;
                    tParameter.ParameterName = "P_OIPD_REGDATE";
                    tParameter.Direction = ParameterDirection.Input;
                    // DBToDateTime converts the stored field to a DateTime for the DateTime
                    // parameter.
                    if (pFieldValues.ContainsKey(OrderInProgressDTTd._OIPD_REGDATE))
                        tParameter.Value = pFieldValues[OrderInProgressDTTd._OIPD_REGDATE].DBToDateTime();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion 
					
                    #region P_OIPD_REGUSER
                    tParameter = tSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)tParameter).OracleType = OracleType.VarChar;
                    tParameter.ParameterName = "P_OIPD_REGUSER";
                    tParameter.Direction = ParameterDirection.Input;
                    // The registering user is sent as VarChar text. Unlike the message output,
                    // this input has no Size set.
                    if (pFieldValues.ContainsKey(OrderInProgressDTTd._OIPD_REGUSER))
                        tParameter.Value = pFieldValues[OrderInProgressDTTd._OIPD_REGUSER].ToString();
                    else
                        tParameter.Value = System.DBNull.Value;
                    tParameters.Add(tParameter);
                    #endregion

                    // All parameters are attached at once, after building, so their positions in
                    // tSqlQuery.Parameters match the list order above.
                    tSqlQuery.Parameters.AddRange(tParameters);
                    tSqlQuery.ExecuteNonQueryProc();

                    // Any status other than the text "0" is treated as failure. A DBNull status
                    // converts to an empty string and so also lands in the error branch with the
                    // message output.
                    if (tSqlQuery.Parameters[1].Value.ToString() != "0")
                        tOperationResult.AddErrorMessage(tSqlQuery.Parameters[2].Value.ToString());
                    else
                        tOperationResult.AddOperationMessage("INSERT_SUCCESFULLY");
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from the parameter casts or the procedure call, is
                // wrapped and kept on the result rather than rethrown. Callers must check
                // OperationException as well as the messages.
                tOperationResult.OperationException = new SerializableException(ex);
            }
            #endregion

            return tOperationResult;
        }        
	}
}
