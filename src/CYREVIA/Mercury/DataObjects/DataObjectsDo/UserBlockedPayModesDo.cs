/*
 * Writes and reads user pay-mode block records through two Oracle stored procedures, and reports
 * every outcome in an OperationResult instead of throwing. Save calls the add procedure inside the
 * caller's transaction. List builds its own database from connection info and calls the select
 * procedure, paged or not. Both build an ordered parameter list that starts with a procedure
 * version, a numeric result code and a result message. Both read the code and message back by
 * position after the call, so parameter order is part of the contract with each procedure. Fields
 * missing from the input collection are sent as DBNull.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIADataBase = CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using System.Data.OracleClient;



namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    /// <summary>
    /// Holds no fields, so calls share nothing except the transaction or connection info passed in.
    /// </summary>
    public static class UserBlockedPayModesDo 
    {
        #region Methods

        /// <summary>
        /// Método que realiza el proceso de crear o actualizar en base de datos los datos de un usuario bloqueado a excepciones del modos de pago
        /// </summary>
        /// <param name="pValues">DataFieldCollection con los valores a actualizar en base de datos</param>
        /// <param name="pTransaction">Transaccion a la base de datos</param>
        /// <returns>OperationResult con el resultado del procedimiento</returns>
        public static OperationResult Save(DataFieldCollection pValues, CYREVIADataBase.Transaction pTransaction)
        {
            //Creación del objeto de respuesta genérico
            OperationResult lOperationResult = new OperationResult(UserBlockedPayModesTd.TableName, "UserBlockedPayModesDo");
            // Reused for each parameter. Each block creates a new parameter object and reassigns
            // this variable before adding it, so entries already in the list keep their own
            // settings.
            IDataParameter lParam;

            //Creación de la lista de parámetros aplicando el formato de procedimientos almacenados de la nueva base de datos
            List<IDataParameter> lParameters = new List<IDataParameter>();
            CYREVIADataBase.SqlQuery lSqlQuery = null;


            // The database call runs only when the newly built result reports IsValid. Otherwise
            // the result is returned as built, and pTransaction is never touched.
            if (lOperationResult.IsValid)
            {
                try
                {
                    // Runs on the caller's transaction. Commit or rollback is left to the caller,
                    // because nothing in this method does either.
                    lSqlQuery = new CYREVIADataBase.SqlQuery(pTransaction, "WADM_ADD_USERBLOCKEDPAYMODES");

                    // Index 0, the procedure version sent on every call. It must stay first,
                    // because the checks after execution address parameters by position.
                    lParam = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_PROC_VERSION";
                    lParam.Direction = ParameterDirection.Input;
                    lParam.Value = "13001";
                    lParameters.Add(lParam);

                    lParam = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    // Index 1, the result code set by the procedure. The text "0" means success,
                    // and any other value makes the call an error.
                    lParam.ParameterName = "P_RESULT";
                    lParam.Direction = ParameterDirection.Output;
                    lParam.Value = 0;
                    lParameters.Add(lParam);

                    lParam = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParam).Size = 200;
                    // Index 2, the message that goes with a non-zero code. Size caps it at 200
                    // characters here, against 1000 in List.
                    lParam.ParameterName = "P_RESULT_MSG";
                    lParam.Direction = ParameterDirection.Output;
                    lParam.Value = string.Empty;
                    lParameters.Add(lParam);

                    lParam = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    // Index 3, an InputOutput id. The caller's id goes in, or DBNull when the
                    // collection has none. On success, the value the procedure leaves here becomes
                    // ReturnObject, so moving this parameter changes what Save returns.
                    lParam.ParameterName = "P_USRBPM_ID";
                    lParam.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(UserBlockedPayModesTd._USRBPM_ID))
                        lParam.Value = pValues[UserBlockedPayModesTd._USRBPM_ID].DBToDecimal();
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_USR_ID";
                    // Also InputOutput, but only index 3 is copied into the result after the call.
                    lParam.Direction = ParameterDirection.InputOutput;
                    if (pValues.ContainsKey(UserBlockedPayModesTd._USR_ID))
                        lParam.Value = pValues[UserBlockedPayModesTd._USR_ID].DBToDecimal();
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);


                    lParam = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_PM_CODE";
                    lParam.Direction = ParameterDirection.Input;
                    // Each optional field follows the same rule: it is read and converted when its
                    // key is present and sent as DBNull otherwise. An omitted field therefore
                    // reaches the procedure as null rather than as zero or an empty string.
                    if (pValues.ContainsKey(UserBlockedPayModesTd._PM_CODE))
                        lParam.Value = pValues[UserBlockedPayModesTd._PM_CODE].DBToDecimal();
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_USRBPM_INCLUDEDDATE";
                    lParam.Direction = ParameterDirection.Input;
                    // Dates pass through DBToDateTime, and operator and user fields pass through
                    // ToString, so the collection may hold any value those conversions accept.
                    if (pValues.ContainsKey(UserBlockedPayModesTd._USRBPM_INCLUDEDDATE))
                        lParam.Value = pValues[UserBlockedPayModesTd._USRBPM_INCLUDEDDATE].DBToDateTime();
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    lParam.ParameterName = "P_USRBPM_INCLUDEDOPERATOR";
                    lParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(UserBlockedPayModesTd._USRBPM_INCLUDEDOPERATOR))
                        lParam.Value = pValues[UserBlockedPayModesTd._USRBPM_INCLUDEDOPERATOR].ToString();
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_USRBPM_EXCLUDEDDATE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(UserBlockedPayModesTd._USRBPM_EXCLUDEDDATE))
                        lParam.Value = pValues[UserBlockedPayModesTd._USRBPM_EXCLUDEDDATE].DBToDateTime();
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    lParam.ParameterName = "P_USRBPM_EXCLUDEDOPERATOR";
                    lParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(UserBlockedPayModesTd._USRBPM_EXCLUDEDOPERATOR))
                        lParam.Value = pValues[UserBlockedPayModesTd._USRBPM_EXCLUDEDOPERATOR].ToString();
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.Char;
                    // Status is sent as Char here, while List sends the same field as VarChar.
                    lParam.ParameterName = "P_USRBPM_STATUS";
                    lParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(UserBlockedPayModesTd._USRBPM_STATUS))
                        lParam.Value = pValues[UserBlockedPayModesTd._USRBPM_STATUS].ToString();
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_USRBPM_REGDATE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(UserBlockedPayModesTd._USRBPM_REGDATE))
                        lParam.Value = pValues[UserBlockedPayModesTd._USRBPM_REGDATE].DBToDateTime();
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    lParam.ParameterName = "P_USRBPM_REGUSER";
                    lParam.Direction = ParameterDirection.Input;
                    if (pValues.ContainsKey(UserBlockedPayModesTd._USRBPM_REGUSER))
                        lParam.Value = pValues[UserBlockedPayModesTd._USRBPM_REGUSER].ToString();
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSqlQuery.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.Number;
                    lParam.ParameterName = "P_FL_UPDONLYSTATUS";
                    lParam.Direction = ParameterDirection.Input;
                    // Unlike every other field, this flag is read without a ContainsKey check, so
                    // callers must always include it. Any exception from the lookup or the
                    // conversion is caught below and stored on the result, and then no database
                    // call is made.
                    lParam.Value = pValues[UserBlockedPayModesTd._FL_UPDONLYSTATUS].DBToDecimal();
                    lParameters.Add(lParam);



                    // All parameters are added in one batch after they are built, keeping list
                    // order, which the positional reads after execution depend on.
                    lSqlQuery.Parameters.AddRange(lParameters);

                    // Output values exist only after this call. Afterwards, a code other than "0"
                    // adds the index 2 message as an error and leaves ReturnObject unset, and code
                    // "0" returns the index 3 id. For example, code "3" with message "X" gives an
                    // error result holding "X" and no id.
                    lSqlQuery.ExecuteNonQueryProc();

                    // Si el resultado del procedimiento es diferente de 0 el mensaje de error
                    // es el parametro 2 de la lista de parametros.
                    if (lSqlQuery.Parameters[1].Value.ToString() != "0")
                        lOperationResult.AddErrorMessage(lSqlQuery.Parameters[2].Value.ToString());
                    else
                        //El identificador del usuario bloqueado es el parámetro 3 de la lista
                        lOperationResult.ReturnObject = lSqlQuery.Parameters[3].Value;

                }
                catch (Exception ex)
                {

                    // Failures while building parameters or executing are stored rather than
                    // rethrown. Callers must therefore check OperationException as well as the
                    // error messages.
                    lOperationResult.OperationException = new SerializableException(ex);
                }
            }

            // Single exit. The caller gets a result holding an id, an error message, an exception,
            // or nothing beyond its initial state when IsValid was false.
            return lOperationResult;
        }

        
        #endregion

        #region Methods

       

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
        {
            // Unpaged shortcut. A page and row count of 0 select the plain ExecuteDataTableProc
            // call in the overload below.
            return List(pConnInfo, pFieldValues, 0, 0);
        }

        /// <summary>
        /// Método que realiza el proceso de recuperar de base de datos los datos de los usuarios bloqueados para excepciones del modo de pago filtrando por los campos indicados
        /// </summary>
        /// <param name="pFieldValues">DataFieldCollection con los campos a filtrar</param>
        /// <param name="pPage">Página de la que mostrar los resultados</param>
        /// <param name="pRowCount">Número de resultados</param>
        /// <returns>OperationResult con el resultado del procedimiento</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            //Creación del objeto de respuesta genérico
            OperationResult lOperationResult = new OperationResult();
            //Creación de la lista de parámetros aplicando el formato de procedimientos almacenados de numeradores
            List<IDataParameter> lParameters = new List<IDataParameter>();
            // Starting values for the code and message outputs. The procedure's actual code and
            // message are read from the parameters afterwards, not from these locals.
            int lRes = 0;
            string lMsg = string.Empty;
            // Starting value for the cursor output, which stays null here. The table returned by
            // ExecuteDataTableProc, not this variable, is what becomes ReturnObject.
            CYREVIADataBase.Data lData = null;
            // Built from pConnInfo, so the select runs outside any caller transaction. This call
            // sits before the try, so a failure here reaches the caller as an exception instead of
            // being stored on the result.
            CYREVIADataBase.DataBase lDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {

                // Unlike Save, there is no IsValid gate, so the select procedure is always
                // prepared.
                CYREVIADataBase.SqlQuery lSqlQuery = new CYREVIADataBase.SqlQuery(lDataBase, "WADM_SEL_USERBLOCKEDPAYMODES");

                // Same positional layout as Save: version at index 0, code at index 1, message at
                // index 2 (up to 1000 characters here).
                IDataParameter lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_PROC_VERSION";
                lParam.Direction = ParameterDirection.Input;
                lParam.Value = "13001";
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_RESULT";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = lRes;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lParam).Size = 1000;
                lParam.ParameterName = "P_RESULT_MSG";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = lMsg;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_PM_CODE";
                lParam.Direction = ParameterDirection.Input;
                // Each filter key that is present is sent with its converted value, and each
                // absent key is sent as DBNull.
                if (pFieldValues.ContainsKey(UserBlockedPayModesTd._PM_CODE))
                    lParam.Value = pFieldValues[UserBlockedPayModesTd._PM_CODE].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_USR_ID";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UserBlockedPayModesTd._USR_ID))
                    lParam.Value = pFieldValues[UserBlockedPayModesTd._USR_ID].DBToDecimal();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_USR_NAME";
                lParam.Direction = ParameterDirection.Input;
                // The name and document-number filters are looked up under UserTd and
                // UserDocumentsTd keys. Callers must fill the collection with those field names,
                // not this table's.
                if (pFieldValues.ContainsKey(UserTd._USR_NAME))
                    lParam.Value = pFieldValues[UserTd._USR_NAME].ToString();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_USRDOC_NUMBER";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UserDocumentsTd._USRDOC_NUMBER))
                    lParam.Value = pFieldValues[UserDocumentsTd._USRDOC_NUMBER].ToString();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                lParam.ParameterName = "P_USRBPM_STATUS";
                lParam.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UserBlockedPayModesTd._USRBPM_STATUS))
                    lParam.Value = pFieldValues[UserBlockedPayModesTd._USRBPM_STATUS].ToString();
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSqlQuery.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Cursor;
                // Cursor output placed last, after all filters. It carries the selected rows back
                // to ExecuteDataTableProc.
                lParam.ParameterName = "P_CUR";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = lData;
                lParameters.Add(lParam);


                // After execution, only the code "1" counts as failure, and any other value, such
                // as "2", adds no error message. The table is assigned before this check, so an
                // error result can still carry rows.
                lSqlQuery.Parameters.AddRange(lParameters);

                // Paging is used unless both values are 0. For example, (0, 0) takes the unpaged
                // call, while (2, 0) and (0, 20) both go to the paged overload with those exact
                // values.
                if (pPage == 0 && pRowCount == 0)
                    lOperationResult.ReturnObject = lSqlQuery.ExecuteDataTableProc();
                else
                    lOperationResult.ReturnObject = lSqlQuery.ExecuteDataTableProc(pPage, pRowCount);


                // Si el resultado del procedimiento es 1 el mensaje de error
                // es el parametro 2 de la lista de parametros.
                if (lSqlQuery.Parameters[1].Value.ToString() == "1")
                    lOperationResult.AddErrorMessage(lSqlQuery.Parameters[2].Value.ToString());

            }
            catch (Exception ex)
            {

                // If execution throws, ReturnObject stays unset and only the wrapped exception is
                // kept.
                lOperationResult.OperationException = new SerializableException(ex);
            }

            // Returned on every path inside the try and catch, so callers always check both the
            // error messages and OperationException.
            return lOperationResult;
        }

       
        #endregion
    }
}
