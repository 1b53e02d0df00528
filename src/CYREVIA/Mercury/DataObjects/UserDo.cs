/*
 * Runs user and card-batch database operations against Oracle stored procedures and table
 * commands, and reports every outcome through an OperationResult rather than by throwing from
 * inside the try blocks. Each procedure method follows the same path: create typed Oracle
 * parameters, collect them in a local list, add them to a SqlQuery in one AddRange call, execute,
 * then read P_RESULT and P_RESULT_MSG back by positions 1 and 2. Insert, Update and Delete instead
 * validate a DataFieldCollection and build InsertCommand or UpdateCommand objects from its keys.
 * Methods that take a ConnectionInfo create their own DataBase, while those taking a Transaction
 * run their query or command on that caller-owned object. No state is shared between calls.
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
    /// Declares no fields, so each call builds its own parameters, query and result objects, and
    /// calls can run in any order without affecting each other.
    /// </summary>
    public static class UserDo
    {
        /// <summary>
        /// Método que valida os campos para inserção
        /// </summary>
        /// <param name="pValues">Coleção com campos e valores para validação</param>
        /// <param name="pResult">Objeto com o resultado da validação</param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Conversion is checked before the required fields, and every check writes into the
            // same pResult. Insert reads lreturn.IsValid right after this returns, so these calls
            // are all that stand between creating the result and deciding whether to insert.
            GenericDataObject.ValidateConversion(pValues, pResult);
            // Four columns are required: name, status, registration date and registration user.
            // _USR_ID is not among them because Insert adds it from the sequence only after
            // validation has passed.
            GenericDataObject.ValidateRequired(UserTd._USR_NAME, pValues, pResult);
            GenericDataObject.ValidateRequired(UserTd._USR_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(UserTd._USR_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(UserTd._USR_REGUSER, pValues, pResult);
        }

        /// <summary>
        /// Método que valida os campos para update
        /// </summary>
        /// <param name="pValues">Coleção com campos e valores para validação</param>
        /// <param name="pResult">Objeto com o resultado da validação</param>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            // Update checks only conversion and requires no fields, so a collection holding just
            // the id and the columns being changed gets past this step.
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        /// <summary>
		/// Método que lista Usuario de acordo com os filtros informados (Se PRows for menor que 1 retorna todos os dados)
		/// </summary>
		/// <param name="pConnInfo">Informações de conexão</param>
		/// <param name="pFieldValues">Coleção com filtro da consulta</param>
		/// <returns>Objeto do resultado da consulta</returns>
		public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
		{
            // Passing 0 for both page and row count selects the unpaged ExecuteDataTableProc
            // branch in the overload below.
            return List(pConnInfo, pFieldValues, 0, 0);
        }

        /// <summary>
        /// Método que lista Usuarios pelo PROC_WADM_SEL_USERS
        /// </summary>
        /// <param name="pConnInfo">Informações de conexão</param>
        /// <param name="pFieldValues">Coleção com filtro da consulta</param>
        /// <returns>Objeto do resultado da consulta</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues, int pPage, int pRowCount)
        {
            // Starts with no error message or exception. ReturnObject is filled with the result
            // table later, whether or not the procedure reports an error.
            OperationResult lreturn = new OperationResult();
            // Parameters are gathered here in the order of the Add calls and added to the query in
            // one step. That order decides which positions the checks on P_RESULT and P_RESULT_MSG
            // read later.
            List<IDataParameter> lparameters = new List<IDataParameter>();

            // The DataBase is created before the try block, so an exception from CreateDatabase
            // reaches the caller directly instead of ending up in OperationException.
            DataBase ldb = Instance.CreateDatabase(pConnInfo);
            try
            {
                // The query is bound to the database object created above and names the procedure
                // to call; it is run as a procedure further down.
                SqlQuery lQuery = new SqlQuery(ldb, "WADM_SEL_USERS");

                // First parameter, position 0. Its fixed value is sent to the procedure as
                // P_PROC_VERSION, and each method in this class sets its own value.
                IDataParameter lparamVersion = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamVersion).OracleType = OracleType.Number;
                lparamVersion.ParameterName = "P_PROC_VERSION";
                lparamVersion.Direction = ParameterDirection.Input;
                lparamVersion.Value = 15001;
                lparameters.Add(lparamVersion);

                // Position 1. It is written by the procedure and read back after execution, and
                // any value other than "0" is treated as an error.
                IDataParameter lparamResult = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResult).OracleType = OracleType.Number;
                lparamResult.ParameterName = "P_RESULT";
                lparamResult.Direction = ParameterDirection.Output;
                lparameters.Add(lparamResult);

                // Position 2, holding the procedure's message. As an output string it needs a
                // Size, so the provider sets aside room for up to 1000 characters of returned
                // text.
                IDataParameter lparamResultMsg = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResultMsg).OracleType = OracleType.VarChar;
                ((OracleParameter)lparamResultMsg).Size = 1000;
                lparamResultMsg.ParameterName = "P_RESULT_MSG";
                lparamResultMsg.Direction = ParameterDirection.Output;
                lparameters.Add(lparamResultMsg);

                IDataParameter lparamUserId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamUserId).OracleType = OracleType.Number;
                lparamUserId.ParameterName = "P_USR_ID";
                lparamUserId.Direction = ParameterDirection.Input;
                // ContainsKey decides between sending a converted value and DBNull. A key that is
                // absent from pFieldValues becomes DBNull, and a present key goes through
                // DBToDecimal whatever value it holds.
                if (pFieldValues.ContainsKey(UserTd._USR_ID))
                    lparamUserId.Value = pFieldValues[UserTd._USR_ID].DBToDecimal();
                else
                    lparamUserId.Value = DBNull.Value;
                lparameters.Add(lparamUserId);

                IDataParameter lparamName = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamName).OracleType = OracleType.VarChar;
                lparamName.ParameterName = "P_USR_NAME";
                lparamName.Direction = ParameterDirection.Input;
                // Same pattern as the id: only a name present in pFieldValues is sent, converted
                // with DBToString, and otherwise DBNull.
                if (pFieldValues.ContainsKey(UserTd._USR_NAME))
                    lparamName.Value = pFieldValues[UserTd._USR_NAME].DBToString();
                else
                    lparamName.Value = DBNull.Value;
                lparameters.Add(lparamName);

                IDataParameter lparamNameFather = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamNameFather).OracleType = OracleType.VarChar;
                lparamNameFather.ParameterName = "P_USR_NAMEFATHER";
                lparamNameFather.Direction = ParameterDirection.Input;
                // Each optional text filter below repeats the pattern. For example, a collection
                // holding only _USR_NAME sends that name and DBNull for the father's name, birth
                // date, mother's name and document number.
                if (pFieldValues.ContainsKey(UserTd._USR_NAMEFATHER))
                    lparamNameFather.Value = pFieldValues[UserTd._USR_NAMEFATHER].DBToString();
                else
                    lparamNameFather.Value = DBNull.Value;
                lparameters.Add(lparamNameFather);

                IDataParameter lparamBirthDate = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamBirthDate).OracleType = OracleType.DateTime;
                lparamBirthDate.ParameterName = "P_USR_BIRTHDATE";
                lparamBirthDate.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UserTd._USR_BIRTHDATE))
                    lparamBirthDate.Value = pFieldValues[UserTd._USR_BIRTHDATE].DBToString();
                else
                    lparamBirthDate.Value = DBNull.Value;
                lparameters.Add(lparamBirthDate);

                IDataParameter lparamNameMother = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamNameMother).OracleType = OracleType.VarChar;
                lparamNameMother.ParameterName = "P_USR_NAMEMOTHER";
                lparamNameMother.Direction = ParameterDirection.Input;
                if (pFieldValues.ContainsKey(UserTd._USR_NAMEMOTHER))
                    lparamNameMother.Value = pFieldValues[UserTd._USR_NAMEMOTHER].DBToString();
                else
                    lparamNameMother.Value = DBNull.Value;
                lparameters.Add(lparamNameMother);

                IDataParameter lparamNumberDoc = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamNumberDoc).OracleType = OracleType.VarChar;
                lparamNumberDoc.ParameterName = "P_USRDOC_NUMBER";
                lparamNumberDoc.Direction = ParameterDirection.Input;
                // The document number key comes from UserDocumentsTd, not UserTd, so callers must
                // put this filter into pFieldValues under that table definition's field for it to
                // be found.
                if (pFieldValues.ContainsKey(UserDocumentsTd._USRDOC_NUMBER))
                    lparamNumberDoc.Value = pFieldValues[UserDocumentsTd._USRDOC_NUMBER].DBToString();
                else
                    lparamNumberDoc.Value = DBNull.Value;
                lparameters.Add(lparamNumberDoc);

                //cursor
                IDataParameter lparamCursor = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamCursor).OracleType = OracleType.Cursor;
                // Output cursor, the last of the 10 parameters (positions 0 to 9).
                // ExecuteDataTableProc turns the rows it returns into the DataTable stored as
                // ReturnObject.
                lparamCursor.ParameterName = "P_CUR";
                lparamCursor.Direction = ParameterDirection.Output;
                lparameters.Add(lparamCursor);

                // From here the query's positions match the Add order above: 0 is the version, 1
                // is P_RESULT and 2 is P_RESULT_MSG.
                lQuery.Parameters.AddRange(lparameters);

                // Paging is used when either value is non-zero. For example, pPage 0 with
                // pRowCount 20 still takes the paged overload, and only 0 and 0 together return
                // every row.
                if (pPage == 0 && pRowCount == 0)
                    lreturn.ReturnObject = lQuery.ExecuteDataTableProc();
                else
                    lreturn.ReturnObject = lQuery.ExecuteDataTableProc(pPage, pRowCount);

                // P_RESULT is compared as text with "0". On any other value the procedure's
                // message becomes an error message, while the table already stored in ReturnObject
                // is kept.
                if (lQuery.Parameters[1].Value.ToString() != "0")
                    lreturn.AddErrorMessage(lQuery.Parameters[2].Value.ToString());

            }
            catch (Exception ex)
            {
                // Any exception from building or executing the query is wrapped and stored rather
                // than rethrown, so callers must check the result object.
                lreturn.OperationException = new SerializableException(ex);
            }
            return lreturn;
        }

        /// <summary>
        /// Método para inserção de Usuario
        /// </summary>
        /// <param name="pValues">Coleção de campos para update</param>
        /// <param name="pTransaction">Objeto transação</param>
        /// <returns>Código do objeto inserido</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            // The result is labelled with the user table name, unlike the procedure methods, which
            // use the parameterless constructor.
            OperationResult lreturn = new OperationResult(UserTd.TableName, "Users");
            // Validation runs outside the try block, so an exception thrown while validating
            // reaches the caller instead of being stored in OperationException.
            ValidateInsert(pValues, lreturn);
            if (lreturn.IsValid)
            {
                try
                {
                    // The command targets the user table and is filled with one field per key in
                    // pValues after the id has been added.
                    InsertCommand lInsertCommand = new InsertCommand(UserTd.TableName);

                    lreturn.Trace("UsersDo: Pegando Sequence");
                    // The next id is taken through pConnInfo rather than pTransaction, using the
                    // id column's name to choose the sequence.
                    decimal lUserId = DataBaseSequence.GetNextSequencesControl(pConnInfo, UserTd._USR_ID.Name);

                    lreturn.Trace("UserDo: Adicionando campos ao objeto de insert");
                    // This adds the new id to the caller's own collection, so after the call
                    // pValues also holds _USR_ID, even when the insert later fails.
                    pValues.Add(UserTd._USR_ID, lUserId);

                    // Every key, including the id added above, becomes an insert field. The
                    // column's DBType is converted to ItemType by its integer value, so the two
                    // enums must number their members alike.
                    foreach (DataField lCol in pValues.Keys)
                    {
                        lInsertCommand.Fields.Add(lCol.Name, pValues[lCol], (ItemType)((int)lCol.DBType));
                    }

                    lreturn.Trace("UserDo: Executando o Insert");

                    // The insert runs on the caller's transaction object, so this method neither
                    // commits nor rolls anything back.
                    lInsertCommand.Execute(pTransaction);

                    // ReturnObject is set only after Execute returns. If Execute throws, the
                    // caller gets no id in the result, though pValues still holds the one that was
                    // drawn.
                    lreturn.ReturnObject = lUserId;
                }
                catch (Exception ex)
                {
                    lreturn.OperationException = new SerializableException(ex);
                }
            }
            return lreturn;
        }

        /// <summary>
        /// Método para atualizar um Único Usuario
        /// </summary>
        /// <param name="pTransaction">Objeto transação</param>
        /// <param name="pValues">Coleção de campos do Usuario para update</param>       
        /// <returns>Objeto com o resultado da validação</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Same labelled result as Insert, but the only check before the update is the
            // conversion check.
            OperationResult lreturn = new OperationResult(UserTd.TableName, "Users");
            ValidateUpdate(pValues, lreturn);
            if (lreturn.IsValid)
            {
                try
                {
                    // One UPDATE is built on the user table. The id column goes into its
                    // conditions and every other key becomes a SET field.
                    UpdateCommand lUpdatePerCommand = new UpdateCommand(UserTd.TableName);

                    // The condition text names the id column twice: once as the column and once
                    // after the << marker. The Conditions entry added in the loop uses that same
                    // column name.
                    lUpdatePerCommand.Condition = string.Format(" WHERE {0} = <<{0} ", UserTd._USR_ID.Name);

                    // Keys are split by comparing column names. For example, a collection with
                    // _USR_ID, _USR_NAME and _USR_STATUS yields one condition and two SET fields.
                    foreach (DataField lCol in pValues.Keys)
                    {
                        //Se a coluna for PK, define no condition
                        if (lCol.Name == UserTd._USR_ID.Name)
                        {
                            // Only the key whose name equals the id column's name goes here. If
                            // pValues has no _USR_ID, no condition entry is added at all.
                            lUpdatePerCommand.Conditions.Add(lCol.Name, pValues[lCol], (ItemType)((int)lCol.DBType));
                        }
                        else //Se não, define no Fields (SET)
                        {
                            // The same integer-value cast from DBType to ItemType as in Insert is
                            // applied to each SET column.
                            lUpdatePerCommand.Fields.Add(lCol.Name, pValues[lCol], (ItemType)((int)lCol.DBType));
                        }
                    }

                    lreturn.Trace("UserDo: Executando o Update");

                    // Runs on the caller's transaction. No ReturnObject is set, so success shows
                    // only as a result without messages or exception.
                    lUpdatePerCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lreturn.OperationException = new SerializableException(ex);
                }
            }
            return lreturn;
        }

        /// <summary>
        /// Método para excluir Usuario
        /// </summary>
        /// <param name="pTransaction">Objeto transação (Para efetuar em transação alterar o Server para .CYREVIA.Farramework.CommonData)</param>
        /// <param name="pValues">Coleção de campos para Delete</param>
        /// <returns>Objeto com o resultado da validação</returns>
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Built the same way as in Insert and Update, but no validation call follows before
            // IsValid is tested.
            OperationResult lreturn = new OperationResult(UserTd.TableName, "Users");

            if (lreturn.IsValid)
            {
                try
                {
                    // An UpdateCommand is used, so the row stays in the table and only the status
                    // column changes.
                    UpdateCommand lUpdateCommand = new UpdateCommand(UserTd.TableName);

                    // The WHERE text uses the same << form as Update, keyed on the id column.
                    lUpdateCommand.Condition = string.Format(" WHERE {0} = <<{0} ", UserTd._USR_ID.Name);
                    // pValues must hold _USR_ID. The lookup happens inside the try block, so any
                    // exception it raises is stored in OperationException.
                    lUpdateCommand.Conditions.Add(UserTd._USR_ID.Name, pValues[UserTd._USR_ID], (ItemType)((int)UserTd._USR_ID.DBType));

                    // Seta o campo USR_STATUS com I (inativo)
                    lUpdateCommand.Fields.Add(UserTd._USR_STATUS.Name, "I", ItemType.String);

                    lreturn.Trace("UserDo: Executando o Delete");

                    // Runs on the caller's transaction. Like Update, it reports success only
                    // through the absence of messages and exceptions.
                    lUpdateCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lreturn.OperationException = new SerializableException(ex);
                }
            }
            return lreturn;
        }

        /// <summary>
        /// Returns, as a DataTable in ReturnObject, the rows from the card batch preview procedure
        /// for the given filters, using a DataBase opened from pConnInfo.
        /// </summary>
        public static OperationResult PreviewBatch(ConnectionInfo pConnInfo, string pTranType, int? pCitId, DateTime? pBeginPeriod, DateTime? pEndPeriod, string pLetters, int pUserTypeId, int? pPrlId)
        {
            OperationResult lreturn = new OperationResult();
            List<IDataParameter> lparameters = new List<IDataParameter>();
            string lret = String.Empty;
            // Created before the try block, so a failure here reaches the caller rather than the
            // result object.
            DataBase ldb =  Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery lQuery = new SqlQuery(ldb, "WADM_SEL_CARDBATCHPREVIEW");

                IDataParameter lparamVersion = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamVersion).OracleType = OracleType.UInt32;
                lparamVersion.ParameterName = "P_PROC_VERSION";
                lparamVersion.Direction = ParameterDirection.Input;
                lparamVersion.Value = 17001;
                lparameters.Add(lparamVersion);

                IDataParameter lparamResult = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResult).OracleType = OracleType.UInt32;
                lparamResult.ParameterName = "P_RESULT";
                lparamResult.Direction = ParameterDirection.Output;
                // This starting value applies before execution; after the call the position 1
                // value is what the check at the end reads.
                lparamResult.Value = 0;
                lparameters.Add(lparamResult);

                IDataParameter lparamResultMsg = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResultMsg).OracleType = OracleType.VarChar;
                ((OracleParameter)lparamResultMsg).Size = 1000;
                lparamResultMsg.ParameterName = "P_RESULT_MSG";
                lparamResultMsg.Direction = ParameterDirection.Output;
                // lret is the empty string set above. The procedure's own text is read back from
                // position 2 after execution.
                lparamResultMsg.Value = lret;
                lparameters.Add(lparamResultMsg);

                IDataParameter lparamTranType = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamTranType).OracleType = OracleType.VarChar;
                lparamTranType.ParameterName = "P_TRANTYPE";
                lparamTranType.Direction = ParameterDirection.Input;
                // pTranType is sent as given, with no null or empty check.
                lparamTranType.Value = pTranType;
                lparameters.Add(lparamTranType);

                IDataParameter lparamCitId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamCitId).OracleType = OracleType.Number;
                lparamCitId.ParameterName = "P_CIT_ID";
                lparamCitId.Direction = ParameterDirection.Input;
                // A null city id is sent as DBNull, and any other value is sent as the nullable
                // int itself.
                if (pCitId != null)
                    lparamCitId.Value = pCitId;
                else
                    lparamCitId.Value = DBNull.Value;
                lparameters.Add(lparamCitId);

                IDataParameter lparamBeginPeriod = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamBeginPeriod).OracleType = OracleType.DateTime;
                lparamBeginPeriod.ParameterName = "P_BEGIN_PERIOD";
                lparamBeginPeriod.Direction = ParameterDirection.Input;
                // The begin date is compared with DateTime.MinValue: passing DateTime.MinValue
                // sends DBNull, and any other date is sent as given.
                if (pBeginPeriod != DateTime.MinValue)
                    lparamBeginPeriod.Value = pBeginPeriod;
                else
                    lparamBeginPeriod.Value = DBNull.Value;
                lparameters.Add(lparamBeginPeriod);

                IDataParameter lparamEndPeriod = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamEndPeriod).OracleType = OracleType.DateTime;
                lparamEndPeriod.ParameterName = "P_END_PERIOD";
                lparamEndPeriod.Direction = ParameterDirection.Input;
                // Same MinValue rule as the begin date.
                if (pEndPeriod != DateTime.MinValue)
                    lparamEndPeriod.Value = pEndPeriod;
                else
                    lparamEndPeriod.Value = DBNull.Value;
                lparameters.Add(lparamEndPeriod);

                IDataParameter lparamLetters = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamLetters).OracleType = OracleType.VarChar;
                lparamLetters.ParameterName = "P_REGEX_LETTER";
                lparamLetters.Direction = ParameterDirection.Input;
                // Unlike InsertPreviewCards and GenerateCardBatch, an empty or null pLetters is
                // sent as given rather than being turned into DBNull.
                lparamLetters.Value = pLetters;
                lparameters.Add(lparamLetters);

                IDataParameter lparamUTId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamUTId).OracleType = OracleType.Number;
                lparamUTId.ParameterName = "P_UT_ID";
                lparamUTId.Direction = ParameterDirection.Input;
                // pUserTypeId is not nullable, so a value is always sent, including 0.
                lparamUTId.Value = pUserTypeId;
                lparameters.Add(lparamUTId);

                // The cursor is added before P_PRL_ID, putting the cursor at position 9 and
                // P_PRL_ID at 10. Only positions 1 and 2 are read back, so this order affects
                // nothing read here.
                IDataParameter lparamCur = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamCur).OracleType = OracleType.Cursor;
                lparamCur.ParameterName = "P_CURSOR";
                lparamCur.Direction = ParameterDirection.Output;
                lparameters.Add(lparamCur);

                IDataParameter lparamPRLId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPRLId).OracleType = OracleType.Number;
                lparamPRLId.ParameterName = "P_PRL_ID";
                lparamPRLId.Direction = ParameterDirection.Input;
                // A null profile id becomes DBNull.
                if (pPrlId != null)
                    lparamPRLId.Value = pPrlId;
                else
                    lparamPRLId.Value = DBNull.Value;
                lparameters.Add(lparamPRLId);

                lQuery.Parameters.AddRange(lparameters);

                // The whole cursor result is loaded without paging.
                lreturn.ReturnObject = lQuery.ExecuteDataTableProc();

                // The same "0" text check as in List. An error message is added while the table
                // already loaded stays in ReturnObject.
                if (lQuery.Parameters[1].Value.ToString() != "0")
                    lreturn.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                lreturn.OperationException = new SerializableException(ex);
            }
            return lreturn;
        }

        /// <summary>
        /// Calls the delivery protocol procedure with a single text argument and returns its cursor
        /// rows as a DataTable in ReturnObject.
        /// </summary>
        public static OperationResult DeliveryProtocolStudent(ConnectionInfo pConnInfo, string pUsrIds)
        {
            OperationResult lreturn = new OperationResult();
            List<IDataParameter> lparameters = new List<IDataParameter>();
            string lret = String.Empty;
            // Created outside the try block, as in the other ConnectionInfo-based methods.
            DataBase ldb = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery lQuery = new SqlQuery(ldb, "WADM_SEL_STDDELIVERYPROTOCOL");

                IDataParameter lparamVersion = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamVersion).OracleType = OracleType.UInt32;
                lparamVersion.ParameterName = "P_PROC_VERSION";
                lparamVersion.Direction = ParameterDirection.Input;
                lparamVersion.Value = 15001;
                lparameters.Add(lparamVersion);

                IDataParameter lparamResult = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResult).OracleType = OracleType.UInt32;
                lparamResult.ParameterName = "P_RESULT";
                lparamResult.Direction = ParameterDirection.Output;
                lparamResult.Value = 0;
                lparameters.Add(lparamResult);

                IDataParameter lparamResultMsg = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResultMsg).OracleType = OracleType.VarChar;
                ((OracleParameter)lparamResultMsg).Size = 1000;
                lparamResultMsg.ParameterName = "P_RESULT_MSG";
                lparamResultMsg.Direction = ParameterDirection.Output;
                lparamResultMsg.Value = lret;
                lparameters.Add(lparamResultMsg);

                IDataParameter lparamRegExUsrId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamRegExUsrId).OracleType = OracleType.VarChar;
                lparamRegExUsrId.ParameterName = "P_REGEXUSRID";
                lparamRegExUsrId.Direction = ParameterDirection.Input;
                // pUsrIds is passed through unchanged, and a null or empty value is not converted
                // to DBNull here.
                lparamRegExUsrId.Value = pUsrIds;
                lparameters.Add(lparamRegExUsrId);

                IDataParameter lparamCursor = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamCursor).OracleType = OracleType.Cursor;
                lparamCursor.ParameterName = "P_CURSOR";
                lparamCursor.Direction = ParameterDirection.Output;
                // The cursor is the last parameter, at position 4.
                lparameters.Add(lparamCursor);

                lQuery.Parameters.AddRange(lparameters);

                // Loads all rows, then checks P_RESULT at position 1 as in the other procedure
                // calls.
                lreturn.ReturnObject = lQuery.ExecuteDataTableProc();

                if (lQuery.Parameters[1].Value.ToString() != "0")
                    lreturn.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                lreturn.OperationException = new SerializableException(ex);
            }
            return lreturn;
        }

        /// <summary>
        /// Runs the preview-card insert procedure on the caller's transaction with the same filters
        /// as PreviewBatch plus hot-list reason, registering user and user ids. It returns no data
        /// and reports only messages and exceptions.
        /// </summary>
        public static OperationResult InsertPreviewCards(Transaction pTransaction, string pTranType, int? pCitId, DateTime? pBeginPeriod, DateTime? pEndPeriod, string pLetters, int? pHotListReasonId, int pUserTypeId, string pUsrIds, string pRegUser, int? pPrlId)
        {
            OperationResult lreturn = new OperationResult();
            List<IDataParameter> lparameters = new List<IDataParameter>();
            string lret = String.Empty;
            try
            {
                // No DataBase is created here. The query is built from pTransaction, which the
                // caller supplies and keeps.
                SqlQuery lQuery = new SqlQuery(pTransaction, "WADM_INS_PREVIEWCARD");

                IDataParameter lparamVersion = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamVersion).OracleType = OracleType.UInt32;
                lparamVersion.ParameterName = "P_PROC_VERSION";
                lparamVersion.Direction = ParameterDirection.Input;
                lparamVersion.Value = 17001;
                lparameters.Add(lparamVersion);

                IDataParameter lparamResult = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResult).OracleType = OracleType.UInt32;
                lparamResult.ParameterName = "P_RESULT";
                lparamResult.Direction = ParameterDirection.Output;
                lparamResult.Value = 0;
                lparameters.Add(lparamResult);

                IDataParameter lparamResultMsg = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResultMsg).OracleType = OracleType.VarChar;
                ((OracleParameter)lparamResultMsg).Size = 4000;
                lparamResultMsg.ParameterName = "P_RESULT_MSG";
                lparamResultMsg.Direction = ParameterDirection.Output;
                lparamResultMsg.Value = lret;
                lparameters.Add(lparamResultMsg);

                IDataParameter lparamTranType = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamTranType).OracleType = OracleType.VarChar;
                lparamTranType.ParameterName = "P_TRANTYPE";
                lparamTranType.Direction = ParameterDirection.Input;
                lparamTranType.Value = pTranType;
                lparameters.Add(lparamTranType);

                IDataParameter lparamCitId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamCitId).OracleType = OracleType.Number;
                lparamCitId.ParameterName = "P_CIT_ID";
                lparamCitId.Direction = ParameterDirection.Input;

                // Same null-to-DBNull rule as in PreviewBatch.
                if (pCitId != null)
                    lparamCitId.Value = pCitId;
                else
                    lparamCitId.Value = DBNull.Value;
                lparameters.Add(lparamCitId);

                IDataParameter lparamBeginPeriod = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamBeginPeriod).OracleType = OracleType.DateTime;
                lparamBeginPeriod.ParameterName = "P_BEGIN_PERIOD";
                lparamBeginPeriod.Direction = ParameterDirection.Input;

                // Same DateTime.MinValue rule as in PreviewBatch.
                if (pBeginPeriod != DateTime.MinValue)
                    lparamBeginPeriod.Value = pBeginPeriod;
                else
                    lparamBeginPeriod.Value = DBNull.Value;
                lparameters.Add(lparamBeginPeriod);

                IDataParameter lparamEndPeriod = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamEndPeriod).OracleType = OracleType.DateTime;
                lparamEndPeriod.ParameterName = "P_END_PERIOD";
                lparamEndPeriod.Direction = ParameterDirection.Input;

                if (pEndPeriod != DateTime.MinValue)
                    lparamEndPeriod.Value = pEndPeriod;
                else
                    lparamEndPeriod.Value = DBNull.Value;
                lparameters.Add(lparamEndPeriod);

                IDataParameter lparamLetters = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamLetters).OracleType = OracleType.VarChar;
                lparamLetters.ParameterName = "P_REGEX_LETTER";
                lparamLetters.Direction = ParameterDirection.Input;
                // Both null and "" become DBNull here. For example, pLetters "" sends DBNull,
                // while "AB" is sent as the text "AB".
                if (string.IsNullOrEmpty(pLetters))
                {
                    lparamLetters.Value = DBNull.Value;
                }
                else
                {
                    lparamLetters.Value = pLetters;
                }
                lparameters.Add(lparamLetters);

                IDataParameter lparamHLRId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamHLRId).OracleType = OracleType.Number;
                lparamHLRId.ParameterName = "P_HLR_ID";
                lparamHLRId.Direction = ParameterDirection.Input;

                // The hot-list reason is compared with 0: a reason of 0 sends DBNull and any other
                // value is sent as given.
                if (pHotListReasonId != 0)
                    lparamHLRId.Value = pHotListReasonId;
                else
                    lparamHLRId.Value = DBNull.Value;
                lparameters.Add(lparamHLRId);

                IDataParameter lparamUTId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamUTId).OracleType = OracleType.Number;
                lparamUTId.ParameterName = "P_UT_ID";
                lparamUTId.Direction = ParameterDirection.Input;
                // Sent as given, as in PreviewBatch.
                lparamUTId.Value = pUserTypeId;
                lparameters.Add(lparamUTId);

                IDataParameter lparamRegUser = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamRegUser).OracleType = OracleType.VarChar;
                lparamRegUser.ParameterName = "P_REGUSER";
                lparamRegUser.Direction = ParameterDirection.Input;
                // The registering user is sent with no null check.
                lparamRegUser.Value = pRegUser;
                lparameters.Add(lparamRegUser);

                IDataParameter lparamRegExUsrId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamRegExUsrId).OracleType = OracleType.VarChar;
                lparamRegExUsrId.ParameterName = "P_REGEX_USRIDS";
                lparamRegExUsrId.Direction = ParameterDirection.Input;
                // Null or empty user-id text becomes DBNull, the same rule as for pLetters.
                if (string.IsNullOrEmpty(pUsrIds))
                {
                    lparamRegExUsrId.Value = DBNull.Value;
                }
                else
                {
                    lparamRegExUsrId.Value = pUsrIds;
                }
                lparameters.Add(lparamRegExUsrId);

                IDataParameter lparamPRLId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPRLId).OracleType = OracleType.Number;
                lparamPRLId.ParameterName = "P_PRL_ID";
                lparamPRLId.Direction = ParameterDirection.Input;
                // The profile id is the last parameter here, at position 12, after the user-id
                // text.
                if (pPrlId != null)
                    lparamPRLId.Value = pPrlId;
                else
                    lparamPRLId.Value = DBNull.Value;
                lparameters.Add(lparamPRLId);

                // The positions now run 0 to 12 in Add order, with P_RESULT and P_RESULT_MSG still
                // at 1 and 2.
                lQuery.Parameters.AddRange(lparameters);

                //transacao
                lQuery.ExecuteNonQueryProc();

                // No ReturnObject is ever set, so a non-"0" P_RESULT, reported through the
                // message, is the only sign of a procedure-level failure.
                if (lQuery.Parameters[1].Value.ToString() != "0")
                    lreturn.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                lreturn.OperationException = new SerializableException(ex);
            }
            return lreturn;
        }

        /// <summary>
        /// Creates a card batch through a procedure with filters, provider ids, profile ids and a
        /// comment. It returns the new batch id, the card count and the included user ids through
        /// out parameters, using a DataBase opened from pConnInfo rather than a Transaction.
        /// </summary>
        public static OperationResult GenerateCardBatch(ConnectionInfo pConnInfo, string pTranType, int? pCitId, DateTime? pBeginPeriod, DateTime? pEndPeriod, string pLetters, int? pHotListReasonId, int pUserTypeId, string pUsrIds, string pRegUser, string pComment, int pPrvID, int pPrvIDB, int pPrvIDA, int pPrvIDJ, int pPrvIDM, int pPrvIDMA, int pPrvIDE, int pPrlIDB, int pPrlIDA, int pPrlIDJ, int pPrlIDM, int pPrlIDMA, int pPrlIDE, int? pPrlId, decimal pSuId, out int pBatchId, out int pCountCards, out string psUsrIds)
        {
            OperationResult lreturn = new OperationResult();
            // All three out values are set before anything can fail, because C# requires them to
            // be assigned on every path, including the catch. Callers see 0, 0 and "" unless the
            // procedure reports success.
            pBatchId = 0;
            pCountCards = 0;
            psUsrIds = string.Empty;
            List<IDataParameter> lparameters = new List<IDataParameter>();
            string lret = String.Empty;
            // Created outside the try block, as in the other ConnectionInfo-based methods.
            DataBase ldb = Instance.CreateDatabase(pConnInfo);
            try
            {
                // Parameters 0 to 30 are added below in a fixed order, and the success branch
                // reads back by position, so the order of the Add calls matters.
                SqlQuery lQuery = new SqlQuery(ldb, "WADM_INS_CARDBATCH");

                IDataParameter lparamVersion = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamVersion).OracleType = OracleType.UInt32;
                lparamVersion.ParameterName = "P_PROC_VERSION";
                lparamVersion.Direction = ParameterDirection.Input;
                lparamVersion.Value = 15001;
                lparameters.Add(lparamVersion);

                IDataParameter lparamResult = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResult).OracleType = OracleType.UInt32;
                lparamResult.ParameterName = "P_RESULT";
                lparamResult.Direction = ParameterDirection.Output;
                lparamResult.Value = 0;
                lparameters.Add(lparamResult);

                IDataParameter lparamResultMsg = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResultMsg).OracleType = OracleType.VarChar;
                ((OracleParameter)lparamResultMsg).Size = 4000;
                lparamResultMsg.ParameterName = "P_RESULT_MSG";
                lparamResultMsg.Direction = ParameterDirection.Output;
                lparamResultMsg.Value = lret;
                lparameters.Add(lparamResultMsg);

                IDataParameter lparamTranType = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamTranType).OracleType = OracleType.VarChar;
                lparamTranType.ParameterName = "P_TRANTYPE";
                lparamTranType.Direction = ParameterDirection.Input;
                // Sent as given, with no null handling.
                lparamTranType.Value = pTranType;
                lparameters.Add(lparamTranType);

                IDataParameter lparamCitId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamCitId).OracleType = OracleType.Number;
                lparamCitId.ParameterName = "P_CIT_ID";
                lparamCitId.Direction = ParameterDirection.Input;
                // Null city id becomes DBNull.
                if (pCitId != null)
                    lparamCitId.Value = pCitId;
                else
                    lparamCitId.Value = DBNull.Value;
                lparameters.Add(lparamCitId);

                IDataParameter lparamBeginPeriod = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamBeginPeriod).OracleType = OracleType.DateTime;
                lparamBeginPeriod.ParameterName = "P_BEGIN_PERIOD";
                lparamBeginPeriod.Direction = ParameterDirection.Input;
                // Dates equal to DateTime.MinValue become DBNull; other dates are sent as given.
                if (pBeginPeriod != DateTime.MinValue)
                    lparamBeginPeriod.Value = pBeginPeriod;
                else
                    lparamBeginPeriod.Value = DBNull.Value;
                lparameters.Add(lparamBeginPeriod);

                IDataParameter lparamEndPeriod = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamEndPeriod).OracleType = OracleType.DateTime;
                lparamEndPeriod.ParameterName = "P_END_PERIOD";
                lparamEndPeriod.Direction = ParameterDirection.Input;
                if (pEndPeriod != DateTime.MinValue)
                    lparamEndPeriod.Value = pEndPeriod;
                else
                    lparamEndPeriod.Value = DBNull.Value;
                lparameters.Add(lparamEndPeriod);

                IDataParameter lparamLetters = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamLetters).OracleType = OracleType.VarChar;
                lparamLetters.ParameterName = "P_REGEX_LETTER";
                lparamLetters.Direction = ParameterDirection.Input;
                // Null or empty letters become DBNull.
                if (string.IsNullOrEmpty(pLetters))
                {
                    lparamLetters.Value = DBNull.Value;
                }
                else
                {
                    lparamLetters.Value = pLetters;
                }
                lparameters.Add(lparamLetters);

                IDataParameter lparamHLRId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamHLRId).OracleType = OracleType.Number;
                lparamHLRId.ParameterName = "P_HLR_ID";
                lparamHLRId.Direction = ParameterDirection.Input;
                // Zero becomes DBNull, the same rule as in InsertPreviewCards.
                if (pHotListReasonId != 0)
                    lparamHLRId.Value = pHotListReasonId;
                else
                    lparamHLRId.Value = DBNull.Value;
                lparameters.Add(lparamHLRId);

                IDataParameter lparamUTId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamUTId).OracleType = OracleType.Number;
                lparamUTId.ParameterName = "P_UT_ID";
                lparamUTId.Direction = ParameterDirection.Input;
                // Position 9, always sent, including 0.
                lparamUTId.Value = pUserTypeId;
                lparameters.Add(lparamUTId);

                //Providers
                IDataParameter lparamPrvIDV = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPrvIDV).OracleType = OracleType.Number;
                // The seven provider ids at positions 10 to 16 are plain ints sent as given, so 0
                // is sent as 0 rather than DBNull.
                lparamPrvIDV.ParameterName = "P_PRV_ID";
                lparamPrvIDV.Direction = ParameterDirection.Input;
                lparamPrvIDV.Value = pPrvID;
                lparameters.Add(lparamPrvIDV);

                IDataParameter lparamPrvIDVB = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPrvIDVB).OracleType = OracleType.Number;
                lparamPrvIDVB.ParameterName = "P_PRV_ID_B";
                lparamPrvIDVB.Direction = ParameterDirection.Input;
                lparamPrvIDVB.Value = pPrvIDB;
                lparameters.Add(lparamPrvIDVB);

                IDataParameter lparamPrvIDVA = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPrvIDVA).OracleType = OracleType.Number;
                lparamPrvIDVA.ParameterName = "P_PRV_ID_A";
                lparamPrvIDVA.Direction = ParameterDirection.Input;
                lparamPrvIDVA.Value = pPrvIDA;
                lparameters.Add(lparamPrvIDVA);

                IDataParameter lparamPrvIDVJ = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPrvIDVJ).OracleType = OracleType.Number;
                lparamPrvIDVJ.ParameterName = "P_PRV_ID_J";
                lparamPrvIDVJ.Direction = ParameterDirection.Input;
                lparamPrvIDVJ.Value = pPrvIDJ;
                lparameters.Add(lparamPrvIDVJ);

                IDataParameter lparamPrvIDVM = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPrvIDVM).OracleType = OracleType.Number;
                lparamPrvIDVM.ParameterName = "P_PRV_ID_M";
                lparamPrvIDVM.Direction = ParameterDirection.Input;
                lparamPrvIDVM.Value = pPrvIDM;
                lparameters.Add(lparamPrvIDVM);

                IDataParameter lparamPrvIDVMA = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPrvIDVMA).OracleType = OracleType.Number;
                lparamPrvIDVMA.ParameterName = "P_PRV_ID_MA";
                lparamPrvIDVMA.Direction = ParameterDirection.Input;
                lparamPrvIDVMA.Value = pPrvIDMA;
                lparameters.Add(lparamPrvIDVMA);

                IDataParameter lparamPrvIDVE = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPrvIDVE).OracleType = OracleType.Number;
                lparamPrvIDVE.ParameterName = "P_PRV_ID_E";
                lparamPrvIDVE.Direction = ParameterDirection.Input;
                lparamPrvIDVE.Value = pPrvIDE;
                lparameters.Add(lparamPrvIDVE);

                //Profiles
                IDataParameter lparamPrlIDV = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPrlIDV).OracleType = OracleType.Number;
                // The six profile ids at positions 17 to 22 start with the _B suffix. The
                // unsuffixed P_PRL_ID is a separate nullable parameter added later at position 29.
                lparamPrlIDV.ParameterName = "P_PRL_ID_B";
                lparamPrlIDV.Direction = ParameterDirection.Input;
                lparamPrlIDV.Value = pPrlIDB;
                lparameters.Add(lparamPrlIDV);

                IDataParameter lparamPrlIDVA = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPrlIDVA).OracleType = OracleType.Number;
                lparamPrlIDVA.ParameterName = "P_PRL_ID_A";
                lparamPrlIDVA.Direction = ParameterDirection.Input;
                lparamPrlIDVA.Value = pPrlIDA;
                lparameters.Add(lparamPrlIDVA);

                IDataParameter lparamPrlIDVJ = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPrlIDVJ).OracleType = OracleType.Number;
                lparamPrlIDVJ.ParameterName = "P_PRL_ID_J";
                lparamPrlIDVJ.Direction = ParameterDirection.Input;
                lparamPrlIDVJ.Value = pPrlIDJ;
                lparameters.Add(lparamPrlIDVJ);

                IDataParameter lparamPrlIDVM = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPrlIDVM).OracleType = OracleType.Number;
                lparamPrlIDVM.ParameterName = "P_PRL_ID_M";
                lparamPrlIDVM.Direction = ParameterDirection.Input;
                lparamPrlIDVM.Value = pPrlIDM;
                lparameters.Add(lparamPrlIDVM);

                IDataParameter lparamPrlIDVMA = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPrlIDVMA).OracleType = OracleType.Number;
                lparamPrlIDVMA.ParameterName = "P_PRL_ID_MA";
                lparamPrlIDVMA.Direction = ParameterDirection.Input;
                lparamPrlIDVMA.Value = pPrlIDMA;
                lparameters.Add(lparamPrlIDVMA);

                IDataParameter lparamPrlIDVE = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPrlIDVE).OracleType = OracleType.Number;
                lparamPrlIDVE.ParameterName = "P_PRL_ID_E";
                lparamPrlIDVE.Direction = ParameterDirection.Input;
                lparamPrlIDVE.Value = pPrlIDE;
                lparameters.Add(lparamPrlIDVE);

                IDataParameter lparamRegUser = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamRegUser).OracleType = OracleType.VarChar;
                lparamRegUser.ParameterName = "P_REGUSER";
                lparamRegUser.Direction = ParameterDirection.Input;
                // Position 23, sent with no null check.
                lparamRegUser.Value = pRegUser;
                lparameters.Add(lparamRegUser);

                //UsrIDs
                IDataParameter lparamUsrIds = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamUsrIds).OracleType = OracleType.VarChar;
                lparamUsrIds.ParameterName = "P_REGEX_USRID";
                lparamUsrIds.Direction = ParameterDirection.Input;
                // Null or empty user ids become DBNull at position 24.
                if (string.IsNullOrEmpty(pUsrIds))
                {
                    lparamUsrIds.Value = DBNull.Value;
                }
                else
                {
                    lparamUsrIds.Value = pUsrIds;
                }
                lparameters.Add(lparamUsrIds);

                IDataParameter lparamComment = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamComment).OracleType = OracleType.VarChar;
                lparamComment.ParameterName = "P_RPCB_COMMENTS";
                lparamComment.Direction = ParameterDirection.Input;
                // The comment at position 25 is sent as given, even when null.
                lparamComment.Value = pComment;
                lparameters.Add(lparamComment);

                // Output with the number of cards placed in the batch, read back at index 26.
                IDataParameter lparamCountCards = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamCountCards).OracleType = OracleType.UInt32;
                lparamCountCards.ParameterName = "P_COUNT_CARDS";
                lparamCountCards.Direction = ParameterDirection.Output;
                lparamCountCards.Value = 0;
                lparameters.Add(lparamCountCards);

                // Output with the new batch id, read back at index 27.
                IDataParameter lparamBatchId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamBatchId).OracleType = OracleType.UInt32;
                lparamBatchId.ParameterName = "P_RPCB_ID";
                lparamBatchId.Direction = ParameterDirection.Output;
                lparamBatchId.Value = 0;
                lparameters.Add(lparamBatchId);

                // Output with the user ids included in the batch, read back at index 28.
                IDataParameter lparamUsrIdsReturn = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamUsrIdsReturn).OracleType = OracleType.VarChar;
                ((OracleParameter)lparamUsrIdsReturn).Size = 1000;
                lparamUsrIdsReturn.ParameterName = "P_USR_IDS";
                lparamUsrIdsReturn.Direction = ParameterDirection.Output;
                // This starting value is replaced by the procedure's output, which is read back as
                // text at position 28 when the call succeeds.
                lparamUsrIdsReturn.Value = "";
                lparameters.Add(lparamUsrIdsReturn);

                IDataParameter lparamPRLId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPRLId).OracleType = OracleType.Number;
                lparamPRLId.ParameterName = "P_PRL_ID";
                lparamPRLId.Direction = ParameterDirection.Input;
                // Position 29: a null profile id becomes DBNull.
                if (pPrlId != null)
                    lparamPRLId.Value = pPrlId;
                else
                    lparamPRLId.Value = DBNull.Value;
                lparameters.Add(lparamPRLId);

                IDataParameter lparamSuId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamSuId).OracleType = OracleType.Number;
                lparamSuId.ParameterName = "P_SU_ID";
                lparamSuId.Direction = ParameterDirection.Input;
                // Position 30: a pSuId of 0 is sent as DBNull, and any other decimal is sent as
                // given.
                if (pSuId != 0)
                    lparamSuId.Value = pSuId;
                else
                    lparamSuId.Value = DBNull.Value;
                lparameters.Add(lparamSuId);
                

                // From here the positions match the Add order above, which the reads in the
                // success branch depend on.
                lQuery.Parameters.AddRange(lparameters);

                //transacao
                lQuery.ExecuteNonQueryProc();

                // On a non-"0" P_RESULT, only the message is recorded and the out values keep the
                // defaults set at the start.
                if (lQuery.Parameters[1].Value.ToString() != "0")
                    lreturn.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
                else
                {
                    // Positions count from zero in the order the parameters were added: 26 is
                    // P_COUNT_CARDS, 27 is P_RPCB_ID and 28 is P_USR_IDS. Inserting or removing
                    // any parameter above them shifts these indexes and makes them read the wrong
                    // values.
                    pBatchId = int.Parse(lQuery.Parameters[27].Value.ToString());
                    // int.Parse on the output's text throws if the value cannot be parsed. That
                    // exception lands in the catch, and the out values read before it keep
                    // whatever they held by then.
                    pCountCards = int.Parse(lQuery.Parameters[26].Value.ToString());
                    psUsrIds = lQuery.Parameters[28].Value.ToString();
                }
            }
            catch (Exception ex)
            {
                lreturn.OperationException = new SerializableException(ex);
            }
            return lreturn;
        }

        /// <summary>
        /// Returns one page of cards for a batch from the cards-batch procedure, as a DataTable in
        /// ReturnObject, and passes the procedure's total row count out through pTotalCountOut.
        /// </summary>
        internal static OperationResult ListCardBatch(ConnectionInfo pConnInfo, int pBatchId, int pRowCount, int pPageStart, out int pTotalCountOut)
        {
            OperationResult lreturn = new OperationResult();
            List<IDataParameter> lparameters = new List<IDataParameter>();
            // pTotalCountOut starts at 0 so it is assigned on every path, including when the
            // database or query fails.
            pTotalCountOut = 0;
            string lret = String.Empty;
            DataBase ldb = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery lQuery = new SqlQuery(ldb, "WADM_SEL_CARDSBATCH");

                IDataParameter lparamVersion = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamVersion).OracleType = OracleType.UInt32;
                lparamVersion.ParameterName = "P_PROC_VERSION";
                lparamVersion.Direction = ParameterDirection.Input;
                lparamVersion.Value = 15001;
                lparameters.Add(lparamVersion);

                IDataParameter lparamResult = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResult).OracleType = OracleType.UInt32;
                lparamResult.ParameterName = "P_RESULT";
                lparamResult.Direction = ParameterDirection.Output;
                lparamResult.Value = 0;
                lparameters.Add(lparamResult);

                IDataParameter lparamResultMsg = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResultMsg).OracleType = OracleType.VarChar;
                ((OracleParameter)lparamResultMsg).Size = 1000;
                lparamResultMsg.ParameterName = "P_RESULT_MSG";
                lparamResultMsg.Direction = ParameterDirection.Output;
                lparamResultMsg.Value = lret;
                lparameters.Add(lparamResultMsg);

                IDataParameter lparamBatchId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamBatchId).OracleType = OracleType.Number;
                lparamBatchId.ParameterName = "P_RPCB_ID";
                lparamBatchId.Direction = ParameterDirection.Input;
                lparamBatchId.Value = pBatchId;
                lparameters.Add(lparamBatchId);

                IDataParameter lparamBatchSize = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamBatchSize).OracleType = OracleType.Number;
                lparamBatchSize.ParameterName = "P_PAGE_SIZE";
                lparamBatchSize.Direction = ParameterDirection.Input;
                // The page size is fixed at 10, whatever the caller passes.
                lparamBatchSize.Value = 10;
                lparameters.Add(lparamBatchSize);

                IDataParameter lparamPageNumber = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPageNumber).OracleType = OracleType.Number;
                lparamPageNumber.ParameterName = "P_PAGE_NUMBER";
                lparamPageNumber.Direction = ParameterDirection.Input;
                // Derived from pRowCount: pRowCount 1 sends 0 and pRowCount 3 sends 20. The
                // hard-coded 10 must stay equal to the page size above for these to line up.
                lparamPageNumber.Value = (pRowCount - 1) * 10;
                lparameters.Add(lparamPageNumber);

                IDataParameter lparamTotalCount = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamTotalCount).OracleType = OracleType.Number;
                lparamTotalCount.ParameterName = "P_TOTAL_COUNT";
                lparamTotalCount.Direction = ParameterDirection.Output;
                // Position 6 in this list, after version, result, message, batch id, page size and
                // page number. It is read back by that index below.
                lparamTotalCount.Value = DBNull.Value;
                lparameters.Add(lparamTotalCount);

                IDataParameter lParamCursor = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParamCursor).OracleType = OracleType.Cursor;
                lParamCursor.ParameterName = "P_CURSOR";
                lParamCursor.Direction = ParameterDirection.Output;
                // The cursor comes last, at position 7.
                lParamCursor.Value = DBNull.Value;
                lparameters.Add(lParamCursor);

                lQuery.Parameters.AddRange(lparameters);

                lreturn.ReturnObject = lQuery.ExecuteDataTableProc();
                // The total is parsed before P_RESULT is checked. If parsing fails, control jumps
                // to the catch and the procedure's message is never added.
                pTotalCountOut = int.Parse(lQuery.Parameters[6].Value.ToString());

                // The same "0" check as the other procedure calls, applied after the table and
                // total are already set.
                if (lQuery.Parameters[1].Value.ToString() != "0")
                    lreturn.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                lreturn.OperationException = new SerializableException(ex);
            }
            return lreturn;
        }

        /// <summary>
        /// Filters card batches for receipt by date range, batch id range, status and provider, and
        /// returns one page as a DataTable plus the total row count in pTotalCountOut.
        /// </summary>
        internal static OperationResult FilterReceiveCard(ConnectionInfo pConnInfo, int pIdBeggin, int pIdEnd, DateTime pDtBegin, DateTime pDtEnd, string pStatus, int pProviderId, int pRowCount, int pPageStart, out int pTotalCountOut)
        {
            OperationResult lreturn = new OperationResult();
            List<IDataParameter> lparameters = new List<IDataParameter>();
            pTotalCountOut = 0;
            string lret = String.Empty;
            // Created outside the try block, as in the other ConnectionInfo-based methods.
            DataBase ldb = Instance.CreateDatabase(pConnInfo);
            try
            {
                SqlQuery lQuery = new SqlQuery(ldb, "WADM_SEL_CARDBATCHRECEIVE");

                IDataParameter lparamVersion = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamVersion).OracleType = OracleType.UInt32;
                lparamVersion.ParameterName = "P_PROC_VERSION";
                lparamVersion.Direction = ParameterDirection.Input;
                lparamVersion.Value = 17004;
                lparameters.Add(lparamVersion);

                IDataParameter lparamResult = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResult).OracleType = OracleType.UInt32;
                lparamResult.ParameterName = "P_RESULT";
                lparamResult.Direction = ParameterDirection.Output;
                lparamResult.Value = 0;
                lparameters.Add(lparamResult);

                IDataParameter lparamResultMsg = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResultMsg).OracleType = OracleType.VarChar;
                ((OracleParameter)lparamResultMsg).Size = 1000;
                lparamResultMsg.ParameterName = "P_RESULT_MSG";
                lparamResultMsg.Direction = ParameterDirection.Output;
                lparamResultMsg.Value = lret;
                lparameters.Add(lparamResultMsg);

                IDataParameter lparamDtPeriod = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamDtPeriod).OracleType = OracleType.DateTime;
                lparamDtPeriod.ParameterName = "P_BEGIN_PERIOD";
                lparamDtPeriod.Direction = ParameterDirection.Input;
                // These are non-nullable dates, so DateTime.MinValue is the caller's way of
                // leaving a bound open; it is sent as DBNull.
                if (pDtBegin != DateTime.MinValue)
                    lparamDtPeriod.Value = pDtBegin;
                else
                    lparamDtPeriod.Value = DBNull.Value;
                lparameters.Add(lparamDtPeriod);

                IDataParameter lparamDtPeriodEnd = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamDtPeriodEnd).OracleType = OracleType.DateTime;
                lparamDtPeriodEnd.ParameterName = "P_END_PERIOD";
                lparamDtPeriodEnd.Direction = ParameterDirection.Input;
                if (pDtEnd != DateTime.MinValue)
                    lparamDtPeriodEnd.Value = pDtEnd;
                else
                    lparamDtPeriodEnd.Value = DBNull.Value;
                lparameters.Add(lparamDtPeriodEnd);

                IDataParameter lparamBatchIdEnd = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamBatchIdEnd).OracleType = OracleType.UInt32;
                lparamBatchIdEnd.ParameterName = "P_BEGIN_RPCB_ID";
                lparamBatchIdEnd.Direction = ParameterDirection.Input;
                // A batch id of 0 leaves that end of the id range open by sending DBNull.
                if (pIdBeggin != 0)
                    lparamBatchIdEnd.Value = pIdBeggin;
                else
                    lparamBatchIdEnd.Value = DBNull.Value;
                lparameters.Add(lparamBatchIdEnd);

                IDataParameter lparamBatchIdEndEnd = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamBatchIdEndEnd).OracleType = OracleType.UInt32;
                lparamBatchIdEndEnd.ParameterName = "P_END_RPCB_ID";
                lparamBatchIdEndEnd.Direction = ParameterDirection.Input;
                // Same rule for the upper id bound: 0 sends DBNull.
                if (pIdEnd != 0)
                    lparamBatchIdEndEnd.Value = pIdEnd;
                else
                    lparamBatchIdEndEnd.Value = DBNull.Value;
                lparameters.Add(lparamBatchIdEndEnd);

                IDataParameter lparamStatus = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamStatus).OracleType = OracleType.VarChar;
                lparamStatus.ParameterName = "P_RPCB_STATUS";
                lparamStatus.Direction = ParameterDirection.Input;
                // Null or empty status becomes DBNull.
                if (string.IsNullOrEmpty(pStatus))
                {
                    lparamStatus.Value = DBNull.Value;
                }
                else
                {
                    lparamStatus.Value = pStatus;
                }
                lparameters.Add(lparamStatus);

                IDataParameter lparamProviderId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamProviderId).OracleType = OracleType.Number;
                lparamProviderId.ParameterName = "P_PRV_ID";
                lparamProviderId.Direction = ParameterDirection.Input;
                // A provider id of 0 becomes DBNull.
                if (pProviderId != 0)
                    lparamProviderId.Value = pProviderId;
                else
                    lparamProviderId.Value = DBNull.Value;
                lparameters.Add(lparamProviderId);

                IDataParameter lparamBatchSize = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamBatchSize).OracleType = OracleType.Number;
                lparamBatchSize.ParameterName = "P_PAGE_SIZE";
                lparamBatchSize.Direction = ParameterDirection.Input;
                // pPageStart is sent as the page size.
                lparamBatchSize.Value = pPageStart;
                lparameters.Add(lparamBatchSize);

                IDataParameter lparamPageNumber = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamPageNumber).OracleType = OracleType.Number;
                lparamPageNumber.ParameterName = "P_PAGE_NUMBER";
                lparamPageNumber.Direction = ParameterDirection.Input;
                // The value is (pRowCount - 1) * pPageStart. For example, pRowCount 3 with
                // pPageStart 25 sends 50, and pRowCount 1 sends 0.
                lparamPageNumber.Value = (pRowCount - 1) * pPageStart;
                lparameters.Add(lparamPageNumber);

                IDataParameter lparamTotalCount = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamTotalCount).OracleType = OracleType.Number;
                lparamTotalCount.ParameterName = "P_TOTAL_COUNT";
                lparamTotalCount.Direction = ParameterDirection.Output;
                lparamTotalCount.Value = DBNull.Value;
                // Position 11, after version, result, message, two dates, two ids, status,
                // provider, page size and page number; it is read back by that index below.
                lparameters.Add(lparamTotalCount);

                IDataParameter lParamCursor = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lParamCursor).OracleType = OracleType.Cursor;
                lParamCursor.ParameterName = "P_CURSOR";
                lParamCursor.Direction = ParameterDirection.Output;
                lParamCursor.Value = DBNull.Value;
                // The cursor is last, at position 12.
                lparameters.Add(lParamCursor);

                lQuery.Parameters.AddRange(lparameters);

                lreturn.ReturnObject = lQuery.ExecuteDataTableProc();
                // As in ListCardBatch, the total is parsed before P_RESULT is checked, so a parse
                // failure skips the message check.
                pTotalCountOut = int.Parse(lQuery.Parameters[11].Value.ToString());

                if (lQuery.Parameters[1].Value.ToString() != "0")
                    lreturn.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                lreturn.OperationException = new SerializableException(ex);
            }
            return lreturn;
        }

        /// <summary>
        /// Marks a card batch as received through a procedure run on the caller's transaction,
        /// passing the batch id, registering user, registration date and delivery user.
        /// </summary>
        internal static OperationResult ReceiveCardBatch(Transaction pTransaction, int pBatchId, string pRegUser, string pDeliveryUser, DateTime pRegDate)
        {
            OperationResult lreturn = new OperationResult();
            List<IDataParameter> lparameters = new List<IDataParameter>();
            string lret = String.Empty;
            try
            {
                // Built from pTransaction, so no DataBase is created here.
                SqlQuery lQuery = new SqlQuery(pTransaction, "WADM_UPD_RECEIVECARDBATCH");

                IDataParameter lparamVersion = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamVersion).OracleType = OracleType.UInt32;
                lparamVersion.ParameterName = "P_PROC_VERSION";
                lparamVersion.Direction = ParameterDirection.Input;
                lparamVersion.Value = 15001;
                lparameters.Add(lparamVersion);

                IDataParameter lparamResult = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResult).OracleType = OracleType.UInt32;
                lparamResult.ParameterName = "P_RESULT";
                lparamResult.Direction = ParameterDirection.Output;
                lparamResult.Value = 0;
                lparameters.Add(lparamResult);

                IDataParameter lparamResultMsg = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResultMsg).OracleType = OracleType.VarChar;
                ((OracleParameter)lparamResultMsg).Size = 1000;
                lparamResultMsg.ParameterName = "P_RESULT_MSG";
                lparamResultMsg.Direction = ParameterDirection.Output;
                lparamResultMsg.Value = lret;
                lparameters.Add(lparamResultMsg);

                IDataParameter lparamBatchId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamBatchId).OracleType = OracleType.Number;
                lparamBatchId.ParameterName = "P_RPCB_ID";
                lparamBatchId.Direction = ParameterDirection.Input;
                lparamBatchId.Value = pBatchId;
                lparameters.Add(lparamBatchId);

                IDataParameter lparamRegUser = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamRegUser).OracleType = OracleType.VarChar;
                lparamRegUser.ParameterName = "P_REGUSER";
                lparamRegUser.Direction = ParameterDirection.Input;
                lparamRegUser.Value = pRegUser;
                lparameters.Add(lparamRegUser);

                IDataParameter lparamRegDate = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamRegDate).OracleType = OracleType.DateTime;
                lparamRegDate.ParameterName = "P_REGDATE";
                lparamRegDate.Direction = ParameterDirection.Input;
                // The date is a non-nullable DateTime and is sent as given, with no
                // DateTime.MinValue check.
                lparamRegDate.Value = pRegDate;
                lparameters.Add(lparamRegDate);

                IDataParameter lparamDeliveryUser = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamDeliveryUser).OracleType = OracleType.VarChar;
                lparamDeliveryUser.ParameterName = "P_DELIVERYUSER";
                lparamDeliveryUser.Direction = ParameterDirection.Input;
                // Sent with no null check.
                lparamDeliveryUser.Value = pDeliveryUser;
                lparameters.Add(lparamDeliveryUser);

                lQuery.Parameters.AddRange(lparameters);

                // Returns no rows. The outcome is reported only through the "0" check below and
                // the catch.
                lQuery.ExecuteNonQueryProc();

                if (lQuery.Parameters[1].Value.ToString() != "0")
                    lreturn.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                lreturn.OperationException = new SerializableException(ex);
            }
            return lreturn;
        }

        /// <summary>
        /// Records delivery information for a card batch through a procedure run on the caller's
        /// transaction, passing the batch id, delivery date, transport delivery id, login name and
        /// status.
        /// </summary>
        internal static OperationResult RegisterCardBatch(Transaction pTransaction, int pBatchId, int pTransDeliveryId, DateTime pDeliveryDate, int pStatus, string pRegUser)
        {
            OperationResult lreturn = new OperationResult();
            List<IDataParameter> lparameters = new List<IDataParameter>();
            string lret = String.Empty;
            try
            {
                // Built from pTransaction, so no DataBase is created here.
                SqlQuery lQuery = new SqlQuery(pTransaction, "WADM_INSERTBATCHCARDSVTINFO");

                IDataParameter lparamVersion = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamVersion).OracleType = OracleType.UInt32;
                lparamVersion.ParameterName = "P_PROC_VERSION";
                lparamVersion.Direction = ParameterDirection.Input;
                lparamVersion.Value = 17001;
                lparameters.Add(lparamVersion);

                IDataParameter lparamResult = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResult).OracleType = OracleType.UInt32;
                lparamResult.ParameterName = "P_RESULT";
                lparamResult.Direction = ParameterDirection.Output;
                lparamResult.Value = 0;
                lparameters.Add(lparamResult);

                IDataParameter lparamResultMsg = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResultMsg).OracleType = OracleType.VarChar;
                ((OracleParameter)lparamResultMsg).Size = 1000;
                lparamResultMsg.ParameterName = "P_RESULT_MSG";
                lparamResultMsg.Direction = ParameterDirection.Output;
                lparamResultMsg.Value = lret;
                lparameters.Add(lparamResultMsg);

                IDataParameter lparamBatchId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamBatchId).OracleType = OracleType.Number;
                // pBatchId is sent under the P_BTC_LOTE name.
                lparamBatchId.ParameterName = "P_BTC_LOTE";
                lparamBatchId.Direction = ParameterDirection.Input;
                lparamBatchId.Value = pBatchId;
                lparameters.Add(lparamBatchId);

                IDataParameter lparamRegDate = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamRegDate).OracleType = OracleType.DateTime;
                // Despite the variable's name, this parameter carries pDeliveryDate.
                lparamRegDate.ParameterName = "P_BTC_DATETRANSDELIVERY";
                lparamRegDate.Direction = ParameterDirection.Input;
                lparamRegDate.Value = pDeliveryDate;
                lparameters.Add(lparamRegDate);

                IDataParameter lparamDeliveryUser = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamDeliveryUser).OracleType = OracleType.Number;
                // Despite the variable's name, this parameter carries pTransDeliveryId as a
                // number.
                lparamDeliveryUser.ParameterName = "P_TPD_ID";
                lparamDeliveryUser.Direction = ParameterDirection.Input;
                lparamDeliveryUser.Value = pTransDeliveryId;
                lparameters.Add(lparamDeliveryUser);

                IDataParameter lparamRegUser = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamRegUser).OracleType = OracleType.VarChar;
                // pRegUser is sent under the P_SU_LOGINNAME name.
                lparamRegUser.ParameterName = "P_SU_LOGINNAME";
                lparamRegUser.Direction = ParameterDirection.Input;
                lparamRegUser.Value = pRegUser;
                lparameters.Add(lparamRegUser);

                IDataParameter lparamStatus = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamStatus).OracleType = OracleType.Number;
                lparamStatus.ParameterName = "P_BTC_STATUS";
                lparamStatus.Direction = ParameterDirection.Input;
                // The status is an int and is always sent, including 0.
                lparamStatus.Value = pStatus;
                lparameters.Add(lparamStatus);

                lQuery.Parameters.AddRange(lparameters);

                lQuery.ExecuteNonQueryProc();

                if (lQuery.Parameters[1].Value.ToString() != "0")
                    lreturn.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                lreturn.OperationException = new SerializableException(ex);
            }
            return lreturn;
        }

        /// <summary>
        /// Marks a single card as received through a procedure run on the caller's transaction,
        /// passing card identifiers, the registering user, dates and the delivery person.
        /// </summary>
        internal static OperationResult ReceiveCard(Transaction pTransaction, int pUsrId, int pCdId, int pCrdSnr, int pIssId, string pRegUser, DateTime pRegDate, DateTime? pDeliveryDate, string pDeliveryLocal)
        {
            OperationResult lreturn = new OperationResult();
            List<IDataParameter> lparameters = new List<IDataParameter>();
            string lret = String.Empty;
            try
            {
                // Built from pTransaction, so no DataBase is created here.
                SqlQuery lQuery = new SqlQuery(pTransaction, "WADM_UPD_RECEIVECARD");

                IDataParameter lparamVersion = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamVersion).OracleType = OracleType.UInt32;
                lparamVersion.ParameterName = "P_PROC_VERSION";
                lparamVersion.Direction = ParameterDirection.Input;
                lparamVersion.Value = 17001;
                lparameters.Add(lparamVersion);

                IDataParameter lparamResult = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResult).OracleType = OracleType.UInt32;
                lparamResult.ParameterName = "P_RESULT";
                lparamResult.Direction = ParameterDirection.Output;
                lparamResult.Value = 0;
                lparameters.Add(lparamResult);

                IDataParameter lparamResultMsg = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamResultMsg).OracleType = OracleType.VarChar;
                ((OracleParameter)lparamResultMsg).Size = 1000;
                lparamResultMsg.ParameterName = "P_RESULT_MSG";
                lparamResultMsg.Direction = ParameterDirection.Output;
                lparamResultMsg.Value = lret;
                lparameters.Add(lparamResultMsg);

                // Card id, serial and issuer follow the three standard parameters at positions 3
                // to 5. pUsrId is not passed to the procedure.
                IDataParameter lparamCdId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamCdId).OracleType = OracleType.Number;
                lparamCdId.ParameterName = "P_CD_ID";
                lparamCdId.Direction = ParameterDirection.Input;
                lparamCdId.Value = pCdId;
                lparameters.Add(lparamCdId);

                IDataParameter lparamCrdSnr = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamCrdSnr).OracleType = OracleType.Number;
                lparamCrdSnr.ParameterName = "P_CRD_SNR";
                lparamCrdSnr.Direction = ParameterDirection.Input;
                lparamCrdSnr.Value = pCrdSnr;
                lparameters.Add(lparamCrdSnr);

                IDataParameter lparamIssId = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamIssId).OracleType = OracleType.Number;
                lparamIssId.ParameterName = "P_ISS_ID";
                lparamIssId.Direction = ParameterDirection.Input;
                lparamIssId.Value = pIssId;
                lparameters.Add(lparamIssId);

                IDataParameter lparamRegUser = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamRegUser).OracleType = OracleType.VarChar;
                lparamRegUser.ParameterName = "P_REGUSER";
                lparamRegUser.Direction = ParameterDirection.Input;
                lparamRegUser.Value = pRegUser;
                lparameters.Add(lparamRegUser);

                IDataParameter lparamDeliveryLocal = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamDeliveryLocal).OracleType = OracleType.VarChar;
                lparamDeliveryLocal.ParameterName = "P_DELIVERYUSER";
                lparamDeliveryLocal.Direction = ParameterDirection.Input;
                // When pDeliveryLocal is null the registering user is sent in its place. An empty
                // string is not null, so "" is sent as "".
                lparamDeliveryLocal.Value = pDeliveryLocal ?? pRegUser;
                lparameters.Add(lparamDeliveryLocal);

                IDataParameter lparamRegDate = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamRegDate).OracleType = OracleType.DateTime;
                lparamRegDate.ParameterName = "P_REGDATE";
                lparamRegDate.Direction = ParameterDirection.Input;
                // The registration date is sent as given, with no DateTime.MinValue check.
                lparamRegDate.Value = pRegDate;
                lparameters.Add(lparamRegDate);

                IDataParameter lparamDeliveryDate = lQuery.DataBase.CreateParameter();
                ((OracleParameter)lparamDeliveryDate).OracleType = OracleType.DateTime;
                lparamDeliveryDate.ParameterName = "P_DELIVERYDATE";
                lparamDeliveryDate.Direction = ParameterDirection.Input;
                // Only the delivery date is nullable here: a null becomes DBNull and any value is
                // sent as given.
                if (pDeliveryDate == null)
                    lparamDeliveryDate.Value = DBNull.Value;
                else
                    lparamDeliveryDate.Value = pDeliveryDate;
                lparameters.Add(lparamDeliveryDate);

                lQuery.Parameters.AddRange(lparameters);

                // Returns no rows. Success is the absence of an error message and an exception
                // after the check below.
                lQuery.ExecuteNonQueryProc();

                if (lQuery.Parameters[1].Value.ToString() != "0")
                    lreturn.AddErrorMessage(lQuery.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                lreturn.OperationException = new SerializableException(ex);
            }
            return lreturn;
        }
    }
}
