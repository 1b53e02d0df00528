/*
 * Writes changes to a user and the user's rows in USEREMAILS, USERTELEPHONES, USERADDRESSES,
 * USERDOCUMENTS and APARTMENTUSERS, using the framework's InsertCommand, UpdateCommand and
 * SelectCommand. The methods share one transaction pattern. When no Transaction is passed, a
 * method opens its own on a new database object and commits it at the end; otherwise it leaves the
 * commit to the caller. On any failure it rolls back and rethrows the error wrapped in a new
 * Exception. Adding an email or telephone runs three steps in order: clear sequences, get the next
 * sequence number for the user, then insert an active row.
 */
using System;
using System.Data;
using System.Windows.Forms;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Utility;
using System.Collections.Generic;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    public partial class User : Mercury.Library.Base.Object
    {
        #region Functions and Procedures

        /// <summary>
        /// Inserts a new active email row for this user, numbered with the next USREM_SEQNBR for
        /// the same USR_ID, inside the given transaction or a private one.
        /// </summary>
        public void AddEmails(decimal pEMT_ID, string pUSREM_ACCOUNT, Transaction pTransaction)
        {
            // Registration date falls back to the current time only when REGDATE was never set;
            // for example, REGDATE = DateTime.MinValue gives lv_regdate = DateTime.Now, while any
            // other REGDATE is kept as is.
            DateTime lv_regdate = DateTime.Now;
            if(this.REGDATE != DateTime.MinValue)
                lv_regdate = this.REGDATE;

            // transIsPublic records whether the caller owns the transaction; only a transaction
            // created here is committed by this method.
            bool transIsPublic = true;

            if (pTransaction == null)
            {
                // The transaction is created before the try block, so an error while creating it
                // reaches the caller unwrapped and without a rollback.
                pTransaction = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());
                transIsPublic = false;
            }

            try
            {
                //Definindo como Histórico todos os Emails com a mesma Sequencia
                List<DBItem> filtros = new List<DBItem>();
                // The same USR_ID filter list is passed to both the sequence clearing and
                // Max.NextValue, so both steps work on this user's rows only.
                filtros.Add(new DBItem("USR_ID", USR_ID));

                List<DBItem> avoid = new List<DBItem>();
                // The avoid list carries the USREM_STATUS value "I" and is handed to
                // OnlyLastSequences alongside the filters.
                avoid.Add(new DBItem(UserEmailsTd._USREM_STATUS.Name, "I"));

                // The clearing runs on pTransaction before the new sequence number is read and the
                // row inserted, so all three steps commit or roll back together.
                Mercury.Library.DataBase.Clear.OnlyLastSequences(UserEmailsTd.TableName, 99, 0, pTransaction
                                                                                                    , filtros
                                                                                                    , new DBItem(UserEmailsTd._USREM_SEQNBR.Name, null)
                                                                                                    , null
                                                                                                    , avoid);
                avoid = null;                

                //Buscando o próximo código sequencial
                decimal USREM_SEQNBR = Mercury.Library.DataBase.Max.NextValue("USEREMAILS", "USREM_SEQNBR", pTransaction, filtros);

                //Inserindo os dados
                InsertCommand UserEmailsIC = new InsertCommand("USEREMAILS");
                // USREM_SEQNBR was computed by Max.NextValue over USEREMAILS filtered by USR_ID,
                // so numbering is per user rather than table-wide.
                UserEmailsIC.Fields.Add("EMT_ID", pEMT_ID);
                UserEmailsIC.Fields.Add("USR_ID", USR_ID);
                UserEmailsIC.Fields.Add("USREM_SEQNBR", USREM_SEQNBR);                
                UserEmailsIC.Fields.Add("USREM_ACCOUNT", pUSREM_ACCOUNT);
                // New emails always start with status "A"; Update with UpdateCollections later
                // sets every email of the user to "I".
                UserEmailsIC.Fields.Add("USREM_STATUS", "A");
                UserEmailsIC.Fields.Add("USREM_REGDATE", lv_regdate, ItemType.Date);
                // USR_REGUSER is upper-cased here, so a null USR_REGUSER throws inside the try and
                // ends in a rollback and the wrapped "Erro ao inserir" exception.
                UserEmailsIC.Fields.Add("USREM_REGUSER", USR_REGUSER.ToUpper(), ItemType.String);

                UserEmailsIC.Execute(pTransaction);

                // Commit happens only for a transaction created by this method; a caller's
                // transaction stays open for further work.
                if (!transIsPublic)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                // The rollback also runs on a transaction supplied by the caller, so any earlier
                // work the caller did in it is undone too.
                pTransaction.Rollback();

                throw new Exception("Erro ao inserir novo email para um Usuário", ex);
            }
        }

        /// <summary>
        /// Convenience overload that passes a null transaction, so the call runs and commits in its
        /// own transaction.
        /// </summary>
        public void AddTelephones(decimal pTT_ID, decimal pUSRTEL_AREACODE, string pUSRTEL_NUMBER, string pUSRTEL_COMPLEMENT)
        {
            AddTelephones(pTT_ID, pUSRTEL_AREACODE, pUSRTEL_NUMBER, pUSRTEL_COMPLEMENT, null);
        }

        /// <summary>
        /// Inserts a new active telephone row for this user, following the same clear,
        /// next-sequence, insert order as AddEmails, with USRTEL_SEQNBR computed per USR_ID.
        /// </summary>
        public void AddTelephones(decimal pTT_ID, decimal pUSRTEL_AREACODE, string pUSRTEL_NUMBER, string pUSR_COMPLEMENT, Transaction pTransaction)
        {
            DateTime lv_regdate = DateTime.Now;
            if(this.REGDATE != DateTime.MinValue)
                lv_regdate = this.REGDATE;

            bool transIsPublic = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());
                transIsPublic = false;
            }

            try
            {
                //Definindo como Histórico todos os Telefones com a mesma Sequencia
                List<DBItem> filtros = new List<DBItem>();
                // Filters by USR_ID so both the sequence clearing and the next-number lookup see
                // only this user's telephones.
                filtros.Add(new DBItem("USR_ID", USR_ID));

                List<DBItem> avoid = new List<DBItem>();
                avoid.Add(new DBItem(UserTelephonesTd._USRTEL_STATUS.Name, "I"));

                // The avoid list passes the USRTEL_STATUS value "I" to the clearing step, which
                // runs on the same transaction as the insert below.
                Mercury.Library.DataBase.Clear.OnlyLastSequences(UserTelephonesTd.TableName, 99, 0, pTransaction
                                                                                                    , filtros
                                                                                                    , new DBItem(UserTelephonesTd._USRTEL_SEQNBR.Name, null)
                                                                                                    , null
                                                                                                    , avoid);
                avoid = null;

                //Buscando o próximo código sequencial
                decimal USRTEL_SEQNBR = Mercury.Library.DataBase.Max.NextValue("USERTELEPHONES", "USRTEL_SEQNBR", pTransaction, filtros);

                //Inserindo os dados
                InsertCommand UserTelephonesIC = new InsertCommand("USERTELEPHONES");
                // USRTEL_SEQNBR was produced by Max.NextValue with the same filter list, after the
                // clearing step.
                UserTelephonesIC.Fields.Add("USR_ID", USR_ID);
                UserTelephonesIC.Fields.Add("TT_ID", pTT_ID);
                UserTelephonesIC.Fields.Add("USRTEL_SEQNBR", USRTEL_SEQNBR);
                UserTelephonesIC.Fields.Add("USRTEL_AREACODE", pUSRTEL_AREACODE);
                UserTelephonesIC.Fields.Add("USRTEL_NUMBER", pUSRTEL_NUMBER, ItemType.String);
                // New telephones always start with status "A".
                UserTelephonesIC.Fields.Add("USRTEL_STATUS", "A", ItemType.String);
                UserTelephonesIC.Fields.Add("USRTEL_REGDATE", DateTime.Now, ItemType.Date);
                UserTelephonesIC.Fields.Add("USRTEL_REGUSER", USR_REGUSER, ItemType.String);
                UserTelephonesIC.Fields.Add("USRTEL_COMPLEMENT", pUSR_COMPLEMENT, ItemType.String);

                UserTelephonesIC.Execute(pTransaction);

                // Commit happens only when the transaction was created locally.
                if (!transIsPublic)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back the transaction, whether local or the caller's, before wrapping the
                // error.
                pTransaction.Rollback();

                throw new Exception("Erro ao inserir novo telefone para um Usuário", ex);
            }
        }

        /// <summary>
        /// Sets only USR_STATUS to "H" on this user's row; no other column or related table is
        /// written.
        /// </summary>
        public void UpdateHotList(Boolean UpdateCollections, Transaction transaction)
        {
            DateTime lv_regdate = DateTime.Now;
            if(this.REGDATE != DateTime.MinValue)
                lv_regdate = this.REGDATE;

            Boolean transIsPublic = true;

            if (transaction == null)
            {
                transaction = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());
                transIsPublic = false;
            }

            try
            {                
                UpdateCommand UsersUC = new UpdateCommand(UserTd.TableName);
                UsersUC.Fields.Add(UserTd._USR_STATUS.Name, "H", ItemType.String);
                // The <<USR_ID placeholder in Condition is bound by the Conditions entry added
                // under the same name on the next line.
                UsersUC.Condition = "WHERE USR_ID = <<USR_ID";
                UsersUC.Conditions.Add(UserTd._USR_ID.Name, USR_ID);                

                UsersUC.Execute(transaction);

                // Commit happens only for a transaction created by this method.
                if (!transIsPublic) {
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                // Rolls back the transaction and rethrows wrapped; a caller's transaction is
                // rolled back as well.
                transaction.Rollback();
                throw new Exception("Erro ao atualizar um usuário", ex);
            }
        }

        /// <summary>
        /// Updates this user's address rows from a field collection, resolving the city to a CIT_ID
        /// by lookup or by creating a city, then writes all fields in one UpdateCommand.
        /// </summary>
        public void UpdateAddresses(Mercury.DataObjects.DataFieldCollection pAddressesValues, Transaction pTransaction)
        {
            bool transIsPublic = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());
                transIsPublic = false;
            }

            try
            {                
                // The update starts out limited to this user; an USRADD_SEQNBR entry in the
                // collection narrows it to one address, otherwise every address row of the user is
                // updated.
                UpdateCommand UserAddressesTd = new UpdateCommand("USERADDRESSES");
                UserAddressesTd.Condition = " WHERE USR_ID = <<USR_ID ";
                UserAddressesTd.Conditions.Add(UserTd._USR_ID.Name, USR_ID);
                string st_code = string.Empty;
                string usradd_city = string.Empty;
                string cit_id = string.Empty;
                // One pass both builds the SET list and picks out USRADD_CITY, ST_CODE and CIT_ID,
                // upper-cased, for the city lookup below.
                foreach (KeyValuePair<DataField, object> item in pAddressesValues)
                {
                    if (string.Equals(item.Key.Name, "USRADD_CITY"))
                    {
                        usradd_city = item.Value.ToString().ToUpper();
                    }

                    if (string.Equals(item.Key.Name, "ST_CODE"))
                    {
                        st_code = item.Value.ToString().ToUpper();
                    }

                    if (string.Equals(item.Key.Name, "CIT_ID"))
                    {
                        cit_id = item.Value.ToString().ToUpper();
                    }

                    // USRADD_SEQNBR goes into the WHERE clause instead of the SET list, so the
                    // sequence number itself is never rewritten.
                    if (!string.Equals(item.Key.Name, "USRADD_SEQNBR"))
                    {
                        // Only Date-typed fields keep their date type; every other field, numbers
                        // included, is sent as a string.
                        if ((ItemType)item.Key.DBType != ItemType.Date)
                        {
                            UserAddressesTd.Fields.Add(item.Key.Name, item.Value, ItemType.String);
                        }
                        else
                        {
                            UserAddressesTd.Fields.Add(item.Key.Name, item.Value, ItemType.Date);
                        }
                    }
                    else
                    {
                        UserAddressesTd.Condition += " AND USRADD_SEQNBR = <<USRADD_SEQNBR ";
                        UserAddressesTd.Conditions.Add(item.Key.Name, item.Value);
                    }
                }

                string cityFilter;
                // A supplied CIT_ID takes priority; the city name and state code are used only
                // when CIT_ID is empty.
                if (string.IsNullOrEmpty(cit_id))
                {
                    if (string.IsNullOrEmpty(usradd_city))
                    {
                        // An empty city name looks for cities with a null CIT_DESC rather than an
                        // empty one.
                        cityFilter = " AND CIT_DESC is null ";
                    }
                    else
                    {
                        // The city name passes through RemoveAcento.removerAcentos, and single
                        // quotes are doubled for the SQL literal; for example, city O'NEIL gives
                        // CIT_DESC = 'O''NEIL'.
                        cityFilter = " AND CIT_DESC = '" + RemoveAcento.removerAcentos(usradd_city.ToUpper()).Replace("'", "''") + "' ";
                    }

                    if (string.IsNullOrEmpty(st_code))
                    {
                        cityFilter += " AND ST_CODE is null";
                    }
                    else
                    {
                        // For example, ST_CODE "sp" becomes " AND ST_CODE = 'SP'", appended after
                        // the city condition.
                        cityFilter += " AND ST_CODE = '" + st_code.ToUpper().Replace("'", "''") + "'";
                    }
                }
                else
                {
                    cityFilter = " AND CIT_ID = '" + cit_id.Replace("'", "''") + "'";
                }

                // The built condition is inserted into the QUERY_CITY text with String.Format.
                var qCity = String.Format(QUERY_CITY, cityFilter);

                SelectCommand CitySC = new SelectCommand(qCity);

                // The city lookup runs on its own database object, separate from pTransaction.
                DataRow dataRow = CitySC.ReturnDataRow(Mercury.Library.DataBase.Instance.CreateDatabase());
                // When a city row is found, its CIT_ID and CIT_DESC replace any CIT_ID or
                // USRADD_CITY already put in the field list, so each column appears only once.
                if (dataRow != null)
                {
                    if (dataRow["CIT_ID"] != null)
                    {
                        if(UserAddressesTd.Fields["CIT_ID"] != null)
                            UserAddressesTd.Fields.Remove(UserAddressesTd.Fields["CIT_ID"]);

                        UserAddressesTd.Fields.Add("CIT_ID", dataRow["CIT_ID"].ToString(), ItemType.String);
                    }

                    if (dataRow["CIT_DESC"] != null)
                    {
                        if (UserAddressesTd.Fields["USRADD_CITY"] != null)
                            UserAddressesTd.Fields.Remove(UserAddressesTd.Fields["USRADD_CITY"]);

                        UserAddressesTd.Fields.Add("USRADD_CITY", dataRow["CIT_DESC"].ToString(), ItemType.String);
                    }
                }
                else
                {
                    // When no city matches, a new city is added from the name and state code, and
                    // its CIT_ID is written to the address.
                    Cities cities = new Cities();
                    cities.CIT_DESC = RemoveAcento.removerAcentos(usradd_city.ToUpper());
                    cities.ST_CODE = st_code; 
                    // REG_ID and SUBREG_ID are both set to -1 for a city created here.
                    cities.REG_ID = -1;
                    cities.SUBREG_ID = -1; 
                    cities.Add();
                    // CIT_ID is added without removing a CIT_ID already in the field list from the
                    // input loop.
                    UserAddressesTd.Fields.Add("CIT_ID", cities.CIT_ID, ItemType.String);
                }

                // The address update runs only after the city is resolved, so the CIT_ID written
                // is the found or newly created one.
                UserAddressesTd.Execute(pTransaction);

                if (!transIsPublic)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();

                throw new Exception("Erro ao atualizar o endereço de um usuário", ex);
            }
        }

        /// <summary>
        /// Updates this user's email rows with every value in the collection sent as a string,
        /// narrowed to one row when USREM_SEQNBR is present.
        /// </summary>
        public void UpdateEmails(Mercury.DataObjects.DataFieldCollection pEmailValues, Transaction pTransaction)
        {
            bool transIsPublic = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());
                transIsPublic = false;
            }

            try
            {
                UpdateCommand UserEmailsTd = new UpdateCommand("USEREMAILS");
                UserEmailsTd.Condition = " WHERE USR_ID = <<USR_ID ";
                UserEmailsTd.Conditions.Add(UserTd._USR_ID.Name, USR_ID);
                foreach (KeyValuePair<DataField, object> item in pEmailValues)
                {
                    // Any field other than USREM_SEQNBR becomes a SET value; USREM_SEQNBR becomes
                    // the row selector. Without it, all emails of the user get the same values.
                    if (!string.Equals(item.Key.Name, "USREM_SEQNBR"))
                    {
                        UserEmailsTd.Fields.Add(item.Key.Name, item.Value, ItemType.String);
                    }
                    else
                    {
                        UserEmailsTd.Condition += " AND USREM_SEQNBR = <<USREM_SEQNBR ";
                        UserEmailsTd.Conditions.Add(item.Key.Name, item.Value);
                    }
                }

                // Executes on pTransaction; commit below happens only for a local transaction.
                UserEmailsTd.Execute(pTransaction);

                if (!transIsPublic)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back and wraps the error, also for a caller's transaction.
                pTransaction.Rollback();

                throw new Exception("Erro ao atualizar o e-mail de um usuário", ex);
            }
        }

        /// <summary>
        /// Updates this user's telephone rows the same way as UpdateEmails, using USRTEL_SEQNBR as
        /// the optional row selector.
        /// </summary>
        public void UpdateTelephones(Mercury.DataObjects.DataFieldCollection pTelephonesValues, Transaction pTransaction)
        {
            bool transIsPublic = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());
                transIsPublic = false;
            }

            try
            {
                UpdateCommand UserTelephonesTd = new UpdateCommand("USERTELEPHONES");
                UserTelephonesTd.Condition = " WHERE USR_ID = <<USR_ID ";
                UserTelephonesTd.Conditions.Add(UserTd._USR_ID.Name, USR_ID);
                foreach (KeyValuePair<DataField, object> item in pTelephonesValues)
                {
                    // All non-key values are sent as strings; a collection with no USRTEL_SEQNBR
                    // updates every telephone of the user.
                    if (!string.Equals(item.Key.Name, "USRTEL_SEQNBR"))
                    {
                        UserTelephonesTd.Fields.Add(item.Key.Name, item.Value, ItemType.String);
                    }
                    else
                    {
                        UserTelephonesTd.Condition += " AND USRTEL_SEQNBR = <<USRTEL_SEQNBR ";
                        UserTelephonesTd.Conditions.Add(item.Key.Name, item.Value);
                    }
                }

                UserTelephonesTd.Execute(pTransaction);

                if (!transIsPublic)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back and wraps the error, whether or not the transaction came from the
                // caller.
                pTransaction.Rollback();

                throw new Exception("Erro ao atualizar o Telefone de um usuário", ex);
            }
        }

        /// <summary>
        /// Updates this user's active documents only, optionally narrowed by document type DT_ID,
        /// from the given field collection.
        /// </summary>
        public void UpdateDocuments(Mercury.DataObjects.DataFieldCollection pDocumentsValues, Transaction pTransaction)
        {
            bool transIsPublic = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());
                transIsPublic = false;
            }

            try
            {
                UpdateCommand UserDocumentsTd = new UpdateCommand("USERDOCUMENTS");
                UserDocumentsTd.Condition = " WHERE USR_ID = <<USR_ID ";
                // Rows with USRDOC_STATUS other than 'A' are never touched, so inactive document
                // history stays as it is.
                UserDocumentsTd.Condition += " AND USRDOC_STATUS = 'A' ";
                UserDocumentsTd.Conditions.Add(UserTd._USR_ID.Name, USR_ID);
                foreach (KeyValuePair<DataField, object> item in pDocumentsValues)
                {
                    if (!string.Equals(item.Key.Name, "DT_ID"))
                    {
                        // USRDOC_EMISSIONDATE is the only field sent as a date; every other value
                        // is sent as a string.
                        if(!string.Equals(item.Key.Name, "USRDOC_EMISSIONDATE"))
                            UserDocumentsTd.Fields.Add(item.Key.Name, item.Value, ItemType.String);
                        else
                            UserDocumentsTd.Fields.Add(item.Key.Name, item.Value, ItemType.Date);
                    }
                    else
                    {
                        // DT_ID selects rows rather than being written; without it, every active
                        // document of the user receives the values.
                        UserDocumentsTd.Condition += " AND DT_ID = <<DT_ID ";

                        UserDocumentsTd.Conditions.Add(item.Key.Name, item.Value);
                    }
                }

                UserDocumentsTd.Execute(pTransaction);

                if (!transIsPublic)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();

                throw new Exception("Erro ao atualizar o documento de um usuário", ex);
            }
        }

        /// <summary>
        /// Sets AU_STATUS to "I" on the APARTMENTUSERS row with the given AU_ID, but only while
        /// that row is active; this user's USR_ID is not part of the condition.
        /// </summary>
        public Boolean UpdateApartment(decimal pAU_ID, Transaction pTransaction)
        {

            bool success = false;
            bool transIsPublic = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());
                transIsPublic = false;
            }

            try
            {
                UpdateCommand UserDocumentsTd = new UpdateCommand("APARTMENTUSERS");
                UserDocumentsTd.Condition = " WHERE AU_ID = <<AU_ID ";
                // A row already inactive is not matched, so a repeated call changes nothing and
                // still reports success.
                UserDocumentsTd.Condition += " AND AU_STATUS = 'A' ";
                UserDocumentsTd.Conditions.Add("AU_ID", pAU_ID);

                UserDocumentsTd.Fields.Add("AU_STATUS", "I");

                UserDocumentsTd.Execute(pTransaction);

                if (!transIsPublic)
                    pTransaction.Commit();

                // success is set only after the update and any local commit; because every failure
                // is rethrown, a normal return always yields true.
                success = true;
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();

                throw new Exception("Erro ao atualizar o Apartamento do um usuário", ex);
            }

            return success;
        }


        /// <summary>
        /// Rewrites this user's main row from the object's properties. When UpdateCollections is
        /// true, it then sets all of the user's documents, addresses, emails and telephones to
        /// status "I", all in one transaction.
        /// </summary>
        public void Update(Boolean UpdateCollections, Transaction transaction)
        {
            DateTime lv_regdate = DateTime.Now;
            if(this.REGDATE != DateTime.MinValue)
                lv_regdate = this.REGDATE;

            Boolean transIsPublic = true;

            if (transaction == null)
            {
                transaction = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());
                transIsPublic = false;
            }

            try
            {
                
                UpdateCommand UsersUC = new UpdateCommand(UserTd.TableName);
                UsersUC.Fields.Add(UserTd._USR_NAME.Name, USR_NAME);
                UsersUC.Fields.Add(UserTd._USR_GENDER.Name, USR_GENDER);
                UsersUC.Fields.Add(UserTd._USR_NAMEMOTHER.Name, USR_NAMEMOTHER);
                UsersUC.Fields.Add(UserTd._USR_NAMEFATHER.Name, USR_NAMEFATHER);                
                UsersUC.Fields.Add(UserTd._USR_RESPONSIBLE.Name, USR_RESPONSIBLE);
                UsersUC.Fields.Add(UserTd._USR_COMMENT.Name, USR_COMMENT);
                UsersUC.Fields.Add(UserTd._USR_REGUSER.Name, USR_REGUSER);
                // The same lv_regdate is used for the user row and for every related row set to
                // inactive below.
                UsersUC.Fields.Add(UserTd._USR_REGDATE.Name, lv_regdate, ItemType.Date);
                UsersUC.Fields.Add(UserTd._USR_BIRTHDATE.Name, USR_BIRTHDATE, ItemType.Date);
                // USR_STATUS maps to "A" only for UserStatusType.Active; every other status value
                // is stored as "I".
                if (USR_STATUS == UserStatusType.Active)
                { UsersUC.Fields.Add(UserTd._USR_STATUS.Name, "A", ItemType.String); }
                else
                { UsersUC.Fields.Add(UserTd._USR_STATUS.Name, "I", ItemType.String); }
                // Zero means "not set" for these ids and amounts, so a zero leaves the stored
                // column unchanged instead of writing 0.
                if (NAT_ID != 0) UsersUC.Fields.Add(UserTd._NAT_ID.Name, NAT_ID);
                if (CS_ID != 0) UsersUC.Fields.Add(UserTd._CS_ID.Name, CS_ID);
                if (OWN_ID != 0) UsersUC.Fields.Add(UserTd._OWN_ID.Name, OWN_ID);
                if (USR_PERSONALGAIN != 0) UsersUC.Fields.Add(UserTd._USR_PERSONALGAIN.Name, USR_PERSONALGAIN);
                if (USR_FAMILYGAIN != 0) UsersUC.Fields.Add(UserTd._USR_FAMILYGAIN.Name, USR_FAMILYGAIN);
                // Nullable FG_ID and SC_ID are written only when they have a value; null leaves
                // the column as it is.
                if (FG_ID.HasValue) UsersUC.Fields.Add(UserTd._FG_ID.Name, FG_ID.Value);
                if (SC_ID.HasValue) UsersUC.Fields.Add(UserTd._SC_ID.Name, SC_ID.Value);

                // Only this user's row is updated, matched by USR_ID.
                UsersUC.Condition = "WHERE USR_ID = <<USR_ID";
                UsersUC.Conditions.Add(UserTd._USR_ID.Name, USR_ID);

                UsersUC.Execute(transaction);

                // With UpdateCollections, every related row of the user is set to "I", whatever
                // its current status, with USR_REGUSER upper-cased.
                if (UpdateCollections)
                {
                    // USRDOC_REGDATE is added without an explicit date type, unlike the REGDATE
                    // fields of the other three tables.
                    UpdateCommand UserDocumentsTd = new UpdateCommand("USERDOCUMENTS");
                    UserDocumentsTd.Fields.Add("USRDOC_STATUS", "I");
                    UserDocumentsTd.Fields.Add("USRDOC_REGUSER", USR_REGUSER.ToUpper());
                    UserDocumentsTd.Fields.Add("USRDOC_REGDATE", lv_regdate);
                    UserDocumentsTd.Condition = "WHERE USR_ID = <<USR_ID";
                    UserDocumentsTd.Conditions.Add(UserTd._USR_ID.Name, USR_ID);
                    UserDocumentsTd.Execute(transaction);

                    UpdateCommand UserAddressesTd = new UpdateCommand("USERADDRESSES");
                    UserAddressesTd.Fields.Add("USRADD_STATUS", "I");
                    UserAddressesTd.Fields.Add("USRADD_REGUSER", USR_REGUSER.ToUpper());
                    UserAddressesTd.Fields.Add("USRADD_REGDATE", lv_regdate, ItemType.Date);
                    UserAddressesTd.Condition = "WHERE USR_ID = <<USR_ID";
                    UserAddressesTd.Conditions.Add(UserTd._USR_ID.Name, USR_ID);
                    UserAddressesTd.Execute(transaction);

                    UpdateCommand UserEmailsTd = new UpdateCommand("USEREMAILS");
                    UserEmailsTd.Fields.Add("USREM_STATUS", "I");
                    UserEmailsTd.Fields.Add("USREM_REGUSER", USR_REGUSER.ToUpper());
                    UserEmailsTd.Fields.Add("USREM_REGDATE", lv_regdate, ItemType.Date);
                    UserEmailsTd.Condition = "WHERE USR_ID = <<USR_ID";
                    UserEmailsTd.Conditions.Add(UserTd._USR_ID.Name, USR_ID);
                    UserEmailsTd.Execute(transaction);

                    UpdateCommand UserTelephonesTd = new UpdateCommand("USERTELEPHONES");
                    UserTelephonesTd.Fields.Add("USRTEL_STATUS", "I");
                    UserTelephonesTd.Fields.Add("USRTEL_REGUSER", USR_REGUSER.ToUpper());
                    UserTelephonesTd.Fields.Add("USRTEL_REGDATE", lv_regdate, ItemType.Date);
                    UserTelephonesTd.Condition = "WHERE USR_ID = <<USR_ID";
                    UserTelephonesTd.Conditions.Add(UserTd._USR_ID.Name, USR_ID);
                    UserTelephonesTd.Execute(transaction);
                }

                // All user and related-table updates commit together, and only when the
                // transaction was created here.
                if (!transIsPublic)
                {
                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                // Any failure rolls back the user row and all related-table changes together, then
                // rethrows wrapped.
                transaction.Rollback();
                throw new Exception("Erro ao atualizar um usuário", ex);
            }
        }

        #endregion
    }
}
