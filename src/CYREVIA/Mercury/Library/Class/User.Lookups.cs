/*
 * Implements the lookup and maintenance routines of the partial User class. They read and write
 * user-related tables through the framework's SelectCommand, SqlQuery, UpdateCommand and
 * InsertCommand helpers. Static methods link a pre-registration record to an existing account,
 * check whether document numbers are already tied to cards, list users by postal code and flatten
 * a user's cards and applications into one delimited string. Instance methods use the current
 * USR_ID to detect duplicates and to look up card designs, documents and user types. Multi-step
 * writes share one Transaction, and caller-supplied comma-separated id lists pass through
 * SanitizeIdList before they are placed into IN clauses.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web.Security;
using System.Text;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Text;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.DataObjects;
using System.Collections.Generic;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
	public partial class User : Base.Object
	{
        /// <summary>
        /// Copies a pre-registration record onto the account named by pUserExist.USERID inside one
        /// transaction that the method creates, commits or rolls back itself. Contact data is added
        /// only where the matching Exists check with 1 returns false. The user type is always
        /// added, a Students row is added when the type maps to 2, and one RechargeInfo row is
        /// always created. Any exception rolls back every write made so far and is rethrown
        /// wrapped, so the user ends up with all of these rows or none.
        /// </summary>
        public static User SetUserExistByPreInsertUser(PreInsertUsers pPreuser, ExistsUserClass pUserExist, string pREGUSER)
        {
            bool v_address;
            bool v_email;

            // Created before the try block so that the catch can roll it back; if creating it
            // throws, nothing has been written yet.
            var v_Transaction = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            try
            {
                // Loads the existing user inside the try, so an unknown id also ends in the
                // wrapped exception.
                var v_User = new User(pUserExist.USERID);

                //verifica se u usuário já tem endereço, doc, email ou telefone e adiciona caso ele tenha um novo.
                var v_UserAddress = new UserAddresses();
                v_address = v_UserAddress.AddressExists(v_User.USR_ID, 1);

                // The address is written only when the user has none and every mandatory part is
                // non-empty; PIU_ADDCOMP is the one part that may be empty.
                if (!v_address && pPreuser.ST_CODE != String.Empty && pPreuser.PIU_ADDRESS != String.Empty
                    && pPreuser.PIU_ADDNBR != string.Empty && pPreuser.PIU_DISTRICT != string.Empty
                    && pPreuser.PIU_CITY != string.Empty && pPreuser.PIU_ZIP != string.Empty)
                {
                    v_User.AddAddress(1, "", pPreuser.ST_CODE, pPreuser.PIU_ADDRESS, pPreuser.PIU_ADDNBR, 
                        pPreuser.PIU_ADDCOMP, pPreuser.PIU_DISTRICT, pPreuser.PIU_CITY, pPreuser.PIU_ZIP, v_Transaction);
                }

                var v_UserDocument = new UserDocuments();
                // A document is added only when none exists and PIU_DOCUMENT2 is non-empty; the
                // same value later feeds RISTF_DOCNBR2.
                if(!v_UserDocument.DocumentExists(v_User.USR_ID, 1) && pPreuser.PIU_DOCUMENT2 != string.Empty)
                {
                    v_User.AddDocuments(1, pPreuser.PIU_DOCUMENT2, v_Transaction);
                }

                var v_UserEmail = new UserEmails();
                v_email = v_UserEmail.EmailExists(v_User.USR_ID, 1);
                // Unlike the document and telephone steps, this branch does not test PIU_EMAIL for
                // emptiness before adding it.
                if (!v_email)
                {
                    v_User.AddEmails(1, pPreuser.PIU_EMAIL, v_Transaction);
                }

                var v_UserTel = new UserTelephones();
                if (!v_UserTel.TelephoneExists(v_User.USR_ID, 1) && pPreuser.PIU_PHONE_NUMBER != string.Empty)
                {
                    v_User.AddTelephones(1, pPreuser.PIU_AREA_CODE, pPreuser.PIU_PHONE_NUMBER, "", v_Transaction);
                }

                // Runs for every call, whatever the existing user already has.
                v_User.AddType(pPreuser.UT_ID, v_Transaction);

                // The student branch depends on the value getUserTypeByUT_ID returns, not on UT_ID
                // itself.
                if (UserType.getUserTypeByUT_ID(pPreuser.UT_ID) == 2)
                {
                    var students = new Students();
                    // PIU_KEY1 and PIU_KEY2 go through Convert.ToDecimal, so non-numeric text
                    // throws here and rolls back everything written above.
                    if (pPreuser.PIU_KEY1 != String.Empty) students.PRV_ID = Convert.ToDecimal(pPreuser.PIU_KEY1);
                    if (pPreuser.PIU_KEY2 != String.Empty) students.COU_ID = Convert.ToDecimal(pPreuser.PIU_KEY2);
                    if (pPreuser.PIU_KEY3 != String.Empty) students.STU_CLASS = pPreuser.PIU_KEY3;
                    if (pPreuser.PIU_KEY4 != String.Empty) students.STU_REGISTRATIONNBR = pPreuser.PIU_KEY4;
                    if (pPreuser.PIU_KEY5 != String.Empty) students.STU_SERIES = pPreuser.PIU_KEY5;
                    students.USR_ID = v_User.USR_ID;
                    students.UT_ID = pPreuser.UT_ID;
                    // Add runs before AddSessions on the same instance, and both use the shared
                    // transaction.
                    students.Add(v_Transaction, pREGUSER);
                    if (pPreuser.PIU_KEY6 != String.Empty) students.AddSessions(pPreuser.PIU_KEY6, v_Transaction);
                
                }

                //cria um recharge para o usuário
                RechargeInfo rechargeInfo = new RechargeInfo();

                // The CPF type and number are set only when PIU_DOCUMENT has a value; otherwise
                // those fields keep their defaults.
                if (!string.IsNullOrEmpty(pPreuser.PIU_DOCUMENT))
                {
                    rechargeInfo.documentType = RechargeInfoDocumentType.CPF;
                    rechargeInfo.RISTF_DOCNBR = pPreuser.PIU_DOCUMENT;
                }

                if (!string.IsNullOrEmpty(pPreuser.PIU_DOCUMENT2))
                {
                    rechargeInfo.DT_ID2 = 1;
                    rechargeInfo.RISTF_DOCNBR2 = pPreuser.PIU_DOCUMENT2;
                }

                rechargeInfo.RISTF_NAME = pPreuser.PIU_NAME;
                rechargeInfo.RISTF_NAMEMOTHER = pPreuser.PIU_NAMEMOTHER;
                // Parsed the same way as the student's PRV_ID, so both records get the same
                // provider when the key is present.
                if (!string.IsNullOrEmpty(pPreuser.PIU_KEY1))
                    rechargeInfo.PRV_ID = Convert.ToDecimal(pPreuser.PIU_KEY1);
                rechargeInfo.RI_CARDTYPE = Convert.ToDecimal((Int16)ProviderCardType.Personal);
                rechargeInfo.RI_STATUS = RechargeInfoStatus.Active;
                rechargeInfo.UT_ID = pPreuser.UT_ID;
                rechargeInfo.USR_ID = v_User.USR_ID;

                // default of an enum is its zero value, so RDT_ID is always set to 0 here.
                rechargeInfo.RDT_ID = Convert.ToDecimal((Int16)default(DataObjects.TableDefinitions.RechargeDetailTypesTd.RdtIdValues));
                RechargeInfo.Add(rechargeInfo, pREGUSER, v_Transaction);

                // Commit happens only after every insert above has succeeded; returning the User
                // object does not reload it.
                v_Transaction.Commit();
                return v_User;
            }catch (Exception ex)
            {

                if (v_Transaction != null)
                    v_Transaction.Rollback();
                // The original exception is kept as the inner exception, so its details and stack
                // remain available.
                throw new Exception("Erro ao relacionar usuário já existente a partir do pré cadastro", ex);

            }
        }

        /// <summary>
        /// Counts USERS rows that match this user on the columns listed in the USERSFIELDSVALIDITY
        /// setting, after "#E" is removed from it, and returns true when the count is above zero.
        /// Each listed column must equal this user's value or be null. For a setting of
        /// "USR_NAME;USR_GENDER" the query becomes "... and (USR_NAME = &gt;&gt;USR_NAME or
        /// USR_NAME is null) and (USR_GENDER = &gt;&gt;USR_GENDER or USR_GENDER is null)".
        /// </summary>
        public bool haveUser()
        {
              
            var v_Fields = Settings.ReturnSPValue("USERSFIELDSVALIDITY", "UCASYSTEM").Replace("#E", "");

            var arrFields = v_Fields.Split(';');

            var v_RetSql = "select count(1) from users where 1=1  ";

            foreach (var v_Field in arrFields)
            {

                v_RetSql += " and (" + v_Field + " = >>" + v_Field + " or " + v_Field + " is null)";

            }

            // A saved user (USR_ID not 0) is excluded from its own count and only status 'A' rows
            // are counted; for an unsaved user no status filter is applied.
            if (USR_ID != 0) v_RetSql += " AND USR_ID != "+ USR_ID +" and USR_STATUS = 'A'";


            var v_Sql = new SelectCommand(v_RetSql);

            // Values are bound only for these six columns, and only when their placeholder occurs
            // in the text. IndexOf > 0 suffices because the query never begins with a placeholder.
            // Names are compared upper-cased and the birth date is normalised by
            // DateFormat.ToBeginDateTime. Any other column named in the setting gets no bound
            // value.
            if (v_RetSql.IndexOf(">>USR_NAME") > 0) v_Sql.Fields.Add("USR_NAME", USR_NAME.ToUpper());
            if (v_RetSql.IndexOf(">>USR_BIRTHDATE") > 0) v_Sql.Fields.Add("USR_BIRTHDATE", DateFormat.ToBeginDateTime(USR_BIRTHDATE));
            if (v_RetSql.IndexOf(">>USR_NAMEMOTHER") > 0) v_Sql.Fields.Add("USR_NAMEMOTHER", USR_NAMEMOTHER.ToUpper());
            if (v_RetSql.IndexOf(">>USR_NAMEFATHER") > 0) v_Sql.Fields.Add("USR_NAMEFATHER", USR_NAMEFATHER.ToUpper());
            if (v_RetSql.IndexOf(">>USR_STATUS") > 0) v_Sql.Fields.Add("USR_STATUS", ((Char)USR_STATUS).ToString());
            if (v_RetSql.IndexOf(">>USR_GENDER") > 0) v_Sql.Fields.Add("USR_GENDER", USR_GENDER);

            // The scalar comes from a fresh database connection, outside any transaction.
            var v_QtdCount = Convert.ToDecimal(v_Sql.ReturnScalar(DataBase.Instance.CreateDatabase()));

            if (v_QtdCount > 0)
            {
                return true;
            }

            return false;


        }

        /// <summary>
        /// Verifica se o CPF e RG informado, está ou não em uso.
        /// </summary>
        /// <param name="pCpf">CPF do usuario</param>
        /// <param name="pRg">RG do usuario</param>
        /// <param name="pCd_id">IDs dos designs de cartão</param>
        /// <returns>Retorna o codigo do usuário se positivo.</returns>
        public static decimal UserHasComumCard(string pCpf, string pRg, string pCd_id)
        {
            // Returns 0 when a user holding the CPF on a document whose status is not 'I' already
            // has a card whose CD_ID is in pCd_id. Otherwise it runs QUERYSELECTUSERS with the CPF
            // and RG and returns that count when positive, and -1 in every other case. For
            // example, a CPF with no card and two matches in the second query gives 2, and no
            // matches gives -1.
            var v_QueryCardType = string.Format("SELECT COUNT(1) "
                                                  + "FROM CARDSXUSERS "
                                                  + "WHERE USR_ID IN (SELECT USR_ID FROM USERDOCUMENTS WHERE USRDOC_NUMBER = >>USRDOC_NUMBERCPF  and USRDOC_STATUS NOT IN('I'))"
                                                  + "AND CD_ID IN ({0})", SanitizeIdList(pCd_id));

            var v_SelectCommand = new SelectCommand(v_QueryCardType);
            // The CPF is bound as a parameter, not formatted into the SQL text.
            v_SelectCommand.Fields.Add("USRDOC_NUMBERCPF", pCpf, ItemType.String);

            var qtReturns = Convert.ToInt32(v_SelectCommand.ReturnScalar(DataBase.Instance.CreateDatabase()));

            if (qtReturns == 0)
            {
                try
                {
                    var v_SelectQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTUSERS);

                    var v_ParamCpf = v_SelectQuery.DataBase.CreateParameter();
                    var v_ParamRg = v_SelectQuery.DataBase.CreateParameter();
                    
                    v_ParamCpf.DbType = DbType.String;
                    v_ParamCpf.ParameterName = "USRDOC_NUMBERCPF";
                    v_ParamCpf.Value = pCpf;

                    v_ParamRg.DbType = DbType.String;
                    v_ParamRg.ParameterName = "USRDOC_NUMBERRG";
                    v_ParamRg.Value = pRg;

                    v_SelectQuery.Parameters.Add(v_ParamCpf);
                    v_SelectQuery.Parameters.Add(v_ParamRg);

                    // Parser da SQL
                    v_SelectQuery.ParseQuery();

                    int v_QtdCount = Convert.ToInt32(v_SelectQuery.ExecuteScalar());
                    if (v_QtdCount > 0)
                    {
                        return v_QtdCount;
                    }
                }
                catch
                {
                    // Errors are swallowed and reported as -1, the same value as "nothing found",
                    // so callers cannot tell the two cases apart.
                    return -1;
                }
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Runs QUERYSELECTDESINGCARDS for the current USR_ID on a new database connection. The
        /// overload below runs the same query within the caller's transaction.
        /// </summary>
        public DataTable ReturnCardDesings()
        {
            var v_Sql = new SelectCommand(QUERYSELECTDESINGCARDS);
            v_Sql.Fields.Add("USR_ID", USR_ID);
            return v_Sql.ReturnData(DataBase.Instance.CreateDatabase());
        }


        /// <summary>
        /// Lista os designs de cartões associados ao usuário
        /// </summary>
        /// <param name="pTransaction">Transacao.</param>
        public DataTable ReturnCardDesings(Transaction pTransaction)
        {
            var v_Sql = new SelectCommand(QUERYSELECTDESINGCARDS);
            v_Sql.Fields.Add("USR_ID", USR_ID);
            return v_Sql.ReturnData(pTransaction);
        }

        /// <summary>
        /// Both the postal code and the CC_ID are bound as parameters of QUERY_GETBYCEP.
        /// </summary>
        public static DataTable GetUsersByCEP(decimal pCEP, decimal pIdCepCadastro)
        {
            
            var v_Sql = new SelectCommand(QUERY_GETBYCEP);
            v_Sql.Fields.Add("CC_CEP", pCEP);
            v_Sql.Fields.Add("CC_ID", pIdCepCadastro);        

            return v_Sql.ReturnData(DataBase.Instance.CreateDatabase());

        }

        /// <summary>
        /// Uses pUSR_ID rather than this instance's USR_ID, and converts the scalar with
        /// DBToDecimal.
        /// </summary>
        public decimal GetExternalUser(decimal pUSR_ID, string pMail)
        {

            var v_Sql = new SelectCommand(QUERY_GETEXTERNALUSERBYMAIL);
            v_Sql.Fields.Add("USR_ID", pUSR_ID);
            v_Sql.Fields.Add("EUSR_EMAIL", pMail);
            return (v_Sql.ReturnScalar(DataBase.Instance.CreateDatabase())).DBToDecimal();
        }

        /// <summary>
        /// Same lookup as the overload above without the e-mail filter, through
        /// QUERY_GETEXTERNALUSER.
        /// </summary>
        public decimal GetExternalUser(decimal pUSR_ID)
        {

            var v_Sql = new SelectCommand(QUERY_GETEXTERNALUSER);
            v_Sql.Fields.Add("USR_ID", pUSR_ID);            
            return (v_Sql.ReturnScalar(DataBase.Instance.CreateDatabase())).DBToDecimal();
        }

        /// <summary>
        /// Looks up street, district, city and state for pCep through CepCadastro.RowByZipCode and
        /// writes them, with the zip, into every active address of the user, clearing the
        /// complement. It runs without a transaction. Failures, including a lookup that yields no
        /// row, are returned in OperationException rather than thrown; on success the result
        /// carries no exception.
        /// </summary>
        public static OperationResult UpdateUserCep(decimal pUserId, decimal pCep)
        {

            OperationResult v_OperationResult = new OperationResult();
            try
            {
                var v_Command = new UpdateCommand("USERADDRESSES");

                v_Command.Fields.Add("USRADD_ZIP", pCep);

                CepCadastro cepCadastro = new CepCadastro();
                DataRow cepRow = cepCadastro.RowByZipCode(pCep.ToString());


                v_Command.Fields.Add("USRADD_ADDRESS", cepRow["ADDRESS"].ToString());
                v_Command.Fields.Add("USRADD_ADDCOMP", string.Empty);
                v_Command.Fields.Add("USRADD_DISTRICT", cepRow["DISTRICT"].ToString());
                v_Command.Fields.Add("USRADD_CITY", cepRow["CITY"].ToString());

                v_Command.Fields.Add("ST_CODE", cepRow["STATE"].ToString());

                v_Command.Condition = "WHERE USR_ID = <<USR_ID";
                // Because the filter is USRADD_STATUS = 'A' and not a single address id, every
                // active address of the user is overwritten.
                v_Command.Condition = v_Command.Condition + " AND USRADD_STATUS = 'A' ";
                
                // Supplies the value for the <<USR_ID placeholder used in the condition above.
                v_Command.Conditions.Add("USR_ID", pUserId);

                v_Command.Execute(DataBase.Instance.CreateDatabase());
            }
            catch(Exception exc)
            {
                v_OperationResult.OperationException = new SerializableException(exc);
            
            }

            return v_OperationResult;          

        }

        /// <summary>
        /// Returns true when QUERYSELECTUSERDOCUMENTS2 counts zero rows for pStrDocument, this
        /// instance's USR_ID and pDt_id, and false otherwise. It runs in the caller's transaction,
        /// and any error is rethrown wrapped.
        /// </summary>
        public bool ValidateDocument(string pStrDocument, decimal pDt_id, Transaction pTransaction)
        {
            try
            {
                var v_SelectQuery = new SqlQuery(pTransaction, QUERYSELECTUSERDOCUMENTS2);

                var v_ParamDocNumber = v_SelectQuery.DataBase.CreateParameter();
                var v_ParamUsrId = v_SelectQuery.DataBase.CreateParameter();
                var v_ParamDtId = v_SelectQuery.DataBase.CreateParameter();

                v_ParamDocNumber.DbType = DbType.String;
                v_ParamDocNumber.ParameterName = "USRDOC_NUMBER";
                v_ParamDocNumber.Value = pStrDocument;

                v_ParamUsrId.DbType = DbType.Decimal;
                v_ParamUsrId.ParameterName = "USR_ID";
                v_ParamUsrId.Value = USR_ID;

                v_ParamDtId.DbType = DbType.Decimal;
                v_ParamDtId.ParameterName = "DT_ID";
                v_ParamDtId.Value = pDt_id;

                v_SelectQuery.Parameters.Add(v_ParamDocNumber);
                v_SelectQuery.Parameters.Add(v_ParamUsrId);
                v_SelectQuery.Parameters.Add(v_ParamDtId);

                // Parser da SQL
                v_SelectQuery.ParseQuery();

                object v_QtdCount = v_SelectQuery.ExecuteScalar();
                if (Convert.ToInt32(v_QtdCount) == 0)
                    return true;
                else
                    return false;
            }
            catch(Exception ex)
            {
                throw new Exception("Erro na validação do documento", ex);
            }
        }       

        /// <summary>
        /// Replaces the active staff row of the user's recharge info with a new active copy inside
        /// pTransaction. Most fields come from the first row returned by getAddresses(USR_ID), and
        /// the address comes from pRISTF split on '!'. Segments 2 to 8 map to street, number,
        /// complement, district, state, city and zip. With "a!b!R!10!C!D!UF!Ci!Z" the state is "UF"
        /// and the zip is "Z". At least nine segments and one returned row are required, or
        /// indexing throws.
        /// </summary>
        public void UpdateRechargeInfoStaffs(string pRISTF, Transaction pTransaction)
        {
            string[] arrRISTF = pRISTF.Split('!');
            RechargeInfo rechargeInfo = new RechargeInfo();
            DataTable dtRécharge = rechargeInfo.getAddresses(USR_ID);

            List<DBItem> keys = new List<DBItem>();

            keys.Add(new DBItem("RI_ID", dtRécharge.Rows[0]["RI_ID"], ItemType.Decimal));
            keys.Add(new DBItem("RISTF_STATUS", "A", ItemType.String));

            // The next RISTF_ID is computed with the key still including the active rows, before
            // the update below marks them 'I'.
            decimal v_NextValue = DataBase.Max.NextValue("RECHARGEINFOSTAFFS", "RISTF_ID", keys);

            //Atualiza o status dos registros anteriores para inativo

            UpdateCommand update = new UpdateCommand("RECHARGEINFOSTAFFS");

            update.Fields.Add("RISTF_STATUS", "I", ItemType.String);

            update.Condition = " WHERE RI_ID = <<RI_ID AND RISTF_STATUS = 'A'";
            update.Conditions.Add("RI_ID", dtRécharge.Rows[0]["RI_ID"], ItemType.Decimal);

            // Every active row for this RI_ID is inactivated before the insert, so only the new
            // row remains active afterwards.
            update.Execute(pTransaction);

            InsertCommand v_Command = new InsertCommand("RECHARGEINFOSTAFFS");

            v_Command.Fields.Add("RI_ID", dtRécharge.Rows[0]["RI_ID"], ItemType.Decimal);
            v_Command.Fields.Add("RISTF_ID", v_NextValue, ItemType.Decimal);
            v_Command.Fields.Add("DT_ID", dtRécharge.Rows[0]["DT_ID"], ItemType.Decimal);
            v_Command.Fields.Add("RISTF_NAME", dtRécharge.Rows[0]["RISTF_NAME"], ItemType.String);
            v_Command.Fields.Add("RISTF_BIRTHDATE", dtRécharge.Rows[0]["RISTF_BIRTHDATE"], ItemType.Date);
            v_Command.Fields.Add("RISTF_NAMEMOTHER", dtRécharge.Rows[0]["RISTF_NAMEMOTHER"], ItemType.String);
            v_Command.Fields.Add("RISTF_DOCNBR", dtRécharge.Rows[0]["RISTF_DOCNBR"], ItemType.String);
            v_Command.Fields.Add("RISTF_HRID", dtRécharge.Rows[0]["RISTF_HRID"], ItemType.String);
            v_Command.Fields.Add("RISTF_STATUS", "A", ItemType.String);
            // The registering user is stored upper-cased, and the registration time is the
            // server's local DateTime.Now.
            v_Command.Fields.Add("RISTF_REGUSER", USR_REGUSER.ToUpper(), ItemType.String);
            v_Command.Fields.Add("RISTF_REGDATE", DateTime.Now, ItemType.Date);
            v_Command.Fields.Add("RISTF_QTDPERDAY", dtRécharge.Rows[0]["RISTF_QTDPERDAY"], ItemType.Decimal);
            v_Command.Fields.Add("PRVGRP_SEQNBR", dtRécharge.Rows[0]["PRVGRP_SEQNBR"], ItemType.Decimal);
            v_Command.Fields.Add("RISTF_ST_CODE", arrRISTF[6], ItemType.String);
            v_Command.Fields.Add("RISTF_ADDRESS", arrRISTF[2], ItemType.String);
            v_Command.Fields.Add("RISTF_ADDNBR", arrRISTF[3], ItemType.String);
            v_Command.Fields.Add("RISTF_ADDCOMP", arrRISTF[4], ItemType.String);
            v_Command.Fields.Add("RISTF_DISTRICT", arrRISTF[5], ItemType.String);
            v_Command.Fields.Add("RISTF_CITY", arrRISTF[7], ItemType.String);
            v_Command.Fields.Add("RISTF_ZIP", arrRISTF[8], ItemType.String);
            v_Command.Fields.Add("DT_ID2", dtRécharge.Rows[0]["DT_ID2"], ItemType.Decimal);
            v_Command.Fields.Add("RISTF_DOCNBR2", dtRécharge.Rows[0]["RISTF_DOCNBR2"], ItemType.String);
            v_Command.Fields.Add("RISTF_EMAIL", dtRécharge.Rows[0]["RISTF_EMAIL"]);
            v_Command.Fields.Add("RISTF_TEL_AREACODE", dtRécharge.Rows[0]["RISTF_TEL_AREACODE"]);
            v_Command.Fields.Add("RISTF_TEL_NUMBER", dtRécharge.Rows[0]["RISTF_TEL_NUMBER"]);
            v_Command.Fields.Add("RISTF_GENDER", dtRécharge.Rows[0]["RISTF_GENDER"]);
            v_Command.Fields.Add("FG_ID", dtRécharge.Rows[0]["FG_ID"]);
            v_Command.Fields.Add("SC_ID", dtRécharge.Rows[0]["SC_ID"]);
            v_Command.Fields.Add("RISTF_STATUSGENERATIONCARD", dtRécharge.Rows[0]["RISTF_STATUSGENERATIONCARD"]);

            v_Command.Execute(pTransaction);
        }

        /// <summary>
        /// Lists the user's documents whose type has DT_DUPALLOWED = 'N' and is in pIDsDocument,
        /// ordered by type description. An empty list becomes "0", so the IN clause is never empty
        /// and matches only DT_ID 0. The int user id can only contain digits and a sign.
        /// </summary>
        public DataTable GetDocumentsByUserAndFilters(string pIDsDocument, int pIDUser)
        {
            if (string.IsNullOrEmpty(pIDsDocument))
                pIDsDocument = "0";
            string sql = "SELECT doc.DT_ID, doc.DT_DESC, userd.usrdoc_number AS DT_VALUE FROM USERDOCUMENTS userd INNER JOIN DOCUMENTTYPES doc ON doc.dt_id = userd.dt_id " +
            "WHERE userd.usr_id = {0} AND doc.DT_DUPALLOWED = 'N' AND doc.DT_ID IN ({1}) ORDER BY doc.DT_DESC";
            sql = string.Format(sql, pIDUser.ToString(), SanitizeIdList(pIDsDocument));
            SelectCommand sc = new SelectCommand(sql);
            return sc.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Scans ListofTypes and returns true at the first row whose UT_TYPE equals pUT_TYPE; an
        /// empty list gives false.
        /// </summary>
        public bool HasUserType(decimal pUT_TYPE)
        {
            foreach (DataRow dr in ListofTypes().Rows)
            {
                if (Convert.ToDecimal(dr["UT_TYPE"]) == pUT_TYPE)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// pIDUser is compared with rechargeinfostaffs.ri_id, not with a user id. Only active staff
        /// rows count, and a row yields up to two results, one per matching document type.
        /// </summary>
        public DataTable GetDocumentsByRechargeInfoAndFilters(string pIDsDocument, decimal pIDUser)
        {
            if (string.IsNullOrEmpty(pIDsDocument))
                pIDsDocument = "0";
            pIDsDocument = SanitizeIdList(pIDsDocument);
            // The first branch joins on the primary document type, the second on DT_ID2. Each
            // returns the document number that belongs to its own document type.
            string sql = @"SELECT doc.DT_ID,
                                      doc.DT_DESC,
                                      userd.ristf_docnbr AS DT_VALUE
                                 FROM rechargeinfostaffs userd
                                INNER JOIN DOCUMENTTYPES doc 
                                   ON doc.dt_id = userd.dt_id
                                WHERE userd.ri_id = {0}
                                  AND doc.DT_DUPALLOWED = 'N'
                                  AND doc.DT_ID IN ({1})
                                  AND userd.RISTF_STATUS = 'A'                                    
                                UNION ALL
                               SELECT doc.DT_ID,
                                      doc.DT_DESC,
                                      userd.ristf_docnbr2 AS DT_VALUE
                                 FROM rechargeinfostaffs userd
                                INNER JOIN DOCUMENTTYPES doc 
                                   ON doc.dt_id = userd.dt_id2
                                WHERE userd.ri_id = {2}
                                  AND doc.DT_DUPALLOWED = 'N'
                                  AND doc.DT_ID IN ({3})
                                  AND userd.RISTF_STATUS = 'A'";
            // The same id and sanitized list fill both branches of the UNION.
            sql = string.Format(sql, pIDUser.ToString(), pIDsDocument, pIDUser.ToString(), pIDsDocument);
            SelectCommand sc = new SelectCommand(sql);
            return sc.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Finds users by document number and type, left-joined to their active card of design
        /// pcdId and that card's applications whose AF_ID is in pafId. The result is one string
        /// with records separated by "|". Each record is "USR_ID;NAME;BIRTHDATE", then ";CARD" when
        /// a card exists, then ";count;[app;reg;end;...]" when applications exist. Two rows for
        /// user 7 with apps A and B, then user 8 without a card, give
        /// "7;N;D;C;2;[A;r1;e1;B;r2;e2]|8;M;D2".
        /// </summary>
        public static string GetUserByDocument(string pDocumentNumber, int pDocumentType, int pcdId, string pafId)
        {
            string sql = @"SELECT USERS.USR_ID,
                                      USERS.USR_NAME,
                                      USERS.USR_BIRTHDATE,
                                      CASE WHEN CXU.ISS_ID IS NULL THEN
                                        NULL
                                      ELSE
                                        FORMATCARD(CXU.ISS_ID, CXU.CD_ID, CXU.CRD_SNR)
                                      END AS CARD,
                                      APP.APP_ID,
                                      CXUXA.CRDUSRAPP_REGDATE,
                                      CXUXA.CRDUSRAPP_VALENDDATE          
                                 FROM USERS
                                INNER JOIN USERDOCUMENTS UD 
                                   ON USERS.USR_ID = UD.USR_ID                                
                                LEFT JOIN CARDSXUSERS CXU 
                                   ON USERS.USR_ID = CXU.USR_ID                                  
                                  AND CXU.CD_ID = {2}
                                  AND CXU.CRDUSR_STATUS = 'A'
                                 LEFT JOIN CARDSXUSERSXAPPLICATIONS CXUXA 
                                   ON CXU.USR_ID = CXUXA.USR_ID   
                                  AND CXU.ISS_ID = CXUXA.ISS_ID
                                  AND CXU.CD_ID = CXUXA.CD_ID
                                  AND CXU.CRD_SNR = CXUXA.CRD_SNR
                                  AND CXU.CI_ID = CXUXA.CI_ID
                                 LEFT JOIN APPLICATIONS APP
                                   ON CXUXA.APP_ID = APP.APP_ID
                                  AND CXUXA.APP_ISS_ID = APP.ISS_ID
                                  AND APP.AF_ID IN ({3})
                                WHERE UD.USRDOC_NUMBER = >>USRDOC_NUMBER
                                  AND UD.DT_ID = {1}
                             ORDER BY USERS.USR_ID,
                                      USERS.USR_NAME,
                                      USERS.USR_BIRTHDATE,
                                      CARD";
            // {0} does not occur in the SQL text, so pDocumentNumber is not inserted by Format;
            // the number reaches the query only through the bound >>USRDOC_NUMBER.
            sql = string.Format(sql, pDocumentNumber, pDocumentType, pcdId, SanitizeIdList(pafId));
            SelectCommand sc = new SelectCommand(sql);
            sc.Fields.Add("USRDOC_NUMBER", pDocumentNumber, ItemType.String);
            DataTable dt = sc.ReturnData(DataBase.Instance.CreateDatabase());

            StringBuilder strRetorno = new StringBuilder();
            StringBuilder strRow;
            string lastStrRow = string.Empty;
            string rowStr;
            List<CrdApplications> cardApps = new List<CrdApplications>();
            CrdApplications crdApp,crdAppaux;

            // Rows with the same user and card string are grouped. The ORDER BY keeps them
            // adjacent, so a group ends when the string changes.
            foreach (DataRow row in dt.Rows)
            {
                strRow = new StringBuilder();

                strRow.Append(row["USR_ID"].ToString());
                strRow.Append(";" + row["USR_NAME"].ToString());
                strRow.Append(";" + row["USR_BIRTHDATE"].ToString());

                if (!string.IsNullOrEmpty(row["CARD"].ToString()))
                    strRow.Append(";" + row["CARD"].ToString());

                rowStr = strRow.ToString();
                // When the string changes, the previous group is written out; on the first row
                // lastStrRow is empty, so nothing is written.
                if (!string.IsNullOrEmpty(lastStrRow) && rowStr != lastStrRow)
                {
                    if (!string.IsNullOrEmpty(strRetorno.ToString()))
                        strRetorno.Append("|");

                    strRetorno.Append(lastStrRow);
                    if (cardApps.Count > 0)
                    {
                        strRetorno.Append(";" + cardApps.Count + ";[");
                        foreach (CrdApplications crdApps in cardApps)
                        {
                            crdAppaux = crdApps;
                            strRetorno.Append(crdAppaux.AppId);
                            strRetorno.Append(";" + crdAppaux.ValStaDate);
                            strRetorno.Append(";" + crdAppaux.ValEndDate);

                            // A ';' follows each application except the last one in the list.
                            if(cardApps.LastIndexOf(crdAppaux) != (cardApps.Count-1))
                            {
                                strRetorno.Append(";");
                            }
                        }
                        strRetorno.Append("]");
                    }

                    cardApps = new List<CrdApplications>();
                }

                // Rows without an APP_ID add nothing, so a group with no applications gets no
                // count or bracket section.
                if (!string.IsNullOrEmpty(row["APP_ID"].ToString()))
                {
                    crdApp = new CrdApplications();
                    crdApp.AppId = row["APP_ID"].ToString();
                    crdApp.ValStaDate = row["CRDUSRAPP_REGDATE"].ToString();
                    crdApp.ValEndDate = row["CRDUSRAPP_VALENDDATE"].ToString();

                    cardApps.Add(crdApp);
                }

                lastStrRow = rowStr;
            }

            // Writes out the last group, which the loop never flushes; an empty result set returns
            // "".
            if (!string.IsNullOrEmpty(lastStrRow))
            {
                if (!string.IsNullOrEmpty(strRetorno.ToString()))
                    strRetorno.Append("|");

                strRetorno.Append(lastStrRow);
                if (cardApps.Count > 0)
                {
                    strRetorno.Append(";" + cardApps.Count + ";[");
                    foreach (CrdApplications crdApps in cardApps)
                    {
                        crdAppaux = crdApps;
                        strRetorno.Append(crdAppaux.AppId);
                        strRetorno.Append(";" + crdAppaux.ValStaDate);
                        strRetorno.Append(";" + crdAppaux.ValEndDate);

                        if (cardApps.LastIndexOf(crdAppaux) != (cardApps.Count - 1))
                        {
                            strRetorno.Append(";");
                        }
                    }
                    strRetorno.Append("]");
                }

                cardApps = new List<CrdApplications>();
            }

            return strRetorno.ToString();
        }

        /// <summary>
        /// Keeps only the comma-separated entries that parse as integers under the invariant
        /// culture, rewritten in invariant form, and joins them with commas. Surrounding whitespace
        /// and a sign are allowed, but decimal points and thousands separators are not. " 3,
        /// x,-2,4.5,007" becomes "3,-2,7", and null, empty or all-invalid input becomes "".
        /// </summary>
        private static string SanitizeIdList(string pIds)
        {
            var v_Ids = new List<string>();
            if (!string.IsNullOrEmpty(pIds))
            {
                foreach (var v_Id in pIds.Split(','))
                {
                    decimal v_Value;
                    if (decimal.TryParse(v_Id.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v_Value))
                        v_Ids.Add(v_Value.ToString(CultureInfo.InvariantCulture));
                }
            }
            return string.Join(",", v_Ids);
        }
	}
}
