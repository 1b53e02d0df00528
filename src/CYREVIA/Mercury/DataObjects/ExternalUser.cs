/*
 * Static methods on ExternalUser manage external login accounts stored through ExternalUserDo.
 * They validate DataFieldCollection values, encode passwords with Crypto, write the account row
 * and its dependent rows (transport-provider links, user emails, recharge info, documents), queue
 * mails through SendMailsDo, and report everything through an OperationResult. Public entry points
 * that take a ConnectionInfo open a Transaction, call the overload that takes a Transaction, then
 * commit when the result is valid and roll back otherwise. Validators report rejected data on the
 * shared result instead of throwing, and callers test IsValid between them, so database-backed
 * checks run only after the field checks pass. Many methods add or replace entries in the caller's
 * collection.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Mail;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Library;
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using CYREVIA.Mercury.Utility;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Instances carry only a login name and a provider id. Every operation in the class is static
    /// and works on DataFieldCollection values keyed by ExternalUserTd columns, not on instance
    /// state.
    /// </summary>
    [Serializable]
    public class ExternalUser
    {
        #region Fields

        /// <summary>
        /// Backing field for LoginName. No static method in this class reads it.
        /// </summary>
        private string _eusr_login;
        /// <summary>
        /// Backing field for ProviderID, held as decimal like the other numeric ids in this class.
        /// </summary>
        private decimal _provider_id;

        #endregion

        #region Properties
		
        public string LoginName
        {
            get { return this._eusr_login; }
            set { this._eusr_login = value; }
        }
        public decimal ProviderID
        {
            get { return this._provider_id; }
            set { this._provider_id = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves LoginName null and ProviderID at zero.
        /// </summary>
        public ExternalUser() { }

        /// <summary>
        /// Assigns both values through the properties, so any logic later added to the setters also
        /// applies here.
        /// </summary>
        public ExternalUser(string pLoginName, decimal pProviderID)
        {
            this.LoginName = pLoginName;
            this.ProviderID = pProviderID; 
        }
        #endregion

        #region "Validação"

        /// <summary>
        /// ConfirmLogin calls this before it runs its credential query. Both checks always run,
        /// even when the first one fails, so a missing login and a missing password can be reported
        /// together. EUSR_STATUS is not checked here, although ConfirmLogin also reads it.
        /// </summary>
        private static void ValidateLoginField(DataFieldCollection pValues, OperationResult pOperationResult)
        {
            GenericDataObject.ValidateRequired(ExternalUserTd._EUSR_LOGIN, pValues, pOperationResult);
            GenericDataObject.ValidateRequired(ExternalUserTd._EUSR_PASSWORD, pValues, pOperationResult);
        }
        /// <summary>
        /// Rejects an email that already exists for the given type. A collection that contains
        /// EUSR_ID selects the query variant that also receives that id as a parameter; any other
        /// collection uses the plain existence query. If the query returns at least one row, an
        /// AlreadyExists entry for EUSR_EMAIL is added, carrying the email as the caller sent it.
        /// </summary>
        private static void ValidateUniqueEmail(ConnectionInfo pConnInfo, DataFieldCollection pExternalUserValues, OperationResult pResult)
        {
            SqlQuery _sqlQuery;
            DataTable _result;
            DataBase _database;
            List<InvalidDataField> _lstInvalidFields = new List<InvalidDataField>();

            _database = Instance.CreateDatabase(pConnInfo);

            if (pExternalUserValues.ContainsKey(ExternalUserTd._EUSR_ID)) {
                _sqlQuery = new SqlQuery(_database, ExternalUsersQd.qExternalUsersCheckExistsWithEusrId);
                _sqlQuery.AddParameter(ExternalUserTd._EUSR_ID.Name, pExternalUserValues[ExternalUserTd._EUSR_ID].DBToDecimal());
            } else {
                _sqlQuery = new SqlQuery(_database, ExternalUsersQd.qExternalUsersCheckExists);
            }

            _sqlQuery.AddParameter(ExternalUserTd._EUSR_EMAIL.Name, pExternalUserValues[ExternalUserTd._EUSR_EMAIL].ToString().ToUpper());
            _sqlQuery.AddParameter(ExternalUserTd._EUSR_TYPE.Name, pExternalUserValues[ExternalUserTd._EUSR_TYPE].ToString().ToUpper());

            _result = _sqlQuery.ExecuteDataTable();
            if (_result.Rows.Count > 0)
                _lstInvalidFields.Add(new InvalidDataField(ExternalUserTd._EUSR_EMAIL.Name, "AlreadyExists", pExternalUserValues[ExternalUserTd._EUSR_EMAIL].ToString()));

            // Merge pattern shared by the validators. The local list is appended to the result's
            // InvalidFields when that list exists; when it is null, the local list becomes
            // InvalidFields. Either way, entries added by earlier validators are kept.
            if (_lstInvalidFields.Count > 0)
                if (pResult.InvalidFields != null)
                    pResult.InvalidFields.AddRange(_lstInvalidFields);
                else
                    pResult.InvalidFields = _lstInvalidFields;


        }
        /// <summary>
        /// Used only by the internal Insert. The USR_ID in the values is looked up with
        /// qListByUsrId, and any returned row adds an AlreadyExists entry for USR_ID.
        /// ValidateInsert requires USR_ID first, so the key is present when this runs.
        /// </summary>
        private static void ValidateUserAssociatedToAnotherExternalUser(ConnectionInfo pConnInfo, DataFieldCollection pExternalUserValues, OperationResult pResult)
        {
            SqlQuery _sqlQuery;
            DataTable _result;
            DataBase _database;
            DataFieldCollection _fields;
            List<InvalidDataField> _lstInvalidFields = new List<InvalidDataField>();

            _database = Instance.CreateDatabase(pConnInfo);

            _sqlQuery = new SqlQuery(_database, ExternalUsersQd.qListByUsrId);
            // The parameter is bound from a fresh collection that holds only USR_ID, converted to
            // decimal. It is not bound by name as the other queries are, and no other entry from
            // the caller's values reaches the query.
            _fields = new DataFieldCollection();
            _fields.Add(ExternalUserTd._USR_ID, pExternalUserValues[ExternalUserTd._USR_ID].DBToDecimal());
            _sqlQuery.AddParameter(_fields);
            _result = _sqlQuery.ExecuteDataTable();
            if (_result.Rows.Count > 0)
                _lstInvalidFields.Add(new InvalidDataField(ExternalUserTd._USR_ID.Name, "AlreadyExists", pExternalUserValues[ExternalUserTd._USR_ID].ToString()));

            if (_lstInvalidFields.Count > 0)
                if (pResult.InvalidFields != null)
                    pResult.InvalidFields.AddRange(_lstInvalidFields);
                else
                    pResult.InvalidFields = _lstInvalidFields;
        }
        /// <summary>
        /// The password rules apply only when EUSR_PASSWORD is present, so an update that omits the
        /// password skips them. The email format check always runs. A password shorter than 6
        /// characters gets InvalidSize and the confirmation is not compared. A longer one must
        /// equal EUSR_PASSWORD_CONFIRM exactly. Example: "abc12" (5 characters) gives only
        /// InvalidSize. "abc123" with confirmation "ABC123" gives InvalidConfirm, because the
        /// string comparison is case-sensitive.
        /// </summary>
        private static void ValidatePasswordAndEmail(DataFieldCollection pExternalUserValues, OperationResult pResult) {

            List<InvalidDataField> _lstInvalidFields = new List<InvalidDataField>();

            if (pExternalUserValues.ContainsKey(ExternalUserTd._EUSR_PASSWORD)) {
                if (pExternalUserValues[ExternalUserTd._EUSR_PASSWORD].ToString().Length < 6) {
                    _lstInvalidFields.Add(new InvalidDataField(ExternalUserTd._EUSR_PASSWORD.Name, "InvalidSize", pExternalUserValues[ExternalUserTd._EUSR_PASSWORD].ToString()));
                } else if (pExternalUserValues[ExternalUserTd._EUSR_PASSWORD].ToString() != pExternalUserValues[ExternalUserTd._EUSR_PASSWORD_CONFIRM].ToString()) {
                    _lstInvalidFields.Add(new InvalidDataField(ExternalUserTd._EUSR_PASSWORD.Name, "InvalidConfirm", pExternalUserValues[ExternalUserTd._EUSR_PASSWORD].ToString()));
                }
            }
            // Message.ValidateMail decides the email format. A failure adds an Invalid entry
            // whatever the password checks found, so one call can report both fields.
            if (!Message.ValidateMail(pExternalUserValues[ExternalUserTd._EUSR_EMAIL].ToString())) {
                _lstInvalidFields.Add(new InvalidDataField(ExternalUserTd._EUSR_EMAIL.Name, "Invalid", pExternalUserValues[ExternalUserTd._EUSR_EMAIL].ToString()));
            }
            if (_lstInvalidFields.Count > 0)
                if (pResult.InvalidFields != null)
                    pResult.InvalidFields.AddRange(_lstInvalidFields);
                else
                    pResult.InvalidFields = _lstInvalidFields;
        }
        /// <summary>
        /// Conversion is checked first, and the required-field checks run only when conversion
        /// succeeded. A caller therefore sees conversion errors or missing-field errors from this
        /// step, not both. Login is not required here because the internal Insert fills it from the
        /// email for type 2 and requires it separately for other types. Status is required, which
        /// is why the public Insert sets EUSR_STATUS before calling in.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult) {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if(pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(ExternalUserTd._EUSR_EMAIL, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalUserTd._EUSR_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalUserTd._EUSR_TYPE, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalUserTd._EUSR_PASSWORD, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalUserTd._USR_ID, pValues, pResult);
            }
            
        }
        /// <summary>
        /// Update requires email, login and type but neither password nor status. A caller can
        /// therefore update an account without re-sending its password, and
        /// ValidatePasswordAndEmail then skips the password rules.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult) {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid) {
                GenericDataObject.ValidateRequired(ExternalUserTd._EUSR_EMAIL, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalUserTd._EUSR_LOGIN, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalUserTd._EUSR_TYPE, pValues, pResult);
            }
        }

        /// <summary>
        /// Rejects an association when qReturnExternalUserByEusrIdAlreadyAssociated returns a row
        /// for the EUSR_ID: OperationException is set to "ExternalUser_AlreadyAssociated". The
        /// method returns its own OperationResult, which AssociateExternalUserToUser adds as a
        /// child before testing the parent's IsValid. It opens a DataBase directly from the
        /// connection's type and string, outside any transaction, and turns a thrown exception into
        /// OperationException.
        /// </summary>
        private static OperationResult ValidateAssociateExternalUserToUser(ConnectionInfo pConnInfo, DataFieldCollection pField)
        {
            OperationResult _result = new OperationResult();
            try
            {
                SqlQuery _sqlQuery;
                DataTable _resultSqlQuery;

                DataBase _database = new DataBase((DataBaseType)pConnInfo.DataBaseType, pConnInfo.ConnectionString);
                _sqlQuery = new SqlQuery(_database, ExternalUsersQd.qReturnExternalUserByEusrIdAlreadyAssociated);
                _sqlQuery.AddParameter(ExternalUserTd._EUSR_ID.Name, pField[ExternalUserTd._EUSR_ID]);

                _resultSqlQuery = _sqlQuery.ExecuteDataTable();
                if (_resultSqlQuery.Rows.Count > 0)
                {
                    _result.OperationException = new SerializableException(new Exception("ExternalUser_AlreadyAssociated"));
                }
            }
            catch (Exception ex)
            {
                _result.OperationException = new SerializableException(ex);
            }
            return _result;
        }
        /// <summary>
        /// Checks whether qReturnExternalUserByUsrId finds a row for the USR_ID that belongs to a
        /// different EUSR_ID; a match sets "EncryptedKey_AssociatedWithOtherExternalUser". The
        /// collection must hold both USR_ID and EUSR_ID. The query is changed only in memory, so
        /// the shared query text stays as defined.
        /// </summary>
        private static OperationResult ValidateUserAssociatedWithOtherExternalUser(ConnectionInfo pConnInfo, DataFieldCollection pFieldExternalUser)
        {
            OperationResult _result = new OperationResult();
            try
            {
                SqlQuery _sqlQuery;
                DataTable _resultSqlQuery;

                DataBase _database = new DataBase((DataBaseType)pConnInfo.DataBaseType, pConnInfo.ConnectionString);
                _sqlQuery = new SqlQuery(_database, ExternalUsersQd.qReturnExternalUserByUsrId);
                // The appended clause uses the same ">>NAME" form as the other filters built in
                // this file, and the EUSR_ID parameter added two lines below binds to it. This
                // keeps the account being associated from counting against itself.
                _sqlQuery.Query += " AND " + ExternalUserTd._EUSR_ID.Name + " <> >>" + ExternalUserTd._EUSR_ID.Name;
                _sqlQuery.AddParameter(ExternalUserTd._USR_ID.Name, pFieldExternalUser[ExternalUserTd._USR_ID]);
                _sqlQuery.AddParameter(ExternalUserTd._EUSR_ID.Name, pFieldExternalUser[ExternalUserTd._EUSR_ID]);

                _resultSqlQuery = _sqlQuery.ExecuteDataTable();
                if (_resultSqlQuery.Rows.Count > 0)
                {
                    _result.OperationException = new SerializableException(new Exception("EncryptedKey_AssociatedWithOtherExternalUser"));
                }
            }
            catch (Exception ex)
            {
                _result.OperationException = new SerializableException(ex);
            }
            return _result;
        }        

        #endregion        

        /// <summary>
        /// Loads the mail template for a web product, fills its placeholders from pSendMailValues,
        /// and queues the message by inserting a SendMails row inside pTransaction, so the mail is
        /// kept or discarded with the caller's other writes. An invalid template lookup is returned
        /// as-is. The caller's pSendMailValues gains SMA_BODY, SMA_SUBJECT and SMA_FORMATTYPE
        /// entries.
        /// </summary>
        public static OperationResult SendEmailToExternalUser(DataFieldCollection pWebContentValues, DataFieldCollection pSendMailValues, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            string _text = null;
            string _title = null;
            decimal _smaFormattype = 0;

            OperationResult _result = new OperationResult();
            try
            {
                _result = WebContent.GetWebContentByWebProduct(pWebContentValues, pConnInfo);
                if (!_result.IsValid)
                    return _result;

                // Only the first template row is used. An empty table makes Rows[0] throw, and the
                // catch below turns that into OperationException.
                _text = ((DataTable)_result.ReturnObject).Rows[0][WebContentTd._WC_TEXT.Name].ToString();
                _title = ((DataTable)_result.ReturnObject).Rows[0][WebContentTd._WC_TITLE.Name].ToString();

                // Each placeholder is replaced only when the template contains it, so the matching
                // pSendMailValues entry is read only in that case. {LOGIN} is filled from the
                // EMAIL entry, not from a login column.
                if (_text.Contains("{NAME}"))
                    _text = _text.Replace("{NAME}", pSendMailValues[SendMailsTd._NAME].ToString());
                if (_text.Contains("{LOGIN}"))
                    _text = _text.Replace("{LOGIN}", pSendMailValues[SendMailsTd._EMAIL].ToString());
                // The PASSWORD entry goes through Crypto.Decode. When Insert calls this method,
                // the entry comes from EUSR_PASSWORD after the internal Insert has replaced it
                // with its Crypto.Encode form, so Decode receives the encoded value.
                if (_text.Contains("{PASSWORD}"))
                    _text = _text.Replace("{PASSWORD}", Crypto.Decode(pSendMailValues[SendMailsTd._PASSWORD].ToString()));
                if (_text.Contains("{LINK}"))
                    _text = _text.Replace("{LINK}", pSendMailValues[SendMailsTd._LINK].ToString());
                // The format type is decided from the filled text: it is 1 when the text contains
                // "/>", as in a self-closing tag, and 0 otherwise. Example: "Hi {NAME}" gives 0;
                // "Hi<br/>" gives 1.
                if (_text.Contains("/>"))
                    _smaFormattype = 1;
                else
                    _smaFormattype = 0;
                pSendMailValues.Add(SendMailsTd._SMA_BODY, _text);
                pSendMailValues.Add(SendMailsTd._SMA_SUBJECT, _title);
                pSendMailValues.Add(SendMailsTd._SMA_FORMATTYPE, _smaFormattype);
                _result = SendMailsDo.Insert(pSendMailValues, pConnInfo, pTransaction);

            }
            catch (Exception ex)
            {
                _result.OperationException = new SerializableException(ex);
                return _result;
            }

            return _result;
        }
        /// <summary>
        /// Builds the confirmation link. User, password and page are formatted into
        /// "UserId=..&amp;Password=..&amp;PageRequest=..", encrypted with Crypto.Encrypt, then
        /// URL-encoded so the encrypted characters survive in a query string. Every "?" is removed
        /// from pLink before a single one is added, so "confirm.aspx?" and "confirm.aspx" both
        /// become "confirm.aspx?&lt;token&gt;", while "a?b" becomes "ab?&lt;token&gt;". Insert
        /// passes the email as the user and the already-encoded password.
        /// </summary>
        private static string CreateLinkToConfirmExternalUser(string pUser, string pPassword, string pPageRequest, string pLink)
        {
            string _linkEncryption = string.Empty;
            string _queryString = string.Empty;
            try
            {
                _queryString = "UserId={0}&Password={1}&PageRequest={2}";
                _queryString = string.Format(_queryString, pUser, pPassword, pPageRequest);
                _queryString = Crypto.Encrypt(_queryString);
                _queryString = HttpUtility.UrlEncode(_queryString);
                _linkEncryption = pLink.Replace("?", "") + "?" + _queryString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return _linkEncryption;
        }

        #region "Confirmar /  Atualizar Login"

            /// <summary>
            /// API para confirmar o e-mail e ativar o login do ExternalUser
            /// </summary>
            /// <param name="pField"></param>
            /// <param name="pConnInfo"></param>
            /// <returns></returns>
            public static OperationResult ConfirmLogin(DataFieldCollection pField, ConnectionInfo pConnInfo)
            {
                // The transaction only supplies the connection for the queries. The finally block
                // rolls it back on every path, including a successful return, so nothing done
                // through it is kept.
                Transaction _transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                try
                {
                    return ConfirmLogin(pField, _transaction);
                }
                finally
                {
                    _transaction.Rollback();
                }
            }
            /// <summary>
            /// API Interna
            /// </summary>
            /// <param name="pField"></param>
            /// <param name="pTransaction"></param>
            /// <returns></returns>
            public static OperationResult ConfirmLogin(DataFieldCollection pField, Transaction pTransaction) {
                // Checks credentials in two passes. The first query matches login, password and
                // the caller's EUSR_STATUS, and a hit puts the first row in ReturnObject. On a
                // miss the same query is repeated with status "T": a hit there yields
                // "NeedToConfirmEmail", anything else "InvalidLogin". The password is bound as
                // given, without Crypto.Encode. EUSR_STATUS is read without a key check, so it
                // must be present.
                OperationResult _result = new OperationResult();
                try
                {
                    ValidateLoginField(pField, _result);

                    if (_result.IsValid)
                    {
                        DataTable _resultSqlQuery;

                        SqlQuery _sqlQuery = new SqlQuery(pTransaction, ExternalUsersQd.qExternalUsersValidateLoginByEmail);
                        _sqlQuery.AddParameter(ExternalUserTd._EUSR_LOGIN.Name, pField[ExternalUserTd._EUSR_LOGIN].ToString());
                        _sqlQuery.AddParameter(ExternalUserTd._EUSR_PASSWORD.Name, pField[ExternalUserTd._EUSR_PASSWORD].ToString());
                        _sqlQuery.AddParameter(ExternalUserTd._EUSR_STATUS.Name, pField[ExternalUserTd._EUSR_STATUS].ToString());
                        _resultSqlQuery = _sqlQuery.ExecuteDataTable();

                        if (_resultSqlQuery.Rows.Count > 0)
                            _result.ReturnObject = _resultSqlQuery.Rows[0];
                        else
                        {
                            // A new SqlQuery is built for the retry, so the parameters bound in
                            // the first pass are not carried over.
                            _sqlQuery = new SqlQuery(pTransaction, ExternalUsersQd.qExternalUsersValidateLoginByEmail);
                            _sqlQuery.AddParameter(ExternalUserTd._EUSR_LOGIN.Name, pField[ExternalUserTd._EUSR_LOGIN].ToString());
                            _sqlQuery.AddParameter(ExternalUserTd._EUSR_PASSWORD.Name, pField[ExternalUserTd._EUSR_PASSWORD].ToString());
                            // The retry differs from the first pass only in the status value. "T"
                            // is also the status PasswordRequestByEmail reports as
                            // ExternalUserBlocked.
                            _sqlQuery.AddParameter(ExternalUserTd._EUSR_STATUS.Name, "T");
                            _resultSqlQuery = _sqlQuery.ExecuteDataTable();

                            if (_resultSqlQuery.Rows.Count > 0)
                                _result.OperationException = new SerializableException(new Exception("NeedToConfirmEmail"));
                            else
                                _result.OperationException = new SerializableException(new Exception("InvalidLogin"));

                        }

                    }

                }
                catch (Exception _exception)
                {
                    _result.OperationException = new SerializableException(_exception);
                }

                return _result;
            }

            /// <summary>
            /// Api para atualização do Status
            /// </summary>
            /// <param name="pConnInfo"></param>
            /// <param name="pFields"></param>
            /// <returns></returns>
            public static OperationResult UpdateStatus(ConnectionInfo pConnInfo, DataFieldCollection pFields)
            {
                // Sends the collection straight to ExternalUserDo.Update inside its own
                // transaction. It does not run ValidateUpdate, the password and email checks, or
                // password encoding, so it suits calls that change only the status column. It
                // commits when the result is valid and rolls back otherwise or on exception.
                OperationResult _result = new OperationResult();
                Transaction _transaction = null;
                try
                {
                    _transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    _result = ExternalUserDo.Update(_transaction, pFields);

                    if (_result.IsValid)
                        _transaction.Commit();
                    else
                        _transaction.Rollback();
                }
                catch (Exception ex)
                {
                    _result.OperationException = new SerializableException(ex);
                    if (_transaction != null)
                        _transaction.Rollback();
                }
                return _result;
            }

            

            /// <summary>
            /// API para associar um usuário a um ExternalUser, chave criptografada do usuário
            /// </summary>
            /// <param name="pConnInfo"></param>
            /// <param name="pKeyEncrypted"></param> 
            /// <param name="pValues"></param>
            /// <returns></returns>
            public static OperationResult AssociateExternalUserToUser(ConnectionInfo pConnInfo, string pKeyEncrypted, DataFieldCollection pValues)
            {
                // Binds an existing external account (EUSR_ID in pValues) to the user found
                // through an encrypted key, then copies that account's pre-registration data into
                // the user's records. The steps run in order: check the account is not already
                // associated, resolve the key to a user row, and check that user is not linked to
                // another account. Then, in one transaction, the account gets the USR_ID, the user
                // row is updated from PreInsertUser, and phone, email, address, two documents and
                // a user type are inserted. Each write's result becomes a child, and the commit
                // depends on the combined IsValid.
                decimal _eusrId;
                decimal _usrId;

                List<DBItem> _fields = new List<DBItem>();
                Transaction _transaction = null;

                OperationResult _result = new OperationResult();
                DataFieldCollection _fieldsValidation = new DataFieldCollection();


                try
                {
                    _fieldsValidation.Add(ExternalUserTd._EUSR_ID, pValues[ExternalUserTd._EUSR_ID]);
                    // This check runs before any transaction exists. When it fails, the whole
                    // block is skipped and the invalid result is returned.
                    _result.ChildOperationResults.Add(ValidateAssociateExternalUserToUser(pConnInfo, _fieldsValidation)); 

                    if (_result.IsValid)
                    { 
                        // The lookup's ReturnObject is used directly as a table. No rows means the
                        // key matched no user, and the method returns before the transaction is
                        // created.
                        DataTable _resultValidateUser = (DataTable)User.GetUserByEncryptedKey(pConnInfo, pKeyEncrypted).ReturnObject;

                        if (_resultValidateUser.Rows.Count == 0)
                        {
                            _result.OperationException = new SerializableException(new Exception("Invalid_EncryptedKey"));
                            return _result;
                        }

                        _transaction = new Transaction(Instance.CreateDatabase(pConnInfo));

                        // _eusrId receives the USR_ID column of the resolved user row. That value
                        // is then written as the user id on every record created below.
                        _eusrId = _resultValidateUser.Rows[0][ExternalUserTd._USR_ID.Name].DBToDecimal();

                        _fieldsValidation.Add(ExternalUserTd._USR_ID, _eusrId);

                        // At this point the collection holds EUSR_ID and USR_ID, the two keys
                        // ValidateUserAssociatedWithOtherExternalUser reads.
                        _result.ChildOperationResults.Add(ValidateUserAssociatedWithOtherExternalUser(pConnInfo, _fieldsValidation));

                        if (!_result.IsValid)
                        { 
                            return _result;
                        }                        

                        // The collection is cleared and refilled before each write, so keys from
                        // one table's values never reach the next table. This first write stores
                        // the USR_ID on the external account.
                        _fieldsValidation.Clear();
                        _fieldsValidation.Add(ExternalUserTd._EUSR_ID, pValues[ExternalUserTd._EUSR_ID]);
                        _fieldsValidation.Add(ExternalUserTd._USR_ID, _eusrId);
                        _result.ChildOperationResults.Add(ExternalUserDo.Update(_transaction, _fieldsValidation));

                        //pegar os dados do preinsert e inserir no user
                        //criar novos registros
                        _resultValidateUser = (DataTable)PreInsertUser.GetPreInsertUserByExternalUser(pConnInfo, (decimal)pValues[ExternalUserTd._EUSR_ID]).ReturnObject;
                        if (_resultValidateUser.Rows.Count == 0)
                        {
                            _result.OperationException = new SerializableException(new Exception("PreInsetUser_Does_Not_Exist"));
                        }
                        else
                        {

                            _fieldsValidation.Clear();
                            _fieldsValidation.Add(UserTd._USR_ID, _eusrId);
                            // CS_ID is added only when the pre-insert value is greater than zero.
                            // A zero or missing value is left out of the user update.
                            if (_resultValidateUser.Rows[0][PreInsertUsersTd._CS_ID.Name].DBToDecimal() > 0)
                                _fieldsValidation.Add(UserTd._CS_ID, _resultValidateUser.Rows[0][PreInsertUsersTd._CS_ID.Name].DBToDecimal());
                            _fieldsValidation.Add(UserTd._USR_NAME, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_NAME.Name].DBToString());
                            _fieldsValidation.Add(UserTd._USR_GENDER, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_GENDER.Name].DBToString());
                            _fieldsValidation.Add(UserTd._USR_BIRTHDATE, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_BIRTHDATE.Name].DBToString());
                            _fieldsValidation.Add(UserTd._USR_NAMEMOTHER, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_NAMEMOTHER.Name].DBToString());
                            _fieldsValidation.Add(UserTd._USR_NAMEFATHER, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_NAMEFATHER.Name].DBToString());
                            _fieldsValidation.Add(UserTd._USR_COMMENT, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_COMMENT.Name].DBToString());
                            // The user becomes status "A", with the current time as the
                            // registration date and the USR_NAME entry from pValues as the
                            // registering user. The same pair stamps every row inserted below.
                            _fieldsValidation.Add(UserTd._USR_STATUS, "A");
                            _fieldsValidation.Add(UserTd._USR_REGDATE, DateTime.Now);
                            _fieldsValidation.Add(UserTd._USR_REGUSER, pValues[UserTd._USR_NAME]);
                            _result.ChildOperationResults.Add(UserDo.Update(_transaction, _fieldsValidation));

                            _fieldsValidation.Clear();
                            // A phone row is inserted only when the pre-insert phone number is
                            // non-empty. The telephone type id comes from pValues, not from the
                            // pre-insert row.
                            if (_resultValidateUser.Rows[0][PreInsertUsersTd._PIU_PHONE_NUMBER.Name].DBToString() != string.Empty)
                            {
                                _fieldsValidation.Add(UserTelephonesTd._USR_ID, _eusrId);
                                _fieldsValidation.Add(UserTelephonesTd._TT_ID, pValues[UserTelephonesTd._TT_ID]);
                                _fieldsValidation.Add(UserTelephonesTd._USRTEL_AREACODE, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_AREA_CODE.Name].DBToString());
                                _fieldsValidation.Add(UserTelephonesTd._USRTEL_NUMBER, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_PHONE_NUMBER.Name].DBToString());
                                _fieldsValidation.Add(UserTelephonesTd._USRTEL_STATUS, "A");
                                _fieldsValidation.Add(UserTelephonesTd._USRTEL_REGDATE, DateTime.Now);
                                _fieldsValidation.Add(UserTelephonesTd._USRTEL_REGUSER, pValues[UserTd._USR_NAME]);
                                _result.ChildOperationResults.Add(UserTelephonesDo.Insert(_transaction, _fieldsValidation, pConnInfo));
                            }

                            _fieldsValidation.Clear();
                            // An email row is inserted only when the pre-insert email is
                            // non-empty. The email type id comes from pValues.
                            if (_resultValidateUser.Rows[0][PreInsertUsersTd._PIU_EMAIL.Name].DBToString() != string.Empty)
                            {
                                _fieldsValidation.Add(UserEmailsTd._USR_ID, _eusrId);
                                _fieldsValidation.Add(UserEmailsTd._EMT_ID, pValues[UserEmailsTd._EMT_ID]);
                                _fieldsValidation.Add(UserEmailsTd._USREM_ACCOUNT, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_EMAIL.Name].DBToString());
                                _fieldsValidation.Add(UserEmailsTd._USREM_STATUS, "A");
                                _fieldsValidation.Add(UserEmailsTd._USREM_REGDATE, DateTime.Now);
                                _fieldsValidation.Add(UserEmailsTd._USREM_REGUSER, pValues[UserTd._USR_NAME]);
                                _result.ChildOperationResults.Add(UserEmailsDo.Insert(_transaction, _fieldsValidation, pConnInfo));
                            }

                            // The address is always inserted, even when the pre-insert fields are
                            // empty. CIT_ID is added, in string form, only when the pre-insert
                            // city id is non-zero.
                            _fieldsValidation.Clear();
                            _fieldsValidation.Add(UserAddressesTd._USR_ID, _eusrId);
                            _fieldsValidation.Add(UserAddressesTd._AT_ID, pValues[UserAddressesTd._AT_ID]);
                            _fieldsValidation.Add(UserAddressesTd._ST_CODE, _resultValidateUser.Rows[0][PreInsertUsersTd._ST_CODE.Name].DBToString());
                            _fieldsValidation.Add(UserAddressesTd._USRADD_ADDRESS, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_ADDRESS.Name].DBToString());
                            _fieldsValidation.Add(UserAddressesTd._USRADD_ADDNBR, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_ADDNBR.Name].DBToString());
                            _fieldsValidation.Add(UserAddressesTd._USRADD_ADDCOMP, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_ADDCOMP.Name].DBToString());
                            _fieldsValidation.Add(UserAddressesTd._USRADD_DISTRICT, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_DISTRICT.Name].DBToString());
                            _fieldsValidation.Add(UserAddressesTd._USRADD_CITY, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_CITY.Name].DBToString());
                            _fieldsValidation.Add(UserAddressesTd._USRADD_ZIP, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_ZIP.Name].DBToString());
                            _fieldsValidation.Add(UserAddressesTd._USRADD_STATUS, "A");
                            _fieldsValidation.Add(UserAddressesTd._USRADD_REGDATE, DateTime.Now);
                            _fieldsValidation.Add(UserAddressesTd._USRADD_REGUSER, pValues[UserTd._USR_NAME]);
                            if (_resultValidateUser.Rows[0][PreInsertUsersTd._CIT_ID.Name].DBToDecimal() != 0)
                                _fieldsValidation.Add(UserAddressesTd._CIT_ID, _resultValidateUser.Rows[0][PreInsertUsersTd._CIT_ID.Name].DBToString());
                            _result.ChildOperationResults.Add(UserAddressesDo.Insert(_fieldsValidation, _transaction, pConnInfo));

                            // _fields is filled once with the USR_ID entry from pValues and serves
                            // as the filter for both sequence lookups. _usrId receives each next
                            // USRDOC_SEQNBR, and the sequence is read through pConnInfo.
                            _fieldsValidation.Clear();
                            _fields.Add(new DBItem(UserDocumentsTd._USR_ID.Name, pValues[UserDocumentsTd._USR_ID]));
                            _usrId = DataBaseSequence.GetNext(UserDocumentsTd.TableName, UserDocumentsTd._USRDOC_SEQNBR.Name, pConnInfo, _fields);
                            _fieldsValidation.Add(UserDocumentsTd._USR_ID, _eusrId);
                            // Document type 6 takes PIU_DOCUMENT; the second document below uses
                            // type 1 with PIU_DOCUMENT2. Each is inserted whether or not its
                            // number is empty.
                            _fieldsValidation.Add(UserDocumentsTd._DT_ID, 6);
                            _fieldsValidation.Add(UserDocumentsTd._USRDOC_NUMBER, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_DOCUMENT.Name].DBToString());
                            _fieldsValidation.Add(UserDocumentsTd._USRDOC_SEQNBR, _usrId);
                            _fieldsValidation.Add(UserDocumentsTd._USRDOC_STATUS, "A");
                            _fieldsValidation.Add(UserDocumentsTd._USRDOC_REGDATE, DateTime.Now);
                            _fieldsValidation.Add(UserDocumentsTd._USRDOC_REGUSER, pValues[UserTd._USR_NAME]);
                            _result.ChildOperationResults.Add(UserDocumentsDo.Insert(pConnInfo, _transaction, _fieldsValidation));

                            _fieldsValidation.Clear();
                            // A second GetNext call with the same filter supplies the sequence
                            // number for the second document.
                            _usrId = DataBaseSequence.GetNext(UserDocumentsTd.TableName, UserDocumentsTd._USRDOC_SEQNBR.Name, pConnInfo, _fields);
                            _fieldsValidation.Add(UserDocumentsTd._USR_ID, _eusrId);
                            _fieldsValidation.Add(UserDocumentsTd._DT_ID, 1);
                            _fieldsValidation.Add(UserDocumentsTd._USRDOC_NUMBER, _resultValidateUser.Rows[0][PreInsertUsersTd._PIU_DOCUMENT2.Name].DBToString());
                            _fieldsValidation.Add(UserDocumentsTd._USRDOC_SEQNBR, _usrId);
                            _fieldsValidation.Add(UserDocumentsTd._USRDOC_STATUS, "A");
                            _fieldsValidation.Add(UserDocumentsTd._USRDOC_REGDATE, DateTime.Now);
                            _fieldsValidation.Add(UserDocumentsTd._USRDOC_REGUSER, pValues[UserTd._USR_NAME]);
                            _result.ChildOperationResults.Add(UserDocumentsDo.Insert(pConnInfo, _transaction, _fieldsValidation));

                            _fieldsValidation.Clear();
                            // Links the user to the user type id given in pValues, with active
                            // status.
                            _fieldsValidation.Add(UserXUserTypesTd._USR_ID, _eusrId);
                            _fieldsValidation.Add(UserXUserTypesTd._UT_ID, pValues[UserXUserTypesTd._UT_ID]);
                            _fieldsValidation.Add(UserXUserTypesTd._USRUT_STATUS, "A");
                            _fieldsValidation.Add(UserXUserTypesTd._USRUT_REGDATE, DateTime.Now);
                            _fieldsValidation.Add(UserXUserTypesTd._USRUT_REGUSER, pValues[UserTd._USR_NAME]);
                            _result.ChildOperationResults.Add(UserXUserTypesDo.Insert(_fieldsValidation, _transaction, pConnInfo));
                        }

                        // A single IsValid test covers every child result added above, so one
                        // failed insert discards all the writes in the transaction.
                        if (_result.IsValid)
                            _transaction.Commit();
                        else
                            _transaction.Rollback();
                    }
                }
                catch (Exception ex)
                {
                    // The transaction is null when the exception came before the key lookup
                    // succeeded, so only an existing transaction is rolled back.
                    if (_transaction != null)
                        _transaction.Rollback();
                    _result.OperationException = new SerializableException(ex);
                }
                return _result;
            }
        #endregion
        #region "Delete"
            /// <summary>
            /// Soft delete. The external account is updated to RegStatus.Inactive, and
            /// ExternalUsersxTransportProvidersDo.Update receives the same EUSR_ID with an inactive
            /// link status. This method removes no row. The status entry is added to the caller's
            /// collection, and "DELETE_SUCCESSFUL" is recorded only on the commit path.
            /// </summary>
            public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pExternalUserValues) {
                OperationResult _result = null;
                Transaction _transaction = null;
                DataBase _database;
                DataFieldCollection _fields = new DataFieldCollection();
                try {
                    _result = new OperationResult();
                    _database = Instance.CreateDatabase(pConnInfo);
                    _transaction = new Transaction(_database);

                    //Atualiza a situação do e-mail.
                    pExternalUserValues.Add(ExternalUserTd._EUSR_STATUS, RegStatus.Inactive);
                    _result.ChildOperationResults.Add(ExternalUserDo.Update(_transaction, pExternalUserValues));

                    //Atualiza as transportadoras.
                    _fields.Add(ExternalUsersxTransportProvidersTd._EUSR_ID, pExternalUserValues[ExternalUserTd._EUSR_ID].DBToDecimal());
                    _fields.Add(ExternalUsersxTransportProvidersTd._EUSRTP_STATUS, RegStatus.Inactive);
                    _result.ChildOperationResults.Add(ExternalUsersxTransportProvidersDo.Update(_transaction, _fields));


                    if (_result.IsValid) {
                        _result.AddOperationMessage("DELETE_SUCCESSFUL");
                        _transaction.Commit();
                    } else
                        _transaction.Rollback();
                } catch (Exception _exception) {
                    if (_transaction != null) {
                        _transaction.Rollback();
                    }
                    _result.OperationException = new SerializableException(_exception);
                }
                return _result;
            }
        #endregion
        #region "Insert"

            /// <summary>
            /// Inserir ExternalUser
            /// </summary>
            /// <param name="pConnInfo">Informações de conexão</param>
            /// <param name="pExternalUserValues">Fields</param>
            /// <param name="pWebContentEmailValues">Fields de envio de e-mail de confirmação</param>
            /// <param name="pRechargeInfoValues">Informações do recharge info</param>
            /// <param name="pUserEmailValues">fields do user e-mail</param>
            /// <param name="pCreateRechargeInto">Se criar recharge info na inserção</param>
            /// <returns></returns>
            public static OperationResult Insert(ConnectionInfo pConnInfo,
                DataFieldCollection pExternalUserValues,
                DataFieldCollection pWebContentEmailValues,
                DataFieldCollection pRechargeInfoValues,
                DataFieldCollection pUserEmailValues,
                bool pCreateRechargeInto)
            {
                // Registers an external account for an existing active user in one transaction.
                // The steps run in order: decide through a web product condition whether mail
                // confirmation is needed, look up the active user, insert the user email when it
                // is not found, optionally create recharge info, set the account status, and run
                // the internal Insert with an empty provider list. When confirmation is needed, a
                // confirmation mail is then queued. It commits only when the final result is
                // valid.
                OperationResult _result = new OperationResult();
                Transaction _transaction = null;
                bool _sendMailUsers;
                string _link;
                DataTable _resultUser, _resultUserEmail, _resultRechargeInfo;

                DataFieldCollection _field = new DataFieldCollection();
                DataFieldCollection _fieldExternalUserMail;
                DataFieldCollection _fieldRechargeInfo;
                // WPD_ID is unboxed directly as decimal, and condition 14 is evaluated before the
                // try block, so an exception here reaches the caller instead of becoming
                // OperationException. The condition's ReturnObject must be a bool.
                OperationResult _resultWebPorductValidation = WebProductxWebProductCondition.VerifyCondition((decimal)pExternalUserValues[ExternalUserTd._WPD_ID], 14m, pConnInfo);
                _sendMailUsers = (bool)_resultWebPorductValidation.ReturnObject;

                try
                {
                    _transaction = new Transaction(Instance.CreateDatabase(pConnInfo));

                    _field.Add(UserTd._USR_ID, pExternalUserValues[ExternalUserTd._USR_ID].DBToDecimal());
                    _field.Add(UserTd._USR_STATUS, Convert.ToChar(RegStatus.Active));
                    // The user is looked up by USR_ID and active status, and a missing user is
                    // recorded with AddErrorMessage. The recharge step and the confirmation mail
                    // later read _resultUser.Rows[0], so both depend on this row being found.
                    _resultUser = (DataTable)User.ListById(pConnInfo, _field).ReturnObject;
                    if (_resultUser.Rows.Count == 0)
                        _result.AddErrorMessage("UserNotFound");

                    // The email existence query runs through pConnInfo, outside the transaction.
                    // When it returns no rows, pUserEmailValues is inserted inside the
                    // transaction. This step runs whatever the user lookup found.
                    _resultUserEmail = Select.TableFrom(UserEmailsQd.qUserEmailsExists, pUserEmailValues, pConnInfo);

                    if (_resultUserEmail.Rows.Count == 0)
                        _result.ChildOperationResults.Add(UserEmailsDo.Insert(_transaction, pUserEmailValues, pConnInfo));

                    // Recharge info is considered only when pCreateRechargeInto is set and the
                    // result is still valid. A new record is built only when ReturnRechargeInfo
                    // finds no active one for this user and provider.
                    if (pCreateRechargeInto && _result.IsValid)
                    {
                        _fieldRechargeInfo = new DataFieldCollection();
                        _fieldRechargeInfo.Add(RechargeInfoTd._USR_ID, pExternalUserValues[ExternalUserTd._USR_ID].DBToDecimal());
                        _fieldRechargeInfo.Add(RechargeInfoTd._PRV_ID, pRechargeInfoValues[RechargeInfoTd._PRV_ID].DBToDecimal());
                        _fieldRechargeInfo.Add(RechargeInfoTd._RI_STATUS, RegStatus.Active);
                        
                        _resultRechargeInfo = (DataTable)RechargeInfo.ReturnRechargeInfo(pConnInfo, _fieldRechargeInfo).ReturnObject;

                        if (_resultRechargeInfo.Rows.Count == 0)
                        {
                            RechargeInfo _rechargeInfo = new RechargeInfo();
                            // Document numbers come from the CPF and RG columns of the user row. A
                            // CPF sets the document type to CPF; an RG fills the second document
                            // slot with DT_ID2 86. Either one may be absent.
                            if(!string.IsNullOrEmpty(_resultUser.Rows[0][UserDocumentsTd._USRDOC_NUMBER_CPF.Name].ToString()))
                            { 
                                _rechargeInfo.documentType = RechargeInfo.RechargeInfoDocumentType.CPF;
                                _rechargeInfo.RISTF_DOCNBR = _resultUser.Rows[0][UserDocumentsTd._USRDOC_NUMBER_CPF.Name].ToString(); 
                            }
                            if(!string.IsNullOrEmpty(_resultUser.Rows[0][UserDocumentsTd._USRDOC_NUMBER_RG.Name].ToString()))
                            {
                                _rechargeInfo.DT_ID2 = 86m;
                                _rechargeInfo.RISTF_DOCNBR2 = _resultUser.Rows[0][UserDocumentsTd._USRDOC_NUMBER_RG.Name].ToString(); 
                            }
                            _rechargeInfo.RISTF_NAME = _resultUser.Rows[0][UserTd._USR_NAME.Name].ToString();
                            _rechargeInfo.PRV_ID = _fieldRechargeInfo[RechargeInfoTd._PRV_ID].DBToDecimal();
                            _rechargeInfo.USR_ID = pExternalUserValues[ExternalUserTd._USR_ID].DBToDecimal();
                            // Card type and detail type are enum values converted through Int16
                            // into the decimal fields RechargeInfo expects.
                            _rechargeInfo.RI_CARDTYPE = Convert.ToDecimal(Convert.ToInt16(Provider.ProviderCardType.Provider));
                            _rechargeInfo.RI_STATUS = RechargeInfo.RechargeInfoStatus.Active;
                            _rechargeInfo.UT_ID = pRechargeInfoValues[RechargeInfoTd._UT_ID].DBToDecimal();
                            _rechargeInfo.CD_ID = pRechargeInfoValues[RechargeInfoTd._CD_ID].DBToDecimal();
                            _rechargeInfo.CTE_ID = pRechargeInfoValues[RechargeInfoTd._CTE_ID].DBToDecimal();
                            _rechargeInfo.RDT_ID = Convert.ToDecimal(Convert.ToInt16(RechargeDetailTypesTd.RdtIdValues.Debit));
                            RechargeInfo.Add(pConnInfo, _rechargeInfo, pRechargeInfoValues[RechargeInfoTd._RI_REGUSER].ToString(), _transaction);
                            
                        }
                    }

                    if (_result.IsValid){ 

                        // Status depends on the condition checked at the start: BeingValidated
                        // when a confirmation mail will follow, Active otherwise, each stored as a
                        // char.
                        if(_sendMailUsers)
                            pExternalUserValues.Add(ExternalUserTd._EUSR_STATUS, Convert.ToChar(ExternalUserTd.EusrStatus.BeingValidated));
                        else
                            pExternalUserValues.Add(ExternalUserTd._EUSR_STATUS, Convert.ToChar(ExternalUserTd.EusrStatus.Active));

                        // Assigning the internal Insert's result replaces _result, so the
                        // user-email insert child recorded above is no longer part of the returned
                        // result.
                        _result = Insert(pConnInfo, _transaction, pExternalUserValues, new List<DataFieldCollection>());
                    }

                    if (_result.IsValid && _sendMailUsers)
                    {
                        _fieldExternalUserMail = new DataFieldCollection();
                        _fieldExternalUserMail.Add(SendMailsTd._SMA_FROM, pWebContentEmailValues[SendMailsTd._SMA_FROM]);
                        _fieldExternalUserMail.Add(SendMailsTd._SMA_TO, pExternalUserValues[ExternalUserTd._EUSR_EMAIL]);
                        _fieldExternalUserMail.Add(SendMailsTd._SMA_DELIVERYDATE, DateTime.Now);
                        _fieldExternalUserMail.Add(SendMailsTd._SMA_STATUS, SendMailsTd.SmaStatus_NotSent);
                        _fieldExternalUserMail.Add(SendMailsTd._SMA_REGDATE, DateTime.Now);
                        _fieldExternalUserMail.Add(SendMailsTd._SMA_REGUSER, pExternalUserValues[ExternalUserTd._EUSR_REGUSER]);

                        // The link carries the email as the user id and the EUSR_PASSWORD entry,
                        // which the internal Insert has already replaced with its encoded form.
                        _link = CreateLinkToConfirmExternalUser(
                            pExternalUserValues[ExternalUserTd._EUSR_EMAIL].ToString(), 
                            pExternalUserValues[ExternalUserTd._EUSR_PASSWORD].ToString(),
                            pWebContentEmailValues[SendMailsTd._PAGE_REQUEST].ToString(),
                            pWebContentEmailValues[SendMailsTd._LINK].ToString());

                        _fieldExternalUserMail.Add(SendMailsTd._LINK, _link);
                        _fieldExternalUserMail.Add(SendMailsTd._EMAIL, pExternalUserValues[ExternalUserTd._EUSR_EMAIL]);
                        _fieldExternalUserMail.Add(SendMailsTd._NAME, _resultUser.Rows[0][UserTd._USR_NAME.Name].ToString());
                        _fieldExternalUserMail.Add(SendMailsTd._PASSWORD, pExternalUserValues[ExternalUserTd._EUSR_PASSWORD]);
                        // The mail is queued in the same transaction, so a failed mail insert also
                        // rolls back the new account.
                        _result.ChildOperationResults.Add(SendEmailToExternalUser(pWebContentEmailValues, _fieldExternalUserMail, pConnInfo, _transaction));

                    }

                    if (_result.IsValid)
                        _transaction.Commit();
                    else
                        _transaction.Rollback();
                }
                catch (Exception ex)
                {
                    if (_transaction != null)
                        _transaction.Rollback();
                    _result.OperationException = new SerializableException(ex);
                }
                return _result;
            }
            /// <summary>
            /// API para inserção em serviço do cliente
            /// </summary>
            /// <param name="pConnInfo">Conexão com o banco</param>
            /// <param name="pExternalUserValues">Campos da rodovia</param>
            /// <param name="pExtUsrXTransProv">Lista de campos do relacionamento entre a rodovia e as transportadoras.</param>
            /// <returns></returns>
            public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pExternalUserValues, List<DataFieldCollection> pExtUsrXTransProv)
            {
                // Runs the internal Insert in its own transaction and commits only on a valid
                // result. This path does not set EUSR_STATUS, so the caller must supply it for
                // ValidateInsert to pass.
                OperationResult _result = new OperationResult();
                Transaction _transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                try
                {
                    _result = Insert(pConnInfo, _transaction, pExternalUserValues, pExtUsrXTransProv);
                    if (_result.IsValid)
                        _transaction.Commit();
                    else
                        _transaction.Rollback();
                }
                catch (Exception ex)
                {
                    if (_transaction != null)
                        _transaction.Rollback();
                    _result.OperationException = new SerializableException(ex);
                }
                return _result;
            }
            /// <summary>
            ///  API Interna para inserção de serviço do cliente
            /// </summary>
            /// <param name="pConnInfo">Conexão com o banco</param>
            /// <param name="pExternalUserValues">Campos da rodovia</param>
            /// /// <param name="pTransaction">Transação</param>
            /// <param name="pExtUsrXTransProv">Lista de campos do relacionamento entre a rodovia e as transportadoras.</param>
            /// <returns></returns>
            public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pExternalUserValues, List<DataFieldCollection> pExtUsrXTransProv) { 
                // Validates and inserts one account inside the caller's transaction without
                // committing. The validators run in a chain where each runs only while the result
                // is still valid: conversion and required fields, password and email rules, unique
                // email, then USR_ID not already used. After that, the login is fixed by type, the
                // password is encoded, and the row is inserted. Follow-up rows depend on type: a
                // document key for type 2, transport-provider links for type 1.
                decimal _eusrId;
                OperationResult _result = null;
                DataFieldCollection _field;
                try {
                    _result = new OperationResult();
                    ValidateInsert(pExternalUserValues, _result);

                    if (_result.IsValid)
                        ValidatePasswordAndEmail(pExternalUserValues, _result);

                    if (_result.IsValid)
                        ValidateUniqueEmail(pConnInfo, pExternalUserValues, _result);

                    if (_result.IsValid)
                        ValidateUserAssociatedToAnotherExternalUser(pConnInfo, pExternalUserValues, _result);

                    if (_result.IsValid) {
                        if (pExternalUserValues[ExternalUserTd._EUSR_TYPE].DBToDecimal() == 2) {
                            pExternalUserValues.Remove(ExternalUserTd._EUSR_LOGIN);
                            pExternalUserValues.Add(ExternalUserTd._EUSR_LOGIN, pExternalUserValues[ExternalUserTd._EUSR_EMAIL].ToString());
                        } else {
                            GenericDataObject.ValidateRequired(ExternalUserTd._EUSR_LOGIN, pExternalUserValues, _result);
                        }
                    }

                    if (!_result.IsValid)
                        return _result;

                    // The encoded password replaces the clear one in the caller's collection. Any
                    // caller that reads EUSR_PASSWORD afterwards, such as Insert's confirmation
                    // mail, gets the encoded value.
                    if (pExternalUserValues.ContainsKey(ExternalUserTd._EUSR_PASSWORD)) {
                        string _password = pExternalUserValues[ExternalUserTd._EUSR_PASSWORD].ToString();
                        pExternalUserValues.Remove(ExternalUserTd._EUSR_PASSWORD);
                        pExternalUserValues.Add(ExternalUserTd._EUSR_PASSWORD, Crypto.Encode(_password));
                    }

                    _result.ChildOperationResults.Add(ExternalUserDo.Insert(pExternalUserValues, pTransaction, pConnInfo));
                    // The new EUSR_ID is taken from the ReturnObject of the last child, which is
                    // the ExternalUserDo.Insert result added on the line above.
                    _eusrId = Convert.ToDecimal(_result.ChildOperationResults[_result.ChildOperationResults.Count - 1].ReturnObject);

                    // For type 2 with a positive USR_ID, UserDocuments.InsertDocumentCriptKey is
                    // called with that user id and the registering user.
                    if (_result.IsValid && pExternalUserValues[ExternalUserTd._USR_ID].DBToDecimal() > 0 && (int)(pExternalUserValues[ExternalUserTd._EUSR_TYPE].DBToDecimal()) == 2) {
                        _field = new DataFieldCollection();
                        _field.Add(UserDocumentsTd._USR_ID, pExternalUserValues[ExternalUserTd._USR_ID].DBToDecimal());
                        _field.Add(UserDocumentsTd._USRDOC_REGUSER, pExternalUserValues[ExternalUserTd._EUSR_REGUSER].ToString());
                        _result.ChildOperationResults.Add(UserDocuments.InsertDocumentCriptKey(pConnInfo, pTransaction, _field));
                    }

                    // For type 1, each collection in the list is completed with the new EUSR_ID,
                    // registering user and current time, then inserted. These additions change the
                    // caller's collections. An empty list inserts nothing.
                    if (_result.IsValid && (int)(pExternalUserValues[ExternalUserTd._EUSR_TYPE].DBToDecimal()) == 1 && pExtUsrXTransProv.Count > 0) {
                        foreach (DataFieldCollection _field2 in pExtUsrXTransProv) {
                            _field2.Add(ExternalUsersxTransportProvidersTd._EUSR_ID, _eusrId);
                            _field2.Add(ExternalUsersxTransportProvidersTd._EUSRTP_REGUSER, pExternalUserValues[ExternalUserTd._EUSR_REGUSER].ToString());
                            _field2.Add(ExternalUsersxTransportProvidersTd._EUSRTP_REGDATE, DateTime.Now);
                            _result.ChildOperationResults.Add(ExternalUserXTransportProvider.Insert(pConnInfo, pTransaction, _field2));
                        }
                    }
                    // "InsertSucessfuly" is recorded only when every child result is valid. The
                    // commit decision stays with the caller.
                    if (_result.IsValid) {
                        _result.AddOperationMessage("InsertSucessfuly");
                    }
                } catch (Exception _exception) { 
                    _result.OperationException = new SerializableException(_exception);
                }
                return _result;
            }

        #endregion
        #region "Update"

            /// <summary>
            /// API Para Atualizar o Cliente
            /// </summary> 
            /// <param name="pConnInfo">Conexão Com banco</param>
            /// <param name="pExternalUserValues">LIstas de Campos do cliente</param>
            /// <returns></returns>
            public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pExternalUserValues) {

                OperationResult _result = new OperationResult();
                try {
                    // Passes a null provider list, so the internal Update leaves
                    // transport-provider links unchanged.
                    _result = Update(pConnInfo, pExternalUserValues, null);
                } catch (Exception _exception) {
                    _result.OperationException = new SerializableException(_exception);
                }
                return _result;
            }

            /// <summary>
            /// API Para Atualizar o Cliente
            /// </summary>
            /// <param name="pConnInfo">Conexão Com banco</param>
            /// <param name="pExternalUserValues">LIstas de Campos do cliente</param>
            /// <param name="pExtUsrXTransProv">Lista de Campos do ExternalUserXTransportProvider</param>
            /// <returns></returns>
            public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pExternalUserValues, List<DataFieldCollection> pExtUsrXTransProv) {

                // Runs the internal Update in its own transaction. "UpdateSucessfuly" is added
                // only on the commit path.
                OperationResult _result = new OperationResult();
                Transaction _transaction = null;
                try {
                    _transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    _result = Update(_transaction, pConnInfo, pExternalUserValues, pExtUsrXTransProv);
                    if (_result.IsValid) {
                        _result.AddOperationMessage("UpdateSucessfuly");
                        _transaction.Commit();
                    }else {
                        _transaction.Rollback();
                    }

                } catch (Exception _exception) {
                    if (_transaction != null)
                        _transaction.Rollback();
                    _result.OperationException = new SerializableException(_exception);
                }
                return _result;
            }

            /// <summary>
            /// Api Interna para Atualizar o Cliente
            /// </summary>
            /// <param name="pConnInfo">Conexão Com banco</param>
            /// <param name="pExternalUserValues">LIstas de Campos do cliente</param>
            /// <param name="pExtUsrXTransProv">Lista de Campos do ExternalUserXTransportProvider</param>
            /// <param name="pTransaction">Transação</param>
            /// <returns></returns>
            public static OperationResult Update(Transaction pTransaction, ConnectionInfo pConnInfo, DataFieldCollection pExternalUserValues, List<DataFieldCollection> pExtUsrXTransProv) {
                // Validates and writes one account inside the caller's transaction without
                // committing. The chain checks required fields, then password and email rules,
                // then unique email. ValidateUniqueEmail receives the EUSR_ID from the values, so
                // it uses the query variant that takes the id. An invalid result returns before
                // anything is written.
                OperationResult _result = null;
                try {
                    _result = new OperationResult();
                    ValidateUpdate(pExternalUserValues, _result);

                    if (_result.IsValid)
                        ValidatePasswordAndEmail(pExternalUserValues, _result);

                    if (_result.IsValid)
                        ValidateUniqueEmail(pConnInfo, pExternalUserValues, _result);

                    if (!_result.IsValid)
                        return _result;

                    // The password is encoded the same way as in Insert, as given and without
                    // upper-casing, and replaces the clear value in the caller's collection.
                    if (pExternalUserValues.ContainsKey(ExternalUserTd._EUSR_PASSWORD)) {
                        string _password = pExternalUserValues[ExternalUserTd._EUSR_PASSWORD].ToString();
                        pExternalUserValues.Remove(ExternalUserTd._EUSR_PASSWORD);
                        pExternalUserValues.Add(ExternalUserTd._EUSR_PASSWORD, Crypto.Encode(_password));
                    }

                    // The ExternalUserDo.Update result replaces _result, so the provider update
                    // below is recorded as its child.
                    _result = ExternalUserDo.Update(pTransaction, pExternalUserValues);

                    // A null list skips provider links entirely. A non-null list, even an empty
                    // one, is passed to ExternalUserXTransportProvider.Update with the account
                    // values.
                    if (pExtUsrXTransProv != null)
                        _result.ChildOperationResults.Add(ExternalUserXTransportProvider.Update(pConnInfo, pTransaction, pExternalUserValues, pExtUsrXTransProv));

                } catch (Exception _e) {
                    _result.OperationException = new SerializableException(_e);
                }
                return _result;
            }

        #endregion
        #region Password
        /// <summary>
        /// The new password is upper-cased before Crypto.Encode, the same form PasswordValidate
        /// compares against. Insert, Update and UpdatePassword encode the value as given.
        /// EUSR_PASSWORD must hold a string, because of the direct cast, and is overwritten in
        /// pFields through the indexer. On success the trace is cleared, "Password_Updated" is
        /// traced and the transaction commits.
        /// </summary>
        public static OperationResult PasswordChange(ConnectionInfo pConnInfo, DataFieldCollection pFields)
        {
            OperationResult _result = new OperationResult();
            Transaction _transaction = null;
            try {
                string _newPassword = (string)pFields[ExternalUserTd._EUSR_PASSWORD];
                _newPassword = Crypto.Encode(_newPassword.ToUpper());
                pFields[ExternalUserTd._EUSR_PASSWORD] = _newPassword;

                _transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                _result.ChildOperationResults.Add(ExternalUserDo.Update(_transaction, pFields));
                if (_result.IsValid)
                {
                    _result.TraceClear();
                    _result.Trace("Password_Updated");
                    _transaction.Commit();
                }else
                {
                    _transaction.Rollback();
                }
            } catch(Exception ex)
            {
                _result.OperationException = new SerializableException(ex);
                if (_transaction != null)
                    _transaction.Rollback();
            }
            return _result;
        }
        /// <summary>
        /// Only checks, never writes. Each failing input check assigns OperationException, so when
        /// several fail the last assignment remains; example: all three fields empty leaves
        /// "SizeInvalid", because the empty new password is also under 6 characters. If every input
        /// check passes, the new password must match the confirmation. The current password,
        /// upper-cased and encoded, is then counted against EUSR_ID.
        /// </summary>
        public static OperationResult PasswordValidate(ConnectionInfo pConnInfo, DataFieldCollection pFields)
        {
            int _result;
            string _passwordToValidate;
            object _count;
            SqlQuery _sqlQuery;
            DataBase _database;
            OperationResult _operationResult = new OperationResult();

            try
            {
                if (string.IsNullOrEmpty(pFields[ExternalUserTd._EUSR_PASSWORD_CONFIRM].ToString()))
                    _operationResult.OperationException = new SerializableException(new Exception("ConfirmPasswod_Required"));

                if (string.IsNullOrEmpty(pFields[ExternalUserTd._EUSR_PASSWORD_NEW].ToString()))
                    _operationResult.OperationException = new SerializableException(new Exception("NewPasswod_Required"));

                if (string.IsNullOrEmpty(pFields[ExternalUserTd._EUSR_PASSWORD].ToString()))
                    _operationResult.OperationException = new SerializableException(new Exception("Passwod_Requerid"));

                if(pFields[ExternalUserTd._EUSR_PASSWORD_NEW].ToString().Length < 6)
                    _operationResult.OperationException = new SerializableException(new Exception("SizeInvalid"));

                if (_operationResult.IsValid)
                {
                    // This comparison runs only when the input checks above left the result valid.
                    // It is case-sensitive, even though the stored password is compared
                    // upper-cased below.
                    if (pFields[ExternalUserTd._EUSR_PASSWORD_NEW].ToString() != pFields[ExternalUserTd._EUSR_PASSWORD_CONFIRM].ToString())
                        _operationResult.OperationException = new SerializableException(new Exception("Invalid_PasswordConfirmed"));

                    if (_operationResult.IsValid)
                    {
                        _passwordToValidate = (string)pFields[ExternalUserTd._EUSR_PASSWORD];
                        _database = Instance.CreateDatabase(pConnInfo);

                        _sqlQuery = new SqlQuery(_database, ExternalUsersQd.qExternalUsersValidatePassWordByUser);
                        _sqlQuery.AddParameter(ExternalUserTd._EUSR_ID.Name, pFields[ExternalUserTd._EUSR_ID]);
                        _sqlQuery.AddParameter(ExternalUserTd._EUSR_PASSWORD.Name, Crypto.Encode(_passwordToValidate.ToUpper()));

                        _count = _sqlQuery.ExecuteScalar();

                        // A count of 0 sets "Invalid_Password.". A scalar that does not parse as
                        // an int sets nothing, and the result stays valid.
                        if (int.TryParse(_count.ToString(), out _result))
                        {
                            if (_result == 0)
                            {
                                _operationResult.OperationException = new SerializableException(new Exception("Invalid_Password."));
                            }
                        }

                    }
                }
            } catch(Exception ex)
            {
                _operationResult.OperationException = new SerializableException(ex);
            }

            return _operationResult;
        }
        /// <summary>
        /// API para solicitar uma senha de um emai por meio do e-mail
        /// </summary>
        /// <param name="pConnInfo"></param>
        /// <param name="pEmail"></param>
        /// <param name="pWebContentValues"></param>
        /// <returns></returns>
		public static OperationResult PasswordRequestByEmail(ConnectionInfo pConnInfo, string pEmail, DataFieldCollection pWebContentValues)
        {
		    // Mails a stored password to the owner of an email address. The email is upper-cased
		    // before lookup. When qExternalUserByEmail finds the user, the template is filled and
		    // a SendMails row is queued in a transaction. When it finds nothing, a second query
		    // explains why: the first matching external account's status maps to "T" blocked, "I"
		    // inactive, or any other value "EmailOnlyExternalUser". No account at all gives
		    // "EmailNonExists".
		    string _body;
            string _title;
            SqlQuery _sqlQueryUser;
            DataFieldCollection _fieldsEmail = new DataFieldCollection();
            DataBase _database;
            Transaction _transaction;
		    OperationResult _result = new OperationResult();
		
            try {
                _database = new DataBase((DataBaseType)pConnInfo.DataBaseType, pConnInfo.ConnectionString);
                _transaction = new Transaction(_database);

                _sqlQueryUser = new SqlQuery(_database, ExternalUsersQd.qExternalUserByEmail);
                _sqlQueryUser.AddParameter(ExternalUserTd._EUSR_EMAIL.Name, pEmail.ToUpper());

                DataTable _resultUser = _sqlQueryUser.ExecuteDataTable();

                if (_resultUser.Rows.Count > 0) {
                    _result.ChildOperationResults.Add(WebContent.GetWebContentByWebProduct(pWebContentValues, pConnInfo));

                    // The template table is read from the last child before its validity is
                    // checked. An invalid lookup then returns early, before the table is used.
                    DataTable _resultWebProduct = (DataTable)_result.ChildOperationResults[_result.ChildOperationResults.Count - 1].ReturnObject;
                    if (!_result.IsValid)
                        return _result;

                    _fieldsEmail = new DataFieldCollection();
                    _fieldsEmail.Add(SendMailsTd._SMA_FROM, pWebContentValues[SendMailsTd._SMA_FROM]);
                    _fieldsEmail.Add(SendMailsTd._SMA_TO, pEmail);
                    _fieldsEmail.Add(SendMailsTd._SMA_DELIVERYDATE, DateTime.Now);
                    _fieldsEmail.Add(SendMailsTd._SMA_STATUS, SendMailsTd.SmaStatus_NotSent);
                    _fieldsEmail.Add(SendMailsTd._SMA_REGDATE, DateTime.Now);
                    _fieldsEmail.Add(SendMailsTd._SMA_REGUSER, pWebContentValues[ExternalUserTd._EUSR_REGUSER]);
                    // The format type is fixed at 1 here, instead of being derived from the text
                    // as in SendEmailToExternalUser.
                    _fieldsEmail.Add(SendMailsTd._SMA_FORMATTYPE, 1);

                    _body = _resultWebProduct.Rows[0][WebContentTd._WC_TEXT.Name].ToString();
                    _title = _resultWebProduct.Rows[0][WebContentTd._WC_TITLE.Name].ToString();

                    // {NAME} is filled from the PIU_NAME column of the qExternalUserByEmail row,
                    // {LOGIN} from EUSR_LOGIN, and {PASSWORD} from the stored password passed
                    // through Crypto.Decode.
                    if (_body.Contains("{NAME}"))
                        _body = _body.Replace("{NAME}", _resultUser.Rows[0][PreInsertUsersTd._PIU_NAME.Name].ToString());
                    if (_body.Contains("{LOGIN}"))
                        _body = _body.Replace("{LOGIN}", _resultUser.Rows[0][ExternalUserTd._EUSR_LOGIN.Name].ToString());
                    if (_body.Contains("{PASSWORD}"))
                        _body = _body.Replace("{PASSWORD}",Crypto.Decode(_resultUser.Rows[0][ExternalUserTd._EUSR_PASSWORD.Name].ToString()));
                    
                    _fieldsEmail.Add(SendMailsTd._SMA_BODY, _body);
                    _fieldsEmail.Add(SendMailsTd._SMA_SUBJECT, _title);
                    _result.ChildOperationResults.Add(SendMailsDo.Insert(_fieldsEmail, pConnInfo, _transaction));
                }
                else
                {
                    // The extra filter uses the same ">>NAME" parameter form, and the email is
                    // bound upper-cased, as in the first query.
                    string _query = ExternalUsersQd.qExternalUser + " AND " + ExternalUserTd._EUSR_EMAIL.Name + " = >>" + ExternalUserTd._EUSR_EMAIL.Name;
                    _sqlQueryUser = new SqlQuery(_database, _query);
                    _sqlQueryUser.AddParameter(ExternalUserTd._EUSR_EMAIL.Name, pEmail.ToUpper());
                    DataTable _resultExternalUser = _sqlQueryUser.ExecuteDataTable();

                    if (_resultExternalUser.Rows.Count > 0)
                    {
                        // Only the first returned row's status decides the message.
                        switch (_resultExternalUser.Rows[0][ExternalUserTd._EUSR_STATUS.Name].ToString())
                        {
                            case "T":
                                _result.OperationException = new SerializableException(new Exception("ExternalUserBlocked"));
                                break;
                            case "I":
                                _result.OperationException = new SerializableException(new Exception("ExternalUserInactive"));
                                break;
                            default:
                                _result.OperationException = new SerializableException(new Exception("EmailOnlyExternalUser"));
                                break;
                        }
                    }
                    else
                        _result.OperationException = new SerializableException(new Exception("EmailNonExists"));
                }

                // A transaction exists on every path of this method, so commit or rollback always
                // runs unless an exception occurred.
                if (_result.IsValid)
                    _transaction.Commit();
                else
                    _transaction.Rollback();
            } catch (Exception _exception) {
                _result.OperationException = new SerializableException(_exception);
            }
            return _result;
        }

        /// <summary>
        /// Encodes the password as given, without upper-casing, replacing it in the collection, and
        /// writes through ExternalUserDo.Update as a child result. GenerateNewPassword is the only
        /// caller in this class.
        /// </summary>
        private static OperationResult UpdatePassword(Transaction pTransaction, ConnectionInfo pConnInfo, DataFieldCollection pExternalUserValues) {
            OperationResult _result = null;
            try {
                _result = new OperationResult();
                if (pExternalUserValues.ContainsKey(ExternalUserTd._EUSR_PASSWORD)) {
                    string _password = pExternalUserValues[ExternalUserTd._EUSR_PASSWORD].ToString();
                    pExternalUserValues.Remove(ExternalUserTd._EUSR_PASSWORD);
                    pExternalUserValues.Add(ExternalUserTd._EUSR_PASSWORD, Crypto.Encode(_password));
                }
                _result.ChildOperationResults.Add(ExternalUserDo.Update(pTransaction, pExternalUserValues));
            } catch (Exception _e) {
                _result.OperationException = new SerializableException(_e);
            }
            return _result;
        }

        /// <summary>
        /// API para solicitar uma senha de um emai por meio do e-mail
        /// </summary>
        /// <param name="pConnInfo"></param>
        /// <param name="pExternalUserValues"></param>
        /// <param name="pWebContentValues"></param>
        /// <returns></returns>
        public static OperationResult GenerateNewPassword(ConnectionInfo pConnInfo, DataFieldCollection pExternalUserValues, DataFieldCollection pWebContentValues)
        {
            
            // Creates a random six-letter password, stores it encoded, and queues a mail with it.
            // The account's email and name come from List by EUSR_ID. The template comes from the
            // web product. The update, the lookups and the mail insert share one transaction,
            // which commits only when all child results are valid.
            StringBuilder builder = new StringBuilder();
            char password;
            string body = string.Empty;
            string title = string.Empty;
            string email = string.Empty;           
            
            OperationResult _result = new OperationResult();
            DataBase _database = null;
            Transaction _transaction = null;
            DataFieldCollection _fields = new DataFieldCollection();
            try
            {
                _database = new DataBase((DataBaseType)pConnInfo.DataBaseType, pConnInfo.ConnectionString);
                _transaction = new Transaction(_database);
                // Six uniformly chosen uppercase letters are drawn from a cryptographic
                // RandomNumberGenerator, one byte at a time.
                using (RandomNumberGenerator _rng = RandomNumberGenerator.Create())
                {
                    byte[] _randomByte = new byte[1];
                    for (int i = 0; i < 6; i++)
                    {
                        // Bytes 234 to 255 are redrawn. 234 is 9 × 26, so the kept range 0..233
                        // splits evenly into 26 residues and no letter is favoured.
                        do { _rng.GetBytes(_randomByte); } while (_randomByte[0] >= 234);
                        // 65 is 'A' in ASCII, so the residue maps to 'A'..'Z'. Example: byte 27
                        // gives 27 % 26 = 1, then 66, which is 'B'. The later ToUpper call does
                        // not change these letters.
                        password = Convert.ToChar(65 + _randomByte[0] % 26);
                        builder.Append(password.ToString().ToUpper());
                    }
                }
                // ReturnObject is the StringBuilder holding the clear password, for the caller to
                // use. The same builder is put in the collection, and UpdatePassword's ToString
                // turns it into text before encoding.
                _result.ReturnObject = builder;
                pExternalUserValues.Add(ExternalUserTd._EUSR_PASSWORD, builder);
                _result.ChildOperationResults.Add(UpdatePassword(_transaction, pConnInfo, pExternalUserValues));
                if (_result.IsValid)
                {
                    DataFieldCollection _field = new DataFieldCollection();
                    _field.Add(ExternalUserTd._EUSR_ID, pExternalUserValues[ExternalUserTd._EUSR_ID].DBToDecimal());
                    // The account is listed by EUSR_ID only, and Rows[0] is read, so the account
                    // must exist. The row must also expose a USR_NAME column, which is read below.
                    _result.ChildOperationResults.Add(List(pConnInfo, _field));
                    var _resultUser = (DataTable)_result.ChildOperationResults[_result.ChildOperationResults.Count - 1].ReturnObject;
                    email = _resultUser.Rows[0][ExternalUserTd._EUSR_EMAIL.Name].ToString();                    
                    
                    _result.ChildOperationResults.Add(WebContent.GetWebContentByWebProduct(pWebContentValues, pConnInfo));
                    var _resultWebContent = (DataTable)_result.ChildOperationResults[_result.ChildOperationResults.Count - 1].ReturnObject;
                    if (_resultWebContent.Rows.Count > 0)
                    {
                        body = _resultWebContent.Rows[0][WebContentTd._WC_TEXT.Name].ToString();
                        title = _resultWebContent.Rows[0][WebContentTd._WC_TITLE.Name].ToString();
                        // {NAME} uses USR_NAME when it is non-empty and falls back to EUSR_LOGIN
                        // otherwise. {PASSWORD} receives the clear password from the builder.
                        if (body.Contains("{NAME}"))
                            if (!string.IsNullOrEmpty(_resultUser.Rows[0][UserTd._USR_NAME.Name].ToString()))
                                body = body.Replace("{NAME}", _resultUser.Rows[0][UserTd._USR_NAME.Name].ToString());
                            else
                                body = body.Replace("{NAME}", _resultUser.Rows[0][ExternalUserTd._EUSR_LOGIN.Name].ToString());
                        if (body.Contains("{PASSWORD}"))
                            body = body.Replace("{PASSWORD}", builder.ToString());
                    }
                    else
                    {
                        // Without a template row, "WebContentNotFound" is recorded and body and
                        // title stay empty.
                        _result.AddOperationMessage("WebContentNotFound");
                    }

                    if (_result.IsValid)
                    {
                        _fields = new DataFieldCollection();
                        _fields.Add(SendMailsTd._SMA_FROM, pWebContentValues[SendMailsTd._SMA_FROM]);
                        _fields.Add(SendMailsTd._SMA_TO, email);
                        _fields.Add(SendMailsTd._SMA_DELIVERYDATE, DateTime.Now);
                        _fields.Add(SendMailsTd._SMA_STATUS, SendMailsTd.SmaStatus_NotSent);
                        _fields.Add(SendMailsTd._SMA_REGDATE, DateTime.Now);
                        _fields.Add(SendMailsTd._SMA_REGUSER, pWebContentValues[ExternalUserTd._EUSR_REGUSER]);
                        _fields.Add(SendMailsTd._SMA_FORMATTYPE, 1);
                        _fields.Add(SendMailsTd._SMA_BODY, body);
                        _fields.Add(SendMailsTd._SMA_SUBJECT, title);
                        _result.ChildOperationResults.Add(SendMailsDo.Insert(_fields, pConnInfo, _transaction));
                    }
                }
                // A success or failure message is recorded alongside the commit or rollback, so
                // the caller gets a message either way.
                if (_result.IsValid)
                {
                    _result.AddOperationMessage("GenerateNewPasswordSucessfuly");
                    _transaction.Commit();
                }
                else
                {
                    _result.AddOperationMessage("GenerateNewPasswordNotSucessfuly");
                    _transaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                if (_transaction != null)
                    _transaction.Rollback();
                _result.OperationException = new SerializableException(ex);
            }
            
            return _result;

        }
        #endregion
        #region "Listar"
        /// <summary>
        /// Listar os enum com as constantes de tipo de usuário
        /// </summary>
        /// <returns></returns>
        public static OperationResult EusrTypeList() {
            // Returns a fixed two-row table of account types, 1 and 2, with display texts. These
            // are the EUSR_TYPE values the internal Insert branches on.
            OperationResult _operationResult = new OperationResult();
            try {
                DataTable _dtr = new DataTable();
                _dtr.Columns.Add(new DataColumn(ExternalUserTd._EUSR_TYPE.Name, typeof(decimal)));
                _dtr.Columns.Add(new DataColumn("EUSR_TYPE_DESC", typeof(string)));

                DataRow _row = _dtr.NewRow();
                _row[0] = 1;
                _row[1] = "Portal de Garagem";
                _dtr.Rows.Add(_row);

                _row = _dtr.NewRow();
                _row[0] = 2;
                _row[1] = "Portal de Vendas";
                _dtr.Rows.Add(_row);

                _operationResult.ReturnObject = _dtr;
            } catch (Exception _exception) {
                _operationResult.OperationException = new SerializableException(_exception);
            }
            return _operationResult;
        }
        /// <summary>
        /// Listar os enum com as constantes de Status do cliente
        /// </summary>
        /// <returns></returns>
        public static OperationResult EusrStatusList() {
            // Returns a fixed table of the status codes "A", "T" and "I" with display texts. "T"
            // and "I" are the codes PasswordRequestByEmail reports as blocked and inactive, and
            // "T" is the status ConfirmLogin retries with.
            OperationResult _operationResult = new OperationResult();
            try {
                DataTable _dtr = new DataTable();
                _dtr.Columns.Add(new DataColumn(ExternalUserTd._EUSR_STATUS.Name, typeof(string)));
                _dtr.Columns.Add(new DataColumn("EUSR_STATUS_DESC", typeof(string)));

                DataRow _row = _dtr.NewRow();
                _row[0] = "A";
                _row[1] = "Ativo";
                _dtr.Rows.Add(_row);

                _row = _dtr.NewRow();
                _row[0] = "T";
                _row[1] = "Bloqueado";
                _dtr.Rows.Add(_row);

                _row = _dtr.NewRow();
                _row[0] = "I";
                _row[1] = "Inativo";
                _dtr.Rows.Add(_row);
                
                _operationResult.ReturnObject = _dtr;
            } catch (Exception _exception) {
                _operationResult.OperationException = new SerializableException(_exception);
            }
            return _operationResult;
        }
        /// <summary>
        /// Paged search. Each filter present in the collection appends one clause and one matching
        /// parameter to qExternalUserWithoutFilter: type and status compare for equality, login and
        /// email use LIKE. Absent keys add nothing, so an empty collection returns every row the
        /// base query yields, one page at a time.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pExternalUserValues, int pPage, int pRowCount) {
            DataBase _database;
            SelectCommand _select;
            FieldList _list = new FieldList();
            string _commandText;
            OperationResult _result = new OperationResult();
            try {
                _database = Instance.CreateDatabase(pConnInfo);
                _commandText = ExternalUsersQd.qExternalUserWithoutFilter;

                if (pExternalUserValues.ContainsKey(ExternalUserTd._EUSR_TYPE)) {
                    _commandText += " AND " + ExternalUserTd._EUSR_TYPE.Name + " = >>" + ExternalUserTd._EUSR_TYPE.Name;
                    _list.Add(ExternalUserTd._EUSR_TYPE.Name, pExternalUserValues[ExternalUserTd._EUSR_TYPE].DBToDecimal());
                }
                if (pExternalUserValues.ContainsKey(ExternalUserTd._EUSR_LOGIN)) {
                    _commandText += " AND " + ExternalUserTd._EUSR_LOGIN.Name + " LIKE >>" + ExternalUserTd._EUSR_LOGIN.Name;
                    // Login and email are upper-cased and wrapped in "%" for a contains match.
                    // Example: login "ana" is bound as "%ANA%".
                    _list.Add(ExternalUserTd._EUSR_LOGIN.Name, "%" + pExternalUserValues[ExternalUserTd._EUSR_LOGIN].ToString().ToUpper() + "%");
                }
                if (pExternalUserValues.ContainsKey(ExternalUserTd._EUSR_EMAIL)) {
                    _commandText += " AND " + ExternalUserTd._EUSR_EMAIL.Name + " LIKE >>" + ExternalUserTd._EUSR_EMAIL.Name;
                    _list.Add(ExternalUserTd._EUSR_EMAIL.Name, "%" + pExternalUserValues[ExternalUserTd._EUSR_EMAIL].ToString().ToUpper() + "%");
                }
                if (pExternalUserValues.ContainsKey(ExternalUserTd._EUSR_STATUS)) {
                    _commandText += " AND " + ExternalUserTd._EUSR_STATUS.Name + " = >>" + ExternalUserTd._EUSR_STATUS.Name;
                    _list.Add(ExternalUserTd._EUSR_STATUS.Name, pExternalUserValues[ExternalUserTd._EUSR_STATUS].ToString().ToUpper());
                }

                // The clause text and the parameter list are built in step, so each ">>NAME" has
                // its field. SelectCommand.ReturnData applies pPage and pRowCount.
                _select = new SelectCommand(_commandText);
                _select.Fields.AddRange(_list);


                _result.ReturnObject = _select.ReturnData(_database, pPage, pRowCount);
            } catch (Exception _exception) {
                _result.OperationException = new SerializableException(_exception);
            }
            return _result;
        }
        /// <summary>
        /// Unlike the paged overload, this one appends no clauses. The collection's entries are
        /// bound as parameters to qExternalUserWithoutFilter as it stands, and the full table is
        /// returned. GenerateNewPassword calls it with EUSR_ID only.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pExternalUserValues) {
            DataBase _database;
            SqlQuery _sqlQuery;
            OperationResult _result = new OperationResult();
            try {
                _database = Instance.CreateDatabase(pConnInfo);
                _sqlQuery = new SqlQuery(_database, ExternalUsersQd.qExternalUserWithoutFilter);
                Extensions.AddParameter(_sqlQuery, pExternalUserValues);
                _result.ReturnObject = _sqlQuery.ExecuteDataTable();
            } catch (Exception _exception) {
                _result.OperationException = new SerializableException(_exception);
            }
            return _result;
        }
        #endregion
    }
}
