/*
 * Maps rows of HANDICAPPEDXATTENDANT, which links attendants to a handicapped record (HC_ID), to
 * an object and writes them back. An instance is filled from constructor arguments or by loading
 * one row by its HC_ID and HCAT_ID pair. The HC_ID setter keeps the previous value in _HC_ID_OLD,
 * so Update can still find the stored row after HC_ID is changed. Add() and Update() each open
 * their own Transaction around the overload that takes a caller's Transaction, then commit or roll
 * back. UpdateAllRegs copies a user's personal data onto every attendant row with that user id.
 * The list and existence methods run queries keyed by user ids and do not change the instance.
 */
using System;
using System.Data;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Representação básica da Acompanhantes dos Deficientes físicos
    /// </summary>
    public sealed class HandicappedAttendant : CYREVIA.Mercury.Library.Base.Object
    {

        #region Tipos

        public enum SelectType
        {
            HandicappedInfo,
        }
        #endregion

        #region Constantes e Querys

        /// <summary>
        /// Selects the active attendants (HCAT_STATUS 'A') of one handicapped record, with the
        /// description of each attendant's document type. The inner join drops attendants whose
        /// DT_ID has no DOCUMENTTYPES row, including a null DT_ID. The &gt;&gt;HC_ID marker is
        /// filled by the command field added with the name HC_ID.
        /// </summary>
        public const string CONST_HandicappedInfo = @"
                                                    SELECT
                                                        HA.HCAT_NAME,
                                                        HA.HCAT_BIRTHDATE,
                                                        HA.HCAT_MOTHERNAME,
                                                        HA.DT_ID,
                                                        DT.DT_DESC,
                                                        HA.HCAT_DOCNBR,
                                                        HA.HCAT_OBS,
                                                        HA.USR_ID
                                                    FROM
                                                        HANDICAPPEDXATTENDANT HA
                                                            JOIN DOCUMENTTYPES DT
                                                                ON HA.DT_ID = DT.DT_ID
                                                    WHERE
                                                        HC_ID = >>HC_ID AND
                                                        HCAT_STATUS = 'A'
                                                    ";

        /// <summary>
        /// Same text and HC_ID parameter as CONST_HandicappedInfo, but private to the class.
        /// </summary>
        private const string QUERY_HandicappedInfo = @"
                                                    SELECT
                                                        HA.HCAT_NAME,
                                                        HA.HCAT_BIRTHDATE,
                                                        HA.HCAT_MOTHERNAME,
                                                        HA.DT_ID,
                                                        DT.DT_DESC,
                                                        HA.HCAT_DOCNBR,
                                                        HA.HCAT_OBS,
                                                        HA.USR_ID
                                                    FROM
                                                        HANDICAPPEDXATTENDANT HA
                                                            JOIN DOCUMENTTYPES DT
                                                                ON HA.DT_ID = DT.DT_ID
                                                    WHERE
                                                        HC_ID = >>HC_ID AND
                                                        HCAT_STATUS = 'A'
                                                    ";

        /// <summary>
        /// Seleciona o HCAT_DOCNBR com base no USR_ID.
        /// </summary>
        private const string QUERY_GetActualDoc = @"SELECT
                                                        D.USRDOC_NUMBER
                                                    FROM
                                                        HANDICAPPEDXATTENDANT H
                                                            JOIN USERDOCUMENTS D ON
                                                                H.USR_ID = D.USR_ID AND
                                                                H.DT_ID = D.DT_ID
                                                    WHERE
                                                        D.USRDOC_STATUS = 'A' AND
                                                        H.HCAT_STATUS = 'A' AND
                                                        H.USR_ID = >>USR_ID
                                                    ORDER BY D.USRDOC_SEQNBR DESC";

        /// <summary>
        /// Loads one row by its full key, HCAT_ID within HC_ID, whatever its status. The left join
        /// keeps the row and yields a null DT_DESC when DT_ID is empty or has no matching document
        /// type.
        /// </summary>
        private const string QUERY_Get_HandicappendAttendant = @"SELECT HCAT.HC_ID,
                                                                        HCAT.HCAT_ID,
                                                                        HCAT.DT_ID,
                                                                        HCAT.HCAT_NAME,
                                                                        HCAT.HCAT_DOCNBR,
                                                                        HCAT.HCAT_STATUS,
                                                                        HCAT.HCAT_REGDATE,
                                                                        HCAT.HCAT_REGUSER,
                                                                        HCAT.HCAT_OBS,
                                                                        HCAT.HCAT_BIRTHDATE,
                                                                        HCAT.HCAT_MOTHERNAME,
                                                                        HCAT.USR_ID,
                                                                        DT.DT_DESC
                                                                   FROM HANDICAPPEDXATTENDANT HCAT
                                                                   LEFT JOIN DOCUMENTTYPES DT
                                                                     ON DT.DT_ID = HCAT.DT_ID
                                                                  WHERE HCAT.HCAT_ID = >>HCAT_ID
                                                                    AND HCAT.HC_ID = >>HC_ID";

        /// <summary>
        /// Looks up by the attendant's own USR_ID and returns each active link. USERS is joined
        /// through HANDICAPPED.USR_ID, not the attendant's USR_ID, so HCAT_NAME here is the
        /// handicapped person's user name and HCUSR_ID is that person's id. The inner joins drop
        /// links whose handicapped record or user row is missing.
        /// </summary>
        private const string QUERY_Get_HandicappendAttendant_USR_ID = @"SELECT HCAT.HC_ID,
                                                                               HCAT.HCAT_ID,
                                                                               HCAT.DT_ID,
                                                                               USR.USR_NAME HCAT_NAME,
                                                                               HCAT.HCAT_DOCNBR,
                                                                               HCAT.HCAT_STATUS,
                                                                               HCAT.HCAT_REGDATE,
                                                                               HCAT.HCAT_REGUSER,
                                                                               HCAT.HCAT_OBS,
                                                                               HCAT.HCAT_BIRTHDATE,
                                                                               HCAT.HCAT_MOTHERNAME,
                                                                               HCAT.USR_ID,
                                                                               DT.DT_DESC,
                                                                               HC.USR_ID HCUSR_ID
                                                                          FROM HANDICAPPEDXATTENDANT HCAT
                                                                         INNER JOIN HANDICAPPED HC
                                                                            ON HC.HC_ID = HCAT.HC_ID
                                                                         INNER JOIN USERS USR
                                                                            ON USR.USR_ID = HC.USR_ID
                                                                          LEFT JOIN DOCUMENTTYPES DT
                                                                            ON DT.DT_ID = HCAT.DT_ID
                                                                         WHERE HCAT.USR_ID = >>USR_ID
                                                                           AND HCAT_STATUS = 'A'";

        /// <summary>
        /// Counts the active links between one attendant user and one handicapped record; Exists
        /// treats any count above zero as present.
        /// </summary>
        private const string QUERY_Exists_HandicappendAttendant = @"SELECT COUNT(HCAT_ID)
                                                                      FROM HANDICAPPEDXATTENDANT
                                                                     WHERE USR_ID = >>USR_ID
                                                                       AND HC_ID = >>HC_ID
                                                                       AND HCAT_STATUS = 'A'";

        /// <summary>
        /// Works in the opposite direction: given the handicapped person's USR_ID, it lists that
        /// person's active attendants with their stored name, birth date, mother name, document
        /// type description and number. The inner join on DOCUMENTTYPES leaves out attendants with
        /// no DT_ID.
        /// </summary>
        private const string QUERY_GetHandicappedAttendantbyUsers = @"SELECT HCAT.USR_ID,
                                                                             HCAT.HCAT_NAME,
                                                                             HCAT.HCAT_BIRTHDATE,  
                                                                             HCAT.HCAT_MOTHERNAME,
                                                                             DT.DT_DESC,
                                                                             HCAT.HCAT_DOCNBR,
                                                                             HCAT.HCAT_OBS
                                                                        FROM HANDICAPPED HC
                                                                       INNER JOIN HANDICAPPEDXATTENDANT HCAT
                                                                          ON HC.HC_ID = HCAT.HC_ID
                                                                       INNER JOIN DOCUMENTTYPES DT
                                                                          ON DT.DT_ID = HCAT.DT_ID
                                                                       WHERE HC.USR_ID = >>USR_ID
                                                                         AND HCAT.HCAT_STATUS = 'A'";

        /// <summary>
        /// Given an attendant's USR_ID, returns the user data of each handicapped person that
        /// attendant actively accompanies, with one document per person. The subquery numbers each
        /// user's active documents by DT_PRINTPRIORITY ascending, and the join keeps only row 1, so
        /// documents with priorities 2 and 5 yield the one with 2. Because it is a left join, a
        /// person with no active document still appears, with null DT_DESC and USRDOC_NUMBER.
        /// </summary>
        private const string QUERY_GetSpecialUsers = @"  SELECT USR.USR_ID,
                                                                USR.USR_NAME,
                                                                USR.USR_BIRTHDATE,
                                                                USR.USR_NAMEMOTHER,
                                                                USRDOC.DT_DESC,
                                                                USRDOC.USRDOC_NUMBER,
                                                                USR.USR_COMMENT
                                                           FROM HANDICAPPEDXATTENDANT HCAT
                                                          INNER JOIN HANDICAPPED HC    
                                                             ON HCAT.HC_ID = HC.HC_ID
                                                          INNER JOIN USERS USR
                                                             ON HC.USR_ID = USR.USR_ID
                                                           LEFT JOIN (SELECT DT.DT_DESC,                      
                                                                             USRDOC.USR_ID,
                                                                             USRDOC.USRDOC_NUMBER,
                                                                             ROW_NUMBER() OVER (PARTITION BY USR_ID ORDER BY DT.DT_PRINTPRIORITY) ROW_NUMBER 
                                                                        FROM USERDOCUMENTS USRDOC       
                                                                       INNER JOIN DOCUMENTTYPES DT
                                                                          ON DT.DT_ID = USRDOC.DT_ID
                                                                       WHERE USRDOC.USRDOC_STATUS = 'A') USRDOC
                                                             ON USR.USR_ID = USRDOC.USR_ID  
                                                            AND USRDOC.ROW_NUMBER = 1                  
                                                          WHERE HCAT.USR_ID =>>USR_ID
                                                            AND HCAT.HCAT_STATUS = 'A'";


        #endregion

        #region variáveis Locais

        private decimal _HC_ID;
        private decimal _HCAT_ID;
        /// <summary>
        /// Zero means no document type: Add leaves the column out and Update writes NULL.
        /// </summary>
        private decimal _DT_ID;
        /// <summary>
        /// Add leaves USR_ID out only when it is -1; the default 0 is written as is.
        /// </summary>
        private decimal _USR_ID;
        /// <summary>
        /// Holds the HC_ID before its latest change. Only the HC_ID setter assigns it, and
        /// Update(Transaction) reads it in its WHERE clause to find the stored row.
        /// </summary>
        private decimal _HC_ID_OLD;
        /// <summary>
        /// DateTime.MinValue, the default, means no birth date, and Add then leaves the column out.
        /// </summary>
        private DateTime _HCAT_BIRTHDATE;
        private string _HCAT_NAME;
        private string _HCAT_DOCNBR;
        private string _HCAT_STATUS;
        private string _HCAT_REGUSER;
        private string _HCAT_OBS;
        private string _DT_DESC;
        private string _HCAT_MOTHERNAME;

        #endregion

        #region Status Enum

        /// <summary>
        /// Each member's numeric value is the char code stored in HCAT_STATUS, so Convert.ToChar on
        /// Active gives 'A'. The Description attributes hold the display text.
        /// </summary>
        public enum HandicappedAttendantStatusType
        {
            [System.ComponentModel.Description("Ativo")]
            Active = 'A',
            [System.ComponentModel.Description("Inativo")]
            Inactive = 'I'
        }
        #endregion

        #region Construtores

        public HandicappedAttendant() { }

        /// <summary>
        /// Builds an instance from values already read elsewhere, without touching the database.
        /// HCAT_STATUS and HCAT_REGUSER stay null.
        /// </summary>
        public HandicappedAttendant(
            decimal pHC_ID,
            decimal pHCAT_ID,
            decimal pDT_ID,
            string pHCAT_NAME,
            string pHCAT_DOCNBR,
            object pHCAT_OBS,
            string pDT_DESC,
            DateTime pHCAT_BIRTHDATE,
            string pHCAT_MOTHERNAME,
            decimal pUSR_ID)
        {
            // Assigning through the property instead of the field also seeds _HC_ID_OLD on this
            // fresh instance.
            this.HC_ID = pHC_ID;
            this.HCAT_ID = pHCAT_ID;
            this.DT_ID = pDT_ID;
            this.HCAT_NAME = pHCAT_NAME;
            this.HCAT_DOCNBR = pHCAT_DOCNBR;
            // pHCAT_OBS is typed object so a raw DBNull from a data row can be passed. DBNull
            // becomes an empty string and any other value its ToString text, so callers must pass
            // DBNull.Value or a non-null object.
            this.HCAT_OBS = pHCAT_OBS == DBNull.Value ? "" : pHCAT_OBS.ToString();
            this.DT_DESC = pDT_DESC;
            this.HCAT_BIRTHDATE = pHCAT_BIRTHDATE;
            this.HCAT_MOTHERNAME = pHCAT_MOTHERNAME;
            this.USR_ID = pUSR_ID;
        }

        /// <summary>
        /// Selecionar a entrada da tabela HANDICAPPEDXATTENDANT pela Chave primária
        /// </summary>
        public HandicappedAttendant(decimal pHC_ID, decimal pHCAT_ID)
        {

            // Reads on a new database instance, outside any transaction.
            CYREVIA.Framework.DataBase.DataBase db = Library.DataBase.Instance.CreateDatabase();
            SelectCommand cmd = new SelectCommand(db, QUERY_Get_HandicappendAttendant);
            cmd.Fields.Add("HCAT_ID", pHCAT_ID);
            cmd.Fields.Add("HC_ID", pHC_ID);

            System.Data.DataRow dr = cmd.ReturnDataRow(db);
            // When no row matches, nothing is assigned and every property keeps its default, for
            // example HCAT_ID 0 and HCAT_NAME null.
            if (dr != null && dr.ItemArray.Length > 0)
            {
                // Setting HC_ID through the property on this fresh instance also stores the loaded
                // value in _HC_ID_OLD. Update needs that value to reach this row if HC_ID is
                // changed later.
                this.HC_ID = dr["HC_ID"].DBToDecimal();
                this.HCAT_ID = dr["HCAT_ID"].DBToDecimal();
                this.DT_ID = dr["DT_ID"].DBToDecimal();
                this.HCAT_NAME = dr["HCAT_NAME"].ToString();
                this.HCAT_DOCNBR = dr["HCAT_DOCNBR"].ToString();
                // HCAT_OBS is set to an empty string when NULL. The other string columns rely on
                // ToString, which also returns an empty string for DBNull.
                this.HCAT_OBS = dr.IsNull("HCAT_OBS") ? "" : dr["HCAT_OBS"].ToString();
                this.DT_DESC = dr["DT_DESC"].ToString();
                this.HCAT_STATUS = dr["HCAT_STATUS"].ToString();
                this.HCAT_BIRTHDATE = dr["HCAT_BIRTHDATE"].DBToDateTime();
                this.HCAT_MOTHERNAME = dr["HCAT_MOTHERNAME"].ToString();
                this.USR_ID = dr["USR_ID"].DBToDecimal();
            }
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Keeps the value before the latest change. On a new instance, setting 5 stores 5 in both
        /// _HC_ID and _HC_ID_OLD. Setting 7 next copies the current 5 into _HC_ID_OLD and stores 7.
        /// Setting 7 again leaves _HC_ID_OLD at 5, because the value did not change.
        /// Update(Transaction) then matches the row with HC_ID 5 and writes 7.
        /// </summary>
        public decimal HC_ID
        {
            get { return _HC_ID; }
            set
            {
                // While both are still zero, the first value also becomes the old value, so a
                // loaded key is the key Update searches by.
                if (_HC_ID_OLD.Equals(0) && _HC_ID.Equals(0))
                {
                    _HC_ID_OLD = value;
                }
                else if ((_HC_ID_OLD.Equals(0) && !_HC_ID.Equals(0)) || (!_HC_ID_OLD.Equals(0) && !Equals(this.HC_ID, value)))
                {
                    // Reached when a different value arrives after the first one: the current
                    // value becomes the old one before it is overwritten.
                    _HC_ID_OLD = _HC_ID;
                }
                _HC_ID = value;
            }
        }

        public decimal HCAT_ID
        {
            get { return _HCAT_ID; }
            set { _HCAT_ID = value; }
        }

        public decimal DT_ID
        {
            get { return _DT_ID; }
            set { _DT_ID = value; }
        }

        public string HCAT_NAME
        {
            get { return _HCAT_NAME; }
            set { _HCAT_NAME = value; }
        }

        public string HCAT_DOCNBR
        {
            get { return _HCAT_DOCNBR; }
            set { _HCAT_DOCNBR = value; }
        }

        /// <summary>
        /// Filled only by the key constructor. Add ignores it and always inserts 'A', while Update
        /// writes it as it stands.
        /// </summary>
        public string HCAT_STATUS
        {
            get { return _HCAT_STATUS; }
            set { _HCAT_STATUS = value; }
        }

        /// <summary>
        /// Written by Add and Update but loaded by neither constructor.
        /// </summary>
        public string HCAT_REGUSER
        {
            get { return _HCAT_REGUSER; }
            set { _HCAT_REGUSER = value; }
        }

        public string HCAT_OBS
        {
            get { return _HCAT_OBS; }
            set { _HCAT_OBS = value; }
        }

        public string DT_DESC
        {
            get { return _DT_DESC; }
            set { _DT_DESC = value; }
        }

        public DateTime HCAT_BIRTHDATE
        {
            get { return _HCAT_BIRTHDATE; }
            set { _HCAT_BIRTHDATE = value; }
        }

        public string HCAT_MOTHERNAME
        {
            get { return _HCAT_MOTHERNAME; }
            set { _HCAT_MOTHERNAME = value; }
        }

        public decimal USR_ID
        {
            get { return _USR_ID; }
            set { _USR_ID = value; }
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Adicionar esta instancia da classe atual na tabela
        /// </summary>
        public void Add()
        {
            // Wraps Add(Transaction) in its own transaction. On any failure it rolls back and
            // throws again with the same message; the inner exception is the one already wrapped
            // by Add(Transaction).
            Transaction tran = new Transaction(Library.DataBase.Instance.CreateDatabase());
            try
            {
                this.Add(tran);
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                throw new Exception("Erro ao inserir uma Acompanhante de Deficiente Fisico", ex);
            }
        }
		/// <summary>
        /// Adicionar esta instância da classe atual na tabela
        /// </summary>
        /// <param name="pTransaction">transação</param>
        public void Add(Transaction pTransaction)
        {
            try
            {
                // This HC_ID is passed as a filter to Max.NextValue, so the key is obtained within
                // the current HC_ID. HC_ID must therefore be set before Add is called.
                List<DBItem> where = new List<DBItem>();
                where.Add(new DBItem("HC_ID", this.HC_ID));
                // This local _HCAT_ID shadows the field of the same name. The generated key goes
                // only into the INSERT, and the instance's HCAT_ID is left unchanged after Add.
                decimal _HCAT_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("HANDICAPPEDXATTENDANT", "HCAT_ID", pTransaction, where);
                char _status = Convert.ToChar(HandicappedAttendantStatusType.Active);
                InsertCommand cmd = new InsertCommand("HANDICAPPEDXATTENDANT");
                cmd.Fields.Add("HC_ID", HC_ID, ItemType.Number);
                cmd.Fields.Add("HCAT_ID", _HCAT_ID, ItemType.Number);
                // A zero DT_ID leaves the column out of the INSERT rather than writing 0.
                if (!DT_ID.Equals(0))
                {
                    cmd.Fields.Add("DT_ID", DT_ID, ItemType.Number);
                }
                cmd.Fields.Add("HCAT_NAME", this.HCAT_NAME);
                cmd.Fields.Add("HCAT_DOCNBR", this.HCAT_DOCNBR);

                cmd.Fields.Add("HCAT_STATUS", _status);
                // The registration date is always the current local time, never a value taken from
                // the instance.
                cmd.Fields.Add("HCAT_REGDATE", DateTime.Now);
                cmd.Fields.Add("HCAT_REGUSER", this.HCAT_REGUSER);
                // A null HCAT_OBS goes in as an empty value, which is stored as NULL.
                cmd.Fields.Add("HCAT_OBS", (this.HCAT_OBS ?? "").ToUpper());
                if (this.HCAT_BIRTHDATE != DateTime.MinValue)
                    cmd.Fields.Add("HCAT_BIRTHDATE", HCAT_BIRTHDATE, ItemType.Date);
                // A null mother name is not equal to string.Empty, so only an empty string is left
                // out.
                if (this.HCAT_MOTHERNAME != string.Empty)
                    cmd.Fields.Add("HCAT_MOTHERNAME", this.HCAT_MOTHERNAME, ItemType.String);
                if (this.USR_ID != -1)
                    cmd.Fields.Add("USR_ID", USR_ID);

                // Runs inside the caller's transaction. Commit and rollback are left to the
                // caller; this method only wraps errors.
                cmd.Execute(pTransaction);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir uma Acompanhante de Deficiente Fisico", ex);
            }
        }
        /// <summary>
        /// Atualiza todas as acompanhantes pelo USR_ID
        /// </summary>
        /// <param name="pUser"></param>
        public void UpdateAllRegs(User pUser)
        {
            // Copies the user's personal data onto every HANDICAPPEDXATTENDANT row whose USR_ID is
            // this user's, active or not. None of the instance's own fields are read.
            Transaction tran = new Transaction(Library.DataBase.Instance.CreateDatabase());
            try
            {
                // The current document number is read first, on a separate database instance
                // rather than through tran. The query sorts by USRDOC_SEQNBR descending, so the
                // highest sequence number comes first.
                SelectCommand cmd = new SelectCommand(QUERY_GetActualDoc);
                cmd.Fields.Add("USR_ID", pUser.USR_ID);
                // Convert.ToString turns a null or DBNull result into an empty string. That skips
                // the HCAT_DOCNBR column below and leaves the stored number as it was.
                string doc = Convert.ToString(cmd.ReturnScalar(Library.DataBase.Instance.CreateDatabase()));
                UpdateCommand ucmd = new UpdateCommand("HANDICAPPEDXATTENDANT");
                ucmd.Fields.Add("HCAT_NAME", pUser.USR_NAME);
                ucmd.Fields.Add("HCAT_BIRTHDATE", pUser.USR_BIRTHDATE);
                ucmd.Fields.Add("HCAT_MOTHERNAME", pUser.USR_NAMEMOTHER);
                ucmd.Fields.Add("HCAT_OBS", pUser.USR_COMMENT);
                if (doc.Trim() != string.Empty) { ucmd.Fields.Add("HCAT_DOCNBR", doc); }
                // Only the registration date is refreshed; HCAT_REGUSER is not written here.
                ucmd.Fields.Add("HCAT_REGDATE", DateTime.Now, ItemType.Date);
                ucmd.Condition = "WHERE USR_ID = >>USR_ID";
                ucmd.Conditions.Add("USR_ID", pUser.USR_ID);
                ucmd.Execute(tran);
                tran.Commit();
            }
            catch { tran.Rollback(); throw; }
        }
        /// <summary>
        /// Atualizar esta instância da classe atual na tabela
        /// </summary>
        public void Update()
        {
            // Unlike Add(), failures arrive as a false return from Update(Transaction), which has
            // already swallowed the exception. The exception thrown here therefore carries no
            // inner exception.
            Transaction tran = new Transaction(Library.DataBase.Instance.CreateDatabase());
            if (this.Update(tran))
                tran.Commit();
            else
            {
                tran.Rollback();
                throw new Exception("Erro ao atualizar uma Acompanhante de Deficiente Fisico");
            }
        }
		/// <summary>
        /// Atualizar esta instancia da classe atual na tabela
        /// </summary>
        /// <param name="pTransaction">Transaction</param>
        public bool Update(Transaction pTransaction)
        {
            try
            {

                // Writes every non-key column as it stands on the instance, including HC_ID and
                // HCAT_STATUS. A null status or an unset DateTime.MinValue birth date is written
                // too.
                UpdateCommand cmd = new UpdateCommand("HANDICAPPEDXATTENDANT");
                cmd.Fields.Add("HC_ID", HC_ID);
                if (!DT_ID.Equals(0))
                {
                    cmd.Fields.Add("DT_ID", DT_ID);
                }
                else
                {
                    // A zero DT_ID clears the column to NULL, matching how Add leaves it out.
                    cmd.Fields.Add("DT_ID", System.DBNull.Value);
                }
                cmd.Fields.Add("HCAT_NAME", HCAT_NAME);
                cmd.Fields.Add("HCAT_DOCNBR", HCAT_DOCNBR);
                cmd.Fields.Add("HCAT_STATUS", HCAT_STATUS);
                cmd.Fields.Add("HCAT_OBS", HCAT_OBS);
                cmd.Fields.Add("HCAT_BIRTHDATE", HCAT_BIRTHDATE);
                cmd.Fields.Add("HCAT_MOTHERNAME", HCAT_MOTHERNAME);
                cmd.Fields.Add("USR_ID", USR_ID);
                cmd.Fields.Add("HCAT_REGUSER", HCAT_REGUSER);
                cmd.Fields.Add("HCAT_REGDATE", DateTime.Now);

                // The row is found by the previous HC_ID, so a changed HC_ID moves the row. With
                // _HC_ID_OLD 5 and HC_ID 7, row (5, HCAT_ID) becomes (7, HCAT_ID). HCAT_ID itself
                // is not updated and must identify the stored row.
                cmd.Condition = "WHERE HC_ID = >>HC_ID_OLD AND HCAT_ID = >>HCAT_ID";
                cmd.Conditions.Add("HC_ID_OLD", _HC_ID_OLD);
                cmd.Conditions.Add("HCAT_ID", HCAT_ID);
                cmd.Execute(pTransaction);
                return true;
            }
            catch (Exception)
            {
                // Any exception, including one from Execute, becomes false, and the caller decides
                // whether to roll back.
                return false;
            }
        }
        /// <summary>
        /// Lista as acompanhantes ativas pelo USR_ID
        /// </summary>
        public OperationResult List(Transaction pTransaction, decimal pUsr_id)
        {
            // Runs QUERY_Get_HandicappendAttendant_USR_ID in the caller's transaction and puts the
            // result in ReturnObject. The instance is not used, and errors are not caught, so they
            // propagate to the caller.
            var ret = new OperationResult();

            SelectCommand cmd = new SelectCommand(QUERY_Get_HandicappendAttendant_USR_ID);
            cmd.Fields.Add("USR_ID", pUsr_id);
            ret.ReturnObject = cmd.ReturnData(pTransaction);

            return ret;
        }
        /// <summary>
        /// Verifica se existe um participante com o Codigo informado
        /// </summary>
        public bool Exists()
        {
            // Without a positive USR_ID and a positive HC_ID, the database is not queried and the
            // result is false.
            if (USR_ID > 0 && HC_ID > 0)
            {
                var sel = new
                    SelectCommand(QUERY_Exists_HandicappendAttendant);
                sel.Fields.Add("USR_ID", USR_ID);
                sel.Fields.Add("HC_ID", HC_ID);
                System.Data.DataRow d = sel.ReturnDataRow(Library.DataBase.Instance.CreateDatabase());
                // Reads the single COUNT column from the returned row; no row counts as not found.
                // With both ids set, a count of 1 gives true.
                return d == null ? false : Convert.ToDecimal(d.ItemArray[0]) > 0;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Lista os registros dos USR_ID's especificos
        /// </summary>
        public DataTable List(decimal pUSR_ID)
        {
            // Takes the handicapped person's USR_ID, not the attendant's, and reads on a new
            // database instance outside any transaction.
            SelectCommand cmd = new SelectCommand(QUERY_GetHandicappedAttendantbyUsers);
            cmd.Fields.Add("USR_ID", pUSR_ID, ItemType.Number);
            return cmd.ReturnData(Library.DataBase.Instance.CreateDatabase());
        }

        public DataTable ListSpecial(decimal pUSR_ID)
        {
            // Takes an attendant's USR_ID and returns the accompanied persons' user data, each
            // with one preferred document.
            SelectCommand cmd = new SelectCommand(QUERY_GetSpecialUsers);
            cmd.Fields.Add("USR_ID", pUSR_ID, ItemType.Number);
            return cmd.ReturnData(Library.DataBase.Instance.CreateDatabase());
        }
        #endregion
    }
}
