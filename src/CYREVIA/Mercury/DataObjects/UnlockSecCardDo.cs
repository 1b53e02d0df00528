/*
 * Inserts one unlock record by calling a single Oracle stored procedure inside the caller's
 * transaction, and reports the outcome through an OperationResult. Insert builds an ordered
 * parameter list that starts with a fixed procedure version, a result code, a result message and
 * an output id, then adds the record's fields. Any field missing from the collection is sent as
 * DBNull. After the call it reads the code and message back by position. A non-zero code adds the
 * message as an error, and otherwise a fixed success message is added. Exceptions are stored on
 * the result rather than thrown.
 */
using System;
using System.Data.OracleClient;
using System.Collections.Generic;
using CYREVIADataBase = CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects;
using System.Data;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Holds no fields, so each call depends only on the transaction and field collection passed
    /// in.
    /// </summary>
    public static class UnlockSecCardDo
    {
        #region INSERT

        /// <summary>
        /// There is no IsValid gate here, so the procedure is called on every invocation unless
        /// building the query or a parameter throws first.
        /// </summary>
        public static OperationResult Insert(CYREVIADataBase.Transaction pTransaction, DataFieldCollection pFieldValues)
        {
            OperationResult lOperationResult = new OperationResult();

            List<IDataParameter> lParameters = new List<IDataParameter>();

            try
            {
                // Bound to pTransaction, so commit or rollback is left to the caller, and nothing
                // in this method does either.
                CYREVIADataBase.SqlQuery lSqlQuery = new CYREVIADataBase.SqlQuery(pTransaction, "UDP_INS_UNLOCKSECCARD");

                IDataParameter lParam = lSqlQuery.DataBase.CreateParameter();

                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                // Index 0. The reads after execution address the code and message by index, so
                // nothing may be inserted ahead of them.
                lParam.ParameterName = "P_PROC_VERSION";
                lParam.Direction = ParameterDirection.Input;
                // Sent as the integer 11001 on every call, unlike the string version value used by
                // the pay-mode procedures.
                lParam.Value = 11001;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Int32;
                // Index 1, an Int32 code. Its text value "0" marks success, and any other value is
                // treated as failure.
                lParam.ParameterName = "P_RESULT";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = 0;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lParam).Size = 1000;
                // Index 2, the message of up to 1000 characters. It is read only when the code is
                // not "0".
                lParam.ParameterName = "P_RESULT_MSG";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = string.Empty;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                // Index 3, an output-only id with no starting value. It is set as Output, so no
                // caller value is sent for it.
                lParam.ParameterName = "P_ULSC_ID";
                lParam.Direction = ParameterDirection.Output;
                lParameters.Add(lParam);


                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_UDS_ID";
                lParam.Direction = ParameterDirection.Input;
                // Identifiers are converted with DBToDecimal and sent as UInt32. A key missing
                // from the collection is sent as DBNull, so the procedure receives null instead of
                // zero.
                if (pFieldValues.ContainsKey(UnlockSecCardTd._UDS_ID))
                    lParam.Value = pFieldValues[UnlockSecCardTd._UDS_ID].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_SU_ID";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UnlockSecCardTd._SU_ID))
                    lParam.Value = pFieldValues[UnlockSecCardTd._SU_ID].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_ULSC_USRISSID";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UnlockSecCardTd._ULSC_USRISSID))
                    lParam.Value = pFieldValues[UnlockSecCardTd._ULSC_USRISSID].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_ULSC_USRCDID";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UnlockSecCardTd._ULSC_USRCDID))
                    lParam.Value = pFieldValues[UnlockSecCardTd._ULSC_USRCDID].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_ULSC_USRCRDSNR";
                lParam.Direction = ParameterDirection.Input;
                // The same present-or-DBNull pattern repeats for every card and operator field. To
                // add a field, create a new parameter block in the procedure's argument order,
                // before the list is added to the query.
                if (pFieldValues.ContainsKey(UnlockSecCardTd._ULSC_USRCRDSNR))
                    lParam.Value = pFieldValues[UnlockSecCardTd._ULSC_USRCRDSNR].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_ULSC_USRCRDCHKDG";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UnlockSecCardTd._ULSC_USRCRDCHKDG))
                    lParam.Value = pFieldValues[UnlockSecCardTd._ULSC_USRCRDCHKDG].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_ULSC_OPRPRSID";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UnlockSecCardTd._ULSC_OPRPRSID))
                    lParam.Value = pFieldValues[UnlockSecCardTd._ULSC_OPRPRSID].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_ULSC_OPRISSID";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UnlockSecCardTd._ULSC_OPRISSID))
                    lParam.Value = pFieldValues[UnlockSecCardTd._ULSC_OPRISSID].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_ULSC_OPRCDID";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UnlockSecCardTd._ULSC_OPRCDID))
                    lParam.Value = pFieldValues[UnlockSecCardTd._ULSC_OPRCDID].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_ULSC_OPRCRDSNR";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UnlockSecCardTd._ULSC_OPRCRDSNR))
                    lParam.Value = pFieldValues[UnlockSecCardTd._ULSC_OPRCRDSNR].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_ULSC_OPRCRDCHKDG";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UnlockSecCardTd._ULSC_OPRCRDCHKDG))
                    lParam.Value = pFieldValues[UnlockSecCardTd._ULSC_OPRCRDCHKDG].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_ULSC_SECIDENTRY";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UnlockSecCardTd._ULSC_SECIDENTRY))
                    lParam.Value = pFieldValues[UnlockSecCardTd._ULSC_SECIDENTRY].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_ULSC_SECIDEXIT";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UnlockSecCardTd._ULSC_SECIDEXIT))
                    lParam.Value = pFieldValues[UnlockSecCardTd._ULSC_SECIDEXIT].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Number;
                // The only input field sent as Number instead of UInt32, though it passes through
                // the same DBToDecimal conversion.
                lParam.ParameterName = "P_ULSC_FAREVALUE";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UnlockSecCardTd._ULSC_FAREVALUE))
                    lParam.Value = pFieldValues[UnlockSecCardTd._ULSC_FAREVALUE].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_ULSC_STATUS";
                lParam.Direction = ParameterDirection.Input;
                // Status and the registering user go through ToString, and the registration date
                // goes through DBToDateTime, each with the same DBNull fallback.
                if (pFieldValues.ContainsKey(UnlockSecCardTd._ULSC_STATUS))
                    lParam.Value = pFieldValues[UnlockSecCardTd._ULSC_STATUS].ToString();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                lParam.ParameterName = "P_ULSC_REGDATE";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UnlockSecCardTd._ULSC_REGDATE))
                    lParam.Value = pFieldValues[UnlockSecCardTd._ULSC_REGDATE].DBToDateTime();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_ULSC_REGUSER";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UnlockSecCardTd._ULSC_REGUSER))
                    lParam.Value = pFieldValues[UnlockSecCardTd._ULSC_REGUSER].ToString();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                // Added in list order. The reads below address parameters by index, so the order
                // built above is the contract with the procedure.
                lSqlQuery.Parameters.AddRange(lParameters);

                // Output values are filled only after this returns, and an exception here skips
                // the checks below. A code other than "0" adds the procedure's message as an
                // error, while "0" adds the fixed INSERT_SUCCESFULLY message. In either case the
                // result carries messages only, with no ReturnObject set.
                lSqlQuery.ExecuteNonQueryProc();

                // Si el resultado del procedimiento es diferente de 0 el mensaje de error
                // es el parametro 2 de la lista de parametros.
                if (lSqlQuery.Parameters[1].Value.ToString() != "0")
                    lOperationResult.AddErrorMessage(lSqlQuery.Parameters[2].Value.ToString());
                else
                   lOperationResult.AddOperationMessage("INSERT_SUCCESFULLY");

            }
            catch (Exception ex)
            {

                // Wrapped and kept rather than rethrown, so callers must check OperationException
                // as well as the messages.
                lOperationResult.OperationException = new SerializableException(ex);
            }
            // Reached on every path, so the caller always gets a result object.
            return lOperationResult;
        }

        #endregion
    }
}
