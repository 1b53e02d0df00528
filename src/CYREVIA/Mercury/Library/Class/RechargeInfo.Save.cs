/*
 * Loads and saves a provider's beneficiary record: a RECHARGEINFO row plus staff rows in
 * RECHARGEINFOSTAFFS that hold the person's name, documents, address and contacts. The id
 * constructor reads one record with its active staff row, and Build fills the same properties from
 * a list row; SetCard derives the card code from the card columns of either. Add inserts a new
 * record with staff row 1. Update rewrites the record and either edits or replaces the active
 * staff row. ProcessRegs turns a record into a user with a user type and an issued card, and the
 * document queries check whether a document is already in use.
 */
#region including using

using System;
using System.Data;
using System.Globalization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Interface;
using ItemType = CYREVIA.Framework.DataBase.ItemType;
using Module11 = CYREVIA.Mercury.DataObjects.Module11;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// The members of RechargeInfo that its other partial files and its callers use: the fields
    /// behind its properties, the constructors by id, Build (the provider-list row), the lookups
    /// by document and the inserts and updates of RECHARGEINFO / RECHARGEINFOSTAFFS.
    /// </summary>
    public sealed partial class RechargeInfo
    {
        #region Campos

        /// <summary>
        /// A value of 0 in these numeric fields stands for not set. UT_ID starts at 5, so Add
        /// writes that user type unless the caller sets another.
        /// </summary>
        private decimal _RI_CARDTYPE = 0;
        private decimal _RI_TEMP = 0;
        private decimal _RDT_ID = 0;
        private decimal _NUMBEROFCARDS = 0;
        private decimal _USR_ID = 0;
        private decimal _UT_ID = 5;
        /// <summary>
        /// Cache of ListofTransportProviders' result, replaced on each call to that method.
        /// </summary>
        private IObject[] _transportProviders = null;
        private OrderItem _orderItem = null;
        /// <summary>
        /// Set once the transport providers were read, so an empty list is not read again.
        /// </summary>
        private bool Transport = false;
        /// <summary>
        /// Card code and status only, for the lists that show a holder's card without loading it.
        /// </summary>
        public FastCard fastCard = null;

        /// <summary>
        /// Counts active documents of active users with the given number and type; ValidateDocument
        /// reads a count of 0 as free. An inactive document, or a document of an inactive user,
        /// does not count.
        /// </summary>
        private const string QUERYDOCUMENTINUSE = @"SELECT COUNT(1) FROM USERDOCUMENTS A JOIN USERS B ON A.USR_ID = B.USR_ID
                         WHERE A.USRDOC_NUMBER = >>USRDOC_NUMBER
                         AND A.DT_ID = >>DT_ID
                         AND A.USRDOC_STATUS = 'A'
                         AND B.USR_STATUS = 'A'";
        /// <summary>
        /// Only the holder columns change, so the record's status and its staff rows are left as
        /// they are.
        /// </summary>
        private const string QUERYUPDATEUSR_ID = "UPDATE RECHARGEINFO SET USR_ID = >>USR_ID, USRUT_SEQNBR = >>USRUT_SEQNBR, UT_ID = >>UT_ID WHERE RI_ID = >>RI_ID";

        #endregion

        #region Construtores

        public RechargeInfo()
        {
        }

        /// <summary>
        /// Loads without a transaction, on a database created for this read.
        /// </summary>
        public RechargeInfo(decimal pRI_ID)
            : this(pRI_ID, (Transaction)null)
        {
        }

        /// <summary>
        /// Loads the record with its active staff row and, among the card definitions the
        /// SUPPCDIDRECHARGEINFO setting names, the holder's card.
        /// </summary>
        public RechargeInfo(decimal pRI_ID, Transaction pTransaction)
        {
            // Every failure here, including a missing column or a value that cannot be converted,
            // is wrapped in a CYREVIAException with the original as inner exception.
            try
            {
                // The >>CD_IDS marker is replaced as text, before binding, with what ReturnCDID
                // builds from the record and the SUPPCDIDRECHARGEINFO setting. Only RI_ID is bound
                // as a parameter.
                string tmpQuery = QUERYCONSTRUCTORUNIQUE.Replace(">>CD_IDS", ReturnCDID(pRI_ID, Settings.ReturnSPValue("SUPPCDIDRECHARGEINFO", SP_TYPE)));
                SelectCommand select = new SelectCommand(tmpQuery);
                select.Fields.Add("RI_ID", pRI_ID, ItemType.Number);

                // With a transaction the read runs on it, so rows the caller wrote earlier in that
                // transaction are visible. Without one, a new database is created for the read.
                if (pTransaction != null)
                    Row = select.ReturnDataRow(pTransaction);
                else
                    Row = select.ReturnDataRow(DataBase.Instance.CreateDatabase());

                // No matching row leaves the object with its field defaults (UT_ID 5, the others 0
                // or unset) instead of throwing, so callers must check Row.
                if (Row == null)
                    return;

                RI_ID = Convert.ToDecimal(Row["RI_ID"]);
                // The status is stored as one character and cast through its char code, so 'A'
                // gives the enum value 65. A string longer than one character makes Convert.ToChar
                // throw.
                RI_STATUS = (RechargeInfoStatus)Convert.ToChar(Row["RI_STATUS"]);
                REGDATE = Convert.ToDateTime(Row["RI_REGDATE"]);
                _Creator = Row["RI_REGUSER"].ToString();
                PRV_ID = Convert.ToDecimal(Row["PRV_ID"]);
                // A NULL holder or user type reads as -1. Add treats -1 as no holder, and
                // ProcessRegs treats it as a request to create a new user.
                USR_ID = (Row["USR_ID"] == DBNull.Value) ? -1 : Convert.ToDecimal(Row["USR_ID"]);
                UT_ID = (Row["UT_ID"] == DBNull.Value) ? -1 : Convert.ToDecimal(Row["UT_ID"]);
                USRUT_SEQNBR = (Row["USRUT_SEQNBR"] == DBNull.Value) ? (decimal?)null : Convert.ToDecimal(Row["USRUT_SEQNBR"]);
                // A missing daily quantity reads as 0 here, while Build maps the same case to -1.
                RI_QTYPERDAY = (Row["RISTF_QTDPERDAY"] != DBNull.Value) ? Convert.ToDecimal(Row["RISTF_QTDPERDAY"]) : 0;
                RI_TEMP = (Row["RI_TEMP"] != DBNull.Value) ? Convert.ToDecimal(Row["RI_TEMP"]) : 0;
                RI_CARDTYPE = (Row["RI_CARDTYPE"] != DBNull.Value) ? Convert.ToDecimal(Row["RI_CARDTYPE"]) : 0;
                RDT_ID = (Row["RDT_ID"] != DBNull.Value) ? Convert.ToDecimal(Row["RDT_ID"]) : 0;
                // The record's own RI_CD_ID and RI_CTE_ID stay null when unset. The card's CD_ID
                // column is separate and goes to SetCard below.
                CD_ID = (Row["RI_CD_ID"] != DBNull.Value) ? Convert.ToDecimal(Row["RI_CD_ID"]) : (decimal?)null;
                CTE_ID = (Row["RI_CTE_ID"] != DBNull.Value) ? Convert.ToDecimal(Row["RI_CTE_ID"]) : (decimal?)null;
                RISTF_NAME = Row["RISTF_NAME"].ToString();
                RISTF_NAMEMOTHER = Row["RISTF_NAMEMOTHER"].ToString();
                RISTF_DOCNBR = Row["RISTF_DOCNBR"].ToString();
                RISTF_HRID = Row["RISTF_HRID"].ToString();
                if (Row["RISTF_BIRTHDATE"] != DBNull.Value)
                    RISTF_BIRTHDATE = Convert.ToDateTime(Row["RISTF_BIRTHDATE"]);
                RISTF_ID = (Row["RISTF_ID"] != DBNull.Value) ? Convert.ToDecimal(Row["RISTF_ID"]) : 0;
                if (Row["PRVGRP_SEQNBR"] != DBNull.Value)
                    PRVGRP_SEQNBR = Convert.ToDecimal(Row["PRVGRP_SEQNBR"]);
                // documentType keeps its default when DT_ID is NULL. Add and StaffFields write the
                // document only when documentType is above 0.
                if (Row["DT_ID"] != DBNull.Value)
                    documentType = (RechargeInfoDocumentType)Convert.ToInt32(Row["DT_ID"]);
                DT_ID2 = Row["DT_ID2"] != DBNull.Value ? Convert.ToDecimal(Row["DT_ID2"]) : 0;
                RISTF_DOCNBR2 = Row["RISTF_DOCNBR2"] != DBNull.Value ? Row["RISTF_DOCNBR2"].ToString() : "";
                // Contact fields keep null for NULL, while the address fields below use an empty
                // string.
                RISTF_EMAIL = Row["RISTF_EMAIL"] == DBNull.Value ? null : Row["RISTF_EMAIL"].ToString();
                RISTF_TEL_NUMBER = Row["RISTF_TEL_NUMBER"] == DBNull.Value ? null : Row["RISTF_TEL_NUMBER"].ToString();
                RISTF_TEL_AREACODE = Row["RISTF_TEL_AREACODE"] == DBNull.Value ? null : Row["RISTF_TEL_AREACODE"].ToString();
                RISTF_GENDER = Row["RISTF_GENDER"] == DBNull.Value ? null : Row["RISTF_GENDER"].ToString();
                FG_ID = (Row["FG_ID"] != DBNull.Value) ? (decimal?)Convert.ToDecimal(Row["FG_ID"]) : null;
                SC_ID = (Row["SC_ID"] != DBNull.Value) ? (decimal?)Convert.ToDecimal(Row["SC_ID"]) : null;
                RISTF_ST_CODE = Row["RISTF_ST_CODE"] == DBNull.Value ? "" : Row["RISTF_ST_CODE"].ToString();
                RISTF_ADDRESS = Row["RISTF_ADDRESS"] == DBNull.Value ? "" : Row["RISTF_ADDRESS"].ToString();
                RISTF_ADDNBR = Row["RISTF_ADDNBR"] == DBNull.Value ? "" : Row["RISTF_ADDNBR"].ToString();
                RISTF_ADDCOMP = Row["RISTF_ADDCOMP"] == DBNull.Value ? "" : Row["RISTF_ADDCOMP"].ToString();
                RISTF_DISTRICT = Row["RISTF_DISTRICT"] == DBNull.Value ? "" : Row["RISTF_DISTRICT"].ToString();
                RISTF_CITY = Row["RISTF_CITY"] == DBNull.Value ? "" : Row["RISTF_CITY"].ToString();
                RISTF_ZIP = Row["RISTF_ZIP"] == DBNull.Value ? "" : Row["RISTF_ZIP"].ToString();
                // When any of the card columns is NULL, the card code and fastCard stay unset.
                SetCard(Row["ISS_ID"], Row["CD_ID"], Row["CRD_SNR"], Row["CRDUSR_STATUS"]);
            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro no construtor com o código de rechargeinfo", ex);
            }
        }

        /// <summary>
        /// The record as loaded by id, with the application whose card balance the caller reads.
        /// </summary>
        public RechargeInfo(decimal pRI_ID, decimal pAPP_ID)
            : this(pRI_ID)
        {
            // Assigned after the id constructor has run, so it is set even when no record was
            // found.
            APP_ID_RECHARGE = pAPP_ID;
        }

        #endregion

        #region Propriedades

        public decimal UT_ID
        {
            get { return _UT_ID; }
            set { _UT_ID = value; }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Fills the record from one row of a provider's list (RechargeInfoCollection).
        /// </summary>
        public void Build(decimal pRI_ID, string pRI_STATUS, DateTime pRI_REGDATE, string pRI_REGUSER,
            string pRISTF_NAME, object pRISTF_NAMEMOTHER, object pRISTF_DOCNBR, object pRISTF_HRID,
            decimal pPRV_ID, object pRI_QTYPERDAY, object pRISTF_BIRTHDATE, decimal pRISTF_ID,
            object pCRD_SNR, object pISS_ID, object pCD_ID, decimal pDT_ID, object pPRVGRP_SEQNBR,
            object pPRVGRP_DESC, object pUSR_ID, object pUT_ID, object pCARD_STATUS,
            object pRISTF_ST_CODE, object pRISTF_ADDRESS, object pRISTF_ADDNBR, object pRISTF_ADDCOMP,
            object pRISTF_DISTRICT, object pRISTF_CITY, object pRISTF_ZIP, object pDT_ID2,
            object pRISTF_DOCNBR2, object pNUMBEROFCARDS, object pRDT_ID, object pRISTF_EMAIL,
            object pRISTF_TEL_AREACODE, object pRISTF_TEL_NUMBER, object pRISTF_GENDER, object pFG_ID,
            object pSC_ID, object pCARD_BALANCE)
        {
            // Build assigns straight from the caller's values with no database access. Text keeps
            // null for null and DBNull, while IsNull also treats an empty string as missing.
            RI_ID = pRI_ID;
            // A null or empty status leaves RI_STATUS unchanged; a string of more than one
            // character makes Convert.ToChar throw.
            if (!string.IsNullOrEmpty(pRI_STATUS))
                RI_STATUS = (RechargeInfoStatus)Convert.ToChar(pRI_STATUS);
            REGDATE = pRI_REGDATE;
            _Creator = pRI_REGUSER;
            RISTF_NAME = pRISTF_NAME;
            RISTF_NAMEMOTHER = Text(pRISTF_NAMEMOTHER);
            RISTF_DOCNBR = Text(pRISTF_DOCNBR);
            RISTF_HRID = Text(pRISTF_HRID);
            PRV_ID = pPRV_ID;
            // Here a missing daily quantity becomes -1, unlike the id constructor's 0.
            RI_QTYPERDAY = IsNull(pRI_QTYPERDAY) ? -1 : Convert.ToDecimal(pRI_QTYPERDAY);
            if (!IsNull(pRISTF_BIRTHDATE))
                RISTF_BIRTHDATE = Convert.ToDateTime(pRISTF_BIRTHDATE);
            RISTF_ID = pRISTF_ID;
            // The cast accepts any number, whether or not the enum names it, so an unknown DT_ID
            // does not fail here.
            documentType = (RechargeInfoDocumentType)Convert.ToInt32(pDT_ID);
            if (!IsNull(pPRVGRP_SEQNBR))
                PRVGRP_SEQNBR = Convert.ToDecimal(pPRVGRP_SEQNBR);
            PRVGRP_DESC = Text(pPRVGRP_DESC);
            USR_ID = IsNull(pUSR_ID) ? -1 : Convert.ToDecimal(pUSR_ID);
            UT_ID = IsNull(pUT_ID) ? -1 : Convert.ToDecimal(pUT_ID);
            // Address fields fall back to an empty string for null and DBNull; an empty source
            // string stays empty.
            RISTF_ST_CODE = Text(pRISTF_ST_CODE) ?? "";
            RISTF_ADDRESS = Text(pRISTF_ADDRESS) ?? "";
            RISTF_ADDNBR = Text(pRISTF_ADDNBR) ?? "";
            RISTF_ADDCOMP = Text(pRISTF_ADDCOMP) ?? "";
            RISTF_DISTRICT = Text(pRISTF_DISTRICT) ?? "";
            RISTF_CITY = Text(pRISTF_CITY) ?? "";
            RISTF_ZIP = Text(pRISTF_ZIP) ?? "";
            DT_ID2 = IsNull(pDT_ID2) ? 0 : Convert.ToDecimal(pDT_ID2);
            RISTF_DOCNBR2 = Text(pRISTF_DOCNBR2) ?? "";
            NUMBEROFCARDS = IsNull(pNUMBEROFCARDS) ? 0 : Convert.ToDecimal(pNUMBEROFCARDS);
            RDT_ID = IsNull(pRDT_ID) ? 0 : Convert.ToDecimal(pRDT_ID);
            RISTF_EMAIL = Text(pRISTF_EMAIL);
            RISTF_TEL_AREACODE = Text(pRISTF_TEL_AREACODE);
            RISTF_TEL_NUMBER = Text(pRISTF_TEL_NUMBER);
            RISTF_GENDER = Text(pRISTF_GENDER);
            FG_ID = IsNull(pFG_ID) ? (decimal?)null : Convert.ToDecimal(pFG_ID);
            SC_ID = IsNull(pSC_ID) ? (decimal?)null : Convert.ToDecimal(pSC_ID);
            // The card balance goes straight to its backing field, 0 when missing.
            _CARD_BALANCE = IsNull(pCARD_BALANCE) ? 0 : Convert.ToDecimal(pCARD_BALANCE);
            SetCard(pISS_ID, pCD_ID, pCRD_SNR, pCARD_STATUS);
        }

        /// <summary>
        /// Also true for any value whose ToString is empty, so an empty string counts as missing.
        /// </summary>
        private static bool IsNull(object pValue)
        {
            return pValue == null || pValue == DBNull.Value || pValue.ToString() == string.Empty;
        }

        private static string Text(object pValue)
        {
            return (pValue == null || pValue == DBNull.Value) ? null : pValue.ToString();
        }

        /// <summary>
        /// Card code (ISS.CD.SNR-digit) and fast card of the holder's card, when there is one.
        /// </summary>
        private void SetCard(object pISS_ID, object pCD_ID, object pCRD_SNR, object pStatus)
        {
            // All three parts are needed. With any of them missing the method returns before
            // touching _CardCode or fastCard, so any earlier values stay.
            if (IsNull(pCRD_SNR) || IsNull(pISS_ID) || IsNull(pCD_ID))
                return;

            decimal iss = Convert.ToDecimal(pISS_ID), cd = Convert.ToDecimal(pCD_ID), snr = Convert.ToDecimal(pCRD_SNR);
            // Module11 computes the check digit over the literal prefix followed by the
            // zero-padded parts. For example, ISS_ID 1, CD_ID 2 and CRD_SNR 345 give
            // "947010200000345".
            string fullCardNumber = string.Format("947{0:00}{1:00}{2:00000000}", iss, cd, snr);
            // The stored code drops the prefix and adds separators: the same values give
            // 01.02.00000345-d, with d the Module11 result. Padding does not cut wider values, so
            // ISS_ID 123 keeps all three digits.
            fullCardNumber = string.Format("{0:00}.{1:00}.{2:00000000}-{3}", iss, cd, snr, Module11.Execute(fullCardNumber));
            _CardCode = fullCardNumber;
            // fastCard is only created when a status is present; without one, the card code is
            // still set.
            if (!IsNull(pStatus))
                fastCard = new FastCard(fullCardNumber, pStatus.ToString());
        }

        /// <summary>
        /// Active transport providers of the record (RECHARGEINFOXTRANSPPROVIDERS), as id and
        /// description.
        /// </summary>
        public IObject[] ListofTransportProviders()
        {
            // RI_ID is written into the query text with the invariant culture, so its decimal
            // separator is a dot whatever the thread's culture is.
            _transportProviders = List(typeof(CrossReferenceList), QUERYTRANSPORTPROVIDERS.Replace(">>RI_ID", RI_ID.ToString(CultureInfo.InvariantCulture)));
            // The flag records that a read took place, so an empty result is not mistaken for a
            // list not yet read.
            Transport = true;
            return _transportProviders;
        }

        /// <summary>
        /// Document type by its name ("CPF", "RG", ...); an unknown name gives Undefined.
        /// </summary>
        public static RechargeInfoDocumentType RetornaEnumDocumento(string pDocumento)
        {
            // Compares each member name with the trimmed input, ignoring case, so " cpf " matches
            // a member named CPF if the enum has one. Null is treated as an empty string.
            foreach (RechargeInfoDocumentType type in Enum.GetValues(typeof(RechargeInfoDocumentType)))
            {
                if (string.Equals(type.ToString(), (pDocumento ?? string.Empty).Trim(), StringComparison.OrdinalIgnoreCase))
                    return type;
            }
            return RechargeInfoDocumentType.Undefined;
        }

        /// <summary>
        /// True when the provider already has an active, not dismissed beneficiary with this
        /// document (as main or second document).
        /// </summary>
        public static bool isRechargeInfoFromProvider(decimal pPRV_ID, int pDT_ID, string pDocument, Transaction pTransaction)
        {
            // The same type and number are bound twice, once for the main document columns and
            // once for the second document, so a match on either counts.
            SelectCommand command = new SelectCommand(QUERYCOUNTRECHARGEINFOSTAFFS);
            command.Fields.Add("PRV_ID", pPRV_ID, ItemType.Number);
            command.Fields.Add("DT_ID", pDT_ID, ItemType.Number);
            command.Fields.Add("RISTF_DOCNBR", pDocument);
            command.Fields.Add("DT_ID2", pDT_ID, ItemType.Number);
            command.Fields.Add("RISTF_DOCNBR2", pDocument);
            return CountOf(command, pTransaction) > 0;
        }

        /// <summary>
        /// As above, for the card definition pCD_ID only (none given: any card definition).
        /// </summary>
        public static bool isRechargeInfoFromProvider(decimal pPRV_ID, int pDT_ID, string pDocument, Transaction pTransaction, decimal? pCD_ID)
        {
            SelectCommand command = new SelectCommand(QUERYCOUNTRECHARGEINFOSTAFFSBYCDID);
            command.Fields.Add("PRV_ID", pPRV_ID, ItemType.Number);
            command.Fields.Add("DT_ID", pDT_ID, ItemType.Number);
            command.Fields.Add("RISTF_DOCNBR", pDocument);
            command.Fields.Add("DT_ID2", pDT_ID, ItemType.Number);
            command.Fields.Add("RISTF_DOCNBR2", pDocument);
            // A null pCD_ID is bound as -1; what that matches is decided by the query.
            command.Fields.Add("CD_ID", pCD_ID.HasValue ? pCD_ID.Value : -1, ItemType.Number);
            return CountOf(command, pTransaction) > 0;
        }

        private static decimal CountOf(SelectCommand pCommand, Transaction pTransaction)
        {
            // Runs on the caller's transaction when one is given; otherwise it runs on a newly
            // created database.
            object result = pTransaction != null
                ? pCommand.ReturnScalar(pTransaction)
                : pCommand.ReturnScalar(DataBase.Instance.CreateDatabase());
            // A null or DBNull scalar counts as 0, so the checks built on this read it as no
            // match.
            return (result == null || result == DBNull.Value) ? 0 : Convert.ToDecimal(result);
        }

        /// <summary>
        /// True when no active user holds this document, so it can be used for a new person.
        /// </summary>
        public bool ValidateDocument(string pDocument, int pDT_ID)
        {
            return ValidateDocument(pDocument, pDT_ID, null);
        }

        public static bool ValidateDocument(string pDocument, int pDT_ID, Transaction pTransaction)
        {
            SelectCommand command = new SelectCommand(QUERYDOCUMENTINUSE);
            command.Fields.Add("USRDOC_NUMBER", pDocument);
            command.Fields.Add("DT_ID", pDT_ID, ItemType.Number);
            // True only for a count of exactly 0. A document held by one active user is rejected
            // just as much as one held by several.
            return CountOf(command, pTransaction) == 0;
        }

        /// <summary>
        /// Names may hold letters (accented too), blanks, apostrophes, dots and hyphens only.
        /// </summary>
        public static bool ValidStringSC(string pValue)
        {
            // A null or empty value passes, since there is no character to reject. char.IsLetter
            // accepts letters of any script, so "é-a'b." passes and "a2" fails at the digit.
            foreach (char c in pValue ?? string.Empty)
            {
                if (!char.IsLetter(c) && c != ' ' && c != '\'' && c != '.' && c != '-')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Links the record to its holder: the user, the user-type and its sequence.
        /// </summary>
        public static void UpdateUSR_ID(decimal pUSR_ID, decimal pRI_ID, decimal pUSRUT_SEQNBR, decimal pUT_ID, Transaction pTransaction)
        {
            // Runs on the given transaction and does not commit, so the caller's transaction
            // decides the outcome.
            SqlQuery query = new SqlQuery(pTransaction, QUERYUPDATEUSR_ID);
            query.AddParameter("USR_ID", pUSR_ID);
            query.AddParameter("USRUT_SEQNBR", pUSRUT_SEQNBR);
            query.AddParameter("UT_ID", pUT_ID);
            query.AddParameter("RI_ID", pRI_ID);
            query.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds this provider's record for the user pUSR_ID (its holder and user-type) in its own
        /// transaction.
        /// </summary>
        public void Add(decimal pUSR_ID, string pREGUSER)
        {
            // This method owns the transaction: it commits after the insert, or rolls back and
            // rethrows on any failure.
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                // USR_ID is set before inserting, so a value of 0 or -1 inserts the record without
                // a holder.
                USR_ID = pUSR_ID;
                Add(this, pREGUSER, transaction);
                transaction.Commit();
            }
            catch
            {
                transaction.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Inserts the record (RECHARGEINFO, new RI_ID) and its staff row (RECHARGEINFOSTAFFS,
        /// RISTF_ID 1). With a holder (USR_ID other than 0 and -1) the user gets the user-type
        /// UT_ID when missing, and its sequence is written with it.
        /// </summary>
        public static void Add(RechargeInfo pRi, string pREGUSER, Transaction pTransaction)
        {
            try
            {
                // The registering user is cut to its first 20 characters, so a 25-character name
                // keeps 20; null stays null. The same value is written to every table below.
                if (pREGUSER != null && pREGUSER.Length > 20)
                    pREGUSER = pREGUSER.Substring(0, 20);

                // The new RI_ID is stored on pRi before any insert, so pRi keeps it even when a
                // later step fails.
                pRi.RI_ID = DataBase.SequenceControl.NextValue("RI_ID", "RECHARGEINFO", "RI_ID");
                // Both 0 and -1 mean no holder. In that case no user type is looked up, and USR_ID
                // and USRUT_SEQNBR are written as null.
                bool hasUser = pRi.USR_ID != 0 && pRi.USR_ID != -1;
                object lUSRUT_SEQNBR = null;
                if (hasUser)
                {
                    // Looks up the holder's sequence for UT_ID. When the user lacks that type, it
                    // is added as sequence 1 with status A, and that 1 is used below.
                    SelectCommand selectType = new SelectCommand(QUERYUSERSXUSERTYPES);
                    selectType.Fields.Add("USR_ID", pRi.USR_ID, ItemType.Number);
                    selectType.Fields.Add("UT_ID", pRi.UT_ID, ItemType.Number);
                    object seqnbr = selectType.ReturnScalar(pTransaction);
                    if (seqnbr == null || seqnbr == DBNull.Value)
                    {
                        InsertCommand insertType = new InsertCommand("USERSXUSERTYPES");
                        insertType.Fields.Add("USR_ID", pRi.USR_ID, ItemType.Number);
                        insertType.Fields.Add("UT_ID", pRi.UT_ID, ItemType.Number);
                        insertType.Fields.Add("USRUT_SEQNBR", 1, ItemType.Number);
                        insertType.Fields.Add("USRUT_STATUS", "A", ItemType.String);
                        insertType.Fields.Add("USRUT_REGUSER", pREGUSER, ItemType.String);
                        insertType.Fields.Add("USRUT_REGDATE", DateTime.Now, ItemType.Date);
                        insertType.Execute(pTransaction);
                        seqnbr = 1m;
                    }
                    lUSRUT_SEQNBR = Convert.ToDecimal(seqnbr);
                }

                InsertCommand insert = new InsertCommand("RECHARGEINFO");
                insert.Fields.Add("RI_ID", pRi.RI_ID, ItemType.Number);
                insert.Fields.Add("PRV_ID", pRi.PRV_ID, ItemType.Number);
                insert.Fields.Add("USR_ID", hasUser ? (object)pRi.USR_ID : null, ItemType.Number);
                insert.Fields.Add("UT_ID", pRi.UT_ID, ItemType.Number);
                insert.Fields.Add("USRUT_SEQNBR", lUSRUT_SEQNBR, ItemType.Number);
                // The enum value is cast back to its character, so 65 becomes "A", the inverse of
                // the constructor's cast.
                insert.Fields.Add("RI_STATUS", ((char)(int)pRi.RI_STATUS).ToString(), ItemType.String);
                insert.Fields.Add("RI_REGDATE", DateTime.Now, ItemType.Date);
                insert.Fields.Add("RI_REGUSER", pREGUSER, ItemType.String);
                insert.Fields.Add("RI_TEMP", pRi.RI_TEMP, ItemType.Number);
                insert.Fields.Add("RI_CARDTYPE", pRi.RI_CARDTYPE, ItemType.Number);
                insert.Fields.Add("RDT_ID", pRi.RDT_ID, ItemType.Number);
                // CD_ID and CTE_ID are only sent when set; otherwise these columns are left out of
                // the insert.
                if (pRi.CD_ID.HasValue)
                    insert.Fields.Add("CD_ID", pRi.CD_ID.Value, ItemType.Number);
                if (pRi.CTE_ID.HasValue)
                    insert.Fields.Add("CTE_ID", pRi.CTE_ID.Value, ItemType.Number);
                insert.Execute(pTransaction);

                InsertCommand staff = new InsertCommand("RECHARGEINFOSTAFFS");
                staff.Fields.Add("RI_ID", pRi.RI_ID, ItemType.Number);
                // The first staff row always gets RISTF_ID 1; Update numbers later rows after the
                // highest one.
                staff.Fields.Add("RISTF_ID", 1, ItemType.Number);
                staff.Fields.Add("PRV_ID", pRi.PRV_ID, ItemType.Number);
                // The document is written only when documentType is above 0; otherwise both
                // document columns are left out.
                if (pRi.documentType > 0)
                {
                    staff.Fields.Add("DT_ID", (int)pRi.documentType, ItemType.Number);
                    staff.Fields.Add("RISTF_DOCNBR", pRi.RISTF_DOCNBR, ItemType.String);
                }
                staff.Fields.Add("RISTF_NAME", pRi.RISTF_NAME, ItemType.String);
                // An unset birthdate (DateTime.MinValue) is written as the current time, whereas
                // StaffFields leaves it out.
                staff.Fields.Add("RISTF_BIRTHDATE", pRi.RISTF_BIRTHDATE != DateTime.MinValue ? pRi.RISTF_BIRTHDATE : DateTime.Now, ItemType.Date);
                staff.Fields.Add("RISTF_NAMEMOTHER", pRi.RISTF_NAMEMOTHER, ItemType.String);
                staff.Fields.Add("RISTF_HRID", pRi.RISTF_HRID, ItemType.String);
                staff.Fields.Add("RISTF_STATUS", "A", ItemType.String);
                staff.Fields.Add("RISTF_REGDATE", DateTime.Now, ItemType.Date);
                staff.Fields.Add("RISTF_REGUSER", pREGUSER, ItemType.String);
                staff.Fields.Add("RISTF_QTDPERDAY", pRi.RI_QTYPERDAY, ItemType.Number);
                staff.Fields.Add("PRVGRP_SEQNBR", pRi.PRVGRP_SEQNBR, ItemType.Number);
                staff.Fields.Add("RISTF_ST_CODE", pRi.RISTF_ST_CODE, ItemType.String);
                staff.Fields.Add("RISTF_ADDRESS", pRi.RISTF_ADDRESS, ItemType.String);
                staff.Fields.Add("RISTF_ADDNBR", pRi.RISTF_ADDNBR, ItemType.String);
                staff.Fields.Add("RISTF_ADDCOMP", pRi.RISTF_ADDCOMP, ItemType.String);
                staff.Fields.Add("RISTF_DISTRICT", pRi.RISTF_DISTRICT, ItemType.String);
                staff.Fields.Add("RISTF_CITY", pRi.RISTF_CITY, ItemType.String);
                staff.Fields.Add("RISTF_ZIP", pRi.RISTF_ZIP, ItemType.String);
                if (pRi.DT_ID2 > 0)
                {
                    staff.Fields.Add("DT_ID2", pRi.DT_ID2, ItemType.Number);
                    staff.Fields.Add("RISTF_DOCNBR2", pRi.RISTF_DOCNBR2, ItemType.String);
                }
                // Contact and group fields are only sent when present, so empty strings are not
                // stored on insert.
                if (!string.IsNullOrEmpty(pRi.RISTF_EMAIL))
                    staff.Fields.Add("RISTF_EMAIL", pRi.RISTF_EMAIL);
                if (!string.IsNullOrEmpty(pRi.RISTF_TEL_AREACODE))
                    staff.Fields.Add("RISTF_TEL_AREACODE", pRi.RISTF_TEL_AREACODE);
                if (!string.IsNullOrEmpty(pRi.RISTF_TEL_NUMBER))
                    staff.Fields.Add("RISTF_TEL_NUMBER", pRi.RISTF_TEL_NUMBER);
                if (!string.IsNullOrEmpty(pRi.RISTF_GENDER))
                    staff.Fields.Add("RISTF_GENDER", pRi.RISTF_GENDER);
                if (pRi.FG_ID.HasValue)
                    staff.Fields.Add("FG_ID", pRi.FG_ID.Value);
                if (pRi.SC_ID.HasValue)
                    staff.Fields.Add("SC_ID", pRi.SC_ID.Value);
                staff.Execute(pTransaction);
            }
            catch (Exception ex)
            {
                // Failures are wrapped but not rolled back here. The owner of pTransaction must
                // roll back, as the instance Add does.
                throw new CYREVIAException("Erro ao Adicionar um Funcionário - RechargeInfo como parametro", ex);
            }
        }

        /// <summary>
        /// Saves the record's changes: RECHARGEINFO's own columns, and its staff data. With
        /// pNewStaffRow the active staff row is closed (status I) and a new one, numbered after
        /// the highest, is written from now on; otherwise the active row is updated in place.
        /// </summary>
        public void Update(string pREGUSER, bool pNewStaffRow)
        {
            // Owns its transaction, so both tables change together or, on any failure, neither
            // does.
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                // Only these columns change; the holder columns are set through UpdateUSR_ID
                // instead.
                UpdateCommand update = new UpdateCommand("RECHARGEINFO");
                update.Fields.Add("PRV_ID", PRV_ID, ItemType.Number);
                update.Fields.Add("RI_STATUS", ((char)(int)RI_STATUS).ToString(), ItemType.String);
                update.Fields.Add("RI_TEMP", RI_TEMP, ItemType.Number);
                update.Fields.Add("RI_CARDTYPE", RI_CARDTYPE, ItemType.Number);
                update.Fields.Add("RDT_ID", RDT_ID, ItemType.Number);
                update.Condition = " WHERE RI_ID = <<RI_ID";
                update.Conditions.Add("RI_ID", RI_ID);
                update.Execute(transaction);

                // The new-row path keeps the old staff data as an inactive row. It closes, numbers
                // and then inserts, in that order, so the closing step cannot reach the new row.
                if (pNewStaffRow)
                {
                    UpdateCommand close = new UpdateCommand("RECHARGEINFOSTAFFS");
                    close.Fields.Add("RISTF_STATUS", "I", ItemType.String);
                    // Closes every active staff row of the record, not just one.
                    close.Condition = " WHERE RI_ID = <<RI_ID AND RISTF_STATUS = 'A'";
                    close.Conditions.Add("RI_ID", RI_ID);
                    close.Execute(transaction);

                    SelectCommand max = new SelectCommand(QUERYRISTFMAX);
                    max.Fields.Add("RI_ID", RI_ID, ItemType.Number);
                    object last = max.ReturnScalar(transaction);
                    // The new number is the highest plus one: a highest of 3 gives 4, and no rows
                    // gives 1. RISTF_ID on the object is updated too.
                    RISTF_ID = ((last == null || last == DBNull.Value) ? 0 : Convert.ToDecimal(last)) + 1;

                    InsertCommand staff = new InsertCommand("RECHARGEINFOSTAFFS");
                    staff.Fields.Add("RI_ID", RI_ID, ItemType.Number);
                    staff.Fields.Add("RISTF_ID", RISTF_ID, ItemType.Number);
                    staff.Fields.Add("PRV_ID", PRV_ID, ItemType.Number);
                    StaffFields(staff.Fields, pREGUSER);
                    // The status is added here because StaffFields does not set it.
                    staff.Fields.Add("RISTF_STATUS", "A", ItemType.String);
                    staff.Execute(transaction);
                }
                else
                {
                    // Edits the active staff rows of the record in place; when none is active, no
                    // staff row changes.
                    UpdateCommand staff = new UpdateCommand("RECHARGEINFOSTAFFS");
                    StaffFields(staff.Fields, pREGUSER);
                    staff.Condition = " WHERE RI_ID = <<RI_ID AND RISTF_STATUS = 'A'";
                    staff.Conditions.Add("RI_ID", RI_ID);
                    staff.Execute(transaction);
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                throw new CYREVIAException("Erro ao alterar um Funcionário - RechargeInfo", ex);
            }
        }

        /// <summary>
        /// Builds the fields shared by the staff insert and update. Unlike Add, contact fields and
        /// FG_ID/SC_ID are always sent, null values included. An unset birthdate is left out, so an
        /// update keeps the stored one. pREGUSER is written as given, without Add's 20-character
        /// cut.
        /// </summary>
        private void StaffFields(FieldList pFields, string pREGUSER)
        {
            if (documentType > 0)
            {
                pFields.Add("DT_ID", (int)documentType, ItemType.Number);
                pFields.Add("RISTF_DOCNBR", RISTF_DOCNBR, ItemType.String);
            }
            pFields.Add("RISTF_NAME", RISTF_NAME, ItemType.String);
            if (RISTF_BIRTHDATE != DateTime.MinValue)
                pFields.Add("RISTF_BIRTHDATE", RISTF_BIRTHDATE, ItemType.Date);
            pFields.Add("RISTF_NAMEMOTHER", RISTF_NAMEMOTHER, ItemType.String);
            pFields.Add("RISTF_HRID", RISTF_HRID, ItemType.String);
            pFields.Add("RISTF_QTDPERDAY", RI_QTYPERDAY, ItemType.Number);
            pFields.Add("PRVGRP_SEQNBR", PRVGRP_SEQNBR, ItemType.Number);
            pFields.Add("RISTF_ST_CODE", RISTF_ST_CODE, ItemType.String);
            pFields.Add("RISTF_ADDRESS", RISTF_ADDRESS, ItemType.String);
            pFields.Add("RISTF_ADDNBR", RISTF_ADDNBR, ItemType.String);
            pFields.Add("RISTF_ADDCOMP", RISTF_ADDCOMP, ItemType.String);
            pFields.Add("RISTF_DISTRICT", RISTF_DISTRICT, ItemType.String);
            pFields.Add("RISTF_CITY", RISTF_CITY, ItemType.String);
            pFields.Add("RISTF_ZIP", RISTF_ZIP, ItemType.String);
            if (DT_ID2 > 0)
            {
                pFields.Add("DT_ID2", DT_ID2, ItemType.Number);
                pFields.Add("RISTF_DOCNBR2", RISTF_DOCNBR2, ItemType.String);
            }
            pFields.Add("RISTF_EMAIL", RISTF_EMAIL, ItemType.String);
            pFields.Add("RISTF_TEL_AREACODE", RISTF_TEL_AREACODE, ItemType.String);
            pFields.Add("RISTF_TEL_NUMBER", RISTF_TEL_NUMBER, ItemType.String);
            pFields.Add("RISTF_GENDER", RISTF_GENDER, ItemType.String);
            pFields.Add("FG_ID", FG_ID, ItemType.Number);
            pFields.Add("SC_ID", SC_ID, ItemType.Number);
            // Each save stamps the staff row with the current time and the given user.
            pFields.Add("RISTF_REGDATE", DateTime.Now, ItemType.Date);
            pFields.Add("RISTF_REGUSER", pREGUSER, ItemType.String);
        }

        /// <summary>
        /// ListofRechargeInfoToUsers on a connection of its own.
        /// </summary>
        public static IObject[] ListofRechargeInfoToUsers()
        {
            return ListofRechargeInfoToUsers(null);
        }

        /// <summary>
        /// ProcessRegs in its own transaction.
        /// </summary>
        public static Decimal ProcessRegs(RechargeInfo pRechargeInfo, Decimal pRI_ID)
        {
            return ProcessRegs(null, pRechargeInfo, pRI_ID);
        }

        /// <summary>
        /// Forms that are neither personal nor from solicited cards: the holder (a new one when
        /// USR_ID is -1) gets user type pUT_ID, the form is linked to it, and a card is issued to
        /// the holder for the order item, as the three-argument overload does with type 5. Only a
        /// transaction opened here is committed, or rolled back when a step throws. Returns the
        /// form's RI_ID.
        /// </summary>
        public static Decimal ProcessRegs(Transaction pTransaction, RechargeInfo pRechargeInfo, Decimal pRI_ID, int pUT_ID)
        {
            // Commit is true when the caller supplied the transaction. In that case this method
            // neither commits nor rolls back, and both are left to the caller.
            bool Commit = pTransaction != null;
            if (!Commit) pTransaction = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
            // A USR_ID of -1 starts a new user; any other value, 0 included, loads an existing
            // user by that id.
            User lUser = pRechargeInfo.USR_ID == -1 ? new User() : new User(pRechargeInfo.USR_ID);
            if (pRechargeInfo.USR_ID == -1)
            {
                lUser.USR_NAME = pRechargeInfo.RISTF_NAME;
                lUser.USR_BIRTHDATE = pRechargeInfo.RISTF_BIRTHDATE;
                lUser.USR_NAMEMOTHER = pRechargeInfo.RISTF_NAMEMOTHER;
                // A new user is registered under the fixed name "SRV_RITOUSER", and the record's
                // document type and number are added to that user.
                lUser.USR_REGUSER = "SRV_RITOUSER";
                lUser.Add(pTransaction);
                lUser.AddDocuments((Decimal)pRechargeInfo.documentType, pRechargeInfo.RISTF_DOCNBR, pTransaction);
            }

            // AddType's result is the user-type sequence written with the holder, so RECHARGEINFO
            // points at that exact user-type entry.
            UpdateUSR_ID(lUser.USR_ID, pRechargeInfo.RI_ID, lUser.AddType(pUT_ID, pTransaction), pUT_ID, pTransaction);

            // The card is issued in the same transaction, so when the transaction was opened here,
            // a failure also undoes the new user and the holder link.
            string card = Class.Card.Add(InsertCardType.RechargeInfo, lUser.USR_ID, "SRV_RITOUSER", pRechargeInfo.RI_ID, pRechargeInfo.PRV_ID, "VTWEB", "RECHARGEINFO", pTransaction, DateTime.Now);
            // Splitting at dots and the hyphen turns a code like 01.02.00000345-7 into 01, 02,
            // 00000345 and 7. UpdateCard gets the second, first and third parts in that order, and
            // only when the record has an order item.
            string[] cardParts = card.Split('.', '-');
            if (pRechargeInfo.orderItem != null)
                pRechargeInfo.orderItem.UpdateCard(pTransaction, Convert.ToDecimal(cardParts[1]), Convert.ToDecimal(cardParts[0]), Convert.ToDecimal(cardParts[2]));

            if (!Commit) pTransaction.Commit();
            return pRechargeInfo.RI_ID;
            }
            catch
            {
                // Rolls back only a transaction opened here, then rethrows the original exception
                // unwrapped.
                if (!Commit) pTransaction.Rollback();
                throw;
            }
        }

        #endregion
    }
}
