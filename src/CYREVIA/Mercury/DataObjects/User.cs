/*
 * Static data access for cardholder users and for the security key that is mailed to external
 * users. Most methods open a database from the ConnectionInfo, run one query and return its
 * DataTable or scalar in an OperationResult, storing any exception in OperationException instead
 * of throwing it. SendSecurityKey is the one path that joins the others: it loads the external
 * user and the mail template, refuses a second send on the same day, reads the stored key through
 * GetSecurityKey or creates it with CreateSecurityKey and reads it again, then queues the mail
 * through SendEmailWithSecurityKey. The key is kept as a user document of type 88, the type the
 * encrypted-key lookups also query by.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Linq.Expressions;

    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects.QueryDictionaries;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;

    /// <summary>
    /// Every member is static and no state is shared between calls, so each method can be called on
    /// its own with just a ConnectionInfo.
    /// </summary>
    public static class User
    {
        //Metodo que retorna a Chave de Segurança do usuario
        private static OperationResult GetSecurityKey(ConnectionInfo pConnInfo, decimal pUserId)
        {
           OperationResult lOpResult = new OperationResult();

            try
            {
                // The key is stored as the user's document of type 88, so the filter asks
                // UserDocuments for that type and this user only.
                DataFieldCollection odmUserDocument = new DataFieldCollection { { UserDocumentsTd._DT_ID, 88m }, { UserDocumentsTd._USR_ID, pUserId } };

                lOpResult = UserDocuments.ReturnUserDocuments(odmUserDocument, pConnInfo);

                // On failure the result from ReturnUserDocuments is returned as it came back, with
                // its error untouched.
                if (lOpResult.IsValid)
                {
                    DataTable lTableUserDoc = (DataTable)lOpResult.ReturnObject;

                    // ReturnObject is switched from the DataTable to a string, so a valid result
                    // always carries a string here: empty when the user has no such document.
                    lOpResult.ReturnObject = string.Empty;

                    // Only the first row is read, so if several documents of this type exist, the
                    // row order of the query decides which number becomes the key.
                    if (lTableUserDoc.Rows.Count > 0)
                        lOpResult.ReturnObject = lTableUserDoc.Rows[0][UserDocumentsTd._USRDOC_NUMBER.Name].ToString();
                }
            }
            catch (Exception ex)
            {
                lOpResult.OperationException = new SerializableException(ex);
            }

            return lOpResult;
        }
        
        //Metodo que cria a Chave de Seguranca do usuario.
        private static OperationResult CreateSecurityKey(ConnectionInfo pConnInfo, decimal pUserId, string pRegUser)
        {
            OperationResult lOpResult = new OperationResult();

            try
            {
                // No document type or number is passed, so InsertDocumentCriptKey has to supply
                // both; this method only names the owner and the registering user.
                DataFieldCollection odmUserDocument = new DataFieldCollection { { UserDocumentsTd._USR_ID, pUserId }, { UserDocumentsTd._USRDOC_REGUSER, pRegUser } };

                // The insert runs in a transaction of its own that this method commits or rolls
                // back, so the new key can be read by the GetSecurityKey call that SendSecurityKey
                // makes right after.
                Transaction lTransactionSession = new Transaction(Instance.CreateDatabase(pConnInfo));

                // The insert result is kept as a child of lOpResult rather than replacing it, and
                // ReturnObject is never set, so callers get no key value from this method.
                lOpResult.ChildOperationResults.Add(UserDocuments.InsertDocumentCriptKey(pConnInfo, lTransactionSession, odmUserDocument));

                if (lOpResult.IsValid) lTransactionSession.Commit(); else lTransactionSession.Rollback();
            }
            catch (Exception ex)
            {
                lOpResult.OperationException = new SerializableException(ex);
            }

            return lOpResult;
        }
        
        //Método responsável por enviar email com chave de segurança para usuario.
        public static OperationResult SendEmailWithSecurityKey(string pBody, string pSubject, DataFieldCollection pFieldSendMail, string pSecurityKey, ConnectionInfo pConnInfo)
        {
            decimal lFormatType = 0;
            OperationResult lResult = new OperationResult();

            Transaction lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));

            try
            {
                // Placeholders are replaced literally and case-sensitively; {NAME} reads the _NAME
                // field, so pFieldSendMail must hold that field whenever the body uses the tag.
                if (pBody.Contains("{NAME}"))
                    pBody = pBody.Replace("{NAME}", pFieldSendMail[SendMailsTd._NAME].ToString());
                if (pBody.Contains("{SECURITYKEY}"))
                    pBody = pBody.Replace("{SECURITYKEY}", pSecurityKey);

                // A body holding a self-closing tag such as "<br/>" gets format type 1; a body
                // with no "/>" anywhere gets 0.
                if (pBody.Contains("/>")) lFormatType = 1; else lFormatType = 0;

                // Body, subject and format are added to the caller's collection, so after the call
                // pFieldSendMail also carries these three fields.
                pFieldSendMail.Add(SendMailsTd._SMA_BODY, pBody);
                pFieldSendMail.Add(SendMailsTd._SMA_SUBJECT, pSubject);
                pFieldSendMail.Add(SendMailsTd._SMA_FORMATTYPE, lFormatType);

                // The mail row is written through the transaction opened above and committed only
                // when the insert reports valid; otherwise it is rolled back.
                lResult = SendMailsDo.Insert(pFieldSendMail, pConnInfo, lTransaction);

                if (lResult.IsValid) lTransaction.Commit();
                else lTransaction.Rollback();

            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }
        
        //Método responsável por gerar e enviar email com chave de segurança para o cliente.
        public static OperationResult SendSecurityKey(ConnectionInfo pConnInfo, decimal pExtUserId, string pUserName, string pRegUser, DataFieldCollection pWebContentValues)
        {
            OperationResult lResult = new OperationResult();

            string lSecurityKey = string.Empty;
            DataRow lRowExternalUser;

            DataFieldCollection odmSendMail = new DataFieldCollection();

            try
            {
                // The same collection first serves as the filter for the external user lookup and
                // is replaced further down by the mail fields.
                odmSendMail.Add(ExternalUserTd._EUSR_ID, pExtUserId);

                // If no external user has this id, Rows[0] throws and the call ends with the
                // exception in OperationException.
                lRowExternalUser = ((DataTable)ExternalUser.List(pConnInfo, odmSendMail).ReturnObject).Rows[0];

                //Montar parametros automatizados contidos do WebContents
                lResult = WebContent.GetWebContentByWebProduct(pWebContentValues, pConnInfo);

                // When the template query fails or returns no rows, nothing is sent and lResult is
                // left holding that query's own result.
                if (lResult.IsValid)
                {
                    DataTable lDtWebContent = (DataTable)lResult.ReturnObject;
                    if (lDtWebContent.Rows.Count > 0)
                    {
                        //Verificar quando foi enviado o ultimo email com chave de segurança
                        lResult = SendMail.Get(pConnInfo, lRowExternalUser[ExternalUserTd._EUSR_EMAIL.Name].ToString(), lDtWebContent.Rows[0][WebContentTd._WC_TITLE.Name].ToString());

                        // The last-send lookup is keyed by the user's e-mail and the template
                        // title, so the once-a-day limit is counted per address and template.
                        if (lResult.IsValid)
                        {
                            //Se a chave de seguranca ja foi enviada por email na data atual, não envia email.
                            if (lResult.ReturnObject.DBToDateTime().Date != DateTime.Now.Date)
                            {
                                //Chamar método para consultar se ja foi criado Chave de Segurança para o usuário.
                                lResult = GetSecurityKey(pConnInfo, lRowExternalUser[UserTd._USR_ID.Name].DBToDecimal());

                                // An empty string means the user has no key yet; a failed read
                                // takes the same else branch, so both lead to creating a key.
                                if (lResult.IsValid && lResult.ReturnObject.ToString() != string.Empty)
                                {
                                    lSecurityKey = lResult.ReturnObject.ToString();
                                }
                                else
                                {
                                    //Gera a Chave de Segurança
                                    lResult = CreateSecurityKey(pConnInfo, lRowExternalUser[UserTd._USR_ID.Name].DBToDecimal(), pRegUser);

                                    // The key is read back after creation because
                                    // CreateSecurityKey sets no ReturnObject and so cannot hand
                                    // the new value over.
                                    if (lResult.IsValid)
                                    {
                                        //Chamar método para consultar se ja foi criado Chave de Segurança para o usuário.
                                        lResult = GetSecurityKey(pConnInfo, lRowExternalUser[UserTd._USR_ID.Name].DBToDecimal());

                                        if (lResult.IsValid)
                                            lSecurityKey = lResult.ReturnObject.ToString();
                                    }
                                }

                                // lResult here comes from whichever read or create ran last; if it
                                // is not valid, no mail is queued and that result is what the
                                // caller receives.
                                if (lResult.IsValid)
                                {
                                    // The mail is queued with status not sent and delivery date
                                    // now; _EMAIL, _NAME and _PASSWORD travel with it, and _NAME
                                    // is the value that fills {NAME} in the body.
                                    odmSendMail = new DataFieldCollection { { SendMailsTd._SMA_FROM, pWebContentValues[SendMailsTd._SMA_FROM] },
                                                                          { SendMailsTd._SMA_TO, lRowExternalUser[ExternalUserTd._EUSR_EMAIL.Name].ToString() },
                                                                          { SendMailsTd._SMA_DELIVERYDATE, DateTime.Now },
                                                                          { SendMailsTd._SMA_STATUS, SendMailsTd.SmaStatus_NotSent },
                                                                          { SendMailsTd._SMA_REGDATE, DateTime.Now },
                                                                          { SendMailsTd._SMA_REGUSER, pRegUser },
                                                                          { SendMailsTd._LINK, DBNull.Value },
                                                                          { SendMailsTd._EMAIL, lRowExternalUser[ExternalUserTd._EUSR_EMAIL.Name].ToString() },
                                                                          { SendMailsTd._NAME, pUserName },
                                                                          { SendMailsTd._PASSWORD, lRowExternalUser[ExternalUserTd._EUSR_PASSWORD.Name].ToString() } };

                                    // The template text becomes the body and its title the
                                    // subject, and the key found or created above is what replaces
                                    // {SECURITYKEY}.
                                    lResult = SendEmailWithSecurityKey(lDtWebContent.Rows[0][WebContentTd._WC_TEXT.Name].ToString(), lDtWebContent.Rows[0][WebContentTd._WC_TITLE.Name].ToString(), odmSendMail, lSecurityKey, pConnInfo);
                                }
                            }
                            else
                            {
                                // A key already sent today is reported as an error message rather
                                // than an exception, and no key is read or created in that case.
                                lResult.AddErrorMessage("SECURITY_KEY_ALREADY_SENT"); //Chave de seguranca ja enviada por email na data atual.
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        /// <summary>
        /// Retorna o usuario pelo seu numero de documento
        /// </summary>
        /// <param name="pConnectionInfo">Conexão com a base de dados</param>
        /// <param name="pDocumentType">Tipo de documento que o usuário foi cadastrado USERSDOCUMENTS.DT_ID</param>
        /// <param name="pDocumentNumber">Tipo de documento que o usuário foi cadastrado USERSDOCUMENTS.USRDOC_ID</param>
        /// <returns></returns>
        public static OperationResult GetUserByDocument(ConnectionInfo pConnectionInfo, int pDocumentType, string pDocumentNumber)
        {
            OperationResult lResult = new OperationResult();

            try
            {
                DataBase lDB = Instance.CreateDatabase(pConnectionInfo);
                // qReturnUserByDocument takes a document type and number; the two-argument
                // GetUserByEncryptedKey reuses this same query with type 88.
                SqlQuery lSQL = new SqlQuery(lDB, UserQd.qReturnUserByDocument);
                lSQL.AddParameter(UserDocumentsTd._DT_ID.Name, pDocumentType);
                lSQL.AddParameter(UserDocumentsTd._USRDOC_NUMBER.Name, pDocumentNumber);

                DataTable lTable = lSQL.ExecuteDataTable();

                lResult.ReturnObject = lTable;
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        /// <summary>
        /// Retorna o usuario pela sua senha encriptada
        /// </summary>
        /// <param name="pConnectionInfo">Conexão com a base de dados</param>
        /// <param name="pKeyEncrypted"></param>
        /// <returns></returns>
        public static OperationResult GetUserByEncryptedKey(ConnectionInfo pConnectionInfo, string pKeyEncrypted)
        {
            OperationResult lResult = new OperationResult();

            try
            {
                DataBase lDB = Instance.CreateDatabase(pConnectionInfo);
                // The encrypted key is looked up as a document number of type 88, the same type
                // GetSecurityKey reads the user's key from.
                SqlQuery lSQL = new SqlQuery(lDB, UserQd.qReturnUserByDocument);
                lSQL.AddParameter(UserDocumentsTd._USRDOC_NUMBER.Name, pKeyEncrypted);
                lSQL.AddParameter(UserDocumentsTd._DT_ID.Name, 88);

                DataTable lTable = lSQL.ExecuteDataTable();

                lResult.ReturnObject = lTable;
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        /// <summary>
        /// Retorna o usuario pela sua senha encriptada e pelo seu identificador unico
        /// </summary>
        /// <param name="pConnectionInfo">Conexão com a base de dados</param>
        /// <param name="pKeyEncrypted"></param>
        /// <returns></returns>
        public static OperationResult GetUserByEncryptedKey(ConnectionInfo pConnectionInfo, string pKeyEncrypted, decimal pUserId)
        {
            OperationResult lResult = new OperationResult();

            try
            {
                DataBase lDB = Instance.CreateDatabase(pConnectionInfo);
                // This overload narrows the same lookup to one user id, using a separate query
                // that also takes USR_ID.
                SqlQuery lSQL = new SqlQuery(lDB, UserQd.qReturnUserByIdAndDocument);
                lSQL.AddParameter(UserDocumentsTd._USR_ID.Name, pUserId);
                lSQL.AddParameter(UserDocumentsTd._USRDOC_NUMBER.Name, pKeyEncrypted);
                lSQL.AddParameter(UserDocumentsTd._DT_ID.Name, 88);

                DataTable lTable = lSQL.ExecuteDataTable();

                lResult.ReturnObject = lTable;
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        public static OperationResult ReturnUser(DataFieldCollection pUserValues, ConnectionInfo pConnInfo)
        {
            DataBase lDataBase;
            SqlQuery lDataQuery;

            OperationResult lResult = new OperationResult();

            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                // Every field in pUserValues is handed to the query as a parameter; no validation
                // or filter building happens here, unlike List.
                lDataQuery = new SqlQuery(lDataBase, UserQd.qUserParameters);

                lDataQuery.AddParameter(pUserValues);

                lResult.ReturnObject = lDataQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        /// <summary>
        /// List usuários - by Id
        /// </summary>
        /// <param name="pUserValues">Parâmetros voltados para a listagem de usuários</param>
        /// <returns>Resultado das operações</returns>
        public static OperationResult ListById(ConnectionInfo pConnInfo, DataFieldCollection pUserValues)
        {
            DataBase lDataBase;
            SqlQuery lDataQuery;

            OperationResult lResult = new OperationResult();

            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lDataQuery = new SqlQuery(lDataBase, UserQd.qReturnUserByOnlyUsrId);

                // Only USR_ID is read from pUserValues and converted to decimal; any other field
                // in the collection is ignored.
                lDataQuery.AddParameter(UserTd._USR_ID.Name, pUserValues[UserTd._USR_ID].DBToDecimal());

                lResult.ReturnObject = lDataQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pUserValues)
        {
            DataBase lDataBase;
            SqlQuery lDataQuery;

            OperationResult lResult = new OperationResult();

            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lDataQuery = new SqlQuery(lDataBase, UserQd.qReturnUserWithoutFilter);

                // Conversion errors stop the call before any SQL runs; after that, each field in
                // pUserValues appends one AND clause to the unfiltered base query.
                GenericDataObject.ValidateConversion(pUserValues, lResult);

                if (lResult.IsValid)
                {
                    foreach (DataField field in pUserValues.Keys)
                    {
                        // The CPF filter is an exact match on the upper-cased value, against the
                        // alias USRDOC_CPF that the base query has to provide.
                        if (field == UserTd._USRDOC_DOCNUMBER_CPF)
                        {
                            lDataQuery.Query += " AND USRDOC_CPF.USRDOC_NUMBER = >>" + field.Name;
                            lDataQuery.AddParameter(field.Name, pUserValues[field].DBToString().ToUpper());
                        }
                        else if (field == ExternalUserTd._EUSR_ID)
                        {
                            // Users are matched by their active document of type 6, whose number
                            // must equal the one resolved for the external user: the linked user's
                            // own active type-6 document, else PIU_DOCUMENT, else PIU_DOCUMENT2
                            // from the pre-insert record.
                            lDataQuery.Query += " AND USERS.USR_ID IN (SELECT USRDOC.USR_ID\r\n" +
                                       "                                                                                                 FROM USERDOCUMENTS USRDOC\r\n" +
                                       "                                                                                                WHERE USRDOC.DT_ID = 6\r\n" +
                                       "                                                                                                  AND USRDOC.USRDOC_STATUS = 'A'\r\n" +
                                       "                                                                                                  AND USRDOC.USRDOC_NUMBER IN (SELECT CASE WHEN USRDOC.USRDOC_NUMBER IS NOT NULL \r\n" +
                                       "                                                                                                                                           THEN USRDOC.USRDOC_NUMBER \r\n" +
                                       "                                                                                                                                           ELSE CASE WHEN PIU.PIU_DOCUMENT IS NOT NULL\r\n" +
                                       "                                                                                                                                                     THEN PIU.PIU_DOCUMENT \r\n" +
                                       "                                                                                                                                                     ELSE PIU.PIU_DOCUMENT2 \r\n" +
                                       "                                                                                                                                                END\r\n" +
                                       "                                                                                                                                       END CPF\r\n" +
                                       "                                                                                                FROM EXTERNALUSER EUSR\r\n" +
                                       "                                                                                                LEFT JOIN PREINSERTUSERS PIU\r\n" +
                                       "                                                                                                  ON EUSR.PIU_ID = PIU.PIU_ID  \r\n" +
                                       "                                                                                                LEFT JOIN USERS USR\r\n" +
                                       "                                                                                                  ON EUSR.USR_ID = USR.USR_ID\r\n" +
                                       "                                                                                                LEFT JOIN USERDOCUMENTS USRDOC\r\n" +
                                       "                                                                                                  ON USR.USR_ID = USRDOC.USR_ID\r\n" +
                                       "                                                                                                 AND USRDOC.DT_ID = 6\r\n" +
                                       "                                                                                                 AND USRDOC.USRDOC_STATUS = 'A'\r\n" +
                                       "                                                                                               WHERE EUSR.EUSR_ID = >>" + field.Name + " )) ";
                            lDataQuery.AddParameter(field.Name, pUserValues[field].DBToDecimal());
                        }
                        else
                        {
                            // Decimal and date fields filter by equality; every other type becomes
                            // a contains match, so a name value "ana" is bound as "ANA" between
                            // '%' wildcards.
                            if (field.DBType == DataFieldType.DecimalValue || field.DBType == DataFieldType.Date)
                            {
                                lDataQuery.Query += " AND " + "USERS." + field.Name + "=" + ">>" + field.Name;
                                lDataQuery.AddParameter(field.Name, pUserValues[field]);
                            }
                            else
                            {
                                lDataQuery.Query += " AND " + "USERS." + field.Name + " LIKE '%' || >>" + field.Name + " || '%'";
                                lDataQuery.AddParameter(field.Name, pUserValues[field].DBToString().ToUpper());
                            }
                        }
                    }
                    lResult.ReturnObject = lDataQuery.ExecuteDataTable();
                }
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        public static string GetUserString(ConnectionInfo pConnInfo, decimal pUserId)
        {
            string lResult = string.Empty;

            DataFieldCollection lFieldUser = new DataFieldCollection() { { UserTd._USR_ID, pUserId } };
            OperationResult lOpUser;
            DataTable lDtUser;

            // The user is found through List with USR_ID as its only filter, so how it matches
            // follows that field's type rule inside List.
            lOpUser = List(pConnInfo, lFieldUser);

            if (lOpUser.IsValid)
            {
                lDtUser = (DataTable)lOpUser.ReturnObject;
                // A failed query and an empty result both give "-1", so callers cannot tell the
                // two apart from the returned string.
                if (lDtUser.Rows.Count > 0)
                {
                    lResult = lDtUser.Rows[0][UserTd._USR_NAME.Name].ToString();
                }
                else
                    lResult = "-1";
            }
            else
                lResult = "-1";

            return lResult;
        }

        public static OperationResult GetCardValidityDate(ConnectionInfo pConnInfo, decimal pUserId)
        {
            DataBase lDataBase;
            SqlQuery lDataQuery;

            OperationResult lResult = new OperationResult();

            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lDataQuery = new SqlQuery(lDataBase, CardXUserXApplicationQd.qGetCardValidityDateByUser);

                lDataQuery.AddParameter(UserTd._USR_ID.Name, pUserId);

                // ExecuteScalar yields the first column of the first row, so ReturnObject holds a
                // single value rather than a DataTable.
                lResult.ReturnObject = lDataQuery.ExecuteScalar();
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        public static OperationResult GetUserRequirement(ConnectionInfo pConnectionInfo, decimal pUsrId)
        {
            OperationResult lResult = new OperationResult();
            
            try
            {
                DataBase lDB = Instance.CreateDatabase(pConnectionInfo);
                // The requirement rows come from qReturnUsersRequirement filtered only by USR_ID,
                // and the whole DataTable is returned.
                SqlQuery lSQL = new SqlQuery(lDB, UserQd.qReturnUsersRequirement);
                lSQL.AddParameter(UserTd._USR_ID.Name, pUsrId);
                DataTable lTable = lSQL.ExecuteDataTable();

                lResult.ReturnObject = lTable;

            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        /// <summary>
        /// Método responsável por retornar os emails de um determinado usuário.
        /// </summary>
        public static OperationResult ReturnUserEmails(DataFieldCollection pFieldUserEmails, ConnectionInfo pConnInfo)
        {
            SqlQuery lSQL;
            DataBase lDB;
            OperationResult lOperationResult = new OperationResult();

            try
            {
                lDB = Instance.CreateDatabase(pConnInfo);
                lSQL = new SqlQuery(lDB, UserEmailsQd.qGetUserEmails);

                // The whole collection becomes the parameter list of qGetUserEmails, the same
                // pattern ReturnUserTelephones uses for phones.
                lSQL.AddParameter(pFieldUserEmails);

                lOperationResult.ReturnObject = lSQL.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;

        }

        public static OperationResult ReturnUserTelephones(DataFieldCollection pFieldUserTelephones, ConnectionInfo pConnInfo)
        {
            SqlQuery lSQL;
            DataBase lDB;
            OperationResult lOperationResult = new OperationResult();

            try
            {
                lDB = Instance.CreateDatabase(pConnInfo);
                lSQL = new SqlQuery(lDB, UserTelephoneQd.qGetUserTelephone);

                // Each field in pFieldUserTelephones is passed to qGetUserTelephone as a
                // parameter, with no validation first.
                lSQL.AddParameter(pFieldUserTelephones);

                lOperationResult.ReturnObject = lSQL.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

    }
}
