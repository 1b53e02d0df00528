/*
 * Sends an elderly person's registration to Oracle stored procedures and reads registrations back
 * through them. Every outcome is wrapped in an OperationResult instead of being thrown. Save takes
 * entries from one DataFieldCollection, keyed by constants from the user, address, email,
 * telephone, document and elderly table definitions, and binds them to 35 positional parameters.
 * It runs the insert on the caller's Transaction and then reads the outputs back by index. List
 * opens a database from ConnectionInfo, passes an optional user id filter, and stores what
 * ExecuteDataTableProc returns, paged or whole. Neither method keeps state between calls, and both
 * depend on parameters staying in the order that the index reads expect.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using Transaction = CYREVIA.Framework.DataBase.Transaction;

#endregion

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Has no fields. Save and List share nothing except the P_PROC_VERSION, P_RESULT and
    /// P_RESULT_MSG leading parameters, which each of them builds the same way.
    /// </summary>
    public static class ElderlyDo
    {
        #region Methods
        /// <summary>
        /// Saves the specified p values.
        /// </summary>
        /// <param name="pValues">The p values.</param>
        /// <param name="pTransaction">The p transaction.</param>
        /// <returns></returns>
        public static OperationResult Save(DataFieldCollection pValues, Transaction pTransaction)
        {
            // The result is tagged with the elderly table name and this class name. Error messages
            // and exceptions below are recorded on it rather than thrown to the caller.
            OperationResult result = new OperationResult(ElderlyTd.TableName, "ElderlyDo");
            IDataParameter parameter;
            // Parameters are collected here in procedure order and attached in one AddRange. Their
            // positions are what the reads after execution rely on.
            var lParameters = new List<IDataParameter>();

            try
            {
                // Unlike List, which makes its own database from connection info, this builds the
                // insert call on the caller's Transaction.
                SqlQuery lqQuery = new SqlQuery(pTransaction, "WADM_INSERTELDERLY");

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                // A fixed version number, the same 15001 that List sends. It is never taken from
                // pValues.
                parameter.Value = 15001;
                lParameters.Add(parameter);

                //adicionar o valor do resultado da operação
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                // P_RESULT sits at index 1. After execution, any value other than "0" marks the
                // call as failed.
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                lParameters.Add(parameter);

                //adicionar o valor do resultado da operação
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                // P_RESULT_MSG, at index 2, is an output string, so it is given a 1000-character
                // size for the returned text. In Save, a non-empty message also counts as failure.
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_USR_REGUSER";
                parameter.Direction = ParameterDirection.Input;
                // Every optional input follows this pattern. A missing key sends DBNull.Value, so
                // the procedure receives NULL. A present value goes through DBToString,
                // DBToDecimal or DBToDateTime to match the declared OracleType.
                if (pValues.ContainsKey(UserTd._USR_REGUSER)) parameter.Value = pValues[UserTd._USR_REGUSER].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                parameter.ParameterName = "P_USR_REGDATE";
                parameter.Direction = ParameterDirection.Input;
                // Dates are sent as OracleType.DateTime after DBToDateTime. P_USR_BIRTHDATE and
                // P_EY_REGISTRATIONDATE are handled the same way.
                if (pValues.ContainsKey(UserTd._USR_REGDATE)) parameter.Value = pValues[UserTd._USR_REGDATE].DBToDateTime();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_USR_ID";
                parameter.Direction = ParameterDirection.InputOutput;
                // P_USR_ID is InputOutput at index 5. A supplied id is sent in. When the caller
                // gave none, the value the procedure leaves here is copied back into pValues after
                // execution.
                if (pValues.ContainsKey(UserTd._USR_ID)) parameter.Value = pValues[UserTd._USR_ID].DBToDecimal();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_USR_NAMEFATHER";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTd._USR_NAMEFATHER)) parameter.Value = pValues[UserTd._USR_NAMEFATHER].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_USR_NAMEMOTHER";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTd._USR_NAMEMOTHER)) parameter.Value = pValues[UserTd._USR_NAMEMOTHER].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                parameter.ParameterName = "P_USR_BIRTHDATE";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTd._USR_BIRTHDATE)) parameter.Value = pValues[UserTd._USR_BIRTHDATE].DBToDateTime();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Char;
                // Gender is declared as fixed-length Char, but the value is still converted with
                // DBToString.
                parameter.ParameterName = "P_USR_GENDER";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTd._USR_GENDER)) parameter.Value = pValues[UserTd._USR_GENDER].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_USR_NAME";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTd._USR_NAME)) parameter.Value = pValues[UserTd._USR_NAME].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_CS_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTd._CS_ID)) parameter.Value = pValues[UserTd._CS_ID].DBToDecimal();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_NAT_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTd._NAT_ID)) parameter.Value = pValues[UserTd._NAT_ID].DBToDecimal();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_USRADD_ZIP";
                parameter.Direction = ParameterDirection.Input;
                // From here the keys come from UserAddressesTd, then UserEmailsTd,
                // UserTelephonesTd and UserDocumentsTd. A single pValues collection therefore
                // carries columns of several tables into one procedure call.
                if (pValues.ContainsKey(UserAddressesTd._USRADD_ZIP)) parameter.Value = pValues[UserAddressesTd._USRADD_ZIP].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_USRADD_DISTRICT";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserAddressesTd._USRADD_DISTRICT)) parameter.Value = pValues[UserAddressesTd._USRADD_DISTRICT].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_CIT_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserAddressesTd._CIT_ID)) parameter.Value = pValues[UserAddressesTd._CIT_ID].DBToDecimal();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_USRADD_CITY";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserAddressesTd._USRADD_CITY)) parameter.Value = pValues[UserAddressesTd._USRADD_CITY].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_USRADD_ADDRESS";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserAddressesTd._USRADD_ADDRESS)) parameter.Value = pValues[UserAddressesTd._USRADD_ADDRESS].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_USRADD_ADDNBR";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserAddressesTd._USRADD_ADDNBR)) parameter.Value = pValues[UserAddressesTd._USRADD_ADDNBR].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_USRADD_ADDCOMP";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserAddressesTd._USRADD_ADDCOMP)) parameter.Value = pValues[UserAddressesTd._USRADD_ADDCOMP].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_USREM_ACCOUNT";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserEmailsTd._USREM_ACCOUNT)) parameter.Value = pValues[UserEmailsTd._USREM_ACCOUNT].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_EMT_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserEmailsTd._EMT_ID)) parameter.Value = pValues[UserEmailsTd._EMT_ID].DBToDecimal();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_USRTEL_AREACODE_RES";
                parameter.Direction = ParameterDirection.Input;
                // Area codes are sent as Number, while the phone numbers themselves are sent as
                // VarChar.
                if (pValues.ContainsKey(UserTelephonesTd._USRTEL_AREACODE_RES)) parameter.Value = pValues[UserTelephonesTd._USRTEL_AREACODE_RES].DBToDecimal();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_USRTEL_NUMBER_RES";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTelephonesTd._USRTEL_NUMBER_RES)) parameter.Value = pValues[UserTelephonesTd._USRTEL_NUMBER_RES].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_USRTEL_AREACODE_CEL";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTelephonesTd._USRTEL_AREACODE_CEL))
                    parameter.Value = pValues[UserTelephonesTd._USRTEL_AREACODE_CEL].DBToDecimal();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_USRTEL_NUMBER_CEL";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserTelephonesTd._USRTEL_NUMBER_CEL))
                    parameter.Value = pValues[UserTelephonesTd._USRTEL_NUMBER_CEL].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_DT_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserDocumentsTd._DT_ID)) parameter.Value = pValues[UserDocumentsTd._DT_ID].DBToDecimal();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_USRDOC_NUMBER";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserDocumentsTd._USRDOC_NUMBER)) parameter.Value = pValues[UserDocumentsTd._USRDOC_NUMBER].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_USRDOC_INSTITUTION";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(UserDocumentsTd._USRDOC_INSTITUTION))
                    parameter.Value = pValues[UserDocumentsTd._USRDOC_INSTITUTION].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_USRDOC_CPF";
                parameter.Direction = ParameterDirection.Input;
                // The parameter P_USRDOC_CPF is fed from the _USRDOC_NUMBER_CPF key, so the key
                // name and the parameter name do not match here.
                if (pValues.ContainsKey(UserDocumentsTd._USRDOC_NUMBER_CPF)) parameter.Value = pValues[UserDocumentsTd._USRDOC_NUMBER_CPF].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                // P_EY_ID is the 31st parameter added, at index 30, and its direction is Output.
                // On success, its returned value becomes result.ReturnObject.
                parameter.ParameterName = "P_EY_ID";
                parameter.Direction = ParameterDirection.Output;
                if (pValues.ContainsKey(ElderlyTd._EY_ID)) parameter.Value = pValues[ElderlyTd._EY_ID].DBToDecimal();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_LA_ID";
                parameter.Direction = ParameterDirection.Input;
                // Inputs keyed by ElderlyTd resume after the output at index 30.
                if (pValues.ContainsKey(ElderlyTd._LA_ID)) parameter.Value = pValues[ElderlyTd._LA_ID].DBToDecimal();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_EY_REGISTRATIONNBR";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(ElderlyTd._EY_REGISTRATIONNBR)) parameter.Value = pValues[ElderlyTd._EY_REGISTRATIONNBR].DBToString();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                parameter.ParameterName = "P_EY_REGISTRATIONDATE";
                parameter.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(ElderlyTd._EY_REGISTRATIONDATE)) parameter.Value = pValues[ElderlyTd._EY_REGISTRATIONDATE].DBToDateTime();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //Saída para a ficha de cadastro
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                // P_USRUT_SEQNBR closes the list at index 34, making 35 parameters in all.
                parameter.ParameterName = "P_USRUT_SEQNBR";
                parameter.Direction = ParameterDirection.Output;
                if (pValues.ContainsKey(ElderlyTd._USRUT_SEQNBR)) parameter.Value = pValues[ElderlyTd._USRUT_SEQNBR].DBToDecimal();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                // Parameters are attached only once the list is complete. Inserting or reordering
                // one above shifts the fixed indexes 1, 2, 5 and 30 that are read below.
                lqQuery.Parameters.AddRange(lParameters);

                // After the procedure returns, outputs are read by position. Success requires
                // P_RESULT to read "0" and P_RESULT_MSG to be empty. A result of 0 with the
                // message "duplicate" still adds "duplicate" as an error, and a result of 3 with
                // no message adds an empty error message. P_EY_ID is copied to ReturnObject only
                // on success.
                lqQuery.ExecuteNonQueryProc();
                //atualizar no dataFieldCollection o id do usuário inserido
                if (!pValues.ContainsKey(UserTd._USR_ID))
                {
                    // When the caller gave no user id, the value written to P_USR_ID is stored as
                    // a string under UserTd._USR_ID. This runs before the result check, so the key
                    // is added even when the procedure then reports an error, and the caller's
                    // pValues reflects it.
                    pValues.Add(UserTd._USR_ID, lqQuery.Parameters[5].Value.ToString());
                }
                //verificar o resultado
                if (lqQuery.Parameters[1].Value.ToString() != "0" || lqQuery.Parameters[2].Value.ToString() != "") result.AddErrorMessage(lqQuery.Parameters[2].Value.ToString());
                else result.ReturnObject = lqQuery.Parameters[30].Value;
            }
            catch (Exception e)
            {
                // Any exception raised while building, executing or reading parameters is wrapped
                // in a SerializableException on the result. That includes an InvalidCastException
                // from the casts to OracleParameter.
                result.OperationException = new SerializableException(e);
            }

            // Callers must inspect the returned result for error messages or an
            // OperationException, because nothing raised inside the try escapes Save.
            return result;
        }
        /// <summary>
        /// Get all ElderlysBy Filter
        /// </summary>
        /// <param name="pConnInfo">The pConn information.</param>
        /// <param name="pFieldValues">The p field values.</param>
        /// <returns></returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // Passing 0 for both page and row count selects the unpaged branch of the overload
            // below.
            return List(pConnInfo, pFieldValues, 0, 0);
        }
        /// <summary>
        /// Filters by user id only, so any other keys in pFieldValues have no effect. pPage and
        /// pRowCount are passed straight to ExecuteDataTableProc unless both are zero.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            // Unlike in Save, the result is created without a table name or class name.
            OperationResult result = new OperationResult();
            List<IDataParameter> lParameters = new List<IDataParameter>();
            IDataParameter parameter;
            // The database is created from pConnInfo before the try. A failure here therefore
            // reaches the caller as an exception instead of being stored on the result.
            DataBase dbLocal = Instance.CreateDatabase(pConnInfo);

            try
            {
                // The select procedure takes the same three leading parameters as the insert, so
                // P_RESULT and P_RESULT_MSG again sit at indexes 1 and 2.
                SqlQuery lqQuery = new SqlQuery(dbLocal, "WADM_SELELDERLY");

                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = 15001;
                lParameters.Add(parameter);

                //adicionar o valor do resultado da operação
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                lParameters.Add(parameter);

                //adicionar o valor do resultado da operação
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 1000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                lParameters.Add(parameter);
                //parâmetros de entrada
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_USR_ID";
                parameter.Direction = ParameterDirection.Input;
                // With no _USR_ID key the filter is sent as NULL, and which rows that yields is
                // decided by the procedure.
                if (pFieldValues.ContainsKey(UserTd._USR_ID)) parameter.Value = pFieldValues[UserTd._USR_ID].DBToDecimal();
                else parameter.Value = DBNull.Value;
                lParameters.Add(parameter);

                //parâmetros de saída:
                parameter = lqQuery.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                // P_CUR, at index 4, is declared as a Cursor output and is the last parameter. No
                // code here reads it by index.
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                lParameters.Add(parameter);

                lqQuery.Parameters.AddRange(lParameters);

                // Both values zero means no paging. Any other pair, such as page 2 with row count
                // 0, takes the paged overload with the values exactly as given.
                if (pPage == 0 && pRowCount == 0) result.ReturnObject = lqQuery.ExecuteDataTableProc();
                else result.ReturnObject = lqQuery.ExecuteDataTableProc(pPage, pRowCount);
                // Unlike Save, only P_RESULT decides failure, so a message returned alongside a
                // result of "0" is not recorded. ReturnObject is already set at this point, so a
                // failed call can carry both the returned object and an error message.
                if (lqQuery.Parameters[1].Value.ToString() != "0") result.AddErrorMessage(lqQuery.Parameters[2].Value.ToString());
            }
            catch (Exception e)
            {
                // Exceptions from building parameters or from ExecuteDataTableProc are stored on
                // the result. ReturnObject keeps whatever it held when the exception was raised.
                result.OperationException = new SerializableException(e);
            }

            return result;
        }
        #endregion
    }
}
