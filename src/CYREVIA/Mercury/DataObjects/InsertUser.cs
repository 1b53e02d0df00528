/*
 * Registers a new user and edits an existing one across the user, document, e-mail, telephone,
 * address, user-type, recharge and external-login tables, with validation first and one database
 * transaction per operation. The public Insert without a transaction opens one, hands it to the
 * Insert overload that does the work, and commits or rolls back depending on the aggregated
 * OperationResult. The working Insert validates, writes the user row, then writes each dependent
 * row with the new USR_ID and sequence numbers taken inside the same transaction, stopping at the
 * first failing child result. When a product condition allows it, it queues a welcome e-mail whose
 * body is built from web content and whose link carries encrypted login data. Update follows the
 * same open, apply, then commit-or-rollback pattern, choosing insert, update or cancel for each
 * document, telephone and address from which of its sequence and number fields are filled.
 */
namespace CYREVIA.Mercury.DataObjects
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OracleClient;
    using System.Linq;
    using System.Text.RegularExpressions;
    using CYREVIA.Framework.DataBase;

    using CYREVIA.Mercury.DataObjects.QueryDictionaries;
    #endregion

    /// <summary>
    /// Stateless static class: every method takes its connection info or transaction as a
    /// parameter, and failures are reported through the OperationResult it returns instead of being
    /// thrown.
    /// </summary>
    public static class InsertUser
    {
        #region Private Methods

        /// <summary>
        /// Método para criar um link com informações do usuário para ser realizado um pré cadastro do mesmo
        /// </summary>
        /// <param name="pUser"></param>
        /// <param name="pPassword"></param>
        /// <param name="pPageRequest"></param>
        /// <param name="pLink"></param>
        /// <returns></returns>
        private static string CreateLinkToPreInsertUserUpdate(string pUser, string pPassword, string pPageRequest, string pLink)
        {
            // Builds the query string UserId, Password and PageRequest, encrypts it as one token
            // and URL-encodes the token so its characters survive as a single query value. Every
            // "?" anywhere in pLink is removed before one "?" and the token are appended, so
            // "page.aspx?" and "page.aspx" both become "page.aspx?" followed by the token, while a
            // pLink that already holds a query such as "a?b=1" becomes "ab=1?" followed by the
            // token.
            string returnValue = string.Empty;
            string strLink;
            try
            {
                strLink = "UserId={0}&Password={1}&PageRequest={2}";
                strLink = string.Format(strLink, pUser, pPassword, pPageRequest);
                // The whole query string, not each value, goes through Crypto.Encrypt, so the
                // receiving page must decrypt the token before it can read any of the three
                // values.
                strLink = CYREVIA.Mercury.Utility.Crypto.Encrypt(strLink);

                // Ajusta Caracteres especiais da string para serem aceitos no link
                strLink = System.Web.HttpUtility.UrlEncode(strLink);

                returnValue = pLink.Replace("?", "") + "?" + strLink;
            }
            catch (Exception ex)
            {
                // Any failure in formatting, encryption or encoding propagates to the caller;
                // inside Insert it is caught by that method's own catch block and stored in the
                // result.
                throw ex;
            }

            return returnValue;
        }

        /// <summary>
        /// Runs the shared conversion check on the user fields and then requires USR_ID, since
        /// Update uses that key both for the user row and as the filter for new document sequence
        /// numbers. Both helpers record their findings directly in returnValue; any exception
        /// becomes the result's OperationException instead of propagating.
        /// </summary>
        private static OperationResult ValidateUpdate(Framework.DataBase.Transaction pTransaction, DataFieldCollection pFieldPreInsertUser)
        {
            OperationResult returnValue = new OperationResult();
            List<InvalidDataField> invalidFields = new List<InvalidDataField>();
            try
            {
                GenericDataObject.ValidateConversion(pFieldPreInsertUser, returnValue);
                GenericDataObject.ValidateRequired(TableDefinitions.UserTd._USR_ID, pFieldPreInsertUser, returnValue);
                if (invalidFields.Count > 0)
                    returnValue.InvalidFields = invalidFields;
            }
            catch (Exception ex)
            {
                returnValue.OperationException = new SerializableException(ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Maps a pre-insert field to its user-table counterpart using pairs in which index 1 is
        /// the pre-insert field and index 0 is the associated field, compared with ==. The first
        /// matching pair wins; when none matches, the search field itself comes back. For example,
        /// with pairs [[A, P]] a search for P returns A, and a search for Q returns Q unchanged.
        /// </summary>
        private static DataField ReturnAssociateField(DataField pFieldSearch, List<DataField[]> pReturnAssociateFields)
        {
           DataField returnValue = pFieldSearch;

            foreach (var item in pReturnAssociateFields)
            {
                if (item[1] == pFieldSearch)
                {
                    returnValue = item[0];
                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Collects the invalid fields for a new registration: product-specific required fields,
        /// the CPF number, and the external login's password, e-mail format and e-mail uniqueness.
        /// Problems are gathered into one list rather than stopping at the first, so the caller
        /// sees every invalid field at once. The queries run on the caller's transaction.
        /// </summary>
        private static OperationResult Validate(Framework.DataBase.Transaction pTransaction ,DataFieldCollection pFieldUser, DataFieldCollection pFieldUserDocumentCPF, DataFieldCollection pFieldExternalUser, DataFieldCollection pFieldWebProductId)
        {
            OperationResult returnValue = new OperationResult();
            try
            {
                GenericDataObject.ValidateConversion(pFieldUser, returnValue);
                
                DataTable dataResult;
                // Fetches the configured registration fields of this web product from the
                // field-definition query; each returned row names one field through its FIELDNAME
                // column.
                SqlQuery query = new SqlQuery(pTransaction, WebProductCadFieldQd.qGetProductCadFieldNotNull);
                query.AddParameter(TableDefinitions.WebProductTd._WPD_ID.Name, pFieldWebProductId[TableDefinitions.WebProductTd._WPD_ID]);
                dataResult = query.ExecuteDataTable();

                List<DataField> preInsertUsersFields = TableDefinitions.PreInsertUsersTd.ReturnTableFieldCollection();
                List<InvalidDataField> invalidFieldCollection = new List<InvalidDataField>();

                List<DataField[]> preInsertUserFieldsAssociate = TableDefinitions.PreInsertUsersTd.ReturnTableFieldCollectionAssociatedUser();

                // Nested scan over rows and pre-insert fields: a field is checked only when its
                // name equals the row's FIELDNAME and its associated user field is a key of
                // pFieldUser, so a required field absent from the collection is not reported. An
                // empty value is reported under the pre-insert field name with the code
                // "Required".
                foreach (DataRow row in dataResult.Rows)
                {
                    foreach (DataField preInsertField in preInsertUsersFields)
                    {
                        if (preInsertField.Name == row[TableDefinitions.WebProductCadFieldTd._WPDCF_FIELDNAME.Name].ToString() && pFieldUser.Keys.Contains(ReturnAssociateField(preInsertField, preInsertUserFieldsAssociate)))
                        {
                            if (string.IsNullOrEmpty(pFieldUser[ReturnAssociateField(preInsertField, preInsertUserFieldsAssociate)].ToString()))
                            {
                                invalidFieldCollection.Add(new InvalidDataField(preInsertField.Name, "Required", string.Empty));
                            }
                        }
                    }
                }
                //Validar o cpf
                if (pFieldUserDocumentCPF.Keys.Contains(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER) && pFieldUserDocumentCPF[TableDefinitions.UserDocumentsTd._USRDOC_NUMBER].ToString() != string.Empty)
                {
                    if (!Validation.ValidateCPF(pFieldUserDocumentCPF[TableDefinitions.UserDocumentsTd._USRDOC_NUMBER].ToString()))
                    {
                        invalidFieldCollection.Add(new InvalidDataField(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER_CPF.Name, "Invalid", pFieldUserDocumentCPF[TableDefinitions.UserDocumentsTd._USRDOC_NUMBER].ToString()));
                    }
                }

                // A null external-user collection skips the password, e-mail and uniqueness checks
                // entirely.
                if (pFieldExternalUser != null)
                {
                    // The password rules are exclusive: a password shorter than 6 characters
                    // reports "SizeInvalid" and the confirmation comparison is then skipped, so
                    // one password yields at most one error. For example, "abc" gives SizeInvalid;
                    // "abcdef" with confirmation "abcdeg" gives Invalid.
                    if (pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_PASSWORD].ToString().Length < 6)
                    {
                        invalidFieldCollection.Add(new InvalidDataField(TableDefinitions.ExternalUserTd._EUSR_PASSWORD.Name, "SizeInvalid", pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_PASSWORD].ToString()));
                    }
                    else if (pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_PASSWORD].ToString() != pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_PASSWORD_CONFIRM].ToString())
                    {
                        invalidFieldCollection.Add(new InvalidDataField(TableDefinitions.ExternalUserTd._EUSR_PASSWORD.Name, "Invalid", pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_PASSWORD].ToString()));
                    }

                    if (!CYREVIA.Framework.Mail.Message.ValidateMail(pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_EMAIL].ToString()))
                        invalidFieldCollection.Add(new InvalidDataField(TableDefinitions.ExternalUserTd._EUSR_EMAIL.Name, "Invalid", pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_EMAIL].ToString()));

                    // Uniqueness is checked with the e-mail and the user type both upper-cased, so
                    // addresses differing only in letter case count as the same; any returned row
                    // produces "AlreadyExist".
                    query = new SqlQuery(pTransaction, ExternalUsersQd.qExternalUsersCheckExists);
                    query.AddParameter(TableDefinitions.ExternalUserTd._EUSR_EMAIL.Name, pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_EMAIL].ToString().ToUpper());
                    query.AddParameter(TableDefinitions.ExternalUserTd._EUSR_TYPE.Name, pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_TYPE].ToString().ToUpper());

                    dataResult = query.ExecuteDataTable();

                    if (dataResult.Rows.Count > 0)
                        invalidFieldCollection.Add(new InvalidDataField(TableDefinitions.ExternalUserTd._EUSR_EMAIL.Name, "AlreadyExist", pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_EMAIL].ToString()));
                }

                // The list is assigned only when it holds entries, so a clean validation leaves
                // InvalidFields as the result was constructed.
                if (invalidFieldCollection.Count > 0)
                    returnValue.InvalidFields = invalidFieldCollection;
            }
            catch (Exception ex)
            {
                returnValue.OperationException = new SerializableException(ex);
            }
            return returnValue;
        }

        #region Validações
        /// <summary>
        /// Counts existing documents that match the given document type and number, using a query
        /// text into which pInsertUserField is formatted; ReturnObject is true when the count is
        /// zero or less, meaning the document is not yet used. It opens its own database from
        /// pConnInfo rather than joining a transaction.
        /// </summary>
        public static OperationResult ValidateUniqueDocument(ConnectionInfo pConnInfo, string pInsertUserField, DataFieldCollection pFieldCollection)
        {
            OperationResult returnValue = new OperationResult();
            try
            {
                // The field name becomes part of the query text, not a parameter, so only letters,
                // digits, underscore and dot are accepted; null is treated as empty and fails
                // because the pattern needs at least one character. A rejected name returns an
                // ArgumentException result without querying.
                if (!Regex.IsMatch(pInsertUserField ?? string.Empty, "^[A-Za-z0-9_.]+$"))
                {
                    returnValue.OperationException = new SerializableException(new ArgumentException("Invalid field name."));
                    return returnValue;
                }

                SqlQuery query = new SqlQuery(Instance.CreateDatabase(pConnInfo), string.Format(InsertUsersQd.qValidateUniqueDocument, pInsertUserField));
                query.AddParameter(TableDefinitions.UserDocumentsTd._DT_ID.Name, pFieldCollection[TableDefinitions.UserDocumentsTd._DT_ID]);
                query.AddParameter(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER.Name, pFieldCollection[TableDefinitions.UserDocumentsTd._USRDOC_NUMBER]);
                // The scalar count passes through DBToUInt16 before being stored in an int, and
                // only the zero-or-less test on the next line uses it.
                int returnCount = Extensions.DBToUInt16(query.ExecuteScalar());

                returnValue.ReturnObject = returnCount <= 0;
            }

            catch (Exception ex)
            {
                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }

        #endregion
        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Owns the transaction for a registration: it opens one on a database built from
        /// pConnInfo, runs the working Insert inside it, and commits only when the combined result
        /// is valid. The working overload catches its own exceptions into the result, so this catch
        /// block mainly sees failures of creating, committing or rolling back the transaction.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pFieldUser, DataFieldCollection pFieldUserDocumentsCPF,
                                       DataFieldCollection pFieldUserDocumentsRG, DataFieldCollection pFieldUserDocumentsKey, DataFieldCollection pFieldUserEmails,
                                       DataFieldCollection pFieldUserTelephones, DataFieldCollection pFieldUsersXUserTypes,
                                       DataFieldCollection pFieldUserAddresses, DataFieldCollection pFieldExternalUser, DataFieldCollection pValuesWebContentEmail, DataFieldCollection pFieldWebProduct, DataFieldCollection pFieldRechargeInfo, DataFieldCollection pFieldRechargeInfoStaffs)
        {
            Framework.DataBase.Transaction transaction = null;
            OperationResult returnValue = new OperationResult();
            try
            {
                // This test reads a freshly created result, so it decides only on that result's
                // initial state before any work is done.
                if (returnValue.IsValid)
                {
                    transaction = new Framework.DataBase.Transaction(Instance.CreateDatabase(pConnInfo));
                    returnValue = Insert(pConnInfo, transaction,
                        pFieldUser, pFieldUserDocumentsCPF,
                         pFieldUserDocumentsRG, pFieldUserDocumentsKey,
                         pFieldUserEmails, pFieldUserTelephones,
                         pFieldUsersXUserTypes, pFieldUserAddresses,
                         pFieldExternalUser, pValuesWebContentEmail, pFieldWebProduct, pFieldRechargeInfo, pFieldRechargeInfoStaffs);

                    // A validation failure or a failed child step leaves IsValid false and undoes
                    // every row written so far, including the user row.
                    if (returnValue.IsValid)
                        transaction.Commit();
                    else
                        transaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                if (transaction != null)
                    transaction.Rollback();

                returnValue.OperationException = new SerializableException(ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Does the registration work on a transaction supplied and finished by the caller; it
        /// never commits or rolls back. Rows are written in dependency order: the user first to
        /// obtain USR_ID, then documents, e-mail, telephone, user type, address, recharge info and
        /// its staff rows, and the external login. After each child result is added, IsValid is
        /// checked and the method returns at once on failure. The caller's collections receive
        /// added keys such as USR_ID and sequence numbers, so they differ after the call.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, Framework.DataBase.Transaction pTransaction, DataFieldCollection pFieldUser, DataFieldCollection pFieldUserDocumentsCPF,
                                       DataFieldCollection pFieldUserDocumentsRG, DataFieldCollection pFieldUserDocumentsKey, DataFieldCollection pFieldUserEmails,
                                       DataFieldCollection pFieldUserTelephones, DataFieldCollection pFieldUsersXUserTypes,
                                       DataFieldCollection pFieldUserAddresses, DataFieldCollection pFieldExternalUser, DataFieldCollection pValuesWebContentEmail,
                                       DataFieldCollection pFieldWebProduct, DataFieldCollection pFieldRechargeInfo, DataFieldCollection pFieldRechargeInfoStaffs)
        {
            decimal usrId, usrUtSeqnbr;
            decimal nextUserDocumentSeqnbrRG;
            decimal riId;
            string password, actionId;
            decimal nextUserDocumentSeqnbrCPF;
            decimal nextUserDocumentSeqbrCriptKey;
            decimal nextUserEmailsSeqnbr;
            decimal nextUserTelephonesSeqnbr;
            decimal nextUserUsersXUserTypesSeqnbr;
            decimal nextUserAddressSeqnbr;

            bool printCard;
            List<Framework.DataBase.DBItem> dBItem = new List<DBItem>();
            OperationResult returnValue = new OperationResult();

            DataFieldCollection fieldCollectionSendMail;

            OperationResult resultSendMail = new OperationResult();

            try
            {
                // Validation is added as a child result, not returned, so its invalid fields make
                // returnValue invalid and stop the writes at the IsValid check below.
                returnValue.ChildOperationResults.Add(Validate(pTransaction, pFieldUser, pFieldUserDocumentsCPF, pFieldExternalUser, pFieldWebProduct));

                // The outcome of product condition 31 decides whether the RG number is validated;
                // its ReturnObject is cast to bool, so a missing or non-boolean value raises an
                // exception that the catch block turns into the result.
                bool validateRG = (bool)WebProductxWebProductCondition.VerifyCondition(pFieldWebProduct[TableDefinitions.WebProductTd._WPD_ID].DBToDecimal(), 31, pConnInfo).ReturnObject;

                if (validateRG)
                {
                    if (pFieldUserDocumentsRG.Keys.Contains(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER) && pFieldUserDocumentsRG[TableDefinitions.UserDocumentsTd._USRDOC_NUMBER].ToString() != string.Empty)
                    {
                        if (!Validation.ValidateRg(pFieldUserDocumentsRG[TableDefinitions.UserDocumentsTd._USRDOC_NUMBER].ToString()))
                        {
                            // An invalid RG is reported as an error message built from "Invalid"
                            // and the pre-insert second-document field name, not as an
                            // InvalidDataField entry.
                            returnValue.AddErrorMessage("Invalid" + "_" + TableDefinitions.PreInsertUsersTd._PIU_DOCUMENT2.Name);
                        }
                    }
                }

                if (returnValue.IsValid)
                {
                    returnValue.ChildOperationResults.Add(UserDo.Insert(pFieldUser, pTransaction, pConnInfo));

                    if (!returnValue.IsValid)
                        return returnValue;

                    // USR_ID comes from the ReturnObject of the last child result, which at this
                    // point is the one UserDo.Insert just added.
                    usrId = returnValue.ChildOperationResults[returnValue.ChildOperationResults.Count - 1].ReturnObject.DBToDecimal();
                    // This one USR_ID item is passed to every Max.NextValue call below, for
                    // documents, e-mails, telephones, user types and addresses alike.
                    dBItem.Add(new Framework.DataBase.DBItem(TableDefinitions.UserDocumentsTd._USR_ID.Name, usrId));

                    // Each document sequence number is requested only after the previous document
                    // row has been written in the same transaction, so the CPF, RG and key rows
                    // are numbered one after another.
                    nextUserDocumentSeqnbrCPF = Library.DataBase.Max.NextValue("USERDOCUMENTS", "USRDOC_SEQNBR", pTransaction, dBItem);
                    pFieldUserDocumentsCPF.Add(TableDefinitions.UserDocumentsTd._USR_ID, usrId);
                    pFieldUserDocumentsCPF.Add(TableDefinitions.UserDocumentsTd._USRDOC_SEQNBR, nextUserDocumentSeqnbrCPF);
                    returnValue.ChildOperationResults.Add(UserDocumentsDo.Insert(pConnInfo, pTransaction, pFieldUserDocumentsCPF));

                    if (!returnValue.IsValid)
                        return returnValue;

                    nextUserDocumentSeqnbrRG = Library.DataBase.Max.NextValue("USERDOCUMENTS", "USRDOC_SEQNBR", pTransaction, dBItem);
                    pFieldUserDocumentsRG.Add(TableDefinitions.UserDocumentsTd._USR_ID, usrId);
                    pFieldUserDocumentsRG.Add(TableDefinitions.UserDocumentsTd._USRDOC_SEQNBR, nextUserDocumentSeqnbrRG);
                    returnValue.ChildOperationResults.Add(UserDocumentsDo.Insert(pConnInfo, pTransaction, pFieldUserDocumentsRG));

                    if (!returnValue.IsValid)
                        return returnValue;

                    // The key document gets USR_ID in its collection but its sequence number as a
                    // separate argument to InsertCriptKey.
                    pFieldUserDocumentsKey.Add(TableDefinitions.UserDocumentsTd._USR_ID, usrId);

                    nextUserDocumentSeqbrCriptKey = Library.DataBase.Max.NextValue("USERDOCUMENTS", "USRDOC_SEQNBR", pTransaction, dBItem);
                    returnValue.ChildOperationResults.Add(UserDocumentsDo.InsertCriptKey(pTransaction, pFieldUserDocumentsKey, pConnInfo, nextUserDocumentSeqbrCriptKey));

                    if (!returnValue.IsValid)
                        return returnValue;

                    pFieldUserEmails.Add(TableDefinitions.UserEmailsTd._USR_ID, usrId);

                    nextUserEmailsSeqnbr = Library.DataBase.Max.NextValue("USEREMAILS", "USREM_SEQNBR", pTransaction, dBItem);
                    returnValue.ChildOperationResults.Add(UserEmailsDo.Insert(pTransaction, pFieldUserEmails, pConnInfo, nextUserEmailsSeqnbr));

                    if (!returnValue.IsValid)
                        return returnValue;

                    pFieldUserTelephones.Add(TableDefinitions.UserTelephonesTd._USR_ID, usrId);

                    // The telephone sequence number is fetched even when the row is then skipped
                    // because UserTelephoneFilled returns false.
                    nextUserTelephonesSeqnbr = Library.DataBase.Max.NextValue("USERTELEPHONES", "USRTEL_SEQNBR", pTransaction, dBItem);

                    if (UserTelephoneFilled(pFieldUserTelephones))
                        returnValue.ChildOperationResults.Add(UserTelephonesDo.Insert(pTransaction, pFieldUserTelephones, pConnInfo, nextUserTelephonesSeqnbr));

                    if (!returnValue.IsValid)
                        return returnValue;

                    pFieldUsersXUserTypes.Add(TableDefinitions.UserXUserTypesTd._USR_ID, usrId);

                    nextUserUsersXUserTypesSeqnbr = Library.DataBase.Max.NextValue("USERSXUSERTYPES", "USRUT_SEQNBR", pTransaction, dBItem);
                    returnValue.ChildOperationResults.Add(UserXUserTypesDo.Insert(pFieldUsersXUserTypes, pTransaction, pConnInfo, nextUserUsersXUserTypesSeqnbr));

                    if (!returnValue.IsValid)
                        return returnValue;

                    // The user-type sequence number returned by UserXUserTypesDo.Insert is kept
                    // because the recharge info row below is keyed by both USR_ID and that number.
                    usrUtSeqnbr = Convert.ToDecimal(returnValue.ChildOperationResults[returnValue.ChildOperationResults.Count - 1].ReturnObject);


                    pFieldUserAddresses.Add(TableDefinitions.UserAddressesTd._USR_ID, usrId);

                    nextUserAddressSeqnbr = Library.DataBase.Max.NextValue("USERADDRESSES", "USRADD_SEQNBR", pTransaction, dBItem);

                    // An address is written only when at least one of its fields holds a value, so
                    // a blank address form adds no row and no child result.
                    if (UserAddressFilled(pFieldUserAddresses))
                        returnValue.ChildOperationResults.Add(UserAddressesDo.Insert(pFieldUserAddresses, pTransaction, pConnInfo, nextUserAddressSeqnbr));

                    if (!returnValue.IsValid)
                        return returnValue;

                    // Informações do Cartão
                    pFieldRechargeInfo.Add(TableDefinitions.RechargeInfoTd._USR_ID, usrId);
                    // The recharge info row links to the user-type row written above through
                    // USR_ID and the saved user-type sequence number.
                    pFieldRechargeInfo.Add(TableDefinitions.RechargeInfoTd._USRUT_SEQNBR, usrUtSeqnbr);

                    returnValue.ChildOperationResults.Add(RechargeInfoDo.Insert(pTransaction, pFieldRechargeInfo, pConnInfo));

                    if (!returnValue.IsValid)
                        return returnValue;

                    // The recharge info id comes from the ReturnObject of RechargeInfoDo.Insert
                    // and keys the staff rows written next.
                    riId = returnValue.ChildOperationResults[returnValue.ChildOperationResults.Count - 1].ReturnObject.DBToDecimal();

                    pFieldRechargeInfoStaffs.Add(TableDefinitions.RechargeInfoStaffsTd._RI_ID, riId);
                    returnValue.ChildOperationResults.Add(RechargeInfoStaffsDo.Insert(pFieldRechargeInfoStaffs, pTransaction, pConnInfo));

                    if (!returnValue.IsValid)
                        return returnValue;

                    pFieldExternalUser.Add(TableDefinitions.ExternalUserTd._USR_ID, usrId);

                    // The plain password is read before it is replaced, because the collection
                    // must carry only the encoded value when the external user row is written.
                    password = pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_PASSWORD].DBToString();

                    // The password key is removed before being added again so the collection holds
                    // a single entry with the Crypto.Encode value.
                    pFieldExternalUser.Remove(TableDefinitions.ExternalUserTd._EUSR_PASSWORD);
                    pFieldExternalUser.Add(TableDefinitions.ExternalUserTd._EUSR_PASSWORD, CYREVIA.Mercury.Utility.Crypto.Encode(password));

                    returnValue.ChildOperationResults.Add(ExternalUserDo.Insert(pFieldExternalUser, pTransaction, pConnInfo));

                    if (!returnValue.IsValid)
                        return returnValue;

                    // Product condition 14 decides whether the welcome e-mail is queued; its bool
                    // result is stored as printCard and only that flag is read.
                    resultSendMail = WebProductxWebProductCondition.VerifyCondition((decimal)pFieldWebProduct[TableDefinitions.WebProductTd._WPD_ID], 14, pConnInfo);

                    printCard = (bool)resultSendMail.ReturnObject;

                    if (printCard)
                    {
                        // The mail is stored as a SendMails row marked not sent, with delivery and
                        // registration dates set to the current local time, inside the same
                        // transaction as the user rows.
                        fieldCollectionSendMail = new DataFieldCollection();
                        fieldCollectionSendMail.Add(TableDefinitions.SendMailsTd._SMA_FROM, pValuesWebContentEmail[TableDefinitions.SendMailsTd._SMA_FROM]);
                        fieldCollectionSendMail.Add(TableDefinitions.SendMailsTd._SMA_TO, pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_EMAIL]);
                        fieldCollectionSendMail.Add(TableDefinitions.SendMailsTd._SMA_DELIVERYDATE, DateTime.Now);
                        fieldCollectionSendMail.Add(TableDefinitions.SendMailsTd._SMA_STATUS, TableDefinitions.SendMailsTd.SmaStatus_NotSent);
                        fieldCollectionSendMail.Add(TableDefinitions.SendMailsTd._SMA_REGDATE, DateTime.Now);
                        fieldCollectionSendMail.Add(TableDefinitions.SendMailsTd._SMA_REGUSER, pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_REGUSER]);

                        // The password read here is the encoded value put back above, so the link
                        // token carries the encoded form, not the typed password.
                        actionId = CreateLinkToPreInsertUserUpdate(pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_EMAIL].ToString(), pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_PASSWORD].ToString(),
                            pValuesWebContentEmail[TableDefinitions.SendMailsTd._PAGE_REQUEST].ToString(), pValuesWebContentEmail[TableDefinitions.SendMailsTd._LINK].ToString()); ;

                        fieldCollectionSendMail.Add(TableDefinitions.SendMailsTd._LINK, actionId);
                        fieldCollectionSendMail.Add(TableDefinitions.SendMailsTd._EMAIL, pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_EMAIL]);
                        fieldCollectionSendMail.Add(TableDefinitions.SendMailsTd._NAME, pFieldUser[TableDefinitions.UserTd._USR_NAME]);
                        // The encoded password is passed on; SendEmailToPreInsertUser decodes it
                        // again to fill the {PASSWORD} placeholder.
                        fieldCollectionSendMail.Add(TableDefinitions.SendMailsTd._PASSWORD, pFieldExternalUser[TableDefinitions.ExternalUserTd._EUSR_PASSWORD]);

                        // The mail result is added as a child, so a failure to queue the e-mail
                        // makes the whole registration invalid and the outer Insert rolls it back.
                        returnValue.ChildOperationResults.Add(SendEmailToPreInsertUser(pValuesWebContentEmail, fieldCollectionSendMail, pConnInfo, pTransaction));
                    }
                }
            }
            catch (Exception ex)
            {
                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Applies edits to an existing user inside one transaction that it creates, commits and
        /// rolls back itself. Each collection is processed only while the result is still valid and
        /// only when it holds at least one field, so an empty collection leaves its table
        /// untouched. For documents and telephones the action follows the sequence and number
        /// fields: no sequence with a number inserts, both filled updates, and a sequence with an
        /// empty number marks the row as status "I"; both empty does nothing.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pFieldUser, DataFieldCollection pFieldUserDocumentsCPF, DataFieldCollection pFieldUserDocumentsRG,
                                              DataFieldCollection pFieldUserEmails, DataFieldCollection pFieldUserTelephones, DataFieldCollection pFieldUserAddresses, DataFieldCollection pFieldWebProduct)
        {

            decimal seqNbr;
            List<Framework.DataBase.DBItem> dBItem = new List<DBItem>();
            Framework.DataBase.Transaction transaction = null;
            OperationResult returnValue = new OperationResult();
            try
            {
                transaction = new Framework.DataBase.Transaction(Instance.CreateDatabase(pConnInfo));
                returnValue.ChildOperationResults.Add(ValidateUpdate(transaction, pFieldUser));

                if (returnValue.IsValid && pFieldUser.Count > 0)
                    returnValue.ChildOperationResults.Add(UserDo.Update(transaction, pFieldUser));

                // The USR_ID filter is built from pFieldUser, so new document sequence numbers for
                // CPF and RG are both requested for that user.
                dBItem.Add(new Framework.DataBase.DBItem(TableDefinitions.UserDocumentsTd._USR_ID.Name, pFieldUser[TableDefinitions.UserTd._USR_ID]));

                if (returnValue.IsValid && pFieldUserDocumentsCPF.Count > 0)
                {
                    if (pFieldUserDocumentsCPF[TableDefinitions.UserDocumentsTd._USRDOC_SEQNBR].ToString() == string.Empty && pFieldUserDocumentsCPF[TableDefinitions.UserDocumentsTd._USRDOC_NUMBER].ToString() != string.Empty)
                    {
                        // Unlike Insert, the sequence comes from DataBaseSequence.GetNext with the
                        // connection info instead of the open transaction, and it is written into
                        // the collection in place of the empty value before the insert.
                        seqNbr = DataBaseSequence.GetNext(TableDefinitions.UserDocumentsTd.TableName, TableDefinitions.UserDocumentsTd._USRDOC_SEQNBR.Name, pConnInfo, dBItem);
                        pFieldUserDocumentsCPF[TableDefinitions.UserDocumentsTd._USRDOC_SEQNBR] = seqNbr;

                        returnValue.ChildOperationResults.Add(UserDocumentsDo.Insert(pConnInfo, transaction, pFieldUserDocumentsCPF));
                    }
                    else if (pFieldUserDocumentsCPF[TableDefinitions.UserDocumentsTd._USRDOC_SEQNBR].ToString() != string.Empty && pFieldUserDocumentsCPF[TableDefinitions.UserDocumentsTd._USRDOC_NUMBER].ToString() != string.Empty)
                    {
                        returnValue.ChildOperationResults.Add(UserDocumentsDo.Update(transaction, pFieldUserDocumentsCPF));
                    }
                    else if (pFieldUserDocumentsCPF[TableDefinitions.UserDocumentsTd._USRDOC_SEQNBR].ToString() != string.Empty && pFieldUserDocumentsCPF[TableDefinitions.UserDocumentsTd._USRDOC_NUMBER].ToString() == string.Empty)
                    {
                        // Cancela registro
                        pFieldUserDocumentsCPF.Remove(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER);
                        // The number is removed so the update writes only the status change; the
                        // row stays with status "I" instead of being deleted.
                        pFieldUserDocumentsCPF.Add(TableDefinitions.UserDocumentsTd._USRDOC_STATUS, "I");

                        returnValue.ChildOperationResults.Add(UserDocumentsDo.Update(transaction, pFieldUserDocumentsCPF));
                    }
                }

                if (returnValue.IsValid && pFieldUserDocumentsRG.Count > 0)
                {
                    if (pFieldUserDocumentsRG[TableDefinitions.UserDocumentsTd._USRDOC_SEQNBR].ToString() == string.Empty && pFieldUserDocumentsRG[TableDefinitions.UserDocumentsTd._USRDOC_NUMBER].ToString() != string.Empty)
                    {
                        seqNbr = DataBaseSequence.GetNext(TableDefinitions.UserDocumentsTd.TableName, TableDefinitions.UserDocumentsTd._USRDOC_SEQNBR.Name, pConnInfo, dBItem);
                        pFieldUserDocumentsRG[TableDefinitions.UserDocumentsTd._USRDOC_SEQNBR] = seqNbr;
                        returnValue.ChildOperationResults.Add(UserDocumentsDo.Insert(pConnInfo, transaction, pFieldUserDocumentsRG));
                    }
                    else if (pFieldUserDocumentsRG[TableDefinitions.UserDocumentsTd._USRDOC_SEQNBR].ToString() != string.Empty && pFieldUserDocumentsRG[TableDefinitions.UserDocumentsTd._USRDOC_NUMBER].ToString() != string.Empty)
                    {
                        returnValue.ChildOperationResults.Add(UserDocumentsDo.Update(transaction, pFieldUserDocumentsRG));
                    }
                    else if (pFieldUserDocumentsRG[TableDefinitions.UserDocumentsTd._USRDOC_SEQNBR].ToString() != string.Empty && pFieldUserDocumentsRG[TableDefinitions.UserDocumentsTd._USRDOC_NUMBER].ToString() == string.Empty)
                    {
                        // Cancela registro
                        pFieldUserDocumentsRG.Remove(TableDefinitions.UserDocumentsTd._USRDOC_NUMBER);
                        pFieldUserDocumentsRG.Add(TableDefinitions.UserDocumentsTd._USRDOC_STATUS, "I");

                        returnValue.ChildOperationResults.Add(UserDocumentsDo.Update(transaction, pFieldUserDocumentsRG));
                    }
                }
                // E-mails are always updated when fields are present; there is no insert or cancel
                // branch for them.
                if (returnValue.IsValid && pFieldUserEmails.Count > 0)
                    returnValue.ChildOperationResults.Add(UserEmailsDo.Update(transaction, pFieldUserEmails));

                if (returnValue.IsValid && pFieldUserTelephones.Count > 0)
                {
                    if (pFieldUserTelephones[TableDefinitions.UserTelephonesTd._USRTEL_SEQNBR].ToString() == string.Empty && pFieldUserTelephones[TableDefinitions.UserTelephonesTd._USRTEL_NUMBER].ToString() != string.Empty)
                    {
                        // The empty sequence key is removed before calling the
                        // UserTelephonesDo.Insert overload that takes no sequence number, so that
                        // insert receives the collection without it.
                        pFieldUserTelephones.Remove(TableDefinitions.UserTelephonesTd._USRTEL_SEQNBR);
                        if (UserTelephoneFilled(pFieldUserTelephones))
                           returnValue.ChildOperationResults.Add(UserTelephonesDo.Insert(pConnInfo, transaction, pFieldUserTelephones));
                    }
                    else if (pFieldUserTelephones[TableDefinitions.UserTelephonesTd._USRTEL_SEQNBR].ToString() != string.Empty && pFieldUserTelephones[TableDefinitions.UserTelephonesTd._USRTEL_NUMBER].ToString() != string.Empty)
                    {
                        returnValue.ChildOperationResults.Add(UserTelephonesDo.Update(transaction, pFieldUserTelephones));
                    }
                    else if (pFieldUserTelephones[TableDefinitions.UserTelephonesTd._USRTEL_SEQNBR].ToString() != string.Empty && pFieldUserTelephones[TableDefinitions.UserTelephonesTd._USRTEL_NUMBER].ToString() == string.Empty)
                    {
                        // Cancela registro
                        pFieldUserTelephones.Remove(TableDefinitions.UserTelephonesTd._USRTEL_AREACODE);
                        pFieldUserTelephones.Remove(TableDefinitions.UserTelephonesTd._USRTEL_NUMBER);
                        pFieldUserTelephones.Remove(TableDefinitions.UserTelephonesTd._USRTEL_STATUS);
                        pFieldUserTelephones.Add(TableDefinitions.UserTelephonesTd._USRTEL_STATUS, "I");

                        returnValue.ChildOperationResults.Add(UserTelephonesDo.Update(transaction, pFieldUserTelephones));
                    }
                }

                if (returnValue.IsValid && pFieldUserAddresses.Count > 0)
                {

                    // Addresses have only two cases: an empty sequence inserts when some address
                    // field is filled, while any non-empty sequence updates, even if every address
                    // field is blank.
                    if (pFieldUserAddresses[TableDefinitions.UserAddressesTd._USRADD_SEQNBR].ToString() == string.Empty)
                    {
                        pFieldUserAddresses.Remove(TableDefinitions.UserAddressesTd._USRADD_SEQNBR);
                        if (UserAddressFilled(pFieldUserAddresses))
                            returnValue.ChildOperationResults.Add(UserAddressesDo.Insert(pConnInfo, transaction, pFieldUserAddresses));
                    }
                    else
                    {
                        returnValue.ChildOperationResults.Add(UserAddressesDo.Update(transaction, pFieldUserAddresses));
                    }
                }
                // Commit happens only when every child result added above is valid; otherwise
                // every change in this call is undone.
                if (returnValue.IsValid)
                    transaction.Commit();
                else
                    transaction.Rollback();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                    transaction.Rollback();

                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Busca os dados do usuário de acordo com o USR_ID, o tipo de telefone e o tipo de e-mail
        /// </summary>
        /// <param name="pFieldFilter">Usr_id, Tt_id, Emt_id</param>
        public static OperationResult GetUser(ConnectionInfo pConnectionInfo, DataFieldCollection pFieldFilter)
        {
            // Reads the user row set with one query filtered by USR_ID, telephone type and e-mail
            // type from pFieldFilter, and returns the DataTable as ReturnObject. A filter without
            // one of these keys fails at the indexer and comes back as an exception result.
            DataTable dataReturn;
            OperationResult returnValue = new OperationResult();
            try
            {
                Framework.DataBase.DataBase db = Instance.CreateDatabase(pConnectionInfo);
                
                SqlQuery query = new SqlQuery(db, UserQd.qReturnUserByUsrId);
                query.AddParameter(TableDefinitions.UserTd._USR_ID.Name, pFieldFilter[TableDefinitions.UserTd._USR_ID]);
                query.AddParameter(TableDefinitions.UserTelephonesTd._TT_ID.Name, pFieldFilter[TableDefinitions.UserTelephonesTd._TT_ID]);
                query.AddParameter(TableDefinitions.UserEmailsTd._EMT_ID.Name, pFieldFilter[TableDefinitions.UserEmailsTd._EMT_ID]);
                dataReturn = query.ExecuteDataTable();

                returnValue.ReturnObject = dataReturn;
            }
            catch (Exception ex)
            {
                returnValue.OperationException = new SerializableException(ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Turns a web content template into a queued SendMails row. The first row of the web
        /// content lookup supplies body and subject; an empty lookup fails at Rows[0] and is
        /// returned as an exception result. Placeholders {NAME}, {LOGIN}, {PASSWORD} and {LINK} are
        /// replaced from pFieldSendMail, the format type is chosen, and the row is inserted on the
        /// caller's transaction.
        /// </summary>
        public static OperationResult SendEmailToPreInsertUser(DataFieldCollection pFieldWebContent, DataFieldCollection pFieldSendMail, ConnectionInfo pConnInfo, Framework.DataBase.Transaction pTransaction)
        {
            string emailBody = null;
            string emailSubject = null;
            decimal formatType = 0;
            OperationResult resultSendEmail = new OperationResult();

            try
            {
                resultSendEmail = WebContent.GetWebContentByWebProduct(pFieldWebContent, pConnInfo);

                // A failed content lookup is returned as is, so its error reaches the caller
                // without a mail row being written.
                if (!resultSendEmail.IsValid)
                    return resultSendEmail;

                emailBody = ((DataTable)resultSendEmail.ReturnObject).Rows[0][TableDefinitions.WebContentTd._WC_TEXT.Name].ToString();
                emailSubject = ((DataTable)resultSendEmail.ReturnObject).Rows[0][TableDefinitions.WebContentTd._WC_TITLE.Name].ToString();

                if (emailBody.Contains("{NAME}"))
                    emailBody = emailBody.Replace("{NAME}", pFieldSendMail[TableDefinitions.SendMailsTd._NAME].ToString());

                if (emailBody.Contains("{LOGIN}"))
                    emailBody = emailBody.Replace("{LOGIN}", pFieldSendMail[TableDefinitions.SendMailsTd._EMAIL].ToString());

                // The stored password is encoded, so it is decoded here before being placed in the
                // body; the SendMails row keeps the encoded value in its own field.
                if (emailBody.Contains("{PASSWORD}"))
                    emailBody = emailBody.Replace("{PASSWORD}", CYREVIA.Mercury.Utility.Crypto.Decode(pFieldSendMail[TableDefinitions.SendMailsTd._PASSWORD].ToString()));

                if (emailBody.Contains("{LINK}"))
                    emailBody = emailBody.Replace("{LINK}", pFieldSendMail[TableDefinitions.SendMailsTd._LINK].ToString());

                // A body containing "/>" is flagged with format type 1, any other body with 0; for
                // example a template holding "<br/>" gets 1, while plain text gets 0.
                if (emailBody.Contains("/>"))
                    formatType = 1;
                else
                    formatType = 0;

                // Body, subject and format type are added to the caller's collection, so the same
                // collection cannot be passed here twice without repeating these keys.
                pFieldSendMail.Add(TableDefinitions.SendMailsTd._SMA_BODY, emailBody);
                pFieldSendMail.Add(TableDefinitions.SendMailsTd._SMA_SUBJECT, emailSubject);
                pFieldSendMail.Add(TableDefinitions.SendMailsTd._SMA_FORMATTYPE, formatType);

                resultSendEmail = SendMailsDo.Insert(pFieldSendMail, pConnInfo, pTransaction);

                return resultSendEmail;
            }
            catch (Exception ex)
            {
                resultSendEmail.OperationException = new SerializableException(ex);
            }
            return resultSendEmail;
        }

        /// <summary>
        /// Busca dados do usuario na tabela pre InsertUser de acordo com o _eusr_id
        /// </summary>
        /// <param name="pEusrId"></param>
        /// <returns></returns>
        public static OperationResult GetPreInsertUserByExternalUser(ConnectionInfo pConnectionInfo, decimal pEusrId)
        {
            // Returns the pre-insert registration data tied to one external user id as a
            // DataTable, using its own database built from the connection info rather than a
            // transaction.
            DataTable dataReturn;
            OperationResult returnValue = new OperationResult();
            try
            {
                Framework.DataBase.DataBase db = Instance.CreateDatabase(pConnectionInfo);
                SqlQuery query;

                query = new SqlQuery(db, PreInsertUsersQd.qPreInsertUserByExternalUserId);
                query.AddParameter(TableDefinitions.ExternalUserTd._EUSR_ID.Name, pEusrId);
                dataReturn = query.ExecuteDataTable();

                returnValue.ReturnObject = dataReturn;
            }
            catch (Exception ex)
            {
                returnValue.OperationException = new SerializableException(ex);
            }

            return returnValue;
        }


        #region Regras Indivdual
        /// <summary>
        /// Looks for an earlier pre-insert record with the same name, mother's name and birth date.
        /// No matching row leaves the result valid; any match is reported as an exception result
        /// with the message "Student_Exists.".
        /// </summary>
        private static OperationResult ValidateUniqueStudent(ConnectionInfo pConnIfo, DataFieldCollection pFieldCollection)
        {
            OperationResult returnValue = new OperationResult();
            try
            {
                Framework.DataBase.DataBase db = Instance.CreateDatabase(pConnIfo);
                SqlQuery query;
                DataTable result;

                query = new SqlQuery(db, PreInsertUsersQd.qPreInsertUserCheckExistsStudent);
                query.AddParameter(TableDefinitions.PreInsertUsersTd._PIU_NAME.Name, pFieldCollection[TableDefinitions.PreInsertUsersTd._PIU_NAME]);
                query.AddParameter(TableDefinitions.PreInsertUsersTd._PIU_NAMEMOTHER.Name, pFieldCollection[TableDefinitions.PreInsertUsersTd._PIU_NAMEMOTHER]);

                query.AddParameter(TableDefinitions.PreInsertUsersTd._PIU_BIRTHDATE.Name, pFieldCollection[TableDefinitions.PreInsertUsersTd._PIU_BIRTHDATE]);

                result = query.ExecuteDataTable();

                if (result.Rows.Count == 0)
                    return returnValue;
                else
                    returnValue.OperationException = new SerializableException(new Exception("Student_Exists."));
            }
            catch (Exception ex)
            {
                returnValue.OperationException = new SerializableException(ex);
            }
            return returnValue;
        }

        #endregion

        #region Regras Indivdual
        /// <summary>
        /// Same pattern as the student check but matches on e-mail alone; a match also reports
        /// "Student_Exists.".
        /// </summary>
        private static OperationResult ValidateUniqueCommon(ConnectionInfo pConnIfo, DataFieldCollection pFieldCollection)
        {
            OperationResult returnValue = new OperationResult();
            try
            {
                Framework.DataBase.DataBase db = Instance.CreateDatabase(pConnIfo);
                SqlQuery query;
                DataTable result;
                query = new SqlQuery(db, PreInsertUsersQd.qPreInsertUserCheckExistsCommon);
                query.AddParameter(TableDefinitions.PreInsertUsersTd._PIU_EMAIL.Name, pFieldCollection[TableDefinitions.PreInsertUsersTd._PIU_EMAIL]);


                result = query.ExecuteDataTable();

                if (result.Rows.Count == 0)
                    return returnValue;
                else
                    returnValue.OperationException = new SerializableException(new Exception("Student_Exists."));
            }
            catch (Exception ex)
            {
                returnValue.OperationException = new SerializableException(ex);
            }
            return returnValue;
        }

        #endregion

        /// <summary>
        /// Returns true when any address field holds a non-empty value: street, number, complement,
        /// district, city, ZIP, or a state code that is neither "-1" nor empty. For example a
        /// collection whose only value is ST_CODE "-1" returns false, while one with just a ZIP
        /// returns true. Any exception while reading the collection yields false.
        /// </summary>
        private static bool UserAddressFilled(DataFieldCollection pFieldValue)
        {
            bool returnValue = false;

            try
            {
                if ((pFieldValue.ContainsKey(TableDefinitions.UserAddressesTd._USRADD_ADDRESS) && pFieldValue[TableDefinitions.UserAddressesTd._USRADD_ADDRESS].ToString() != string.Empty) ||
                   (pFieldValue.ContainsKey(TableDefinitions.UserAddressesTd._USRADD_ADDNBR) && pFieldValue[TableDefinitions.UserAddressesTd._USRADD_ADDNBR].ToString() != string.Empty) ||
                   (pFieldValue.ContainsKey(TableDefinitions.UserAddressesTd._USRADD_ADDCOMP) && pFieldValue[TableDefinitions.UserAddressesTd._USRADD_ADDCOMP].ToString() != string.Empty) ||
                   (pFieldValue.ContainsKey(TableDefinitions.UserAddressesTd._USRADD_DISTRICT) && pFieldValue[TableDefinitions.UserAddressesTd._USRADD_DISTRICT].ToString() != string.Empty) ||
                   (pFieldValue.ContainsKey(TableDefinitions.UserAddressesTd._USRADD_CITY) && pFieldValue[TableDefinitions.UserAddressesTd._USRADD_CITY].ToString() != string.Empty) ||
                   (pFieldValue.ContainsKey(TableDefinitions.UserAddressesTd._USRADD_ZIP) && pFieldValue[TableDefinitions.UserAddressesTd._USRADD_ZIP].ToString() != string.Empty) ||
                   ((pFieldValue.ContainsKey(TableDefinitions.UserAddressesTd._ST_CODE) && pFieldValue[TableDefinitions.UserAddressesTd._ST_CODE].ToString() != "-1") && pFieldValue[TableDefinitions.UserAddressesTd._ST_CODE].ToString() != string.Empty))
                {
                    returnValue = true;
                }
            }
            catch { }

            return returnValue;
        }

        /// <summary>
        /// The result depends only on the number entry: true when that key exists with a non-null
        /// value, even if the value is an empty string, because the area code test adds no case the
        /// second clause does not already cover. Any exception yields false.
        /// </summary>
        private static bool UserTelephoneFilled(DataFieldCollection pFieldValue)
        {
            bool returnValue = false;

            try
            {
                if ((pFieldValue.ContainsKey(TableDefinitions.UserTelephonesTd._USRTEL_AREACODE) && pFieldValue[TableDefinitions.UserTelephonesTd._USRTEL_AREACODE] != null &&
                    pFieldValue.ContainsKey(TableDefinitions.UserTelephonesTd._USRTEL_NUMBER) && pFieldValue[TableDefinitions.UserTelephonesTd._USRTEL_NUMBER] != null) ||
                    (pFieldValue.ContainsKey(TableDefinitions.UserTelephonesTd._USRTEL_NUMBER) && pFieldValue[TableDefinitions.UserTelephonesTd._USRTEL_NUMBER] != null))
                {
                    returnValue = true;
                }
            }
            catch { }

            return returnValue;
        }
        #endregion
    }
}
