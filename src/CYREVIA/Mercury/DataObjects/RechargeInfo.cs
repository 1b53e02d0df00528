/*
 * RechargeInfo carries the data for one recharge registration and the personal details of its
 * staff member, such as name, documents, address and contacts. Two static methods move this data
 * to and from the database. ReturnRechargeInfo runs a predefined query with caller-supplied fields
 * and returns a DataTable inside an OperationResult, capturing any exception instead of throwing
 * it. Add takes a filled-in instance and, using the caller's transaction, draws a new RI_ID from a
 * sequence and writes it back into that instance. If a user is set, it makes sure a
 * USERSXUSERTYPES row exists for the user and type pair, then inserts one RECHARGEINFO row and one
 * RECHARGEINFOSTAFFS row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using System.ComponentModel;
using CYREVIA.Framework;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Instances hold values only; an instance touches the database only when it is passed to Add,
    /// which also assigns its RI_ID.
    /// </summary>
    public class RechargeInfo
    {
        #region Enums
        /// <summary>
        /// Each member's value is a character code, so Add can store it as a single letter by
        /// casting back to char, e.g. Inactive becomes 'I'; the Description attributes hold the
        /// display labels.
        /// </summary>
        public enum RechargeInfoStatus
        {
            [Description("Ativo")]
            Active = 'A',
            [Description("Inativo")]
            Inactive = 'I',
            [Description("Demitido")]
            Excluded = 'D'
        }
        /// <summary>
        /// Add treats only values above zero as a real document, so Undefined (-1) and an unset
        /// field (0, which names no member) both leave DT_ID and RISTF_DOCNBR out of the staff row.
        /// </summary>
        public enum RechargeInfoDocumentType
        {
            Undefined = -1,
            RG = 1, 
            RNE = 2,
            CPF = 6,
            CNPJ = 8,
            ProviderGroupsDesc = 86
         }
        #endregion Enums

        #region Constants
        /// <summary>
        /// The &gt;&gt;USR_ID and &gt;&gt;UT_ID markers are filled from the fields of the same
        /// names that Add puts on the SelectCommand.
        /// </summary>
        private const string gQUERYUSERSXUSERTYPES = "SELECT USRUT_SEQNBR FROM USERSXUSERTYPES WHERE USR_ID = >>USR_ID AND UT_ID = >>UT_ID";
        #endregion

        #region Properties
        private Decimal _RI_ID;
        private decimal _RI_QTYPERDAY;
        /// <summary>
        /// Zero means no user: Add then skips the USERSXUSERTYPES lookup and writes USR_ID and
        /// USRUT_SEQNBR as null.
        /// </summary>
        private decimal _USR_ID = (Decimal)0;
        public Decimal RI_CARDTYPE
        {
            get { return _RI_CARDTYPE; }
            set { _RI_CARDTYPE = value; }
        }

        public Decimal RI_TEMP
        {
            get { return _RI_TEMP; }
            set { _RI_TEMP = value; }
        }

        public Decimal RDT_ID
        {
            get { return _RDT_ID; }
            set { _RDT_ID = value; }
        }

        /// <summary>
        /// Add writes RISTF_EMAIL, like the phone and gender values, only when it is neither null
        /// nor empty; otherwise the column is left out of the insert.
        /// </summary>
        public string RISTF_EMAIL
        {
            get { return _RISTF_EMAIL; }
            set { _RISTF_EMAIL = value; }
        }

        public string RISTF_TEL_NUMBER
        {
            get { return _RISTF_TEL_NUMBER; }
            set { _RISTF_TEL_NUMBER = value; }
        }

        public string RISTF_TEL_AREACODE
        {
            get { return _RISTF_TEL_AREACODE; }
            set { _RISTF_TEL_AREACODE = value; }
        }

        public string RISTF_GENDER
        {
            get { return _RISTF_GENDER; }
            set { _RISTF_GENDER = value; }
        }

        /// <summary>
        /// When null, FG_ID is left out of the staff insert, and SC_ID is handled the same way.
        /// </summary>
        public decimal? FG_ID
        {
            get { return _FG_ID; }
            set { _FG_ID = value; }
        }

        public decimal? SC_ID
        {
            get { return _SC_ID; }
            set { _SC_ID = value; }
        }

        /// <summary>
        /// Id of document based in table DOCTYPES
        /// </summary>
        public decimal DT_ID2
        {
            get { return _DT_ID2; }
            set { _DT_ID2 = value; }
        }

        /// <summary>
        /// Document number of DT_ID2
        /// </summary>
        public string RISTF_DOCNBR2
        {
            get { return _RISTF_DOCNBR2; }
            set { _RISTF_DOCNBR2 = value; }
        }

        public string RISTF_ST_CODE
        {
            get { return _RISTF_ST_CODE; }
            set { _RISTF_ST_CODE = value; }
        }

        public string RISTF_ADDRESS
        {
            get { return _RISTF_ADDRESS; }
            set { _RISTF_ADDRESS = value; }
        }

        public string RISTF_ADDNBR
        {
            get { return _RISTF_ADDNBR; }
            set { _RISTF_ADDNBR = value; }
        }

        public string RISTF_ADDCOMP
        {
            get { return _RISTF_ADDCOMP; }
            set { _RISTF_ADDCOMP = value; }
        }

        public string RISTF_DISTRICT
        {
            get { return _RISTF_DISTRICT; }
            set { _RISTF_DISTRICT = value; }
        }

        public string RISTF_CITY
        {
            get { return _RISTF_CITY; }
            set { _RISTF_CITY = value; }
        }

        public string RISTF_ZIP
        {
            get { return _RISTF_ZIP; }
            set { _RISTF_ZIP = value; }
        }

        public Decimal NUMBEROFCARDS
        {
            get { return _NUMBEROFCARDS; }
            set { _NUMBEROFCARDS = value; }
        }

        /// <summary>
        /// The default DateTime.MinValue counts as unset, and Add then stores the current date and
        /// time as the birth date.
        /// </summary>
        public DateTime RISTF_BIRTHDATE
        {
            get { return _RISTF_BIRTHDATE; }
            set { _RISTF_BIRTHDATE = value; }
        }
        public string RISTF_NAMEMOTHER
        {
            get { return _RISTF_NAMEMOTHER; }
            set { _RISTF_NAMEMOTHER = value; }
        }
        public string RISTF_NAME
        {
            get { return _RISTF_NAME; }
            set { _RISTF_NAME = value; }
        }
        public string RISTF_DOCNBR
        {
            get { return _RISTF_DOCNBR; }
            set { _RISTF_DOCNBR = value; }
        }
        public string RISTF_HRID
        {
            get { return _RISTF_HRID; }
            set { _RISTF_HRID = value; }
        }

        /// <summary>
        /// Code of card cancellated
        /// </summary>
        public string CardCode
        {
            get { return _CardCode; }
            set { _CardCode = value; }
        }
        /// <summary>
        /// Card id of card cancellated
        /// </summary>
        public decimal? CD_ID
        {
            get { return _CD_ID; }
            set { _CD_ID = value; }
        }
        /// <summary>
        /// Certificate id of certificate cancellated
        /// </summary>
        public decimal? CTE_ID
        {
            get { return _CTE_ID; }
            set { _CTE_ID = value; }
        }

        /// <summary>
        /// Add stores this value in the RISTF_QTDPERDAY column of the staff row, not in
        /// RECHARGEINFO.
        /// </summary>
        public Decimal RI_QTYPERDAY
        {
            get { return _RI_QTYPERDAY; }
            set { _RI_QTYPERDAY = value; }
        }
        public Decimal USR_ID
        {
            get { return _USR_ID; }
            set { _USR_ID = value; }
        }
        /// <summary>
        /// Defaults to 5. The user-type lookup and both USERSXUSERTYPES columns use it, and it is
        /// written to RECHARGEINFO.UT_ID even when USR_ID is zero.
        /// </summary>
        public Decimal UT_ID = (Decimal)5;
        public RechargeInfoDocumentType documentType
        {
            get { return _documentType; }
            set { _documentType = value; }
        }
        public Decimal PRVGRP_SEQNBR
        {
            get { return _PRVGRP_SEQNBR; }
            set { _PRVGRP_SEQNBR = value; }
        }
        public string PRVGRP_DESC
        {
            get { return _PRVGRP_DESC; }
            set { _PRVGRP_DESC = value; }
        }
        public Decimal PRV_ID
        {
            get { return _PRV_ID; }
            set { _PRV_ID = value; }
        }
        public string PRV_DESC
        {
            get { return _PRV_DESC; }
            set { _PRV_DESC = value; }
        }
        private decimal _PRV_ID;
        private string _PRV_DESC;
        private Decimal RISTF_ID;
        private decimal _PRVGRP_SEQNBR;
        private string _PRVGRP_DESC;
        private RechargeInfoDocumentType _documentType;
        public Decimal RI_ID
        {
            get { return _RI_ID; }
            set { _RI_ID = value; }
        }
        public RechargeInfoStatus RI_STATUS
        {
            get { return _RI_STATUS; }
            set { _RI_STATUS = value; }
        }
        private RechargeInfoStatus _RI_STATUS;
        private string _RISTF_EMAIL;
        private string _RISTF_TEL_NUMBER;
        private string _RISTF_TEL_AREACODE;
        private string _RISTF_GENDER;
        private decimal? _FG_ID;
        private decimal? _SC_ID;
        private string _RISTF_ST_CODE;
        private string _RISTF_ADDRESS;
        private string _RISTF_ADDNBR;
        private string _RISTF_ADDCOMP;
        private string _RISTF_DISTRICT;
        private string _RISTF_CITY;
        private string _RISTF_ZIP;
        private Decimal _DT_ID2;
        private string _RISTF_DOCNBR2;
        private decimal _NUMBEROFCARDS = (Decimal)0;
        /// <summary>
        /// Like RI_TEMP and RI_CARDTYPE, RDT_ID is written to RECHARGEINFO on every Add, so an
        /// unset value is stored as 0, not null.
        /// </summary>
        private decimal _RDT_ID = (Decimal)0;
        private DateTime _RISTF_BIRTHDATE;
        private string _RISTF_NAMEMOTHER;
        private string _RISTF_NAME;
        private string _RISTF_DOCNBR;
        private string _RISTF_HRID;
        private string _CardCode;
        private decimal? _CD_ID;
        private decimal? _CTE_ID;
        #endregion

        #region Methods
        private CYREVIA.Framework.DataBase.Transaction gTransaction = null;

        private decimal _RI_TEMP = (Decimal)0;
        private decimal _RI_CARDTYPE = (Decimal)0;
        #endregion


        public RechargeInfo() { }
        /// <summary>
        /// Return the information about a particular DataFieldCollection
        /// </summary>
        public static OperationResult ReturnRechargeInfo(ConnectionInfo pConnInfo, DataFieldCollection pFieldRechargeInfo)
        {
            // Errors never leave this method. The caller must check OperationException, because
            // ReturnObject is not set when the query fails.
            OperationResult lOperationResult = new OperationResult();
            System.Data.DataTable lDataRechargeInfo = new System.Data.DataTable();

            try
            {
                // The database object is built from pConnInfo on each call, and the query is given
                // no transaction.
                DataBase lDataBase = Instance.CreateDatabase(pConnInfo);
                SqlQuery lqReturnRechargeInfo = new SqlQuery(lDataBase, QueryDictionaries.RechargeInfoQd.qReturnRechargeInfo);

                // Every field in pFieldRechargeInfo becomes a parameter of the qReturnRechargeInfo
                // query, so the caller's collection decides which rows match.
                lqReturnRechargeInfo.AddParameter(pFieldRechargeInfo);

                lDataRechargeInfo = lqReturnRechargeInfo.ExecuteDataTable();
                lOperationResult.ReturnObject = lDataRechargeInfo;

            }
            catch (Exception Ex)
            {
                lOperationResult.OperationException = new SerializableException(Ex);
            }

            return lOperationResult;
        }
        /// <summary>
        /// Writes one RECHARGEINFO row and one RECHARGEINFOSTAFFS row, registering the user's role
        /// in USERSXUSERTYPES first when it is missing. All writes go through pTransaction, so the
        /// caller commits or rolls back; any failure is rethrown as CYREVIAException with the cause
        /// inside.
        /// </summary>
        public static void Add(ConnectionInfo pConnInfo, RechargeInfo pRi, string pREGUSER, Transaction pTransaction)
        {
            try
            {
                // All three REGUSER columns receive the shortened value, e.g. a 25-character name
                // keeps its first 20 characters. A null pREGUSER fails here and is rethrown
                // wrapped in CYREVIAException.
                if (pREGUSER.Length > 20)
                {
                    pREGUSER = pREGUSER.Substring(0, 20);
                }

                //Get a new code for RECHARGEINFO
                pRi.RI_ID = DataBaseSequence.GetNextSequencesControl(pConnInfo, "RI_ID");

                List<DBItem> lItens = new List<DBItem>();
                lItens.Add( new DBItem("RI_ID", pRi.RI_ID, ItemType.Decimal));
                lItens.Add(new DBItem("RISTF_STATUS", "A", ItemType.String));

                // Each call writes exactly one staff row, always numbered 1 under the new RI_ID.
                Decimal lRISTF_ID = 1;

                Object lnUSRUT_SEQNBR = null;
                // The lookup and optional insert happen before RECHARGEINFO is written, because
                // that row needs the USRUT_SEQNBR chosen here.
                if (pRi.USR_ID != 0)
                {
                    DataFieldCollection lDataFieldCollection = new DataFieldCollection();

                    // This lookup runs inside pTransaction, so it sees uncommitted rows from the
                    // same transaction.
                    SelectCommand lqExistsUsersXUserTypes = new SelectCommand(gQUERYUSERSXUSERTYPES);
                    lqExistsUsersXUserTypes.Fields.Add("USR_ID", pRi.USR_ID, ItemType.Number);
                    lqExistsUsersXUserTypes.Fields.Add("UT_ID", pRi.UT_ID, ItemType.Number);

                    //Obtem o dado da tabela UserXUserTypes
                    Object lExistingSeqNbr = lqExistsUsersXUserTypes.ReturnScalar(pTransaction);

                    //Verifica se existe
                    if (lExistingSeqNbr == null || lExistingSeqNbr == DBNull.Value)
                    {
                        //Se nao existe, cadastra na UserXUserTypes
                        InsertCommand lInsertCommandUsersXUserTypes = new InsertCommand("USERSXUSERTYPES");
                        lInsertCommandUsersXUserTypes.Fields.Add("USR_ID", pRi.USR_ID, ItemType.Decimal);
                        lInsertCommandUsersXUserTypes.Fields.Add("UT_ID", pRi.UT_ID, ItemType.Decimal);
                        // A newly created link always gets sequence number 1, and the same 1 is
                        // then stored in RECHARGEINFO.
                        lInsertCommandUsersXUserTypes.Fields.Add("USRUT_SEQNBR", 1, ItemType.Decimal);
                        lInsertCommandUsersXUserTypes.Fields.Add("USRUT_STATUS", "A", ItemType.String);
                        lInsertCommandUsersXUserTypes.Fields.Add("USRUT_REGUSER", pREGUSER, ItemType.String);
                        lInsertCommandUsersXUserTypes.Fields.Add("USRUT_REGDATE", DateTime.Now, ItemType.Date);
                        lInsertCommandUsersXUserTypes.Execute(pTransaction);
                        lnUSRUT_SEQNBR = 1M;
                    }
                    else
                    {
                        //senao verifica qual usrut_seqnbr
                        lnUSRUT_SEQNBR = Convert.ToDecimal(lExistingSeqNbr);
                    }
                }

                // Both stay null when USR_ID is zero, and lnUSRUT_SEQNBR also stays null in that
                // case, so RECHARGEINFO gets nulls for USR_ID and USRUT_SEQNBR.
                Object lUSR_ID = null;
                Object lUT_ID = null;
                if (pRi.USR_ID != 0)
                {
                    lUSR_ID = pRi.USR_ID;
                    lUT_ID = pRi.UT_ID;
                }
                

                //Cadastra na RechargeInfo
                InsertCommand lInsertCommand = new InsertCommand("RECHARGEINFO");
                lInsertCommand.Fields.Add("RI_ID", pRi.RI_ID, ItemType.Decimal);
                lInsertCommand.Fields.Add("PRV_ID", pRi.PRV_ID, ItemType.Decimal);
                lInsertCommand.Fields.Add("USR_ID", lUSR_ID, ItemType.Decimal);
                lInsertCommand.Fields.Add("UT_ID", pRi.UT_ID, ItemType.Decimal);
                lInsertCommand.Fields.Add("USRUT_SEQNBR", lnUSRUT_SEQNBR, ItemType.Decimal);
                // Casting through int gives the enum's character code, e.g. Active is 65 and
                // becomes "A"; the column receives that single letter.
                lInsertCommand.Fields.Add("RI_STATUS", (char)(int)pRi.RI_STATUS, ItemType.String);
                lInsertCommand.Fields.Add("RI_REGDATE", DateTime.Now, ItemType.Date);
                lInsertCommand.Fields.Add("RI_REGUSER", pREGUSER, ItemType.String);
                lInsertCommand.Fields.Add("RI_TEMP", pRi.RI_TEMP, ItemType.Decimal);
                lInsertCommand.Fields.Add("RI_CARDTYPE", pRi.RI_CARDTYPE, ItemType.Decimal);
                lInsertCommand.Fields.Add("RDT_ID", pRi.RDT_ID, ItemType.Decimal);
                // CD_ID and CTE_ID are added only when set, so a null value leaves the column out
                // of the insert instead of sending an explicit null.
                if (pRi.CD_ID.HasValue)
                {
                    lInsertCommand.Fields.Add("CD_ID", pRi.CD_ID, ItemType.Decimal);
                }
                if (pRi.CTE_ID.HasValue)
                {
                    lInsertCommand.Fields.Add("CTE_ID", pRi.CTE_ID, ItemType.Decimal);
                }
                lInsertCommand.Execute(pTransaction);

                //Cadastra as informações de outros
                lInsertCommand = new InsertCommand("RECHARGEINFOSTAFFS");
                lInsertCommand.Fields.Add("RI_ID", pRi.RI_ID, ItemType.Decimal);
                lInsertCommand.Fields.Add("RISTF_ID", lRISTF_ID, ItemType.Decimal);
                // Only the positive document types add DT_ID and the document number, e.g. CPF
                // writes DT_ID 6 with RISTF_DOCNBR, while Undefined writes neither.
                if (pRi.documentType > 0)
                {
                    lInsertCommand.Fields.Add("DT_ID", (int)pRi.documentType, ItemType.Decimal);
                    lInsertCommand.Fields.Add("RISTF_DOCNBR", pRi.RISTF_DOCNBR, ItemType.String);
                }
                lInsertCommand.Fields.Add("RISTF_NAME", pRi.RISTF_NAME, ItemType.String);
                // An unset birth date is replaced by DateTime.Now rather than being left empty.
                if (pRi.RISTF_BIRTHDATE != DateTime.MinValue)
                    lInsertCommand.Fields.Add("RISTF_BIRTHDATE", pRi.RISTF_BIRTHDATE, ItemType.Date);
                else
                    lInsertCommand.Fields.Add("RISTF_BIRTHDATE", DateTime.Now, ItemType.Date);
                lInsertCommand.Fields.Add("RISTF_NAMEMOTHER", pRi.RISTF_NAMEMOTHER, ItemType.String);
                lInsertCommand.Fields.Add("RISTF_HRID", pRi.RISTF_HRID, ItemType.String);
                lInsertCommand.Fields.Add("RISTF_STATUS", "A", ItemType.String);
                lInsertCommand.Fields.Add("RISTF_REGDATE", DateTime.Now, ItemType.Date);
                lInsertCommand.Fields.Add("RISTF_REGUSER", pREGUSER, ItemType.String);
                lInsertCommand.Fields.Add("RISTF_QTDPERDAY", pRi.RI_QTYPERDAY, ItemType.Decimal);
                lInsertCommand.Fields.Add("PRVGRP_SEQNBR", pRi.PRVGRP_SEQNBR, ItemType.Decimal);
                lInsertCommand.Fields.Add("RISTF_ST_CODE", pRi.RISTF_ST_CODE, ItemType.String);
                lInsertCommand.Fields.Add("RISTF_ADDRESS", pRi.RISTF_ADDRESS, ItemType.String);
                lInsertCommand.Fields.Add("RISTF_ADDNBR", pRi.RISTF_ADDNBR, ItemType.String);
                lInsertCommand.Fields.Add("RISTF_ADDCOMP", pRi.RISTF_ADDCOMP, ItemType.String);
                lInsertCommand.Fields.Add("RISTF_DISTRICT", pRi.RISTF_DISTRICT, ItemType.String);
                lInsertCommand.Fields.Add("RISTF_CITY", pRi.RISTF_CITY, ItemType.String);
                lInsertCommand.Fields.Add("RISTF_ZIP", pRi.RISTF_ZIP, ItemType.String);
                // The second document is written only when DT_ID2 is positive, and then always
                // together with RISTF_DOCNBR2, even if that number is empty.
                if (pRi.DT_ID2 > 0) {
                    lInsertCommand.Fields.Add("DT_ID2", pRi.DT_ID2, ItemType.Decimal);
                    lInsertCommand.Fields.Add("RISTF_DOCNBR2", pRi.RISTF_DOCNBR2, ItemType.String);
                }
                // These optional values are added without an ItemType, so the Fields overload
                // without a type decides how they are bound.
                if (!String.IsNullOrEmpty(pRi.RISTF_EMAIL))
                    lInsertCommand.Fields.Add("RISTF_EMAIL", pRi.RISTF_EMAIL);
                if (!String.IsNullOrEmpty(pRi.RISTF_TEL_AREACODE))
                    lInsertCommand.Fields.Add("RISTF_TEL_AREACODE", pRi.RISTF_TEL_AREACODE);
                if (!String.IsNullOrEmpty(pRi.RISTF_TEL_NUMBER))
                    lInsertCommand.Fields.Add("RISTF_TEL_NUMBER", pRi.RISTF_TEL_NUMBER);
                if (!String.IsNullOrEmpty(pRi.RISTF_GENDER))
                    lInsertCommand.Fields.Add("RISTF_GENDER", pRi.RISTF_GENDER);
                if (pRi.FG_ID.HasValue)
                    lInsertCommand.Fields.Add("FG_ID", pRi.FG_ID);
                if (pRi.SC_ID.HasValue)
                    lInsertCommand.Fields.Add("SC_ID", pRi.SC_ID);
                // The staff row uses the same RI_ID as the RECHARGEINFO row inserted just before
                // it, and both go through pTransaction.
                lInsertCommand.Execute(pTransaction);

                pRi.gTransaction = null;
            }
            catch (Exception Ex)
            {
                // The message is the same whichever step failed, so the inner exception is the
                // only record of which insert or lookup caused it. Rows already written in this
                // call stay pending in pTransaction until the caller acts.
                throw new CYREVIAException("Erro ao Adicionar um Funcionário - RechargeInfo como parametro", Ex);
            }
        }

        public bool Transport = false;
    }
}
