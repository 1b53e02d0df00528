/*
 * Keeps links between two users, stored as USR_ID and USR_ID_DEST and scoped by ISS_ID and APP_ID,
 * and resolves the other party from an active document of the KeyCript type whose number the
 * caller supplies. Save links the caller to the key's owner as Active. RequestAutorization does
 * the reverse: it makes the key's owner USR_ID, inserts a Waiting row and queues an e-mail to that
 * owner. GenerateNewKey replaces a key document and deletes matching links. No state lives in the
 * class: each method reads and mutates the caller's DataFieldCollection, reports through
 * OperationResult, and commits its own Transaction only while the result stays valid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    public static class UserRechargePermission
    {
        /// <summary>
        /// Used by Save. It turns the key number in pPermissionValues into the key owner's id. It
        /// rejects an empty number, an unknown or inactive key, and a key owned by USR_ID itself.
        /// On success it rewrites the collection in place.
        /// </summary>
        private static void ValidateControlKey(ConnectionInfo pConnInfo, DataFieldCollection pPermissionValues, OperationResult pResult)
        {
            // Only the exact empty string is caught here; a whitespace-only number goes on to the
            // lookup and fails there as KeyNotExists.
            if (pPermissionValues[UserDocumentsTd._USRDOC_NUMBER].ToString() == string.Empty)
            {
                pResult.AddErrorMessage("TheCryptographicKeyIsRequired");
                return;
            }

            // The filter matches only active KeyCript documents, so a key made inactive by
            // GenerateNewKey is reported as KeyNotExists.
            DataFieldCollection fvUsrDoc = new DataFieldCollection();
            fvUsrDoc.Add(UserDocumentsTd._DT_ID, Convert.ToInt16(DocumentTypesTd.DocumentType.KeyCript));
            fvUsrDoc.Add(UserDocumentsTd._USRDOC_NUMBER, pPermissionValues[UserDocumentsTd._USRDOC_NUMBER].ToString());
            fvUsrDoc.Add(UserDocumentsTd._USRDOC_STATUS, RegStatus.Active);
            DataTable dtUsrDoc = (DataTable)UserDocuments.ReturnUserDocuments(fvUsrDoc, pConnInfo).ReturnObject;

            // When several documents match, only the first row is used.
            if (dtUsrDoc.Rows.Count == 0)
            {
                pResult.AddErrorMessage("KeyNotExists");
                return;
            }
            else if (dtUsrDoc.Rows[0][UserDocumentsTd._USR_ID.Name].DBToDecimal() ==
                    pPermissionValues[UserRechargePermissionTd._USR_ID].DBToDecimal())
            {
                // Example: user 15 enters a key that user 15 owns; both sides compare as 15m, so
                // the link is refused.
                pResult.AddErrorMessage("KeyMustBeDifferent");
                return;
            }

            // The key owner becomes the destination. Example: caller USR_ID 15 with a key owned by
            // 27 gives USR_ID 15 and USR_ID_DEST 27, which Save then uses as its lookup filter.
            pPermissionValues.Add(UserRechargePermissionTd._USR_ID_DEST, dtUsrDoc.Rows[0][UserDocumentsTd._USR_ID.Name].DBToDecimal());
            // The document number is dropped so the collection later passed to Insert or Update
            // holds only permission fields.
            pPermissionValues.Remove(UserDocumentsTd._USRDOC_NUMBER);
        }

        /// <summary>
        /// The request-side twin of ValidateControlKey with the roles reversed: the caller is
        /// USR_ID_DEST and the key owner becomes USR_ID. Unlike the Save version, it does not
        /// return early. Each later stage is gated on pResult.IsValid, so one failure skips the
        /// rest.
        /// </summary>
        private static void ValidateControlKeyForRequestAutorization(ConnectionInfo pConnInfo, DataFieldCollection pPermissionValues, OperationResult pResult)
        {
            // Unlike ValidateControlKey, a missing number is reported as an invalid field rather
            // than as a general error message.
            if (String.IsNullOrEmpty(pPermissionValues[UserDocumentsTd._USRDOC_NUMBER].ToString()))
                pResult.InvalidField(UserDocumentsTd._USRDOC_NUMBER.Name, "Required", null);

            // pResult belongs to the caller, so any error already on it also skips the lookup.
            if (pResult.IsValid)
            {
                DataFieldCollection fvUsrDoc = new DataFieldCollection();
                fvUsrDoc.Add(UserDocumentsTd._DT_ID, Convert.ToInt16(DocumentTypesTd.DocumentType.KeyCript));
                fvUsrDoc.Add(UserDocumentsTd._USRDOC_NUMBER, pPermissionValues[UserDocumentsTd._USRDOC_NUMBER].ToString());
                fvUsrDoc.Add(UserDocumentsTd._USRDOC_STATUS, RegStatus.Active);
                DataTable dtUsrDoc = (DataTable)UserDocuments.ReturnUserDocuments(fvUsrDoc, pConnInfo).ReturnObject;

                if (dtUsrDoc.Rows.Count == 0)
                {
                    pResult.AddErrorMessage("KeyNotExists");
                }
                else if (dtUsrDoc.Rows[0][UserDocumentsTd._USR_ID.Name].DBToDecimal() ==
                        pPermissionValues[UserRechargePermissionTd._USR_ID_DEST].DBToDecimal())
                {
                    pResult.AddErrorMessage("KeyMustBeDifferent");
                }
                else
                {
                    // Example: requester USR_ID_DEST 15 enters a key owned by 27, so USR_ID
                    // becomes 27. The duplicate check below needs this value, so it must run after
                    // this step.
                    pPermissionValues.Add(UserRechargePermissionTd._USR_ID, dtUsrDoc.Rows[0][UserDocumentsTd._USR_ID.Name].DBToDecimal());
                    pPermissionValues.Remove(UserDocumentsTd._USRDOC_NUMBER);

                }
            }

            if (pResult.IsValid)
            {
                // The query receives USR_ID, USR_ID_DEST, ISS_ID, APP_ID and the current time. Any
                // returned row blocks the request as already existing.
                DataTable dtExists = (DataTable)ValidatePermissionRequestExist(pConnInfo, pPermissionValues).ReturnObject;
                if (dtExists.Rows.Count > 0)
                    pResult.AddErrorMessage("PermissionRequestExist");
            }
        }

        /// <summary>
        /// Builds a message from a WebContent template and records it through SendMailsDo.Insert
        /// inside the caller's transaction, so a rollback by the caller also drops the mail row.
        /// The body, subject and format are added to pFieldSendMail, which the caller has already
        /// filled with the recipient and status.
        /// </summary>
        public static OperationResult SendEmailToRequestBuyAuthorization(DataFieldCollection pFieldWebContent, DataFieldCollection pFieldSendMail, String pGrantorUser, String ByerUser, ConnectionInfo pConnInfo, Transaction pTransaction)
        {
            string strBody = null;
            string strSubject = null;
            Decimal dcFormat = 0;
            OperationResult values = new OperationResult();
            try
            {
                #region  Get Web Content Text on table WebContent
                // A failed template lookup is returned as is. A lookup that succeeds with no rows
                // makes Rows[0] throw, and the catch below records that exception.
                values = WebContent.GetWebContentByWebProduct(pFieldWebContent, pConnInfo);
                if (!values.IsValid)
                    return values;

                strBody = ((DataTable)values.ReturnObject).Rows[0][WebContentTd._WC_TEXT.Name].ToString();
                strSubject = ((DataTable)values.ReturnObject).Rows[0][WebContentTd._WC_TITLE.Name].ToString();

                // Replace substitutes every occurrence of the placeholder, not just the first.
                if (strBody.Contains("{GRANTOR_USER}"))
                    strBody = strBody.Replace("{GRANTOR_USER}", pGrantorUser);

                if (strBody.Contains("{BYER_USER}"))
                    strBody = strBody.Replace("{BYER_USER}", ByerUser);

                // The format flag is 1 only when the body contains "/>". Example: a body with
                // "<br/>" gives 1, while a body using "<p>" with no self-closing tag gives 0.
                if (strBody.Contains("/>"))
                    dcFormat = 1;
                else
                    dcFormat = 0;
                #endregion

                #region Set the mail config
                // The caller's collection is mutated, so the same collection can't be passed twice
                // without these keys already being present.
                pFieldSendMail.Add(SendMailsTd._SMA_BODY, strBody);
                pFieldSendMail.Add(SendMailsTd._SMA_SUBJECT, strSubject);
                pFieldSendMail.Add(SendMailsTd._SMA_FORMATTYPE, dcFormat);
                #endregion

                #region Send mail
                values = SendMailsDo.Insert(pFieldSendMail, pConnInfo, pTransaction);
                #endregion
            }
            catch (Exception e)
            {
                // The exception is stored on the result rather than thrown. At this point values
                // may still hold the template lookup's result.
                values.OperationException = new SerializableException(e);
                return values;
            }

            return values;
        }

        /// <summary>
        /// Runs the "for other" list query with USR_ID, ISS_ID and APP_ID converted to decimal. The
        /// rows come back as a DataTable in ReturnObject.
        /// </summary>
        public static OperationResult ListPermissionRequestForOther(ConnectionInfo pConnInfo, DataFieldCollection pPermissionValues)
        {
            OperationResult values = new OperationResult();
            try
            {
                SqlQuery sqlQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), UserRechargePermissionQd.qListPermissionRequestForOther);
                sqlQuery.AddParameter(UserRechargePermissionTd._USR_ID.Name, pPermissionValues[UserRechargePermissionTd._USR_ID].DBToDecimal());
                sqlQuery.AddParameter(UserRechargePermissionTd._ISS_ID.Name, pPermissionValues[UserRechargePermissionTd._ISS_ID].DBToDecimal());
                sqlQuery.AddParameter(UserRechargePermissionTd._APP_ID.Name, pPermissionValues[UserRechargePermissionTd._APP_ID].DBToDecimal());
                DataTable dtable = sqlQuery.ExecuteDataTable();

                values.ReturnObject = dtable;
            }
            catch (Exception e)
            {
                // On failure ReturnObject stays unset and the exception is carried on the result,
                // so callers that cast ReturnObject must check for this.
                values.OperationException = new SerializableException(e);
            }
            return values;
        }

        /// <summary>
        /// Looks up existing requests between the two users for the issuer and application. The
        /// current local time is passed under the end-date parameter, so the same inputs can return
        /// different rows at different moments. ValidateControlKeyForRequestAutorization treats any
        /// row as a duplicate.
        /// </summary>
        public static OperationResult ValidatePermissionRequestExist(ConnectionInfo pConnInfo, DataFieldCollection pPermissionValues)
        {
            OperationResult values = new OperationResult();
            try
            {
                SqlQuery sqlQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), UserRechargePermissionQd.qValidatePermissionRequestExists);
                sqlQuery.AddParameter(UserRechargePermissionTd._USR_ID.Name, pPermissionValues[UserRechargePermissionTd._USR_ID].DBToDecimal());
                sqlQuery.AddParameter(UserRechargePermissionTd._USR_ID_DEST.Name, pPermissionValues[UserRechargePermissionTd._USR_ID_DEST].DBToDecimal());
                sqlQuery.AddParameter(UserRechargePermissionTd._ISS_ID.Name, pPermissionValues[UserRechargePermissionTd._ISS_ID].DBToDecimal());
                sqlQuery.AddParameter(UserRechargePermissionTd._APP_ID.Name, pPermissionValues[UserRechargePermissionTd._APP_ID].DBToDecimal());
                sqlQuery.AddParameter(UserRechargePermissionTd._USRRP_ENDDATE.Name, DateTime.Now.DBToDateTime());
                DataTable dtable = sqlQuery.ExecuteDataTable();

                values.ReturnObject = dtable;
            }
            catch (Exception e)
            {
                values.OperationException = new SerializableException(e);
            }
            return values;
        }
        /// <summary>
        /// Same pattern as ValidatePermissionRequestExist, but filtered by USR_ID alone rather than
        /// by both users. The current time is again a parameter, so the result depends on when it
        /// is called.
        /// </summary>
        public static OperationResult ListWithUserInfo(ConnectionInfo pConnInfo, DataFieldCollection pPermissionValues)
        {
            OperationResult values = new OperationResult();
            try
            {
                SqlQuery sqlQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), UserRechargePermissionQd.qListWithUserInfo);
                sqlQuery.AddParameter(UserRechargePermissionTd._USR_ID.Name, pPermissionValues[UserRechargePermissionTd._USR_ID].DBToDecimal());
                sqlQuery.AddParameter(UserRechargePermissionTd._ISS_ID.Name, pPermissionValues[UserRechargePermissionTd._ISS_ID].DBToDecimal());
                sqlQuery.AddParameter(UserRechargePermissionTd._APP_ID.Name, pPermissionValues[UserRechargePermissionTd._APP_ID].DBToDecimal());
                sqlQuery.AddParameter(UserRechargePermissionTd._USRRP_ENDDATE.Name, DateTime.Now.DBToDateTime());
                DataTable dtable = sqlQuery.ExecuteDataTable();

                values.ReturnObject = dtable;
            }
            catch (Exception e)
            {
                values.OperationException = new SerializableException(e);
            }
            return values;
        }

        /// <summary>
        /// Filters from the destination side, and the status is passed as its string form rather
        /// than converted to decimal.
        /// </summary>
        public static OperationResult ListByUsrDestWithUserInfo(ConnectionInfo pConnInfo, DataFieldCollection pPermissionValues)
        {
            OperationResult values = new OperationResult();
            try
            {
                SqlQuery sqlQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), UserRechargePermissionQd.qListByUsrDestWithUserInfo);
                sqlQuery.AddParameter(UserRechargePermissionTd._USR_ID_DEST.Name, pPermissionValues[UserRechargePermissionTd._USR_ID_DEST].DBToDecimal());
                sqlQuery.AddParameter(UserRechargePermissionTd._ISS_ID.Name, pPermissionValues[UserRechargePermissionTd._ISS_ID].DBToDecimal());
                sqlQuery.AddParameter(UserRechargePermissionTd._APP_ID.Name, pPermissionValues[UserRechargePermissionTd._APP_ID].DBToDecimal());
                sqlQuery.AddParameter(UserRechargePermissionTd._USRRP_STATUS.Name, pPermissionValues[UserRechargePermissionTd._USRRP_STATUS].ToString());
                DataTable dtable = sqlQuery.ExecuteDataTable();

                values.ReturnObject = dtable;
            }
            catch (Exception e)
            {
                values.OperationException = new SerializableException(e);
            }
            return values;
        }

        /// <summary>
        /// Every entry in pPermissionValues becomes a query parameter. For that reason Save and
        /// RequestAutorization build a dedicated filter collection rather than passing their full
        /// field set.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pPermissionValues)
        {
            OperationResult values = new OperationResult();
            try
            {
                SqlQuery sqlQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), UserRechargePermissionQd.qListWithoutFilter);
                sqlQuery.AddParameter(pPermissionValues);
                DataTable dtable = sqlQuery.ExecuteDataTable();

                values.ReturnObject = dtable;
            }
            catch (Exception e)
            {
                values.OperationException = new SerializableException(e);
            }
            return values;
        }

        /// <summary>
        /// Wraps a single UserRechargePermissionDo.Update in its own transaction. It checks
        /// values.IsValid after attaching the child result, and commits only if that check passes.
        /// </summary>
        public static OperationResult Update(ConnectionInfo pConnInfo, DataFieldCollection pPermissionValues)
        {
            OperationResult values = new OperationResult();
            Transaction trans = null;
            try
            {
                trans = new Transaction(Instance.CreateDatabase(pConnInfo));
                values.ChildOperationResults.Add(UserRechargePermissionDo.Update(trans, pPermissionValues));
                if (values.IsValid)
                {
                    values.AddOperationMessage("UpdateSucessfuly");
                    trans.Commit();
                }
                else
                {
                    values.AddOperationMessage("UpdateError");
                    trans.Rollback();
                }
            }
            catch (Exception e)
            {
                // trans is null only if creating the transaction threw, so the rollback is skipped
                // in that case.
                if (trans != null)
                    trans.Rollback();
                values.OperationException = new SerializableException(e);
                return values;
            }
            return values;
        }

        /// <summary>
        /// Despite its name, this method deletes by destination user through DeleteByUsrDest,
        /// inside its own transaction.
        /// </summary>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pPermissionValues)
        {
            OperationResult values = new OperationResult();
            Transaction trans = null;
            try
            {
                trans = new Transaction(Instance.CreateDatabase(pConnInfo));
                values.ChildOperationResults.Add(UserRechargePermissionDo.DeleteByUsrDest(trans, pPermissionValues));
                if (values.IsValid)
                {
                    values.AddOperationMessage("DeleteSucessfuly");
                    trans.Commit();
                }
                else
                {
                    values.AddOperationMessage("DeleteError");
                    trans.Rollback();
                }
            }
            catch (Exception e)
            {
                if (trans != null)
                    trans.Rollback();
                values.OperationException = new SerializableException(e);
                return values;
            }
            return values;
        }

        /// <summary>
        /// Grants a link from USR_ID to the owner of the supplied key. It inserts a new row when
        /// none exists for the user pair, issuer and application, and otherwise updates the
        /// existing row. Either way the status is forced to Active. The caller's collection is
        /// changed in place.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pPermissionValues)
        {
            OperationResult values = new OperationResult();
            Boolean blInsert = false;
            Transaction trans = null;
            try
            {
                trans = new Transaction(Instance.CreateDatabase(pConnInfo));
                // This must run first: it adds USR_ID_DEST and removes the key number, and the
                // filter below reads USR_ID_DEST.
                ValidateControlKey(pConnInfo, pPermissionValues, values);
                if (values.IsValid)
                {
                    DataTable dt;
                    DataFieldCollection fvPermissionWhere = new DataFieldCollection();
                    fvPermissionWhere.Add(UserRechargePermissionTd._USR_ID, pPermissionValues[UserRechargePermissionTd._USR_ID].DBToDecimal());
                    fvPermissionWhere.Add(UserRechargePermissionTd._USR_ID_DEST, pPermissionValues[UserRechargePermissionTd._USR_ID_DEST].DBToDecimal());
                    fvPermissionWhere.Add(UserRechargePermissionTd._ISS_ID, pPermissionValues[UserRechargePermissionTd._ISS_ID].DBToDecimal());
                    fvPermissionWhere.Add(UserRechargePermissionTd._APP_ID, pPermissionValues[UserRechargePermissionTd._APP_ID].DBToDecimal());

                    // The existence check goes through List on its own connection, outside trans.
                    // Zero rows means insert, and any row means update.
                    dt = (DataTable)List(pConnInfo, fvPermissionWhere).ReturnObject;
                    if (dt.Rows.Count == 0)
                        blInsert = true;
                    else
                        blInsert = false;
                }

                #region Insert or Update on table UserRechargePermission
                if (values.IsValid)
                {
                    // When the caller omits an end date, a null entry is added so the write still
                    // includes that field.
                    if (!pPermissionValues.ContainsKey(UserRechargePermissionTd._USRRP_ENDDATE))
                        pPermissionValues.Add(UserRechargePermissionTd._USRRP_ENDDATE, null);

                    // Removing before adding replaces any status the caller supplied with Active.
                    if (pPermissionValues.ContainsKey(UserRechargePermissionTd._USRRP_STATUS))
                        pPermissionValues.Remove(UserRechargePermissionTd._USRRP_STATUS);

                    pPermissionValues.Add(UserRechargePermissionTd._USRRP_STATUS, RegStatus.Active);

                    if (blInsert)
                    {
                        // Any caller-supplied sequence number is dropped before the insert.
                        if (pPermissionValues.ContainsKey(UserRechargePermissionTd._USRRP_SEQNBR))
                            pPermissionValues.Remove(UserRechargePermissionTd._USRRP_SEQNBR);

                        // The registration date is set only on insert, so an update does not
                        // overwrite it.
                        pPermissionValues.Add(UserRechargePermissionTd._USRRP_REGDATE, DateTime.Now);
                        values.ChildOperationResults.Add(UserRechargePermissionDo.Insert(trans, pPermissionValues, pConnInfo));
                    }
                    else
                    {
                        // The start date is removed on update so it is not passed to Update.
                        if (pPermissionValues.ContainsKey(UserRechargePermissionTd._USRRP_STARTDATE))
                            pPermissionValues.Remove(UserRechargePermissionTd._USRRP_STARTDATE);

                        values.ChildOperationResults.Add(UserRechargePermissionDo.Update(trans, pPermissionValues));
                    }
                }
                #endregion

                if (values.IsValid)
                {
                    if (blInsert)
                        values.AddOperationMessage("InsertSucessfuly");
                    else
                        values.AddOperationMessage("UpdateSucessfuly");

                    // The message reflects which branch ran, and the commit covers the single
                    // insert or update.
                    trans.Commit();
                }
                else
                {
                    trans.Rollback();
                }
            }
            catch (Exception e)
            {
                if (trans != null)
                    trans.Rollback();
                values.OperationException = new SerializableException(e);
                return values;
            }
            return values;
        }

        /// <summary>
        /// Replaces a user's key inside one transaction. First it deletes permission rows matching
        /// pUserDocValues. Then it marks the matching document Inactive, and finally inserts a new
        /// key document as Active. The same collection is reused at each step, with only its status
        /// changed between them.
        /// </summary>
        public static OperationResult GenerateNewKey(ConnectionInfo pConnInfo, DataFieldCollection pUserDocValues)
        {
            OperationResult values = new OperationResult();
            List<DBItem> arrValues = new List<DBItem>();
            DataFieldCollection fvUsrCert = new DataFieldCollection();
            Transaction trans = null;
            try
            {
                trans = new Transaction(Instance.CreateDatabase(pConnInfo));

                // The delete receives the document values collection as its filter.
                values.ChildOperationResults.Add(UserRechargePermissionDo.Delete(trans, pUserDocValues));

                if (pUserDocValues.ContainsKey(UserDocumentsTd._USRDOC_STATUS))
                    pUserDocValues.Remove(UserDocumentsTd._USRDOC_STATUS);

                // Removing before adding replaces any caller-supplied status with Inactive for the
                // update.
                pUserDocValues.Add(UserDocumentsTd._USRDOC_STATUS, RegStatus.Inactive);
                // The document type entry added here stays in the collection for both the update
                // and the insert that follows.
                pUserDocValues.Add(UserDocumentsTd._DT_ID, 88m);
                values.ChildOperationResults.Add(UserDocumentsDo.Update(trans, pUserDocValues));

                // The status is switched from Inactive back to Active before the same collection
                // is used to insert the replacement key.
                pUserDocValues.Remove(UserDocumentsTd._USRDOC_STATUS);
                pUserDocValues.Add(UserDocumentsTd._USRDOC_STATUS, RegStatus.Active);
                values.ChildOperationResults.Add(UserDocuments.InsertDocumentCriptKey(pConnInfo, trans, pUserDocValues));

                if (values.IsValid)
                {
                    // The success message is added only after the commit has run.
                    trans.Commit();
                    values.AddOperationMessage("GenerateNewKeySucessfuly");
                }
                else
                {
                    trans.Rollback();
                }
            }
            catch (Exception e)
            {
                if (trans != null)
                    trans.Rollback();
                values.OperationException = new SerializableException(e);
                return values;
            }
            return values;
        }

        /// <summary>
        /// Records a Waiting request from USR_ID_DEST to the owner of the entered key, then queues
        /// an e-mail to that owner, all in one transaction. Any failure, including the e-mail step,
        /// rolls back the inserted request.
        /// </summary>
        public static OperationResult RequestAutorization(ConnectionInfo pConnInfo, DataFieldCollection pPermissionValues, DataFieldCollection pSendMailValues, DataFieldCollection pWebContentEmailValues)
        {
            OperationResult values = new OperationResult();
            String strRegUser = String.Empty;
            Boolean blInsert = false;
            Transaction trans = null;
            try
            {
                trans = new Transaction(Instance.CreateDatabase(pConnInfo));
                ValidateControlKeyForRequestAutorization(pConnInfo, pPermissionValues, values);
                if (values.IsValid)
                {
                    DataTable dt;
                    DataFieldCollection fvPermissionWhere = new DataFieldCollection();
                    // The registering user is read here and reused later as SMA_REGUSER on the
                    // mail row.
                    strRegUser = pPermissionValues[UserRechargePermissionTd._USRRP_REGUSER].ToString();
                    fvPermissionWhere.Add(UserRechargePermissionTd._USR_ID, pPermissionValues[UserRechargePermissionTd._USR_ID].DBToDecimal());
                    fvPermissionWhere.Add(UserRechargePermissionTd._USR_ID_DEST, pPermissionValues[UserRechargePermissionTd._USR_ID_DEST].DBToDecimal());
                    fvPermissionWhere.Add(UserRechargePermissionTd._ISS_ID, pPermissionValues[UserRechargePermissionTd._ISS_ID].DBToDecimal());
                    fvPermissionWhere.Add(UserRechargePermissionTd._APP_ID, pPermissionValues[UserRechargePermissionTd._APP_ID].DBToDecimal());
                    // The status is converted to its character and then to a string so it matches
                    // the stored form. Only Waiting rows count as an existing request here.
                    fvPermissionWhere.Add(UserRechargePermissionTd._USRRP_STATUS, Convert.ToString(Convert.ToChar(UserRechargePermissionTd.Status.Waiting)));

                    // As in Save, this lookup runs through List outside trans.
                    dt = (DataTable)List(pConnInfo, fvPermissionWhere).ReturnObject;
                    if (dt.Rows.Count == 0)
                        blInsert = true;
                    else
                        blInsert = false;
                }

                #region Insert or Update on table UserRechargePermission/ UserRechargePermissionDo
                if (values.IsValid)
                {
                    if (blInsert)
                    {
                        if (pPermissionValues.ContainsKey(UserRechargePermissionTd._USRRP_SEQNBR))
                            pPermissionValues.Remove(UserRechargePermissionTd._USRRP_SEQNBR);

                        // A start date supplied by the caller is kept; otherwise it defaults to
                        // now.
                        if (!pPermissionValues.ContainsKey(UserRechargePermissionTd._USRRP_STARTDATE))
                            pPermissionValues.Add(UserRechargePermissionTd._USRRP_STARTDATE, DateTime.Now);

                        pPermissionValues.Add(UserRechargePermissionTd._USRRP_REGDATE, DateTime.Now);
                        // Unlike Save, this adds the status without removing an existing entry
                        // first.
                        pPermissionValues.Add(UserRechargePermissionTd._USRRP_STATUS, Convert.ToString(Convert.ToChar(UserRechargePermissionTd.Status.Waiting)));
                        values.ChildOperationResults.Add(UserRechargePermissionDo.Insert(trans, pPermissionValues, pConnInfo));
                    }
                    else
                    {
                        // An existing Waiting request invalidates the result, so the mail step is
                        // skipped and the transaction rolls back.
                        values.AddErrorMessage("RequestBuyAutorizationAlreadyExists");
                    }
                }
                #endregion

                #region Validate fields and send mail to requested user
                if (values.IsValid)
                {
                    // The query runs on trans, so it runs inside the same transaction that
                    // inserted the request.
                    SqlQuery sqlQuery = new SqlQuery(trans, UserQd.qReturnUserBySendMailRequestAuthotization);
                    sqlQuery.AddParameter(UserRechargePermissionTd._USR_ID.Name, pPermissionValues[UserRechargePermissionTd._USR_ID].DBToDecimal());
                    sqlQuery.AddParameter(UserRechargePermissionTd._USR_ID_DEST.Name, pPermissionValues[UserRechargePermissionTd._USR_ID_DEST].DBToDecimal());
                    DataTable dtexistsUser = sqlQuery.ExecuteDataTable();

                    if (dtexistsUser.Rows.Count > 0)
                    {
                        // Only the first returned row is used. The mail row is stamped for
                        // delivery now and marked as not sent.
                        pSendMailValues.Add(SendMailsTd._SMA_TO, dtexistsUser.Rows[0][ExternalUserTd._EUSR_EMAIL.Name].ToString());
                        pSendMailValues.Add(SendMailsTd._SMA_DELIVERYDATE, System.DateTime.Now);
                        pSendMailValues.Add(SendMailsTd._SMA_STATUS, SendMailsTd.SmaStatus_NotSent);
                        pSendMailValues.Add(SendMailsTd._SMA_REGDATE, DateTime.Now);
                        pSendMailValues.Add(SendMailsTd._SMA_REGUSER, strRegUser);

                        // The grantor and buyer names come from the USR_NAME_GRANTOR and
                        // USR_NAME_BYER columns of the user query.
                        values.ChildOperationResults.Add(SendEmailToRequestBuyAuthorization(pWebContentEmailValues, pSendMailValues, dtexistsUser.Rows[0]["USR_NAME_GRANTOR"].ToString(), dtexistsUser.Rows[0]["USR_NAME_BYER"].ToString(), pConnInfo, trans));
                    }
                    else
                    {
                        // When neither user resolves, the result becomes invalid and the request
                        // inserted above is rolled back.
                        values.AddErrorMessage("UserNotFound");
                    }
                }
                #endregion

                if (values.IsValid)
                {
                    // Reaching this point valid requires the insert branch, since the update
                    // branch adds an error. So every successful commit carries InsertSucessfuly.
                    if (blInsert)
                        values.AddOperationMessage("InsertSucessfuly");

                    trans.Commit();
                }
                else
                {
                    trans.Rollback();
                }
            }
            catch (Exception e)
            {
                if (trans != null)
                    trans.Rollback();
                values.OperationException = new SerializableException(e);
                return values;
            }
            return values;
        }
    }
}
