/*
 * Creates pre-insert users, each being a PreInsertUser row plus a linked ExternalUser login, and
 * offers lookups and uniqueness checks around them. Most methods catch exceptions and store them
 * in the returned OperationResult instead of throwing. Validate collects the invalid fields of a
 * user and login. The transactional Insert runs Validate, stores the user, stores the login with
 * an encoded password and, when the product's condition allows, writes a mail through
 * SendEmailToPreInsertUser. That mail fills a template and can embed an encrypted link built by
 * CreateLinkToPreInsertUserUpdate. The connection-based Insert, Update and
 * InsertAutoByExternalDataUser each open their own Transaction, commit when the result is valid
 * and roll back otherwise, while the transactional Insert leaves commit and rollback to its
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using System.Text.RegularExpressions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Mail;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Utility;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// PreInsertUser DataObjects
    /// </summary>
    public static class PreInsertUser
    {
        #region CreateLinkToPreInsertUserUpdate
        /// <summary>
        /// Cria o link para a tela de seleção da senha
        /// </summary>
        /// <param name="pUser">User</param>
        /// <param name="pPassword">Password</param>
        /// <param name="pPageRequest">pPageRequest</param>
        /// <param name="pLink">Link Adress</param>
        /// <returns>string - Link</returns>
        private static String CreateLinkToPreInsertUserUpdate(string pUser, string pPassword, String pPageRequest, String pLink)
        {
            String _Link = String.Empty;
            String _TextEncrypt = String.Empty;
            try
            {
                // Builds a three-key query string from the user, the password and the target page.
                // Insert passes the login e-mail as pUser and the Crypto.Encode form of the
                // password as pPassword, so the typed password is not what goes into the link.
                _TextEncrypt = "UserId={0}&Password={1}&PageRequest={2}";
                _TextEncrypt = String.Format(_TextEncrypt, pUser, pPassword, pPageRequest);
                // The whole query string is encrypted as one value, so the receiving page has to
                // decrypt that single value before it can read UserId, Password or PageRequest.
                _TextEncrypt = Crypto.Encrypt(_TextEncrypt);
                // UrlEncode escapes any characters in the encrypted text that are reserved in a
                // query string, so the token reaches the page intact.
                _TextEncrypt = System.Web.HttpUtility.UrlEncode(_TextEncrypt); //Substituindo caracteres no link por valores correspodentes
                // Every '?' is removed from the base link and exactly one is then appended. For
                // example, Page.aspx? and Page.aspx both become Page.aspx?<token>, and a '?' in
                // the middle of the base is removed as well.
                _Link = pLink.Replace("?", "") + "?" + _TextEncrypt;
            }
            catch (Exception ex)
            {
                // The exception goes back to Insert, whose catch stores it in that method's
                // OperationResult.
                throw ex;
            }

            return _Link;
        }
        #endregion CreateLinkToPreInsertUserUpdate

        #region Validate
        /// <summary>
        /// Valida os dados do usuario para que possam ser inseridos na base
        /// </summary>
        /// <param name="pTransaction">Transacao</param>
        /// <param name="pFieldPreInsertUser">valores a serem inseridos da entidade PreInsertUser</param>
        /// <param name="pFieldExternalUser">DataFieldCollection para modificar:null caso a informacao nao exista informar null</param>
        /// <param name="pFieldWebProduct">DataFieldCollection da entidade Web Product</param>
        /// <param name="pConnInfo">pConnInfo</param>
        /// <returns>OperationResult com os campos invalidos</returns>
        public static OperationResult Validate(Transaction pTransaction, DataFieldCollection pFieldPreInsertUser, DataFieldCollection pFieldExternalUser, DataFieldCollection pFieldWebProduct, ConnectionInfo pConnInfo) //#Ok
        {
            // Collects every problem rather than stopping at the first one. InvalidFields is
            // assigned at the end only when at least one field was flagged, and an exception is
            // stored in OperationException instead of being thrown.
            OperationResult _OperationResult = new OperationResult();
            DataFieldCollection _FieldsUserDocuments;
            DataTable _Table;

            try
            {
                // ValidateConversion receives the same result object, so conversion problems and
                // the rule checks below are reported together.
                GenericDataObject.ValidateConversion(pFieldPreInsertUser, _OperationResult);

                // Fetches the fields that this web product configures as not-null; each returned
                // row names one PreInsertUser column in WPDCF_FIELDNAME. The query runs inside
                // pTransaction.
                SqlQuery _SqlQuery = new SqlQuery(pTransaction, WebProductCadFieldQd.qGetProductCadFieldNotNull);
                _SqlQuery.AddParameter(WebProductTd._WPD_ID.Name, pFieldWebProduct[WebProductTd._WPD_ID]);
                _Table = _SqlQuery.ExecuteDataTable();

                // Holds the field definitions of the PreInsertUser table. They turn each
                // configured column name back into the DataField key used by pFieldPreInsertUser.
                List<DataField> _HashTableFields = PreInsertUsersTd.ReturnTableFieldCollection();
                List<InvalidDataField> _ListInvalidFields = new List<InvalidDataField>();

                // For each configured row and each table field, a field is marked Required only
                // when its name matches and the caller supplied the key with an empty value. A
                // configured field that is missing from the collection is not reported. For
                // example, PIU_NAME supplied as "" gives Required, and PIU_NAME left out gives
                // nothing.
                foreach (DataRow _Row in _Table.Rows)
                {
                    foreach (DataField _Field in _HashTableFields)
                    {
                        if (_Field.Name == _Row[WebProductCadFieldTd._WPDCF_FIELDNAME.Name].ToString() && pFieldPreInsertUser.Keys.Contains(_Field))
                        {
                            if (string.IsNullOrEmpty(pFieldPreInsertUser[_Field].ToString()))
                            {
                                _ListInvalidFields.Add(new InvalidDataField(_Field.Name, "Required", String.Empty));
                            }
                        }
                    }
                }

                //valida cpf
                if (pFieldPreInsertUser.Keys.Contains(PreInsertUsersTd._PIU_DOCUMENT))
                {
                    // The CPF is checked only when the key exists and holds text. An omitted or
                    // empty document passes here, and only the required-field loop above can
                    // reject it.
                    if (!String.IsNullOrEmpty(pFieldPreInsertUser[PreInsertUsersTd._PIU_DOCUMENT].ToString()))
                    {
                        // A CPF that fails the format check is reported as Invalid, and the
                        // duplicate lookup in the else branch is skipped for it.
                        if (!Validation.ValidateCPF(pFieldPreInsertUser[PreInsertUsersTd._PIU_DOCUMENT].ToString()))
                        {
                            _ListInvalidFields.Add(new InvalidDataField(PreInsertUsersTd._PIU_DOCUMENT.Name, "Invalid", pFieldPreInsertUser[PreInsertUsersTd._PIU_DOCUMENT].ToString()));
                        }
                        else
                        {
                            // The duplicate lookup runs only when VerifyCondition returns true for
                            // this product and condition 32. ReturnObject is cast straight to
                            // Boolean.
                            OperationResult _ResultCondition = WebProductxWebProductCondition.VerifyCondition(pFieldWebProduct[WebProductTd._WPD_ID].DBToDecimal(), 32M, pConnInfo);
                            if ((Boolean)_ResultCondition.ReturnObject)
                            {
                                // The search asks for an active document of type CPF with the same
                                // number as the one being registered.
                                _FieldsUserDocuments = new DataFieldCollection();
                                _FieldsUserDocuments.Add(UserDocumentsTd._USRDOC_STATUS, RegStatus.Active);
                                // The number goes through ClearDocNumber so it is searched in the
                                // same form that Insert and Update store.
                                _FieldsUserDocuments.Add(UserDocumentsTd._USRDOC_NUMBER, pFieldPreInsertUser[PreInsertUsersTd._PIU_DOCUMENT].ToString().ClearDocNumber());
                                _FieldsUserDocuments.Add(UserDocumentsTd._DT_ID, DocumentTypes.Type.CPF);

                                OperationResult _ResultDocuments = UserDocuments.ReturnUserDocuments(_FieldsUserDocuments, pConnInfo);
                                // The lookup's own result is attached as a child so its messages
                                // and exception travel with the validation result. A duplicate is
                                // flagged as Exists only when the lookup succeeded and returned at
                                // least one row.
                                _OperationResult.ChildOperationResults.Add(_ResultDocuments);
                                if (_ResultDocuments.IsValid)
                                {
                                    if (((DataTable)_ResultDocuments.ReturnObject).Rows.Count > 0)
                                        _ListInvalidFields.Add(new InvalidDataField(PreInsertUsersTd._PIU_DOCUMENT.Name, "Exists", pFieldPreInsertUser[PreInsertUsersTd._PIU_DOCUMENT].ToString()));
                                }
                            }
                        }
                    }
                }

                // Whether the RG is checked depends on condition 31 of the product. When that
                // condition is true, a missing or empty DOCUMENT2 is still accepted, and only a
                // supplied value that fails ValidateRg is reported as Invalid.
                Boolean _IsRequiredRg = (Boolean)WebProductxWebProductCondition.VerifyCondition(pFieldWebProduct[WebProductTd._WPD_ID].DBToDecimal(), 31M, pConnInfo).ReturnObject;
                if (_IsRequiredRg)
                {
                    if (pFieldPreInsertUser.Keys.Contains(PreInsertUsersTd._PIU_DOCUMENT2) && !String.IsNullOrEmpty(pFieldPreInsertUser[PreInsertUsersTd._PIU_DOCUMENT2].ToString()))
                    {
                        if (!Validation.ValidateRg(pFieldPreInsertUser[PreInsertUsersTd._PIU_DOCUMENT2].ToString()))
                        {
                            _ListInvalidFields.Add(new InvalidDataField(PreInsertUsersTd._PIU_DOCUMENT2.Name, "Invalid", pFieldPreInsertUser[PreInsertUsersTd._PIU_DOCUMENT2].ToString()));
                        }
                    }
                }
                /*Caso exista pFieldsExternalUser realizo as seguintes validacoes.
                 1- Tamanho minimo da senha
                 2- validacao se a senha e senha confirmacao sao iguais
                 3- Validaca de mail valida
                 4- verificacao se existe external user baseado no email
                */
                if (pFieldExternalUser != null)
                {
                    // A password shorter than 6 characters is reported as SizeInvalid, and the
                    // confirmation is then not compared, so at most one password error is added.
                    // For example, "abc12" gives SizeInvalid even if the confirmation differs,
                    // while "abc123" against "abc124" gives Invalid.
                    if (pFieldExternalUser[ExternalUserTd._EUSR_PASSWORD].ToString().Length < 6)
                    {
                        _ListInvalidFields.Add(new InvalidDataField(ExternalUserTd._EUSR_PASSWORD.Name, "SizeInvalid", pFieldExternalUser[ExternalUserTd._EUSR_PASSWORD].ToString()));
                    }
                    else if (pFieldExternalUser[ExternalUserTd._EUSR_PASSWORD].ToString() != pFieldExternalUser[ExternalUserTd._EUSR_PASSWORD_CONFIRM].ToString())
                    {
                        _ListInvalidFields.Add(new InvalidDataField(ExternalUserTd._EUSR_PASSWORD.Name, "Invalid", pFieldExternalUser[ExternalUserTd._EUSR_PASSWORD].ToString()));
                    }

                    // The e-mail format is checked independently of the password result, so both
                    // kinds of error can appear together.
                    if (!Message.ValidateMail(pFieldExternalUser[ExternalUserTd._EUSR_EMAIL].ToString()))
                        _ListInvalidFields.Add(new InvalidDataField(ExternalUserTd._EUSR_EMAIL.Name, "Invalid", pFieldExternalUser[ExternalUserTd._EUSR_EMAIL].ToString()));

                    // The e-mail and the user type are uppercased before they are bound, and any
                    // row returned by the check flags the e-mail as AlreadyExist. The query runs
                    // inside pTransaction.
                    _SqlQuery = new SqlQuery(pTransaction, ExternalUsersQd.qExternalUsersCheckExists);
                    _SqlQuery.AddParameter(ExternalUserTd._EUSR_EMAIL.Name, pFieldExternalUser[ExternalUserTd._EUSR_EMAIL].ToString().ToUpper());
                    _SqlQuery.AddParameter(ExternalUserTd._EUSR_TYPE.Name, pFieldExternalUser[ExternalUserTd._EUSR_TYPE].ToString().ToUpper());

                    _Table = _SqlQuery.ExecuteDataTable();
                    if (_Table.Rows.Count > 0) _ListInvalidFields.Add(new InvalidDataField(ExternalUserTd._EUSR_EMAIL.Name, "AlreadyExist", pFieldExternalUser[ExternalUserTd._EUSR_EMAIL].ToString()));
                }

                if (_ListInvalidFields.Count > 0)
                    _OperationResult.InvalidFields = _ListInvalidFields;
            }
            catch (Exception ex)
            {
                // The exception is stored in OperationException together with any fields already
                // collected; InvalidFields is left unset because the final assignment is skipped.
                _OperationResult.OperationException = new SerializableException(ex);
            }

            return _OperationResult;
        }
        #endregion Validate

        #region GetPreInsertUserRequirement
        /// <summary>
        /// Reads the rows of qReturnUsersRequirement for one PIU_ID, outside any transaction, and
        /// returns them as the DataTable in ReturnObject. On failure ReturnObject stays unset and
        /// OperationException holds the error.
        /// </summary>
        public static OperationResult GetPreInsertUserRequirement(ConnectionInfo pConnectionInfo, Decimal pPiuId)
        {
            DataTable _Table;
            SqlQuery _SqlQuery;
            OperationResult _OperationResult = new OperationResult();

            try
            {
                DataBase _DataBase = Instance.CreateDatabase(pConnectionInfo);
                _SqlQuery = new SqlQuery(_DataBase, PreInsertUsersQd.qReturnUsersRequirement);
                _SqlQuery.AddParameter(PreInsertUsersTd._PIU_ID.Name, pPiuId);
                _Table = _SqlQuery.ExecuteDataTable();
                _OperationResult.ReturnObject = _Table;
            }
            catch (Exception ex)
            {
                _OperationResult.OperationException = new SerializableException(ex);
            }

            return _OperationResult;
        }
        #endregion GetPreInsertUserRequirement

        #region InsertAutoByExternalDataUser
        /// <summary>
        /// Copies an imported external-data record into a new pre-insert user and login, then marks
        /// the record as imported, all in one transaction. The commit happens only when the overall
        /// result, including the insert and the status update, is valid.
        /// </summary>
        public static OperationResult InsertAutoByExternalDataUser(ConnectionInfo pConnInfo, DataFieldCollection pFieldPreInserUser, DataFieldCollection pValuesWebContentEmail, DataFieldCollection pFieldWebProduct)
        {
            OperationResult _OperationResult = new OperationResult();
            DataTable _TableExternalDataUser;
            DataBase _DataBase;
            Transaction _Transaction = null;
            DataFieldCollection _FieldsPreInsertUser = new DataFieldCollection(), _FieldsExternalUser = new DataFieldCollection(), _FieldsExternalDataUser = new DataFieldCollection();

            try
            {
                _DataBase = Instance.CreateDatabase(pConnInfo);
                _Transaction = new Transaction(_DataBase);

                // The record id is kept for the final status update. The initial status "A" is
                // replaced before that update runs.
                _FieldsExternalDataUser.Add(ExternalDataUserTd._EDUSR_ID, pFieldPreInserUser[ExternalDataUserTd._EDUSR_ID]);
                _FieldsExternalDataUser.Add(ExternalDataUserTd._EDUSR_STATUS, ("A"));

                // The source record is read through pConnInfo. Rows[0] is used for every field
                // below, so an empty table throws; the catch then rolls back and stores the
                // exception.
                _TableExternalDataUser = (DataTable)ExternalDataUser.GetExternalDataUserByEusrId(pFieldPreInserUser[ExternalDataUserTd._EDUSR_ID].DBToDecimal(), pConnInfo).ReturnObject;

                {//Fields for PreInsertUser
                    // UT_ID is derived from the web product, and its ReturnObject is cast directly
                    // to Decimal.
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._UT_ID, (Decimal)(WebProduct.GetUtIdByProductId(pConnInfo, pFieldPreInserUser[WebProductTd._WPD_ID].DBToDecimal())).ReturnObject);
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._ST_CODE, (_TableExternalDataUser.Rows[0][ExternalDataUserTd._ST_CODE.Name]).DBToString());
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_NAME, (_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_NAME.Name]).DBToString());
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_DOCUMENT, (_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_CPF.Name]).DBToString());
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_DOCUMENT2, (_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_RG.Name]).DBToString());
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_BIRTHDATE, (_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_BIRTHDATE.Name]).DBToDateTime());
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_NAMEFATHER, (_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_FATHERNAME.Name]).DBToString());
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_NAMEMOTHER, (_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_MOTHERNAME.Name]).DBToString());
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_EMAIL, pFieldPreInserUser[ExternalUserTd._EUSR_EMAIL]);
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_AREA_CODE, ((_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_PHONEAREACODE.Name])).DBToDecimal());
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_PHONE_NUMBER, ((_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_PHONENUMBER.Name])).DBToString());
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_ADDRESS, ((_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_ADRESS.Name])).DBToString());
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_ADDNBR, ((_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_ADRESSNUMBER.Name])).DBToString());
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_ADDCOMP, (_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_ADRESSCOMP.Name]).DBToString());
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._CIT_ID, (_TableExternalDataUser.Rows[0][ExternalDataUserTd._CIT_ID.Name]).DBToDecimal());
                    // Hyphens are removed from the zip code, so "01234-567" is stored as
                    // "01234567".
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_ZIP, (_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_ADRESSZIP.Name]).DBToString().Replace("-", ""));
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_GENDER, ((_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_GENDER.Name])).DBToString());
                    // PIU_CADDATE and PIU_REGDATE both take the source record's EDUSR_REGDATE, so
                    // the pre-insert user keeps the original registration date rather than the
                    // time of import.
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_CADDATE, (_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_REGDATE.Name]).DBToDateTime());//Adicionando Data de Cadastro
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_STATUS, (_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_STATUS.Name]).DBToString()); //Adicionando status do campo
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_REGDATE, (_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_REGDATE.Name]).DBToDateTime()); //Adicionando Data do Registro
                    _FieldsPreInsertUser.Add(PreInsertUsersTd._PIU_REGUSER, (_TableExternalDataUser.Rows[0][ExternalDataUserTd._EDUSR_REGUSR.Name]).DBToString()); //Adicionando Usuario do Registro
                }

                {//Fields for ExternalUser
                    // The e-mail serves as both e-mail and login. The password and its
                    // confirmation are passed as given so Validate can compare them, and the
                    // transactional Insert encodes the password afterwards.
                    _FieldsExternalUser.Add(ExternalUserTd._EUSR_EMAIL, pFieldPreInserUser[ExternalUserTd._EUSR_EMAIL]);
                    _FieldsExternalUser.Add(ExternalUserTd._EUSR_LOGIN, pFieldPreInserUser[ExternalUserTd._EUSR_EMAIL]);
                    _FieldsExternalUser.Add(ExternalUserTd._EUSR_PASSWORD, pFieldPreInserUser[ExternalUserTd._EUSR_PASSWORD]); //Adicionando Senha
                    _FieldsExternalUser.Add(ExternalUserTd._EUSR_PASSWORD_CONFIRM, pFieldPreInserUser[ExternalUserTd._EUSR_PASSWORD_CONFIRM]); //Adicionando Senha
                    _FieldsExternalUser.Add(ExternalUserTd._EUSR_REGDATE, pFieldPreInserUser[ExternalUserTd._EUSR_REGDATE]); //Adicionando Data do Cadastro
                    _FieldsExternalUser.Add(ExternalUserTd._EUSR_REGUSER, pFieldPreInserUser[ExternalUserTd._EUSR_REGUSER]); //Adicionando Usuario que fez o cadastro
                    _FieldsExternalUser.Add(ExternalUserTd._EUSR_STATUS, pFieldPreInserUser[ExternalUserTd._EUSR_STATUS]); //Adicionando Status do cadastro que fez o cadastro
                    _FieldsExternalUser.Add(ExternalUserTd._EUSR_TYPE, pFieldPreInserUser[ExternalUserTd._EUSR_TYPE]); //Adicionando Tipo do cadastro que fez o cadastro
                }

                // Calls the transactional overload so its inserts join this method's transaction.
                // Its result, including any validation failures, becomes a child of this result.
                _OperationResult.ChildOperationResults.Add(Insert(pConnInfo, _Transaction, _FieldsPreInsertUser, _FieldsExternalUser, pValuesWebContentEmail, pFieldWebProduct));

                //atualizando o registro no sistema
                _FieldsExternalDataUser.Remove(ExternalDataUserTd._EDUSR_STATUS);
                // Removing and then adding replaces the earlier "A" status. The update sends only
                // the record id and EDUSR_STATUS_Imported.
                _FieldsExternalDataUser.Add(ExternalDataUserTd._EDUSR_STATUS, ExternalDataUserTd.EDUSR_STATUS_Imported);
                _OperationResult.ChildOperationResults.Add(ExternalDataUserDo.Update(_Transaction, _FieldsExternalDataUser));

                // The new user, the login, any mail row and the imported status are committed
                // together or rolled back together.
                if (_OperationResult.IsValid) _Transaction.Commit();
                else _Transaction.Rollback();
            }
            catch (Exception ex)
            {
                // The rollback is guarded because an exception from CreateDatabase or from the
                // Transaction constructor leaves _Transaction null.
                if (_Transaction != null) _Transaction.Rollback();
                _OperationResult.OperationException = new SerializableException(ex);
            }

            return _OperationResult;
        }
        #endregion InsertAutoByExternalDataUser

        #region Insert
        /// <summary>
        /// Insert a new PreInsertUser
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo object</param>
        /// <param name="pFieldPreInsertUser">DataFields</param>
        /// <param name="pFieldExternalUser">DataFields do ExternalUser que será cadastrado</param>
        /// <param name="pValuesWebContent">DataFields do conteudo do email</param>
        /// <param name="pFieldWebProduct">DataFields do Web Product</param>
        /// <returns>OperationResult</returns>
        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pFieldPreInsertUser, DataFieldCollection pFieldExternalUser, DataFieldCollection pValuesWebContent, DataFieldCollection pFieldWebProduct) //#Ok
        {
            // Wraps the transactional overload in a transaction of its own. It commits when the
            // returned result is valid and rolls back otherwise.
            Transaction _Transaction = null;
            OperationResult _OperationResult = new OperationResult();

            try
            {
                if (_OperationResult.IsValid)
                {
                    _Transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    // The inner result replaces the fresh one, so the caller receives that result
                    // with all of its child results.
                    _OperationResult = Insert(pConnInfo, _Transaction, pFieldPreInsertUser, pFieldExternalUser, pValuesWebContent, pFieldWebProduct);

                    if (_OperationResult.IsValid) _Transaction.Commit();
                    else _Transaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                // A rollback happens only when the transaction was created; an exception thrown
                // while creating it leaves _Transaction null.
                if (_Transaction != null) _Transaction.Rollback();
                _OperationResult.OperationException = new SerializableException(ex);
            }

            return _OperationResult;
        }
        #endregion Insert

        #region Insert2
        /// <summary>
        /// Insert a new PreInsertUser
        /// </summary>
        /// <param name="pFieldPreInsertUser">DataFields</param>
        /// <param name="pFieldExternalUser">DataFields do ExternalUser que será cadastrado</param>
        /// <returns>OperationResult</returns>
        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pFieldPreInsertUser, DataFieldCollection pFieldExternalUser, DataFieldCollection pValuesWebContentEmail, DataFieldCollection pFieldWebProduct) //#Ok
        {
            // Runs inside the caller's transaction and never commits or rolls back. It changes the
            // collections it is given: documents are cleaned, PIU_ID is added and the password is
            // replaced by its encoded form.
            decimal _PreInsertUserId;
            String _Passw;
            String _LinkPreInsertUser, _Document;
            Boolean _MsgEmail;

            OperationResult _OperationResult = new OperationResult();
            DataFieldCollection _FieldsSendMail;
            OperationResult _OperationResultCondition = new OperationResult();

            try
            {

                // Validation runs first, inside the same transaction. When it reports any problem,
                // nothing is written and that result is returned.
                _OperationResult.ChildOperationResults.Add(Validate(pTransaction, pFieldPreInsertUser, pFieldExternalUser, pFieldWebProduct, pConnInfo));

                if (_OperationResult.IsValid)
                {
                    // Documents are cleaned with ClearDocNumber only after validation and written
                    // back into the caller's collection, so the stored value and the caller's
                    // value are both the cleaned form.
                    if (pFieldPreInsertUser.ContainsKey(PreInsertUsersTd._PIU_DOCUMENT))
                    {
                        _Document = pFieldPreInsertUser[PreInsertUsersTd._PIU_DOCUMENT].ToString().ClearDocNumber();
                        pFieldPreInsertUser[PreInsertUsersTd._PIU_DOCUMENT] = _Document;
                    }

                    if (pFieldPreInsertUser.ContainsKey(PreInsertUsersTd._PIU_DOCUMENT2))
                    {
                        _Document = pFieldPreInsertUser[PreInsertUsersTd._PIU_DOCUMENT2].ToString().ClearDocNumber();
                        pFieldPreInsertUser[PreInsertUsersTd._PIU_DOCUMENT2] = _Document;
                    }

                    //Insere PreInsertUser
                    _OperationResult.ChildOperationResults.Add(PreInsertUsersDo.Insert(pFieldPreInsertUser, pTransaction, pConnInfo));
                    // The early returns leave commit or rollback to the caller, which receives an
                    // invalid result here.
                    if (!_OperationResult.IsValid) return _OperationResult;
                    // The new PreInsertUser id is read from the ReturnObject of the last child,
                    // which is the PreInsertUsersDo.Insert result just appended.
                    _PreInsertUserId = _OperationResult.ChildOperationResults[_OperationResult.ChildOperationResults.Count - 1].ReturnObject.DBToDecimal();

                    //Insere External User
                    pFieldExternalUser.Add(ExternalUserTd._PIU_ID, _PreInsertUserId);
                    // The typed password is replaced by its Crypto.Encode form before the login is
                    // stored, using Remove followed by Add under the same key. From here on,
                    // pFieldExternalUser holds the encoded value, and that is what the link and
                    // the mail fields receive.
                    _Passw = pFieldExternalUser[ExternalUserTd._EUSR_PASSWORD].DBToString();
                    pFieldExternalUser.Remove(ExternalUserTd._EUSR_PASSWORD);
                    pFieldExternalUser.Add(ExternalUserTd._EUSR_PASSWORD, Crypto.Encode(_Passw));

                    _OperationResult.ChildOperationResults.Add(ExternalUserDo.Insert(pFieldExternalUser, pTransaction, pConnInfo));
                    if (!_OperationResult.IsValid) return _OperationResult;

                    //Efetua um envio de email para o email que o usuario acabou de se cadastrar
                    _OperationResultCondition = WebProductxWebProductCondition.VerifyCondition((Decimal)pFieldWebProduct[WebProductTd._WPD_ID], 14M, pConnInfo);
                    _MsgEmail = (Boolean)_OperationResultCondition.ReturnObject;

                    if (_MsgEmail)
                    {
                        // The mail row takes its sender from the web-content values and its
                        // recipient and registering user from the login fields.
                        _FieldsSendMail = new DataFieldCollection();
                        _FieldsSendMail.Add(SendMailsTd._SMA_FROM, pValuesWebContentEmail[SendMailsTd._SMA_FROM]);
                        _FieldsSendMail.Add(SendMailsTd._SMA_TO, pFieldExternalUser[ExternalUserTd._EUSR_EMAIL]);
                        // The delivery and registration dates are both the current local time, and
                        // the status starts as NotSent.
                        _FieldsSendMail.Add(SendMailsTd._SMA_DELIVERYDATE, DateTime.Now);
                        _FieldsSendMail.Add(SendMailsTd._SMA_STATUS, SendMailsTd.SmaStatus_NotSent);
                        _FieldsSendMail.Add(SendMailsTd._SMA_REGDATE, DateTime.Now);
                        _FieldsSendMail.Add(SendMailsTd._SMA_REGUSER, pFieldExternalUser[ExternalUserTd._EUSR_REGUSER]);

                        //Cria o link para o envio via e-mail
                        _LinkPreInsertUser = CreateLinkToPreInsertUserUpdate(pFieldExternalUser[ExternalUserTd._EUSR_EMAIL].ToString(), pFieldExternalUser[ExternalUserTd._EUSR_PASSWORD].ToString(), pValuesWebContentEmail[SendMailsTd._PAGE_REQUEST].ToString(), pValuesWebContentEmail[SendMailsTd._LINK].ToString());

                        _FieldsSendMail.Add(SendMailsTd._LINK, _LinkPreInsertUser);
                        _FieldsSendMail.Add(SendMailsTd._EMAIL, pFieldExternalUser[ExternalUserTd._EUSR_EMAIL]);
                        _FieldsSendMail.Add(SendMailsTd._NAME, pFieldPreInsertUser[PreInsertUsersTd._PIU_NAME]);
                        // The encoded password is passed on, and SendEmailToPreInsertUser decodes
                        // it when it fills {PASSWORD}.
                        _FieldsSendMail.Add(SendMailsTd._PASSWORD, pFieldExternalUser[ExternalUserTd._EUSR_PASSWORD]);

                        //Criando Email com DataFieldCollection
                        _OperationResult.ChildOperationResults.Add(SendEmailToPreInsertUser(pValuesWebContentEmail, _FieldsSendMail, pConnInfo, pTransaction));
                    }
                }
            }
            catch (Exception ex)
            {
                _OperationResult.OperationException = new SerializableException(ex);
            }

            return _OperationResult;
        }
        #endregion Insert2

        #region Update
        /// <summary>
        /// Update
        /// </summary>
        /// <param name="pConnInfo">pConnInfo</param>
        /// <param name="pFieldCollection">DataFieldCollection</param>
        /// <param name="pFieldWebProduct">DataFieldCollection da entidade Web Product</param>
        /// <returns>OperationResult</returns>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pFieldCollection, DataFieldCollection pFieldWebProduct) //#Ok
        {
            // Validates and updates an existing pre-insert user in its own transaction. The login
            // checks are skipped because Validate receives null for the external-user fields.
            String _Document;
            Transaction _Transaction = null;
            OperationResult _OperationResult = new OperationResult();

            try
            {
                _Transaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                _OperationResult.ChildOperationResults.Add(Validate(_Transaction, pFieldCollection, null, pFieldWebProduct, pConnInfo));

                // The document, the second document and the zip code are passed through
                // ClearDocNumber, which changes the caller's collection. This cleaning runs even
                // when validation has failed, but nothing is written in that case.
                if (pFieldCollection.ContainsKey(PreInsertUsersTd._PIU_DOCUMENT))
                {
                    _Document = pFieldCollection[PreInsertUsersTd._PIU_DOCUMENT].ToString().ClearDocNumber();
                    pFieldCollection[PreInsertUsersTd._PIU_DOCUMENT] = _Document;
                }

                if (pFieldCollection.ContainsKey(PreInsertUsersTd._PIU_DOCUMENT2))
                {
                    _Document = pFieldCollection[PreInsertUsersTd._PIU_DOCUMENT2].ToString().ClearDocNumber();
                    pFieldCollection[PreInsertUsersTd._PIU_DOCUMENT2] = _Document;
                }

                if (pFieldCollection.ContainsKey(PreInsertUsersTd._PIU_ZIP))
                {
                    _Document = pFieldCollection[PreInsertUsersTd._PIU_ZIP].ToString().ClearDocNumber();
                    pFieldCollection[PreInsertUsersTd._PIU_ZIP] = _Document;
                }

                //Update PreInsertUser
                if (_OperationResult.IsValid)
                {
                    // Assigning the update result replaces the result that held the Validate
                    // child, so a successful update returns only the PreInsertUsersDo.Update
                    // result.
                    _OperationResult = PreInsertUsersDo.Update(_Transaction, pFieldCollection);
                }

                // A failed validation leaves the result invalid, so the transaction is rolled back
                // without any update having been issued.
                if (_OperationResult.IsValid) _Transaction.Commit();
                else _Transaction.Rollback();

            }
            catch (Exception ex)
            {
                if (_Transaction != null) _Transaction.Rollback();
                _OperationResult.OperationException = new SerializableException(ex);
            }

            return _OperationResult;
        }
        #endregion Update

        #region GetPreInsertUser
        /// <summary>
        /// Retorna um PreInsertUser
        /// </summary>
        /// <param name="pConnectionInfo">pConnectionInfo</param>
        /// <param name="pPreInsertUserId">pPreInsertUserId</param>
        /// <returns>OperationResult</returns>
        public static OperationResult GetPreInsertUser(ConnectionInfo pConnectionInfo, decimal pPreInsertUserId) //#Ok
        {
            // Runs the same qReturnUsersRequirement query as GetPreInsertUserRequirement, binding
            // the id under the literal parameter name PIU_ID. It returns the DataTable in
            // ReturnObject.
            DataTable _Table;
            DataBase _DataBase;
            OperationResult _OperationResult = new OperationResult();

            try
            {
                _DataBase = Instance.CreateDatabase(pConnectionInfo);

                SqlQuery _SqlQuery = new SqlQuery(_DataBase, PreInsertUsersQd.qReturnUsersRequirement);
                _SqlQuery.AddParameter("PIU_ID", pPreInsertUserId);
                _Table = _SqlQuery.ExecuteDataTable();

                _OperationResult.ReturnObject = _Table;
            }
            catch (Exception ex)
            {
                _OperationResult.OperationException = new SerializableException(ex);
            }

            return _OperationResult;
        }
        #endregion GetPreInsertUser

        #region SendEmailToPreInsertUser
        public static OperationResult SendEmailToPreInsertUser(DataFieldCollection pFieldWebContent, DataFieldCollection pFieldSendMail, ConnectionInfo pConnInfo, Transaction pTransaction) //#OK
        {
            // Fills the product's mail template from pFieldWebContent with the values in
            // pFieldSendMail, then writes the message through SendMailsDo.Insert in the given
            // transaction. pFieldSendMail gains body, subject and format entries along the way.
            String _Text = null;
            String _Subject = null;
            Decimal _Format = 0;
            OperationResult _OperationResult = new OperationResult();

            try
            {

                // The lookup result becomes this method's result. When it is invalid it is
                // returned unchanged and no mail is written.
                _OperationResult = WebContent.GetWebContentByWebProduct(pFieldWebContent, pConnInfo);
                if (!_OperationResult.IsValid)
                {
                    return _OperationResult;
                }

                // Only the first template row is used. An empty table throws here, and the catch
                // records the exception on the lookup result.
                _Text = ((DataTable)_OperationResult.ReturnObject).Rows[0][WebContentTd._WC_TEXT.Name].ToString();
                _Subject = ((DataTable)_OperationResult.ReturnObject).Rows[0][WebContentTd._WC_TITLE.Name].ToString();

                // Each placeholder is replaced wherever it appears, and {LOGIN} takes the EMAIL
                // value. A template without a given placeholder simply ignores that value.
                if (_Text.Contains("{NAME}")) _Text = _Text.Replace("{NAME}", pFieldSendMail[SendMailsTd._NAME].ToString());
                if (_Text.Contains("{LOGIN}")) _Text = _Text.Replace("{LOGIN}", pFieldSendMail[SendMailsTd._EMAIL].ToString());
                // The stored password is Crypto.Encode output, so it is decoded to put the
                // readable password into the body.
                if (_Text.Contains("{PASSWORD}")) _Text = _Text.Replace("{PASSWORD}", Crypto.Decode(pFieldSendMail[SendMailsTd._PASSWORD].ToString()));
                if (_Text.Contains("{LINK}")) _Text = _Text.Replace("{LINK}", pFieldSendMail[SendMailsTd._LINK].ToString());
                // Any "/>" in the text, such as <br/>, sets format 1; text without it is stored
                // with format 0.
                if (_Text.Contains("/>")) _Format = 1; else _Format = 0;

                pFieldSendMail.Add(SendMailsTd._SMA_BODY, _Text);
                pFieldSendMail.Add(SendMailsTd._SMA_SUBJECT, _Subject);
                pFieldSendMail.Add(SendMailsTd._SMA_FORMATTYPE, _Format);

                // The insert result replaces the template result and is what the caller receives.
                _OperationResult = SendMailsDo.Insert(pFieldSendMail, pConnInfo, pTransaction);

            }
            catch (Exception ex)
            {
                _OperationResult.OperationException = new SerializableException(ex);
            }

            return _OperationResult;
        }
        #endregion SendEmailToPreInsertUser

        #region GetPreInsertUserByExternalUser
        /// <summary>
        /// Retornar o cadastro da pre inserção do usuario external
        /// </summary>
        /// <param name="pConnectionInfo">ConnectionInfo</param>
        /// <param name="pEusrId">EusrId</param>
        /// <returns>DataTable</returns>
        public static OperationResult GetPreInsertUserByExternalUser(ConnectionInfo pConnectionInfo, decimal pEusrId)//#ok
        {
            // Returns the pre-insert user rows linked to one external user id as a DataTable in
            // ReturnObject, reading outside any transaction.
            DataTable _Table;
            SqlQuery _SqlQuery;
            OperationResult _OperationResult = new OperationResult(); ;

            try
            {
                DataBase _DataBase = Instance.CreateDatabase(pConnectionInfo);

                _SqlQuery = new SqlQuery(_DataBase, PreInsertUsersQd.qPreInsertUserByExternalUserId);
                _SqlQuery.AddParameter(ExternalUserTd._EUSR_ID.Name, pEusrId);
                _Table = _SqlQuery.ExecuteDataTable();

                _OperationResult.ReturnObject = _Table;
            }
            catch (Exception ex)
            {
                _OperationResult.OperationException = new SerializableException(ex);
            }

            return _OperationResult;
        }
        #endregion GetPreInsertUserByExternalUser

        #region FindUserForSearchUserInternal
        /// <summary>
        /// Procura um usuario interno
        /// </summary>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pUserInternalValues">Valores de busca do usuario interno</param>
        /// <param name="pUserValidationValues">Valores de validacao do usuario</param>
        /// <returns>OperationResult</returns>
        public static OperationResult FindUserForSearchUserInternal(ConnectionInfo pConnInfo, DataFieldCollection pUserInternalValues, DataFieldCollection pUserValidationValues) //#Ok
        {
            // Starts as true and is only ever cleared. A single mismatch, or a call with both
            // collections empty, ends in InvalidValidationFields.
            Boolean _UserValid = true;
            OperationResult _OperationResult = new OperationResult();
            // The database and the query are created outside any try block, so exceptions in this
            // method, unlike the others, propagate to the caller.
            DataBase _DataBase = Instance.CreateDatabase(pConnInfo);
            SqlQuery _SqlQuery = new SqlQuery(_DataBase, UserQd.gUserForPreInsertUserSearch);
            DataTable _Table;
            //Recuperando o Cartao do Usuario
            if (pUserInternalValues.ContainsKey(PreInsertUsersTd._CARD))
            {
                String _Card = pUserInternalValues[PreInsertUsersTd._CARD].ToString();
                // A card that fails the format check is reported as InvalidFormat, and the search
                // is not run.
                if (!Validation.IsValidFormatCard(_Card))
                {
                    _OperationResult.InvalidField(PreInsertUsersTd._CARD.Name, "InvalidFormat", pUserInternalValues[PreInsertUsersTd._CARD].ToString());
                    return _OperationResult;
                }

                // The first 12 characters of the cleaned card are split as 2 + 2 + 8. For
                // 123456789012 this gives issuer 12, digit 34 and serial 56789012. Substring
                // throws if fewer than 12 characters remain.
                _Card = _Card.ClearDocNumber().Substring(0, 12);

                Decimal _Issuer = _Card.Substring(0, 2).DBToDecimal();
                Decimal _CardDigit = _Card.Substring(2, 2).DBToDecimal();
                Decimal _Card_SNR = _Card.Substring(4, 8).DBToDecimal();

                // The conditions are appended to the query text with placeholders, while the
                // values themselves are bound as parameters.
                _SqlQuery.Query = _SqlQuery.Query + " AND CRDUSR.ISS_ID = >>ISS_ID"
                                                  + " AND CRDUSR.CD_ID  = >>CD_ID"
                                                  + " AND CRDUSR.CRD_SNR = >>CRD_SNR";

                _SqlQuery.AddParameter("ISS_ID", _Issuer);
                _SqlQuery.AddParameter("CD_ID", _CardDigit);
                _SqlQuery.AddParameter("CRD_SNR", _Card_SNR);
            }
            else if (pUserInternalValues.ContainsKey(UserTd._USR_ID))
            {
                // A user id search binds the id as a decimal converted with DBToDecimal.
                _SqlQuery.Query = _SqlQuery.Query + " AND USR.USR_ID = >>USR_ID";
                _SqlQuery.AddParameter("USR_ID", pUserInternalValues[UserTd._USR_ID].DBToDecimal());
            }
            else if (pUserInternalValues.ContainsKey(UserDocumentsTd._USRDOC_NUMBER))
            {
                _SqlQuery.Query = _SqlQuery.Query + " AND USRDOC.DT_ID = >>DT_ID"
                                                  + " AND USRDOC.USRDOC_NUMBER = >>USRDOC_NUMBER";

                // DT_ID is read from the same collection, so a document search needs both the
                // document type and the number.
                _SqlQuery.AddParameter("DT_ID", pUserInternalValues[UserDocumentsTd._DT_ID].DBToDecimal());
                _SqlQuery.AddParameter("USRDOC_NUMBER", pUserInternalValues[UserDocumentsTd._USRDOC_NUMBER].ToString().ClearDocNumber());
            }

            _Table = _SqlQuery.ExecuteDataTable();

            // Only the first row is checked for an existing EUSR_ID. A user already linked to an
            // external login gets UserAlreadyAssociated, and the field comparison below is
            // skipped.
            if (_Table.Rows.Count == 0)
                _OperationResult.AddErrorMessage("UserNotFound");
            else if (_Table.Rows[0][ExternalUserTd._EUSR_ID.Name] != DBNull.Value)
                _OperationResult.AddErrorMessage("UserAlreadyAssociated");

            if (_OperationResult.IsValid)
            {
                if (pUserInternalValues.Count == 0 && pUserValidationValues.Count == 0)
                    _UserValid = false;

                // Each returned row is compared with the validation values. Input is uppercased
                // and compared with ordinal string inequality, so a row value containing
                // lower-case letters will not match. Each check after the first runs only while
                // _UserValid is still true.
                foreach (DataRow _Line in _Table.Rows)
                {
                    //Validando o Nome do Usuario
                    if (pUserValidationValues.ContainsKey(UserTd._USR_NAME) && pUserValidationValues[UserTd._USR_NAME].ToString().ToUpper() != _Line[UserTd._USR_NAME.Name].ToString())
                        _UserValid = false;
                    //Validando o Nascimento do Usuario
                    if (_UserValid && pUserValidationValues.ContainsKey(UserTd._USR_BIRTHDATE))
                    {
                        // A birthdate key that is present with a null value fails validation.
                        // Otherwise its ToString form must equal the row's ToString form, so both
                        // sides must format dates the same way.
                        if (pUserValidationValues[UserTd._USR_BIRTHDATE] != null)
                        {
                            if (pUserValidationValues[UserTd._USR_BIRTHDATE].ToString().ToUpper() != _Line[UserTd._USR_BIRTHDATE.Name].ToString())
                                _UserValid = false;
                        }
                        else
                        {
                            _UserValid = false;
                        }
                    }
                    //Validando o Sexo do Usuario
                    if (_UserValid && pUserValidationValues.ContainsKey(UserTd._USR_GENDER) && pUserValidationValues[UserTd._USR_GENDER].ToString().ToUpper() != _Line[UserTd._USR_GENDER.Name].ToString())
                        _UserValid = false;
                    //Validando o Nome da Mae do Usuario
                    if (_UserValid && pUserValidationValues.ContainsKey(UserTd._USR_NAMEMOTHER) && pUserValidationValues[UserTd._USR_NAMEMOTHER].ToString().ToUpper() != _Line[UserTd._USR_NAMEMOTHER.Name].ToString())
                        _UserValid = false;
                    //Validando o Nome do Pai do Usuario
                    if (_UserValid && pUserValidationValues.ContainsKey(UserTd._USR_NAMEFATHER) && pUserValidationValues[UserTd._USR_NAMEFATHER].ToString().ToUpper() != _Line[UserTd._USR_NAMEFATHER.Name].ToString())
                        _UserValid = false;

                    //Validando o Endereço do Usuario
                    if (_UserValid && pUserValidationValues.ContainsKey(UserAddressesTd._USRADD_ADDRESS) && pUserValidationValues[UserAddressesTd._USRADD_ADDRESS].ToString().ToUpper() != _Line[UserAddressesTd._USRADD_ADDRESS.Name].ToString())
                        _UserValid = false;
                    //Validando o Numero do Endereço do Usuario
                    if (_UserValid && pUserValidationValues.ContainsKey(UserAddressesTd._USRADD_ADDNBR) && pUserValidationValues[UserAddressesTd._USRADD_ADDNBR].ToString().ToUpper() != _Line[UserAddressesTd._USRADD_ADDNBR.Name].ToString())
                        _UserValid = false;
                    //Validando o Complemtento do Endereço do Usuario
                    if (_UserValid && pUserValidationValues.ContainsKey(UserAddressesTd._USRADD_ADDCOMP) && pUserValidationValues[UserAddressesTd._USRADD_ADDCOMP].ToString().ToUpper() != _Line[UserAddressesTd._USRADD_ADDCOMP.Name].ToString())
                        _UserValid = false;
                    //Validando o CEP do Endereço do Usuario
                    if (_UserValid && pUserValidationValues.ContainsKey(UserAddressesTd._USRADD_ZIP) && pUserValidationValues[UserAddressesTd._USRADD_ZIP].ToString().ToUpper() != _Line[UserAddressesTd._USRADD_ZIP.Name].ToString())
                        _UserValid = false;
                    //Validando o ST_CODE do Endereço do Usuario
                    if (_UserValid && pUserValidationValues.ContainsKey(UserAddressesTd._ST_CODE) && pUserValidationValues[UserAddressesTd._ST_CODE].ToString().ToUpper() != _Line[UserAddressesTd._ST_CODE.Name].ToString())
                        _UserValid = false;
                    //Validando o CIT_ID do Endereço do Usuario
                    if (_UserValid && pUserValidationValues.ContainsKey(UserAddressesTd._CIT_ID) && pUserValidationValues[UserAddressesTd._CIT_ID].ToString().ToUpper() != _Line[UserAddressesTd._CIT_ID.Name].ToString())
                        _UserValid = false;

                    //Validando o CPF do Usuario
                    if (_UserValid && (pUserValidationValues.ContainsKey(UserDocumentsTd._USRDOC_NUMBER_CPF)
                                   && pUserValidationValues[UserDocumentsTd._USRDOC_NUMBER_CPF].ToString().ToUpper()
                                   != _Line[UserDocumentsTd._USRDOC_NUMBER_CPF.Name].ToString()))
                        _UserValid = false;
                    //Validando o RG do Usuario
                    if (_UserValid && pUserValidationValues.ContainsKey(UserDocumentsTd._USRDOC_NUMBER_RG) && pUserValidationValues[UserDocumentsTd._USRDOC_NUMBER_RG].ToString().ToUpper() != _Line[UserDocumentsTd._USRDOC_NUMBER_RG.Name].ToString())
                        _UserValid = false;
                    //Validando o AREACODE do Telefone do Usuario
                    if (_UserValid && pUserValidationValues.ContainsKey(UserTelephonesTd._USRTEL_AREACODE) && pUserValidationValues[UserTelephonesTd._USRTEL_AREACODE].ToString().ToUpper() != _Line[UserTelephonesTd._USRTEL_AREACODE.Name].ToString())
                        _UserValid = false;
                    //Validando o Numero do Telefone do Usuario
                    if (_UserValid && pUserValidationValues.ContainsKey(UserTelephonesTd._USRTEL_NUMBER) && pUserValidationValues[UserTelephonesTd._USRTEL_NUMBER].ToString().ToUpper() != _Line[UserTelephonesTd._USRTEL_NUMBER.Name].ToString())
                        _UserValid = false;

                    // Breaks at the first row that fails. Because _UserValid is never reset, every
                    // row examined before that one matched all supplied values.
                    if (!_UserValid)
                    {
                        break;
                    }
                }
            }

            if (!_UserValid)
                _OperationResult.AddErrorMessage("InvalidValidationFields");
            // On success, the whole table and the FindUser_Sucess message are returned.
            if (_OperationResult.IsValid)
            {
                _OperationResult.ReturnObject = _Table;
                _OperationResult.AddOperationMessage("FindUser_Sucess");
            }

            return _OperationResult;
        }
        #endregion FindUserForSearchUserInternal

        #region ValidateUniqueDocument
        /// <summary>
        /// Counts existing registrations of a document type and number for a web product.
        /// ReturnObject is true when the count is zero or less, meaning the document is unused.
        /// </summary>
        public static OperationResult ValidateUniqueDocument(ConnectionInfo pConnInfo, String pPreInsertUserField, DataFieldCollection pFieldCollection, Decimal WebProductId)
        {
            OperationResult _OperationResult = new OperationResult();

            try
            {
                //O campo e inserido no texto da consulta: aceita apenas nomes de coluna
                if (!String.IsNullOrEmpty(pPreInsertUserField) && !Regex.IsMatch(pPreInsertUserField, @"^[A-Za-z_][A-Za-z0-9_\.]*$"))
                {
                    // A field name outside the pattern, which allows letters, digits, underscores
                    // and dots and must not start with a digit or a dot, is refused. For example,
                    // PIU_DOCUMENT passes, while "PIU_DOCUMENT OR 1=1" fails on its spaces. A null
                    // or empty name skips the check.
                    _OperationResult.AddErrorMessage("InvalidField");
                    return _OperationResult;
                }

                DataBase _DataBase = Instance.CreateDatabase(pConnInfo);

                // The field name is placed into the query text with String.Format. The document
                // type, the number and the product id are bound as parameters.
                SqlQuery _SqlQuery = new SqlQuery(_DataBase, String.Format(PreInsertUsersQd.qValidateUniqueDocument, pPreInsertUserField));
                _SqlQuery.AddParameter(UserDocumentsTd._DT_ID.Name, pFieldCollection[UserDocumentsTd._DT_ID]);
                _SqlQuery.AddParameter(UserDocumentsTd._USRDOC_NUMBER.Name, pFieldCollection[UserDocumentsTd._USRDOC_NUMBER]);
                _SqlQuery.AddParameter(ExternalUserTd._WPD_ID.Name, WebProductId);

                // The scalar goes through DBToUInt16 and is then widened to Int32. A count of 0
                // gives true, and 1 or more gives false.
                Int32 _Result = _SqlQuery.ExecuteScalar().DBToUInt16();
                _OperationResult.ReturnObject = _Result <= 0;
            }
            catch (Exception ex)
            {
                _OperationResult.OperationException = new SerializableException(ex);
            }

            return _OperationResult;
        }
        #endregion ValidateUniqueDocument

        #region validateUniqueStudent
        /// <summary>
        /// Reports a duplicate student by setting OperationException with the message
        /// Student_Exists.; the match is on name, mother's name and birthdate. When no row matches,
        /// the result carries no exception.
        /// </summary>
        private static OperationResult ValidateUniqueStudent(ConnectionInfo pConnIfo, DataFieldCollection pFieldCollection)
        {
            OperationResult _OperationResult = new OperationResult();

            try
            {
                DataBase _DataBase = Instance.CreateDatabase(pConnIfo);
                SqlQuery _SqlQuery = new SqlQuery(_DataBase, PreInsertUsersQd.qPreInsertUserCheckExistsStudent);
                _SqlQuery.AddParameter(PreInsertUsersTd._PIU_NAME.Name, pFieldCollection[PreInsertUsersTd._PIU_NAME]);
                _SqlQuery.AddParameter(PreInsertUsersTd._PIU_NAMEMOTHER.Name, pFieldCollection[PreInsertUsersTd._PIU_NAMEMOTHER]);
                _SqlQuery.AddParameter(PreInsertUsersTd._PIU_BIRTHDATE.Name, pFieldCollection[PreInsertUsersTd._PIU_BIRTHDATE]);

                DataTable _Table = _SqlQuery.ExecuteDataTable();
                // An empty result means no matching student, and the untouched result is returned.
                if (_Table.Rows.Count == 0) return _OperationResult;

                //Lança uma exceção de aluno já existente.
                _OperationResult.OperationException = new SerializableException(new Exception("Student_Exists."));
            }
            catch (Exception pException)
            {
                _OperationResult.OperationException = new SerializableException(pException);
            }

            return _OperationResult;
        }
        #endregion

        #region ValidateUniqueCommon
        /// <summary>
        /// Follows the same pattern keyed only on the e-mail, reporting a match with the same
        /// Student_Exists. message.
        /// </summary>
        private static OperationResult ValidateUniqueCommon(ConnectionInfo pConnIfo, DataFieldCollection pFieldCollection)
        {
            OperationResult _OperationResult = new OperationResult();

            try
            {
                DataBase _DataBase = Instance.CreateDatabase(pConnIfo);
                SqlQuery _SqlQuery = new SqlQuery(_DataBase, PreInsertUsersQd.qPreInsertUserCheckExistsCommon);
                _SqlQuery.AddParameter(PreInsertUsersTd._PIU_EMAIL.Name, pFieldCollection[PreInsertUsersTd._PIU_EMAIL]);

                DataTable _Table = _SqlQuery.ExecuteDataTable();
                if (_Table.Rows.Count == 0) return _OperationResult;

                //Lança uma exceção de usuario já existente.
                _OperationResult.OperationException = new SerializableException(new Exception("Student_Exists."));
            }
            catch (Exception pException)
            {
                _OperationResult.OperationException = new SerializableException(pException);
            }

            return _OperationResult;
        }
        #endregion
    }
}
