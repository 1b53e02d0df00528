/*
 * Handles a user's types and linked records in the database: it registers users loaded from
 * recharge data, adds, reactivates and inactivates user types, links users to apartments, and
 * checks documents and e-mails. Each query method follows the same steps. It builds a SqlQuery on
 * a new database, creates its parameters from that query's database, adds them, calls ParseQuery
 * and then reads a scalar. The write methods either take a caller's Transaction or open their own,
 * and commit only the one they opened. Most instance methods read the current user's USR_ID, so
 * that field must be set, for example by Build, before they are called.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Reflection;
using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;


using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    public partial class User : Base.Object
    {
        #region Methods

        /// <summary>
        /// Armazena os dados de usuario vindos da carga do RDV na rodoviaria.
        /// </summary>
        /// <param name="rechargeinfo"></param>
        public void Add(RechargeInfo rechargeinfo)
        {
            // A single transaction covers all three inserts below, so a user row is never left
            // without its document and type rows.
            Transaction trans = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                // The same upper-cased value fills the REGUSER column of each of the three rows
                // written here.
                string CON_UserTypeRecharge = "VTWEB";
                // The new key is taken once and reused as USR_ID in USERS, USERDOCUMENTS and
                // USERSXUSERTYPES, which links the three rows.
                decimal USR_ID2 = DataBase.Max.NextValue("USERS", "USR_ID");
                InsertCommand insert = new InsertCommand("USERS");
                insert.Fields.Add("USR_ID", USR_ID2, ItemType.Decimal);
                insert.Fields.Add("USR_NAME", rechargeinfo.RISTF_NAME, ItemType.String);
                insert.Fields.Add("USR_BIRTHDATE", rechargeinfo.RISTF_BIRTHDATE, ItemType.Date);
                insert.Fields.Add("USR_NAMEMOTHER", rechargeinfo.RISTF_NAMEMOTHER, ItemType.String);
                insert.Fields.Add("USR_STATUS", "A", ItemType.String);
                insert.Fields.Add("USR_REGDATE", DateTime.Now, ItemType.Date);
                insert.Fields.Add("USR_REGUSER", CON_UserTypeRecharge.ToUpper(), ItemType.String);
                // FG_ID and SC_ID are nullable, so each column is written only when it has a value
                // and is otherwise left out of the insert.
                if (rechargeinfo.FG_ID.HasValue) insert.Fields.Add("FG_ID", rechargeinfo.FG_ID.Value);
                if (rechargeinfo.SC_ID.HasValue) insert.Fields.Add("SC_ID", rechargeinfo.SC_ID.Value);
                insert.Execute(trans);

                // The variable is reused for the next table; the USERS insert has already run
                // inside the transaction, so the new USR_ID exists before its document row refers
                // to it.
                insert = new InsertCommand("USERDOCUMENTS");
                // The document type enum is stored by its integer value in DT_ID.
                insert.Fields.Add("DT_ID", (int)rechargeinfo.documentType, ItemType.Decimal);
                insert.Fields.Add("USR_ID", USR_ID2, ItemType.Decimal);
                // This is the user's first document, so its sequence number is fixed at 1.
                insert.Fields.Add("USRDOC_SEQNBR", 1, ItemType.Decimal);
                insert.Fields.Add("USRDOC_NUMBER", rechargeinfo.RISTF_DOCNBR, ItemType.String);
                insert.Fields.Add("USRDOC_STATUS", "A", ItemType.String);
                insert.Fields.Add("USRDOC_REGDATE", DateTime.Now, ItemType.Date);
                insert.Fields.Add("USRDOC_REGUSER", CON_UserTypeRecharge.ToUpper(), ItemType.String);
                insert.Execute(trans);

                // The third insert links the new user to a user type, again as sequence 1.
                insert = new InsertCommand("USERSXUSERTYPES");
                insert.Fields.Add("USR_ID", USR_ID2, ItemType.Decimal);
                // The type code is fixed here rather than read from rechargeinfo.
                insert.Fields.Add("UT_ID", 5, ItemType.Decimal);
                insert.Fields.Add("USRUT_SEQNBR", 1, ItemType.Decimal);
                insert.Fields.Add("USRUT_STATUS", "A", ItemType.String);
                insert.Fields.Add("USRUT_REGDATE", DateTime.Now, ItemType.Date);
                insert.Fields.Add("USRUT_REGUSER", CON_UserTypeRecharge.ToUpper(), ItemType.String);
                insert.Execute(trans);

                // Commit runs only after all three inserts succeed; any exception before it lands
                // in the catch below.
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Rolling back undoes every insert already made, then the error is wrapped with
                // the original as its inner exception.
                trans.Rollback();
                throw new Exception("Erro ao inserir uma Usuário a partir de um RechargeInfo", ex);
            }
        }

        /// <summary>
        /// Valida se o nº de documento básico ({R,N}-{G,F}) já esta cadastrado na tabela
        /// </summary>
        /// <param name="pStrDocument"></param>
        /// <returns></returns>
        public bool ValidateDocument(string pStrDocument)
        {
            try
            {
                // Each call opens its own database rather than joining a transaction, so the check
                // does not see rows written in a caller's uncommitted transaction.
                SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTUSERDOCUMENTS);

                IDataParameter parameter = sql.DataBase.CreateParameter();
                IDataParameter parameter2 = sql.DataBase.CreateParameter();

                parameter.DbType = DbType.String;
                parameter.ParameterName = "USRDOC_NUMBER";
                parameter.Value = pStrDocument;

                parameter2.DbType = DbType.Decimal;
                parameter2.ParameterName = "USR_ID";
                // The search is scoped by the current user's USR_ID, so this field must be set
                // before the call.
                parameter2.Value = USR_ID;

                sql.Parameters.Add(parameter);
                sql.Parameters.Add(parameter2);

                // As in the other query methods here, the parameters are added before ParseQuery
                // so that it can replace the named arguments in the query text.
                sql.ParseQuery();
                object result = sql.ExecuteScalar();

                // A zero scalar means no matching row was counted, and the method then reports the
                // document as valid, i.e. free to use; any other count gives false. For example, a
                // count of 2 returns false.
                if (Convert.ToInt32(result) == 0) return true;
                else return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na validação do documento", ex);
            }
        }


        /// <summary>
        /// Valida se o nº de documento básico ({R,N}-{G,F}) já esta cadastrado na tabela
        /// </summary>
        /// <param name="pStrDocument"></param>
        /// <param name="pDt_id"></param>
        /// <returns></returns>
        public bool ValidateDocument(string pStrDocument, decimal pDt_id)
        {
            try
            {
                // This overload differs only in its query constant and an extra DT_ID parameter,
                // which narrows the check to one document type.
                SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTUSERDOCUMENTS2);

                IDataParameter parameter = sql.DataBase.CreateParameter();
                IDataParameter parameter2 = sql.DataBase.CreateParameter();
                IDataParameter parameter3 = sql.DataBase.CreateParameter();

                parameter.DbType = DbType.String;
                parameter.ParameterName = "USRDOC_NUMBER";
                parameter.Value = pStrDocument;

                parameter2.DbType = DbType.Decimal;
                parameter2.ParameterName = "USR_ID";
                parameter2.Value = USR_ID;

                parameter3.DbType = DbType.Decimal;
                parameter3.ParameterName = "DT_ID";
                // The decimal document type is passed through unchanged as the DT_ID parameter.
                parameter3.Value = pDt_id;

                sql.Parameters.Add(parameter);
                sql.Parameters.Add(parameter2);
                sql.Parameters.Add(parameter3);

                sql.ParseQuery();
                object result = sql.ExecuteScalar();

                // The return follows the same rule as the overload above: a count of 0 gives true.
                if (Convert.ToInt32(result) == 0) return true;
                else return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na validação do documento", ex);
            }
        }

        /// <summary>
        /// Valida se o nº de documento básico esta cadastrado na tabela
        /// </summary>
        /// <param name="pStrDocument">Document</param>
        /// <param name="pType">Tipo</param>
        /// <returns></returns>
        public bool HasDocument(string pStrDocument, decimal pType)
        {
            try
            {
                // The parameters match the two-argument ValidateDocument, but the test is
                // inverted: this method answers whether the document exists, not whether it is
                // free.
                SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTUSERDOCUMENTS3);

                IDataParameter parameter = sql.DataBase.CreateParameter();
                IDataParameter parameter2 = sql.DataBase.CreateParameter();
                IDataParameter parameter3 = sql.DataBase.CreateParameter();

                parameter.DbType = DbType.String;
                parameter.ParameterName = "USRDOC_NUMBER";
                parameter.Value = pStrDocument;

                parameter2.DbType = DbType.Decimal;
                parameter2.ParameterName = "USR_ID";
                parameter2.Value = USR_ID;

                parameter3.DbType = DbType.Decimal;
                parameter3.ParameterName = "DT_ID";
                parameter3.Value = pType;

                sql.Parameters.Add(parameter);
                sql.Parameters.Add(parameter2);
                sql.Parameters.Add(parameter3);

                sql.ParseQuery();
                object result = sql.ExecuteScalar();

                // This returns true when the count is not zero, meaning the document is
                // registered for the user.
                if (Convert.ToInt32(result) != 0) return true;
                else return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na validação do documento", ex);
            }
        }

        /// <summary>
        /// Valida se o email está contido na base para o usuário
        /// </summary>
        /// <param name="pStrEmail">email</param>
        /// <returns></returns>
        public bool HasEmail(string pStrEmail)
        {
            try
            {
                // Uses the same pattern as HasDocument, with the e-mail account and USR_ID as its
                // parameters.
                SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTUSEREMAILS);

                IDataParameter parameter = sql.DataBase.CreateParameter();
                IDataParameter parameter2 = sql.DataBase.CreateParameter();

                parameter.DbType = DbType.String;
                parameter.ParameterName = "USREM_ACCOUNT";
                parameter.Value = pStrEmail;

                parameter2.DbType = DbType.Decimal;
                parameter2.ParameterName = "USR_ID";
                // USR_ID is sent as a decimal parameter, like the other user-scoped queries in
                // this class.
                parameter2.Value = USR_ID;

                sql.Parameters.Add(parameter);
                sql.Parameters.Add(parameter2);

                sql.ParseQuery();
                object result = sql.ExecuteScalar();

                // This returns true when the query counts at least one matching e-mail account.
                if (Convert.ToInt32(result) != 0) return true;
                else return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na validação do documento", ex);
            }
        }

        /// <summary>
        /// Valida se um email já esta cadastrado na tabela
        /// </summary>
        /// <param name="pStrEmail">email</param>
        /// <returns></returns>
        public bool ValidateEmail(string pStrEmail)
        {
            try
            {
                // The mirror of HasEmail: this method answers true when no match is counted, so
                // that a new e-mail may be registered.
                SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYVALIDATEEMAIL);

                IDataParameter parameter = sql.DataBase.CreateParameter();
                IDataParameter parameter2 = sql.DataBase.CreateParameter();

                // set the parameters
                parameter.DbType = DbType.String;
                parameter.ParameterName = "USREM_ACCOUNT";
                parameter.Value = pStrEmail;

                parameter2.DbType = DbType.Decimal;
                parameter2.ParameterName = "USR_ID";
                parameter2.Value = USR_ID;

                // add to query pattern
                sql.Parameters.Add(parameter);
                sql.Parameters.Add(parameter2);

                // parse query to change arguments
                sql.ParseQuery();
                object result = sql.ExecuteScalar();


                // A count of 0 means the account was not found and the e-mail is accepted; for
                // example, a count of 1 returns false.
                if (Convert.ToInt32(result) == 0) return true;
                else return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na validação do email", ex);
            }
        }

        /// <summary>
        /// Recupera o número do próximo email
        /// </summary>
        /// <returns>Número</returns>
        public int NextNumberofEmail()
        {
            try
            {
                // Only USR_ID is passed; the scalar read back is the base for the next e-mail
                // number.
                SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTNEXTNUMBEROFEMAIL);

                // prepair all input variables
                IDataParameter parameter = sql.DataBase.CreateParameter();
                parameter.DbType = DbType.Decimal;
                parameter.ParameterName = "USR_ID";
                parameter.Value = USR_ID;

                // add to query pattern
                sql.Parameters.Add(parameter);

                // parse query to change arguments
                sql.ParseQuery();
                object result = sql.ExecuteScalar();

                // Both branches give the scalar plus one: 0 gives 1, and 3 gives 4.
                // Convert.ToInt32 turns a null reference into 0, so that case also gives 1.
                if (Convert.ToInt32(result) == 0) return 1;
                else return (Convert.ToInt32(result) + 1);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na validação do documento", ex);
            }
        }

        /// <summary>
        /// Remove o tipo de usuário e suas características referentes
        /// </summary>
        /// <param name="pUT_ID"></param>
        public void RemoveType(decimal pUT_ID)
        {
            // Inactivation is done in two separate updates, each on its own new database
            // connection and outside any transaction. The first marks the user-to-type link as
            // 'I'.
            UpdateCommand update = new UpdateCommand("USERSXUSERTYPES");

            update.Fields.Add("USRUT_STATUS", "I", ItemType.String);
            // The '<<' markers name the condition values added on the next lines.
            update.Condition = "WHERE USR_ID = <<USR_ID AND UT_ID = <<UT_ID";
            update.Conditions.Add("USR_ID", USR_ID, ItemType.Decimal);
            update.Conditions.Add("UT_ID", pUT_ID, ItemType.Decimal);
            update.Execute(DataBase.Instance.CreateDatabase());


            // The second step looks up a code for the type being removed; that code chooses the
            // table whose row must also be set to inactive.
            SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTREMOVETYPE);
            IDataParameter parameter = sql.DataBase.CreateParameter();
            parameter.DbType = DbType.Decimal;
            parameter.ParameterName = "USERTYPESUT_ID";
            parameter.Value = pUT_ID;
            sql.Parameters.Add(parameter);

            sql.ParseQuery();
            // The scalar is converted to decimal and compared against the codes 1 to 7 below.
            decimal type = Convert.ToDecimal(sql.ExecuteScalar());
            string table = string.Empty;
            string key = string.Empty;
            string prefix = string.Empty;
            string customizedWhere = string.Empty;

            // Each branch sets the table, its key name and the column prefix; the prefix builds
            // the status column name, so "EY" gives EY_STATUS.
            if (type == 3)
            {
                table = "ELDERLIES";
                key = "EY_ID";
                prefix = "EY";
            }
            else if (type == 4)
            {
                table = "HANDICAPPED";
                key = "HC_ID";
                prefix = "HC";
            }
            else if (type == 5)
            {
                table = "RECHARGEINFO";
                key = "RI_ID";
                prefix = "RI";
                // RECHARGEINFO rows are further filtered by UT_ID, so removing one type leaves
                // rows for the other type that shares this table untouched. The filter appends the
                // decimal value directly into the condition text.
                customizedWhere = " AND UT_ID = " + pUT_ID;
            }
            else if (type == 6)
            {
                // Codes 5 and 6 share the RECHARGEINFO table and use the same UT_ID filter.
                table = "RECHARGEINFO";
                key = "RI_ID";
                prefix = "RI";
                customizedWhere = " AND UT_ID = " + pUT_ID;
            }
            else if (type == 2)
            {
                table = "STUDENTS";
                key = "STU_ID";
                prefix = "STU";
            }
            else if (type == 1)
            {
                table = "PERSONNEL";
                key = "PRS_ID";
                prefix = "PRS";
            }
            else if (type == 7)
            {
                table = "SYSTEMUSERS";
                key = "SU_ID";
                prefix = "SU";
            }

            // The update uses the table chosen above and sets its prefixed status column to 'I'
            // for this user's rows.
            UpdateCommand update2 = new UpdateCommand(table);

            update2.Fields.Add(prefix + "_STATUS", "I", ItemType.String);
            // customizedWhere is empty except for codes 5 and 6, so for the other codes the update
            // covers all of the user's rows in that table.
            update2.Condition = "WHERE USR_ID = <<USR_ID" + customizedWhere;
            update2.Conditions.Add("USR_ID", USR_ID, ItemType.Decimal);
            update2.Execute(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Adiciona um tipo de usuário e inicializa as características referentes
        /// </summary>
        /// <param name="pUT_ID">Código do tipo</param>
        /// <returns>Código da Sequencia</returns>
        public decimal AddType(decimal pUT_ID)
        {
            // Passing null makes the main overload open, commit and roll back its own transaction.
            return AddType(pUT_ID, null);
        }

        /// <summary>
        /// Adiciona um tipo de usuário e inicializa as características referentes
        /// </summary>
        /// <param name="pUT_ID">Código do tipo</param>
        /// <param name="pTransaction">Transação</param>
        /// <returns>Código da Sequencia</returns>
        public decimal AddType(decimal pUT_ID, Transaction pTransaction)
        {
            // A non-default REGDATE on this object is used as the registration date instead of the
            // current time.
            DateTime strDateTimeNow = DateTime.Now;
            if (REGDATE != DateTime.MinValue) strDateTimeNow = REGDATE;

            // The flag stays true when the caller supplies a transaction, so the commit is left to
            // the caller. It is set to false only when the transaction is created here, and in
            // that case this method commits it.
            bool commitLocalmente = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                commitLocalmente = false;
            }

            try
            {
                // The lookup runs inside the same transaction as the write, so it sees rows the
                // caller has written but not yet committed.
                SqlQuery sql = new SqlQuery(pTransaction, QUERYSELECTUSERSXUSERTYPES);
                IDataParameter parameter = sql.DataBase.CreateParameter();
                IDataParameter parameter2 = sql.DataBase.CreateParameter();
                parameter.DbType = DbType.Decimal;
                parameter.ParameterName = "USR_ID";
                parameter.Value = USR_ID;
                parameter2.DbType = DbType.Decimal;
                parameter2.ParameterName = "UT_ID";
                parameter2.Value = pUT_ID;
                sql.Parameters.Add(parameter);
                sql.Parameters.Add(parameter2);
                sql.ParseQuery();
                object result = sql.ExecuteScalar();

                decimal StrSeq = 0;
                // A scalar of "0" means the user has no row for this type yet, so a new row is
                // inserted; otherwise the existing row is reactivated.
                if (result.ToString() == "0")
                {
                    List<DBItem> lst = new List<DBItem>();
                    lst.Add(new DBItem("USR_ID", USR_ID));
                    // The next sequence number is computed within this user's rows only (filtered
                    // by USR_ID), so each user's USRUT_SEQNBR values form their own series.
                    StrSeq = Max.NextValue("USERSXUSERTYPES", "USRUT_SEQNBR", pTransaction, lst);

                    InsertCommand insert = new InsertCommand("USERSXUSERTYPES");
                    insert.Fields.Add("USR_ID", USR_ID, ItemType.Decimal);
                    insert.Fields.Add("UT_ID", pUT_ID, ItemType.Decimal);
                    insert.Fields.Add("USRUT_SEQNBR", StrSeq, ItemType.Decimal);
                    insert.Fields.Add("USRUT_STATUS", "A");
                    insert.Fields.Add("USRUT_REGDATE", strDateTimeNow, ItemType.Date);
                    insert.Fields.Add("USRUT_REGUSER", USR_REGUSER.ToUpper());
                    insert.Execute(pTransaction);
                }
                else
                {
                    // When the row already exists it is set back to 'A' and keeps its original
                    // sequence number.
                    UpdateCommand update = new UpdateCommand("USERSXUSERTYPES");
                    update.Fields.Add("USRUT_STATUS", "A");
                    update.Condition = "WHERE USR_ID = <<USR_ID AND UT_ID = <<UT_ID";
                    update.Conditions.Add("USR_ID", USR_ID, ItemType.Decimal);
                    update.Conditions.Add("UT_ID", pUT_ID, ItemType.Decimal);
                    update.Execute(pTransaction);

                    // The second query reads back the existing sequence number so that both
                    // branches return the USRUT_SEQNBR of the row.
                    SqlQuery sql2 = new SqlQuery(pTransaction, QUERYSELECTUSERSXUSERTYPES2);
                    IDataParameter parameter3 = sql.DataBase.CreateParameter();
                    IDataParameter parameter4 = sql.DataBase.CreateParameter();
                    parameter3.DbType = DbType.Decimal;
                    parameter3.ParameterName = "USR_ID";
                    parameter3.Value = USR_ID;
                    parameter4.DbType = DbType.Decimal;
                    parameter4.ParameterName = "UT_ID";
                    parameter4.Value = pUT_ID;
                    sql2.Parameters.Add(parameter3);
                    sql2.Parameters.Add(parameter4);
                    sql2.ParseQuery();
                    // StrSeq is then either the new number from Max.NextValue or the number stored
                    // on the existing row.
                    StrSeq = Convert.ToDecimal(sql2.ExecuteScalar());
                }

                // The commit happens only when this method created the transaction.
                if (!commitLocalmente) pTransaction.Commit();

                return StrSeq;
            }
            catch (Exception ex)
            {
                // The rollback is applied to pTransaction whether it was created here or supplied
                // by the caller.
                pTransaction.Rollback();
                throw new Exception("Erro ao inserir um tipo de usuário", ex);
            }
        }


        public decimal addApartment(decimal pAP_ID, decimal pFREIGHTENABLED, decimal pType)
        {
            // Passing null makes the method manage its own transaction, as AddType does.
            return addApartment(pAP_ID, pFREIGHTENABLED, pType, null);
        }

        public decimal addApartment(decimal pAP_ID, decimal pFREIGHTENABLED, decimal pType, Transaction pTransaction)
        {
            // The registration date and transaction handling follow the same rules as AddType.
            DateTime strDateTimeNow = DateTime.Now;
            if (REGDATE != DateTime.MinValue) strDateTimeNow = REGDATE;

            bool commitLocalmente = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                commitLocalmente = false;
            }


            try
            {
                // A new AU_ID is drawn within the transaction and returned, so the caller can
                // refer to the new link row.
                decimal AU_ID = Max.NextValue("APARTMENTUSERS", "AU_ID", pTransaction);

                InsertCommand insert = new InsertCommand("APARTMENTUSERS");
                insert.Fields.Add("AU_ID", AU_ID, ItemType.Decimal);
                insert.Fields.Add("AP_ID", pAP_ID, ItemType.Decimal);
                insert.Fields.Add("USR_ID", USR_ID, ItemType.Decimal);
                insert.Fields.Add("SELTEFEN_ID", pType, ItemType.Decimal);
                // The freight flag is stored as given, with no ItemType, while the type argument
                // is written to SELTEFEN_ID.
                insert.Fields.Add("AU_FREIGHTENABLED", pFREIGHTENABLED);
                insert.Fields.Add("AU_STATUS", "A");
                insert.Fields.Add("AU_REGDATE", strDateTimeNow, ItemType.Date);
                insert.Fields.Add("AU_REGUSER", USR_REGUSER.ToUpper());
                insert.Execute(pTransaction);

                // The commit is left to the caller when a transaction was supplied.
                if (!commitLocalmente) pTransaction.Commit();
                
                return AU_ID;
            }
            catch (Exception ex)
            {
                // Any failure rolls back the transaction in use, and the original error is kept as
                // the inner exception.
                pTransaction.Rollback();
                throw new Exception("Erro ao inserir um apartamento", ex);
            }
        }


        /// <summary>
        /// Adiciona um tipo de usuário e inicializa as características referentes
        /// </summary>
        /// <param name="pUT_ID">Código do tipo</param>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pUSRUT_SEQNBR">Código da Sequencia</param>
        public decimal AddType(decimal pUT_ID, Transaction pTransaction, decimal pUSRUT_SEQNBR)
        {
            DateTime strDateTimeNow = DateTime.Now;
            if (REGDATE != DateTime.MinValue) strDateTimeNow = REGDATE;

            bool commitLocalmente = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                commitLocalmente = false;
            }


            try
            {
                // This overload checks for the row with a SelectCommand and the same
                // QUERYSELECTUSERSXUSERTYPES query that the other overload runs through SqlQuery.
                SelectCommand selectIfExistTypeForUser = new SelectCommand(QUERYSELECTUSERSXUSERTYPES);
                selectIfExistTypeForUser.Fields.Add("USR_ID", USR_ID);
                selectIfExistTypeForUser.Fields.Add("UT_ID", pUT_ID);

                // Save the value that user exists on base
                decimal ResultQuery = Convert.ToDecimal(selectIfExistTypeForUser.ReturnScalar(pTransaction));

                // Verify if the user type exists
                if (ResultQuery == 0)
                {
                    // The caller supplies the sequence number, so no Max.NextValue lookup is done
                    // here.
                    InsertCommand insert = new InsertCommand("USERSXUSERTYPES");
                    insert.Fields.Add("USR_ID", USR_ID, ItemType.Decimal);
                    insert.Fields.Add("UT_ID", pUT_ID, ItemType.Decimal);
                    insert.Fields.Add("USRUT_SEQNBR", pUSRUT_SEQNBR, ItemType.Decimal);
                    insert.Fields.Add("USRUT_STATUS", "A");
                    insert.Fields.Add("USRUT_REGDATE", strDateTimeNow, ItemType.Date);
                    insert.Fields.Add("USRUT_REGUSER", USR_REGUSER.ToUpper());
                    insert.Execute(pTransaction);
                }
                else
                {
                    // The reactivation updates only the status; the row keeps its stored
                    // USRUT_SEQNBR, and that value is not read back.
                    UpdateCommand update = new UpdateCommand("USERSXUSERTYPES");
                    update.Fields.Add("USRUT_STATUS", "A");
                    update.Condition = "WHERE USR_ID = <<USR_ID AND UT_ID = <<UT_ID";
                    update.Conditions.Add("USR_ID", USR_ID, ItemType.Decimal);
                    update.Conditions.Add("UT_ID", pUT_ID, ItemType.Decimal);
                    update.Execute(pTransaction);
                }

                if (!commitLocalmente) pTransaction.Commit();

                // The method returns the sequence number the caller passed in, whether a row was
                // inserted or reactivated.
                return pUSRUT_SEQNBR;
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();
                throw new Exception("Erro ao inserir um tipo de usuário", ex);
            }
        }

        /// <summary>
        /// Retorna o data table contendo todos os tipos de um usuario
        /// </summary>
        /// <returns></returns>
        public DataTable ListofTypes()
        {
            // USR_ID is added only when the shared parameter list is empty, so any parameters
            // already in the list are used unchanged.
            if (gProperties_List_Parameters.Count == 0)
                gProperties_List_Parameters.Add("USR_ID", USR_ID);

            // The data comes from the CONST_UserType query, filtered by the shared parameter list.
            return ReturnData.ReturnDataTable(CONST_UserType, gProperties_List_Parameters);
        }

        /// <summary>
        /// Exclui todos os tipos de um usuario
        /// </summary>
        public void CleanTypes()
        {
            try
            {
                // One statement covers all of the user's types, scoped by USR_ID, and runs on a
                // new connection outside any transaction.
                SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), DELETEQUERY);
                IDataParameter parameter = sql.DataBase.CreateParameter();

                parameter.ParameterName = "USR_ID";
                parameter.DbType = DbType.Decimal;
                parameter.Value = USR_ID;

                sql.Parameters.Add(parameter);

                sql.ParseQuery();
                // ExecuteNonQuery is used because no result is read back.
                sql.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao limpar os dados de tipos de usuários", ex);
            }
        }

        public static bool ExistsUserType(decimal pUSR_ID, InsertCardType pCardType)
        {
            try
            {
                string cmd = string.Empty;
                string status = string.Empty;

                // The card type selects the table name and its status column, which are then
                // placed into the query text. The table names carry surrounding spaces so they fit
                // into the formatted SQL.
                if (pCardType == InsertCardType.Elders)
                {
                    cmd = " ELDERLIES ";
                    status = "EY_STATUS";
                }
                else if (pCardType == InsertCardType.Handicapped)
                {
                    cmd = " HANDICAPPED ";
                    status = "HC_STATUS";
                }
                else if (pCardType == InsertCardType.RechargeInfo)
                {
                    cmd = " RECHARGEINFO ";
                    status = "RI_STATUS";
                }
                else if (pCardType == InsertCardType.Student || pCardType == InsertCardType.Professor)
                {
                    // Student and Professor cards both map to the STUDENTS table.
                    cmd = " STUDENTS ";
                    status = "STU_STATUS";
                }
                else if (pCardType == InsertCardType.Personnel)
                {
                    cmd = " PERSONNEL ";
                    status = "PRS_STATUS";
                }
                else if (pCardType == InsertCardType.SystemUser)
                {
                    cmd = " SYSTEMUSERS ";
                    status = "SU_STATUS";
                }

                // string.Format fills the two placeholders of QUERYSELECTGEN with the table and
                // status column chosen above; USR_ID is still passed as a parameter.
                SqlQuery sql = new SqlQuery(DataBase.Instance.CreateDatabase(), string.Format(QUERYSELECTGEN,cmd,status));

                // prepair all input variables
                IDataParameter parameter = sql.DataBase.CreateParameter();
                parameter.DbType = DbType.Decimal;
                parameter.ParameterName = "USR_ID";
                parameter.Value = pUSR_ID;

                // add to query pattern
                sql.Parameters.Add(parameter);

                // parse query to change arguments
                sql.ParseQuery();
                object result = sql.ExecuteScalar();
                // The scalar is compared as text, so "0" gives false and any other value gives
                // true.
                if (result.ToString() == "0") 
                    return false;
                else 
                    return true;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao verificar a existencia de um usuário", ex);
            }
        }
        #endregion

        #region Build
        /// <summary>
        /// Constrói o objeto
        /// </summary>
        /// <param name="pUSR_ID"></param>
        /// <param name="pUSR_NAME"></param>
        /// <param name="pUSR_GENDER"></param>
        /// <param name="pUSR_BIRTHDATE"></param>
        /// <param name="pUSR_NAMEMOTHER"></param>
        /// <param name="pUSR_COMMENT"></param>
        /// <param name="pUSR_PERSONALGAIN"></param>
        /// <param name="pUSR_FAMILYGAIN"></param>
        /// <param name="pUSR_STATUS"></param>
        /// <param name="pUSR_REGUSER"></param>
        /// <param name="pCS_ID"></param>
        /// <param name="pNAT_ID"></param>
        /// <param name="pUSR_USERDATE"></param>
        /// <param name="pUSR_USERCAD"></param>
        /// <param name="pFG_ID"></param>
        /// <param name="pSC_ID"></param>
        public void Build(decimal pUSR_ID, string pUSR_NAME, object pUSR_GENDER, object pUSR_BIRTHDATE, object pUSR_NAMEMOTHER,
                            object pUSR_COMMENT, object pUSR_PERSONALGAIN, object pUSR_FAMILYGAIN,  string pUSR_STATUS,
                            string pUSR_REGUSER,  object pCS_ID, object pNAT_ID, object pUSR_USERDATE,  object pUSR_USERCAD, 
                            object pFG_ID, object pSC_ID)
        {
           // Build fills the properties from raw database values; each DBNull becomes a default:
           // "" for text, 0 for numbers and DateTime.MinValue for dates.
           USR_ID = pUSR_ID;
           USR_NAME = pUSR_NAME;
           USR_GENDER = (pUSR_GENDER == System.DBNull.Value ? "" : pUSR_GENDER.ToString());
           USR_BIRTHDATE = (pUSR_BIRTHDATE == System.DBNull.Value ? DateTime.MinValue : (DateTime)pUSR_BIRTHDATE);
           USR_NAMEMOTHER = (pUSR_NAMEMOTHER == System.DBNull.Value ? "" : pUSR_NAMEMOTHER.ToString());
           USR_COMMENT =  (pUSR_COMMENT == System.DBNull.Value ? "" : pUSR_COMMENT.ToString());         
           USR_PERSONALGAIN = (pUSR_PERSONALGAIN == System.DBNull.Value ? (decimal)0 : (decimal)pUSR_PERSONALGAIN);
           USR_FAMILYGAIN = (pUSR_FAMILYGAIN == System.DBNull.Value ? (decimal)0 : (decimal)pUSR_FAMILYGAIN);         
           // The status string is converted to a single char and cast to the enum, so it must be
           // exactly one character long.
           USR_STATUS = (UserStatusType)Convert.ToChar(pUSR_STATUS);
           USR_REGUSER = pUSR_REGUSER;         
           CS_ID = (pCS_ID == System.DBNull.Value ? (decimal)0 : (decimal)pCS_ID);
           NAT_ID = (pNAT_ID == DBNull.Value ? (decimal)0 : (decimal)pNAT_ID);
           USR_USERDATE = (pUSR_USERDATE == System.DBNull.Value ? DateTime.MinValue : (DateTime)pUSR_USERDATE);
           USR_USERCAD = (pUSR_USERCAD == System.DBNull.Value ? "" : (string)pUSR_USERCAD);
           // FG_ID and SC_ID stay null for DBNull, unlike the other numeric fields, which default
           // to 0; Add(RechargeInfo) relies on that null to skip these columns.
           FG_ID = (pFG_ID != System.DBNull.Value ? Convert.ToDecimal(pFG_ID) : (decimal?)null);
           SC_ID = (pSC_ID != System.DBNull.Value ? Convert.ToDecimal(pSC_ID) : (decimal?)null);


           // Reflection over Build's own signature creates one column per parameter, named and
           // typed after it; for example, pUSR_ID becomes a decimal column.
           DataTable tabela = new DataTable();
           MethodInfo method = this.GetType().GetMethod("Build");

           ParameterInfo[] parameters = method.GetParameters();
           // Column order follows the parameter order, which is the order the ItemArray below
           // depends on.
           for (int i = 0; i < parameters.Length; i++)
           {
               ParameterInfo parameter = parameters[i];
               tabela.Columns.Add(parameter.Name, parameter.ParameterType);
           }

           DataRow row = tabela.NewRow();
           // The raw arguments are stored, not the converted properties, so DBNull values are kept
           // in the row.
           row.ItemArray = new object[]
                             {pUSR_ID,
                                pUSR_NAME,
                                pUSR_GENDER,
                                pUSR_BIRTHDATE,
                                pUSR_NAMEMOTHER,
                                pUSR_COMMENT,
                                pUSR_PERSONALGAIN,
                                pUSR_FAMILYGAIN,
                                pUSR_STATUS, 
                                pUSR_REGUSER,
                                pCS_ID,
                                pNAT_ID,
                                pUSR_USERDATE,
                                pUSR_USERCAD, 
                              };
            // The finished row is kept in Row, so the object holds both its typed properties and
            // the original values.
            Row = row;
        }
        #endregion
    }
}
