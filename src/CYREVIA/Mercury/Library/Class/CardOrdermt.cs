/*
 * Keeps card order headers in CARDORDERMT and their item rows in CARDORDERDT, and writes related
 * rows in NOSSONUMERO, SCHEDULEDPAYMENTS and RECHARGEORDERDT. An instance is filled by a
 * constructor that loads one row by COM_ID, or by Build. Add inserts a new order from the items
 * queued with AddItem. Pay() and the obsolete Release() make a new header version: they set
 * COM_RECSTAT 'I' on every row of the COM_ID, insert a copy with COM_SEQNBR + 1 and a new status,
 * and copy the item rows of the previous version. The overloads that take a Transaction change
 * status columns in place through Update, cascade to RechargeOrderMt, and leave commit and
 * rollback to the caller; the other multi-row writers open, commit and roll back their own
 * Transaction.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Mail;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Utility;
using System.Data.Common;
using System.ComponentModel;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// One version of a card order header. The fields mirror CARDORDERMT columns, except
    /// NUMBEROFCARDS, which is a count that the queries fill from CARDORDERDT. COM_ID together with
    /// COM_SEQNBR identifies a version. Pay() and Release() leave COM_RECSTAT 'A' only on the
    /// newest version.
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Cardordermt ")]
    public sealed class CardOrdermt : Base.Object
    {
        #region
        public enum SelectType
        {
            CardOrderMT_Info
        }
        #endregion
        #region CONSTANT VARS DELARATION


        /// <summary>
        /// Lists a provider's headers with COM_RECSTAT 'A' and status N, P or Q, highest COM_ID
        /// first. Each row counts the item rows of its own version, because the subquery matches on
        /// both COM_ID and COM_SEQNBR. The &gt;&gt;PRV_ID marker is bound from the Fields entry of
        /// the same name.
        /// </summary>
        public const string CONST_CardOrderMT_Info = @"SELECT COM_ID, COM_VALUE, COM_STATUS, COM_REGDATE,
                                                                (SELECT COUNT(1) 
                                                                 FROM CARDORDERDT 
                                                                 WHERE CARDORDERDT.COM_ID = CARDORDERMT.COM_ID 
                                                                        AND CARDORDERDT.COM_SEQNBR = CARDORDERMT.COM_SEQNBR) AS NUMBEROFCARDS
                                                        FROM CARDORDERMT 
                                                        WHERE COM_RECSTAT = 'A' 
                                                              AND PRV_ID = >>PRV_ID 
                                                              AND COM_STATUS IN ('N','P', 'Q') 
                                                        ORDER BY COM_ID DESC";

        /// <summary>
        /// Same text as CONST_CardOrderMT_Info except that the status list stops at N and P, so
        /// headers with status 'Q' are left out.
        /// </summary>
        private const string QUERY_CardOrderMT_Info = @"SELECT COM_ID, COM_VALUE, COM_STATUS, COM_REGDATE,
                                                                (SELECT COUNT(1) 
                                                                 FROM CARDORDERDT 
                                                                 WHERE CARDORDERDT.COM_ID = CARDORDERMT.COM_ID 
                                                                        AND CARDORDERDT.COM_SEQNBR = CARDORDERMT.COM_SEQNBR) AS NUMBEROFCARDS
                                                        FROM CARDORDERMT 
                                                        WHERE COM_RECSTAT = 'A' 
                                                              AND PRV_ID = >>PRV_ID 
                                                              AND COM_STATUS IN ('N','P') 
                                                        ORDER BY COM_ID DESC";

        #endregion

        #region SELECT  DECLARATIONS
        #region QUERYCARDORDERMT
        /// <summary>
        /// Reads every version of one COM_ID, because nothing filters on COM_SEQNBR or COM_RECSTAT.
        /// The NUMBEROFCARDS subquery matches on COM_ID only, so it counts item rows across all
        /// versions. For example, after one Pay() on a three-item order there are three rows for
        /// sequence 1 and three copies for sequence 2, and the count is 6.
        /// </summary>
        private const string QUERYCARDORDERMT = @"
                                                SELECT 
                                                    COM_ID,
                                                    COM_SEQNBR,
                                                    COM_VALUE,
                                                    COM_RECSTAT,
                                                    COM_REGDATE,
                                                    COM_REGUSER,
                                                    COM_STATUS,PRV_ID, 
                                                    (
                                                    SELECT 
                                                        COUNT(1) 
                                                    FROM 
                                                        CARDORDERDT 
                                                    WHERE 
                                                            CARDORDERDT.COM_ID = CARDORDERMT.COM_ID 
                                                    ) as NUMBEROFCARDS                                                     
                                                FROM 
                                                    CARDORDERMT 
                                                WHERE 
                                                    COM_ID = >>COM_ID
                                                ";
        #endregion


        #region QUERYSCALARINTSEQVALUE
        /// <summary>
        /// Reads the current counter of the bank's NOSSONUMERO row with status 'A'. InsertBillet
        /// uses this value as SP_NN.
        /// </summary>
        private const string QUERYSCALARINTSEQVALUE = @"SELECT NN_SEQVALUE FROM NOSSONUMERO WHERE BK_ID = >>BK_ID AND NN_STATUS='A'";
        #endregion

        #region QUERYDRNOSSONUMERO
        /// <summary>
        /// Reads the whole active NOSSONUMERO row. InsertBillet uses it as a template when the
        /// counter reaches its limit.
        /// </summary>
        private const string QUERYDRNOSSONUMERO = @"SELECT * FROM NOSSONUMERO WHERE NN_STATUS='A' AND NN_ID = >>NN_ID AND BK_ID = >>BK_ID";
        #endregion

        #region QUERYUPDATENOSSONUMERO
        /// <summary>
        /// Raises the counter by one inside the database, so the value is never read back into C#
        /// and written again.
        /// </summary>
        private const string QUERYUPDATENOSSONUMERO = @"UPDATE NOSSONUMERO SET NN_SEQVALUE = NN_SEQVALUE+1 WHERE NN_STATUS='A' AND NN_ID = >>NN_ID AND BK_ID = >>BK_ID";
        #endregion

        #region QUERYSELECTCARDORDERDT
        /// <summary>
        /// Reads the item rows of one header version. Pay() passes the version that precedes the
        /// new one.
        /// </summary>
        private const string QUERYSELECTCARDORDERDT = "SELECT * FROM CARDORDERDT WHERE COM_ID = >>COM_ID AND COM_SEQNBR = >>COM_SEQNBR";
        #endregion

        #region QUERYDTCARDORDERDT
        /// <summary>
        /// Lists, in ascending order, the RI_IDs of items with COD_STATUS 'A'. The header must be
        /// active with status P or Q, and the RECHARGEINFO row must be active with no USR_ID.
        /// ProcessPaySolicitedCards walks this list.
        /// </summary>
        private const string QUERYDTCARDORDERDT = @"SELECT CARDORDERDT.RI_ID FROM CARDORDERMT 
                JOIN CARDORDERDT ON CARDORDERMT.COM_ID = CARDORDERDT.COM_ID AND  CARDORDERMT.COM_SEQNBR =  CARDORDERDT.COM_SEQNBR 
                JOIN RECHARGEINFO ON CARDORDERDT.RI_ID = RECHARGEINFO.RI_ID AND RECHARGEINFO.RI_STATUS = 'A' AND RECHARGEINFO.USR_ID IS NULL
                WHERE COM_RECSTAT = 'A' AND COM_STATUS  IN ('P','Q') AND CARDORDERDT.COD_STATUS = 'A' AND CARDORDERMT.COM_ID = >>COM_ID ORDER BY CARDORDERDT.RI_ID";
        #endregion


        #region QUERYDTRECHARGEORDERMT
        /// <summary>
        /// Finds the keys (ROM_TRANID, ROM_SEQNBR, PRV_ID) of each active recharge order whose
        /// detail holds the given RI_ID. ProcessPaySolicitedCards uses these keys to update
        /// RECHARGEORDERDT.
        /// </summary>
        private const string QUERYDTRECHARGEORDERMT = @"SELECT RECHARGEORDERMT.ROM_TRANID, RECHARGEORDERMT.ROM_SEQNBR, RECHARGEORDERMT.PRV_ID FROM RECHARGEORDERMT 
                    JOIN RECHARGEORDERDT ON  RECHARGEORDERMT.PRV_ID = RECHARGEORDERDT.PRV_ID
                    AND  RECHARGEORDERMT.ROM_TRANID = RECHARGEORDERDT.ROM_TRANID
                    AND  RECHARGEORDERMT.ROM_SEQNBR = RECHARGEORDERDT.ROM_SEQNBR
                    WHERE RI_ID = >>RI_ID AND ROM_RECSTAT = 'A'";
        #endregion


        #region QUERYSELECTCARDORDERDT1
        /// <summary>
        /// Same text as QUERYSELECTCARDORDERDT; the obsolete Release() reads it.
        /// </summary>
        private const string QUERYSELECTCARDORDERDT1 = "SELECT * FROM CARDORDERDT WHERE COM_ID = >>COM_ID AND COM_SEQNBR = >>COM_SEQNBR";
        #endregion



        #region QUERYSCALARROM_RECEIPTNBR
        /// <summary>
        /// Reads the receipt number of the recharge order linked to this COM_ID; isAnexedToOrder
        /// returns it.
        /// </summary>
        private const string QUERYSCALARROM_RECEIPTNBR = "SELECT ROM_RECEIPTNBR FROM RECHARGEORDERMT WHERE COM_ID = >>COM_ID";
        #endregion
        #endregion

        #region Private Member Variables
        private decimal _COM_ID;
        private decimal _COM_SEQNBR;
        private decimal _COM_VALUE;
        private string _COM_RECSTAT;
        private DateTime _COM_REGDATE;
        private string _COM_REGUSER;
        private string _COM_STATUS;
        private decimal _PRV_ID;


        /// <summary>
        /// Not a CARDORDERMT column. Add, Pay and Update never write it; it is filled from the
        /// query column or by Build.
        /// </summary>
        private decimal _NUMBEROFCARDS;


        #endregion

        #region Private Objects Variables
        /// <summary>
        /// Created on first read of the Billet property.
        /// </summary>
        private Billet _Billet = null;

        /// <summary>
        /// Items waiting to be written: AddItem appends to it, and Add reads it both to sum
        /// COM_VALUE and to insert one CARDORDERDT row per entry.
        /// </summary>
        private List<CardFastOrderDt> _CardFastOrderCol = new List<CardFastOrderDt>();




        #endregion

        #region Properties
        public Billet Billet
        {
            // Builds the Billet from this order on first read. If the Billet constructor throws,
            // the getter returns null and leaves the field null, so the next read tries again.
            get
            {
                if (_Billet == null)
                {
                    try
                    {
                        _Billet = new Billet(this);
                    }
                    catch
                    {
                        return null;
                    }
                }
                return _Billet;
            }
            set
            {
                // Lets a caller set an existing Billet, which skips the lazy construction in the
                // getter.
                _Billet = value;
            }
        }

        /// <summary>
        /// Key of the order. Add overwrites any value set beforehand with the next value of the
        /// COM_ID sequence.
        /// </summary>
        [Attributes.ReadOnly]
        [PrimaryKey]
        [Hidden(false, false, true)]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        public decimal COM_ID
        {
            get { return _COM_ID; }
            set { _COM_ID = value; }
        }

        public decimal PRV_ID
        {
            get { return _PRV_ID; }
            set { _PRV_ID = value; }
        }

        /// <summary>
        /// Version number within one COM_ID. Add starts it at 1, and Pay() and Release() each raise
        /// it by one.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal COM_SEQNBR
        {
            get { return _COM_SEQNBR; }
            set { _COM_SEQNBR = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal COM_VALUE
        {
            get { return _COM_VALUE; }
            set { _COM_VALUE = value; }
        }

        /// <summary>
        /// Pay(), Release() and Add write 'A' on the row they insert; Pay() and Release() write 'I'
        /// on the older rows.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 1)]
        public string COM_RECSTAT
        {
            get { return _COM_RECSTAT; }
            set { _COM_RECSTAT = value; }
        }

        [Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime COM_REGDATE
        {
            get { return _COM_REGDATE; }
            set { _COM_REGDATE = value; }
        }

        [Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        [PropertyDetails("Usuário", VarType.String, 20)]
        public string COM_REGUSER
        {
            get { return _COM_REGUSER; }
            set { _COM_REGUSER = value; }
        }

        /// <summary>
        /// Status letter. The letters this class writes or tests include N, P, Q, O and I, and the
        /// Transaction overloads of Pay and Release write the character of a CardOrderStatus value.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string COM_STATUS
        {
            get { return _COM_STATUS; }
            set { _COM_STATUS = value; }
        }

        public decimal NUMBEROFCARDS
        {
            get { return _NUMBEROFCARDS; }
            set { _NUMBEROFCARDS = value; }
        }
        #endregion



        #region QUERYPROVIDER
        #region gRowByComId
        /// <summary>
        /// Instrução para retornar todas as propriedades de um registro da tabela CARDORDERMT.
        /// </summary>
        private const string gRowByComId = @"
                                            SELECT
                                                COM_ID, COM_QUANTITY
                                            FROM
                                                CARDORDERMT
                                            WHERE
                                                COM_ID = >>COM_ID
                                            ";
        #endregion
        #endregion

        #region PAGING
        #endregion

        #region SELECT
        #region gListByPrvId
        /// <summary>
        /// One row per provider header with status N or I. The joins to items, recharge info and
        /// users repeat a header once per matching item; GROUP BY over all header columns plus
        /// OD_ID folds those copies back into one row. Passing -1 for COM_ID or NULL for USR_NAME
        /// turns that filter off. When a name is given, a header is kept if any of its items' users
        /// matches. For example, COM_VALUE 100 and COM_ADMINTAX 5 give COM_VALUE_TOTAL 105; a NULL
        /// tax makes the total NULL.
        /// </summary>
        public const String gListByPrvId = @"SELECT COM.COM_ID,
                                                    COM.PRV_ID,
                                                    COM.COM_DATE,
                                                    COM.COM_PAYDATE,
                                                    COM.COM_LIBDATE,
                                                    COM.COM_VALUE,
                                                    COM.COM_ADMINTAX,
                                                    COM.COM_RECEIPTNBR,
                                                    COM.COM_STATUS,
                                                    COM.COM_REGDATE,
                                                    COM.COM_REGUSER,
                                                    COM.COM_QUANTITY,
                                                    COM.COM_ADMINTAXRECHARGE,
                                                    COM.COM_FREIGHT,
                                                    COM.TPS_ID,
                                                    COM.AT_ID,
                                                    COM.PRVADD_SEQNBR,
                                                    COM.COM_SEQNBR,
                                                    COM.COM_RECSTAT,
                                                    COM.APP_ID,
                                                    COM.APP_ISS_ID,
                                                    OD.OD_ID,
                                                    MAX(COM.COM_VALUE) + MAX(COM.COM_ADMINTAX) AS COM_VALUE_TOTAL,
                                                    MAX(OD.OD_VALUE) + MAX(OD_ADMINTAX) AS OD_VALUE_TOTAL
                                               FROM CARDORDERMT COM
                                               LEFT OUTER JOIN CARDORDERDT COD
                                                 ON COD.COM_ID = COM.COM_ID
                                               LEFT OUTER JOIN ORDERDETAIL ODT 
                                                 ON COM.COM_ID = ODT.ODDT_ORDER_ID
                                                AND ODT.ODT_ID IN ( 2, 4, 5, 6 )
                                               LEFT OUTER JOIN ORDERMT OD 
                                                 ON ODT.OD_ID = OD.OD_ID
                                               LEFT OUTER JOIN RECHARGEINFO RI 
                                                 ON RI.RI_ID = COD.RI_ID
                                               LEFT OUTER JOIN USERS USR 
                                                 ON USR.USR_ID = RI.USR_ID
                                              WHERE COM.PRV_ID = >>PRV_ID
                                                AND ( >>COM_ID = -1 OR COM.COM_ID = >>COM_ID)
                                                AND ( >>USR_NAME IS NULL OR USR.USR_NAME LIKE >>USR_NAME) 
                                                AND COM.COM_STATUS IN ('N', 'I')
                                              GROUP BY COM.COM_ID,
                                                    COM.PRV_ID,
                                                    COM.COM_DATE,
                                                    COM.COM_PAYDATE,
                                                    COM.COM_LIBDATE,
                                                    COM.COM_VALUE,
                                                    COM.COM_ADMINTAX,
                                                    COM.COM_RECEIPTNBR,
                                                    COM.COM_STATUS,
                                                    COM.COM_REGDATE,
                                                    COM.COM_REGUSER,
                                                    COM.COM_QUANTITY,
                                                    COM.COM_ADMINTAXRECHARGE,
                                                    COM.COM_FREIGHT,
                                                    COM.TPS_ID,
                                                    COM.AT_ID,
                                                    COM.PRVADD_SEQNBR,
                                                    COM.COM_SEQNBR,
                                                    COM.COM_RECSTAT,
                                                    COM.APP_ID,
                                                    COM.APP_ISS_ID,
                                                    OD.OD_ID
                                              ORDER BY COM.COM_ID DESC";
        #endregion


        #region Corporativo

        #region gCardOrderCorporateList
        /// <summary>
        /// Joins ordermt to cardordermt through orderdetail rows with odt_id 2 and has no WHERE
        /// clause. CardOrderCorporate appends the filters and the ordering.
        /// </summary>
        private const string gCardOrderCorporateList = @"SELECT 
                                                             od.od_id, com.com_id, com.com_date, com.com_value, com.com_status
                                                        FROM 
                                                             ((ordermt od INNER JOIN orderdetail oddt ON od.od_id = oddt.od_id AND oddt.odt_id = 2)
                                                             INNER JOIN cardordermt com ON com.com_id = oddt.oddt_order_id)
                                                        ";
        #endregion

        #region gReturnCardOrderMtCOM_ID
        /// <summary>
        /// Same join as gCardOrderCorporateList, with com_admintax added to the columns and the
        /// result limited to one COM_ID.
        /// </summary>
        private const string gReturnCardOrderMtCOM_ID = @"SELECT 
                                                             od.od_id, com.com_id, com.com_date, com.com_value, com.com_status, com.com_admintax
                                                        FROM 
                                                             ((ordermt od INNER JOIN orderdetail oddt ON od.od_id = oddt.od_id AND oddt.odt_id = 2)
                                                             INNER JOIN cardordermt com ON com.com_id = oddt.oddt_order_id)
                                                        WHERE
                                                             com.com_id = >>COM_ID";
        #endregion


        #endregion



        #endregion

        #region Constructors
        #region CardOrdermt()
        /// <summary>
        /// Empty instance, to be filled through properties, Build or AddItem before a call to Add.
        /// </summary>
        public CardOrdermt()
        {
        }
        #endregion

        #region CardOrdermt(decimal pCom_id)
        public CardOrdermt(decimal pCom_id)
        {
            SelectCommand s = new SelectCommand(QUERYCARDORDERMT + " ORDER BY COM_SEQNBR DESC");
            s.Fields.Add("COM_ID", pCom_id);
            // Loads the order by COM_ID. When several versions exist, the newest one (highest
            // COM_SEQNBR) comes first and is the row used.
            DataRow r = s.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // The base class's ReflectRow turns the loaded row into property values.
            ReflectRow(r);
        }
        #endregion

        #region CardOrdermt(decimal pCom_id, Transaction pTran)
        /// <summary>
        /// Runs the same query inside the caller's transaction, so rows that the transaction has
        /// written but not committed are visible. There is no ORDER BY here; when several versions
        /// exist, the row used depends on the order in which the database returns them.
        /// </summary>
        public CardOrdermt(decimal pCom_id, Transaction pTran)
        {
            SelectCommand s = new SelectCommand(QUERYCARDORDERMT);
            s.Fields.Add("COM_ID", pCom_id);
            DataRow r = s.ReturnDataRow(pTran);

            ReflectRow(r);
        }
        #endregion

        #region CardOrdermt(decimal pCom_id, decimal pCom_seqnbr, decimal pCom_value, string pCom_recstat, DateTime pCom_regdate, string pCom_reguser, string pCom_status, decimal pPrv_id, object pNumberofcards)
        /// <summary>
        /// Convert.ToDecimal turns a null reference into 0 and throws InvalidCastException on
        /// DBNull.Value.
        /// </summary>
        public CardOrdermt(decimal pCom_id, decimal pCom_seqnbr, decimal pCom_value, string pCom_recstat, DateTime pCom_regdate, string pCom_reguser, string pCom_status, decimal pPrv_id, object pNumberofcards)
        {
            Build(pCom_id, pCom_seqnbr, pCom_value, pCom_recstat, pCom_regdate, pCom_reguser, pCom_status, pPrv_id, Convert.ToDecimal(pNumberofcards));
        }
        #endregion

        #endregion

        #region Public Methods
        #region Build(decimal pCom_id, decimal pCom_seqnbr, decimal pCom_value, string pCom_recstat, DateTime pCom_regdate, string pCom_reguser, string pCom_status, decimal pPrv_id, decimal pNumberofcards)
        /// <summary>
        /// Sets the properties and the NUMBEROFCARDS field, then passes the same values to the base
        /// class's BuildRow together with its Row.
        /// </summary>
        public void Build(decimal pCom_id, decimal pCom_seqnbr, decimal pCom_value, string pCom_recstat, DateTime pCom_regdate, string pCom_reguser, string pCom_status, decimal pPrv_id, decimal pNumberofcards)
        {
            COM_ID = pCom_id;
            COM_SEQNBR = pCom_seqnbr;
            COM_VALUE = pCom_value;
            COM_RECSTAT = pCom_recstat;
            COM_REGDATE = pCom_regdate;
            COM_REGUSER = pCom_reguser;
            COM_STATUS = pCom_status;
            PRV_ID = pPrv_id;

            _NUMBEROFCARDS = pNumberofcards;


            BuildRow(Row, pCom_id, pCom_seqnbr, pCom_value, pCom_recstat, pCom_regdate, pCom_reguser, pCom_status, pPrv_id, pNumberofcards);
        }
        #endregion

        #region AddItem(RechargeInfo pRechargeinfo, decimal pCOD_VALUE)
        /// <summary>
        /// Only queues the item; nothing reaches the database until Add runs.
        /// </summary>
        public void AddItem(RechargeInfo pRechargeinfo, decimal pCOD_VALUE)
        {
            _CardFastOrderCol.Add(new CardFastOrderDt(pRechargeinfo, pCOD_VALUE));
        }
        #endregion

        #region Inserir boleto
        /// <summary>
        /// Inside one transaction, takes the next number from the bank's NOSSONUMERO counter and
        /// inserts a SCHEDULEDPAYMENTS row for this order's COM_VALUE. Below the NOSSONUMERO_FINAL
        /// setting, the current counter is used and then incremented; for example, counter 500
        /// gives SP_NN 500 and leaves 501. At or above the limit, the active range row is set to
        /// 'I', a copy is inserted with NN_ID + 1 and NN_SEQVALUE 1, and SP_NN is 1.
        /// </summary>
        public void InsertBillet(Bank pBank, decimal pPRV_ID, DateTime pExpirationDate)
        {
            Transaction tran = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                // Records whether the counter rolled over, so the increment at the end is skipped
                // when the new range row already starts at 1.
                Boolean nnEnded = false;

                SelectCommand sqlSEQ = new SelectCommand(QUERYSCALARINTSEQVALUE);
                sqlSEQ.Fields.Add("BK_ID", pBank.BK_ID);
                Decimal nn_SEQ = Convert.ToDecimal(sqlSEQ.ReturnScalar(tran));


                // The limit is read from settings on each call and compared as a decimal.
                if (nn_SEQ >= Convert.ToDecimal(Settings.ReturnSPValue("NOSSONUMERO_FINAL")))
                {
                    nn_SEQ = 1;

                    SelectCommand sc1 = new SelectCommand(QUERYDRNOSSONUMERO);
                    sc1.Fields.Add("NN_ID", pBank.Cedente.NN_ID);
                    sc1.Fields.Add("BK_ID", pBank.BK_ID);
                    // This read must come before the update below, because it filters on NN_STATUS
                    // 'A' and the update changes the row to 'I'.
                    DataRow r = sc1.ReturnDataRow(tran);

                    UpdateCommand uc = new UpdateCommand("NOSSONUMERO");
                    uc.Fields.Add("NN_STATUS", "I");

                    uc.Condition = @"WHERE NN_STATUS= <<NN_STATUS AND NN_ID = <<NN_ID AND BK_ID =  <<BK_ID";
                    uc.Conditions.Add("NN_STATUS", "A");
                    uc.Conditions.Add("NN_ID", pBank.Cedente.NN_ID);
                    uc.Conditions.Add("BK_ID", pBank.BK_ID);
                    uc.Execute(tran);

                    InsertCommand i = new InsertCommand("NOSSONUMERO");
                    i.Fields.Add("BK_ID", r["BK_ID"].ToString());
                    // The new range row keeps the bank, the range bounds and the portfolio of the
                    // old one, and takes the next NN_ID.
                    i.Fields.Add("NN_ID", Convert.ToDecimal(r["NN_ID"]) + 1);
                    i.Fields.Add("NN_SEQINI", r["NN_SEQINI"]);
                    i.Fields.Add("NN_SEQEND", r["NN_SEQEND"]);
                    i.Fields.Add("NN_SEQVALUE", 1);
                    i.Fields.Add("NN_STATUS", "A");
                    i.Fields.Add("NN_REGDATE", DateTime.Now);
                    i.Fields.Add("NN_REGUSER", "VTWEB");
                    i.Fields.Add("CED_CARTEIRA", r["CED_CARTEIRA"].ToString().ToUpper());
                    i.Execute(tran);

                    nnEnded = true;


                }

                // SP_ID comes from DataBase.Max.NextValue over SCHEDULEDPAYMENTS.SP_ID.
                Decimal nn = DataBase.Max.NextValue("SCHEDULEDPAYMENTS", "SP_ID");

                InsertCommand sp = new InsertCommand("SCHEDULEDPAYMENTS");
                sp.Fields.Add("SP_ID", nn);
                sp.Fields.Add("BK_ID", pBank.BK_ID);
                sp.Fields.Add("CED_ID", pBank.Cedente.CED_ID);
                sp.Fields.Add("NN_ID", pBank.Cedente.NN_ID);
                sp.Fields.Add("PRV_ID", pPRV_ID);
                // No recharge order is involved; the payment is tied to the card order through
                // COM_ID below.
                sp.Fields.Add("SP_ROMTRANID", 0);
                sp.Fields.Add("SP_VALUE", COM_VALUE);
                // DateTime.MinValue means no due date and stores null. Any other date is written
                // as text from ToShortDateString, which follows the current culture's short date
                // format.
                sp.Fields.Add("SP_DTVCTO", pExpirationDate == DateTime.MinValue ? null : pExpirationDate.ToShortDateString());
                sp.Fields.Add("SP_DTPROCESS", DateTime.Now);
                sp.Fields.Add("SP_NN", nn_SEQ);
                sp.Fields.Add("SP_STATUS", "A");
                // SP_REGDATE receives the current date and time.
                sp.Fields.Add("SP_REGDATE", DateTime.Now);
                sp.Fields.Add("SP_REGUSER", "VTWEB");
                sp.Fields.Add("SP_VALORBOLETO", pBank.Cedente.CED_VALORBOLETO);
                sp.Fields.Add("SP_TYPE", 1);
                sp.Fields.Add("COM_ID", COM_ID);
                sp.Execute(tran);

                // After a rollover the counter already holds 1 for the number just used, so it is
                // not incremented again.
                if (!nnEnded)
                {
                    SqlQuery sqlUpdate = new SqlQuery(tran, QUERYUPDATENOSSONUMERO);
                    sqlUpdate.AddParameter("NN_ID", pBank.Cedente.NN_ID);
                    sqlUpdate.AddParameter("BK_ID", pBank.BK_ID);
                    sqlUpdate.ExecuteNonQuery();
                }

                tran.Commit();
            }
            catch (Exception er)
            {
                // Undoes the range change and the payment row together, then wraps the cause in a
                // new exception.
                tran.Rollback();

                throw new Exception("Erro ao inserir um Boleto", er);
            }
        }
        #endregion

        #region Add()
        /// <summary>
        /// Inserts a new order in one transaction: one CARDORDERMT row with sequence 1, then one
        /// CARDORDERDT row per queued item, numbered from 1. The caller must set COM_REGDATE,
        /// COM_REGUSER, COM_STATUS and PRV_ID beforehand. If any step fails, the transaction rolls
        /// back, but COM_ID and COM_VALUE on the object keep the values computed before the
        /// failure.
        /// </summary>
        public void Add()
        {
            Transaction tran = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                Int32 pCODSEQNBR = 1;

                COM_ID = DataBase.Sequence.NextValue("COM_ID");
                COM_SEQNBR = 1;

                //calculo do valor total
                foreach (CardFastOrderDt pCardFastOrderDt in _CardFastOrderCol)
                {
                    // Adds onto the current COM_VALUE. Starting from 0, items of 10 and 15 give
                    // 25.
                    COM_VALUE = COM_VALUE + pCardFastOrderDt.COD_VALUE;
                }


                InsertCommand belvevex = new InsertCommand("CARDORDERMT");
                belvevex.Fields.Add("COM_ID", COM_ID);
                belvevex.Fields.Add("COM_SEQNBR", COM_SEQNBR);
                belvevex.Fields.Add("COM_VALUE", COM_VALUE);
                belvevex.Fields.Add("COM_RECSTAT", "A");
                belvevex.Fields.Add("COM_REGDATE", COM_REGDATE);
                belvevex.Fields.Add("COM_REGUSER", COM_REGUSER);
                belvevex.Fields.Add("COM_STATUS", COM_STATUS);
                belvevex.Fields.Add("PRV_ID", PRV_ID);
                belvevex.Execute(tran);

                foreach (CardFastOrderDt crdFstO in _CardFastOrderCol)
                {
                    // Unless the status is 'O', an item without recharge info (RI_ID 0) gets one
                    // created in the same transaction, with COM_ID and the item number appended to
                    // RISTF_NAME; for example, "CARD" in order 120, item 2, becomes "CARD120-2".
                    // Items that already have an RI_ID, and every item of an 'O' order, only get
                    // USR_ID set to 0 on the object in memory.
                    if (COM_STATUS != "O" && crdFstO.rechargeinfo.RI_ID == 0)
                    {
                        crdFstO.rechargeinfo.RISTF_NAME = crdFstO.rechargeinfo.RISTF_NAME + COM_ID + "-" + pCODSEQNBR;

                        RechargeInfo.Add(crdFstO.rechargeinfo, COM_REGUSER, tran);

                    }
                    else
                    {
                        crdFstO.rechargeinfo.USR_ID = 0;
                    }

                    InsertCommand cdt = new InsertCommand("CARDORDERDT");
                    cdt.Fields.Add("COM_ID", COM_ID);
                    cdt.Fields.Add("COM_SEQNBR", COM_SEQNBR);
                    cdt.Fields.Add("COD_SEQNBR", pCODSEQNBR);
                    cdt.Fields.Add("COD_STATUS", "A");
                    // RI_ID is read after RechargeInfo.Add, so it carries whatever id that call
                    // left on the object.
                    cdt.Fields.Add("RI_ID", crdFstO.rechargeinfo.RI_ID);
                    cdt.Fields.Add("COD_REGDATE", COM_REGDATE);
                    cdt.Fields.Add("COD_REGUSER", COM_REGUSER);
                    cdt.Fields.Add("COD_VALUE", crdFstO.COD_VALUE);
                    cdt.Execute(tran);

                    pCODSEQNBR++;
                }

                tran.Commit();
            }
            catch (Exception er)
            {
                tran.Rollback();

                throw new Exception("Erro ao atualizar", er);
            }
        }
        #endregion


        #region Update()
        /// <summary>
        /// Writes the current property values over the matching header row on a fresh database
        /// connection, with no transaction. COM_ID and PRV_ID are not among the written columns.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand u = new UpdateCommand("CARDORDERMT");
                u.Fields.Add("COM_SEQNBR", COM_SEQNBR);
                u.Fields.Add("COM_VALUE", COM_VALUE);
                u.Fields.Add("COM_RECSTAT", COM_RECSTAT);
                u.Fields.Add("COM_REGDATE", COM_REGDATE);
                u.Fields.Add("COM_REGUSER", COM_REGUSER);
                u.Fields.Add("COM_STATUS", COM_STATUS);

                // Overwrites the header in place, without a new version, on its own connection.
                // Only the row of this object's COM_SEQNBR is changed.
                u.Condition = @"WHERE COM_ID = <<COM_ID AND COM_SEQNBR = <<COM_SEQNBR";
                u.Conditions.Add("COM_ID", COM_ID);
                u.Conditions.Add("COM_SEQNBR", COM_SEQNBR);
                u.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception er)
            {
                throw new Exception("Erro ao inserir", er);
            }
        }
        #endregion

        #region Update(Transaction pTransaction, decimal pCOM_ID, char pCOM_STATUS, string pRegUser)
        /// <summary>
        /// Sets the status, the current time and the user on every row of the COM_ID, whatever its
        /// version, inside the caller's transaction.
        /// </summary>
        public void Update
        (
            Transaction pTransaction,
            decimal pCOM_ID,
            char pCOM_STATUS,
            string pRegUser
        )
        {
            try
            {
                UpdateCommand u = new UpdateCommand("CARDORDERMT");
                u.Fields.Add("COM_STATUS", pCOM_STATUS);
                u.Fields.Add("COM_REGDATE", DateTime.Now);
                u.Fields.Add("COM_REGUSER", pRegUser);

                u.Condition = @"WHERE COM_ID = >>COM_ID";
                u.Conditions.Add("COM_ID", pCOM_ID);

                u.Execute(pTransaction);
            }
            catch (Exception er)
            {
                throw new Exception("Erro ao atualizar registro da tabela CARDORDERMT", er);
            }
        }
        #endregion


        #region Pay()
        /// <summary>
        /// Creates version n + 1 with status 'P' in one transaction. First every row of the COM_ID
        /// is set to 'I'; then the new header is inserted as 'A'; then the item rows of version n
        /// are copied under n + 1.
        /// </summary>
        public void Pay()
        {
            Transaction tran = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                // Raised in memory first; the item copy below reads the old version as COM_SEQNBR
                // - 1.
                COM_SEQNBR = COM_SEQNBR + 1;


                UpdateCommand uc = new UpdateCommand("CARDORDERMT");
                uc.Fields.Add("COM_RECSTAT", "I");
                // Deactivates every version of this COM_ID, not only the previous one, before the
                // insert below. This leaves the new row as the only one with 'A'.
                uc.Condition = @"WHERE COM_ID = <<COM_ID";
                uc.Conditions.Add("COM_ID", COM_ID);
                uc.Execute(tran);

                COM_STATUS = "P";

                InsertCommand belvevex = new InsertCommand("CARDORDERMT");
                belvevex.Fields.Add("COM_ID", COM_ID);
                belvevex.Fields.Add("COM_SEQNBR", COM_SEQNBR);
                belvevex.Fields.Add("COM_VALUE", COM_VALUE);
                belvevex.Fields.Add("COM_RECSTAT", "A");
                belvevex.Fields.Add("COM_REGDATE", COM_REGDATE);
                belvevex.Fields.Add("COM_REGUSER", COM_REGUSER);
                belvevex.Fields.Add("COM_STATUS", COM_STATUS);
                belvevex.Fields.Add("PRV_ID", PRV_ID);
                belvevex.Execute(tran);

                // For example, going from version 1 to 2 copies each row of version 1. COD_SEQNBR
                // is renumbered 1..n in the order the rows are returned, COD_STATUS is reset to
                // 'A', and the register date and user are taken from the header.
                SelectCommand s = new SelectCommand(QUERYSELECTCARDORDERDT);
                s.Fields.Add("COM_ID", COM_ID);
                s.Fields.Add("COM_SEQNBR", COM_SEQNBR - 1);
                DataTable dt = s.ReturnData(tran);
                Int32 pCODSEQNBR = 1;

                foreach (DataRow r in dt.Rows)
                {
                    InsertCommand cdt = new InsertCommand("CARDORDERDT");
                    cdt.Fields.Add("COM_ID", COM_ID);
                    cdt.Fields.Add("COM_SEQNBR", COM_SEQNBR);
                    cdt.Fields.Add("COD_SEQNBR", pCODSEQNBR);
                    cdt.Fields.Add("COD_STATUS", "A");
                    cdt.Fields.Add("RI_ID", r["RI_ID"]);
                    cdt.Fields.Add("COD_REGDATE", COM_REGDATE);
                    cdt.Fields.Add("COD_REGUSER", COM_REGUSER);
                    cdt.Fields.Add("COD_VALUE", r["COD_VALUE"]);
                    cdt.Execute(tran);

                    pCODSEQNBR++;
                }

                tran.Commit();
            }
            catch (Exception er)
            {
                // The rollback does not restore the object: COM_SEQNBR and COM_STATUS keep their
                // new values.
                tran.Rollback();

                throw new Exception("Erro ao atualizar", er);
            }
        }
        #endregion

        #region ProcessPaySolicitedCards(decimal pCom_id)
        /// <summary>
        /// For each RI_ID from QUERYDTCARDORDERDT, in ascending order: ProcessRegs runs, every
        /// CARDORDERDT row with that RI_ID is set to 'R', the card data is copied into the linked
        /// RECHARGEORDERDT rows, and the card's last registry is updated. Each statement runs on
        /// its own connection with no transaction, so an exception in a later pass leaves the
        /// earlier passes in place.
        /// </summary>
        public static void ProcessPaySolicitedCards(decimal pCom_id)
        {
            SelectCommand sqlSEQ = new SelectCommand(QUERYDTCARDORDERDT);
            sqlSEQ.Fields.Add("COM_ID", pCom_id);

            DataTable dtb = sqlSEQ.ReturnData(DataBase.Instance.CreateDatabase());

            // Holds the RI_ID handled in the previous pass and is 0 in the first. With RI_IDs 7
            // and 9, ProcessRegs receives 0 with the info of 7, then 7 with the info of 9.
            Decimal llastProcessed = 0;

            foreach (DataRow DRA in dtb.Rows)
            {
                RechargeInfo RIB = new RechargeInfo(Convert.ToDecimal(DRA["RI_ID"].ToString()));

                RechargeInfo.ProcessRegs(RIB, llastProcessed);

                llastProcessed = Convert.ToDecimal(DRA["RI_ID"].ToString());

                UpdateCommand uc = new UpdateCommand("CARDORDERDT");
                uc.Fields.Add("COD_STATUS", "R");

                // The condition is on RI_ID alone, so this marks that RI_ID's rows in every order
                // and version.
                uc.Condition = @"WHERE RI_ID = <<RI_ID";
                uc.Conditions.Add("RI_ID", llastProcessed);

                uc.Execute(DataBase.Instance.CreateDatabase());

                // Loaded again after ProcessRegs and the status change; its Card supplies the
                // serial, design and issuer written below.
                RechargeInfo ri = new RechargeInfo(llastProcessed);

                SelectCommand sqlRechargeOrder = new SelectCommand(QUERYDTRECHARGEORDERMT);
                sqlRechargeOrder.Fields.Add("RI_ID", llastProcessed);

                DataTable dtRechargeOrder = sqlRechargeOrder.ReturnData(DataBase.Instance.CreateDatabase());

                foreach (DataRow drRechargeOrder in dtRechargeOrder.Rows)
                {
                    UpdateCommand ucRT = new UpdateCommand("RECHARGEORDERDT");
                    ucRT.Fields.Add("CRD_SNR", ri.Card.CRD_SNR);
                    ucRT.Fields.Add("CD_ID", ri.Card.Design.CD_ID);
                    ucRT.Fields.Add("ISS_ID", ri.Card.Issuer.ISS_ID);

                    // Each detail row is found by the full recharge order key returned for this
                    // RI_ID together with the RI_ID itself.
                    ucRT.Condition = @"WHERE RI_ID = <<RI_ID AND ROM_TRANID = <<ROM_TRANID AND ROM_SEQNBR = <<ROM_SEQNBR AND PRV_ID = <<PRV_ID";

                    ucRT.Conditions.Add("RI_ID", ri.RI_ID);
                    ucRT.Conditions.Add("ROM_TRANID", drRechargeOrder["ROM_TRANID"]);
                    ucRT.Conditions.Add("ROM_SEQNBR", drRechargeOrder["ROM_SEQNBR"]);
                    ucRT.Conditions.Add("PRV_ID", drRechargeOrder["PRV_ID"]);

                    ucRT.Execute(DataBase.Instance.CreateDatabase());
                }

                Cardsxrechargeinfo.UpdateLastRegistry(ri.Card.Issuer.ISS_ID, ri.Card.Design.CD_ID, ri.Card.CRD_SNR);

                // Both objects are dropped before GC.Collect so that the collection forced at the
                // end of each pass can reclaim them.
                ri = null;
                RIB = null;

                GC.Collect();
            }


        }
        #endregion

        #region MakeInconsistent(Transaction pTransaction, decimal pCOM_ID, string pRegUser)
        /// <summary>
        /// Sets status 'I' on every row of the COM_ID in the caller's transaction. 'I' is one of
        /// the two statuses, with 'N', that gListByPrvId lists.
        /// </summary>
        public void MakeInconsistent(Transaction pTransaction, decimal pCOM_ID, string pRegUser)
        {
            try
            {
                Update(pTransaction, pCOM_ID, 'I', pRegUser);
            }
            catch (Exception er)
            {
                throw er;
            }
        }
        #endregion

        #region Pay(Transaction pTransaction, decimal pCOM_ID, string pRegUser, DataRow pScheduledPaymRow, ScheduledPayments.InconsistencyType pInconsistencyType)
        /// <summary>
        /// When the inconsistency type is PaidValueLessThanValueOrder, nothing is written.
        /// Otherwise the header gets a paid status, the time and the user, and then every recharge
        /// order of the COM_ID is paid through RechargeOrderMt.Pay in the same transaction.
        /// </summary>
        public void Pay
        (
            Transaction pTransaction,
            decimal pCOM_ID,
            string pRegUser,
            DataRow pScheduledPaymRow,
            ScheduledPayments.InconsistencyType pInconsistencyType
        )
        {
            try
            {
                FieldList pFieldValues = new FieldList();

                DateTime pNow = DateTime.Now;

                // Se a origem do pagamento veio de um agendamento...
                if ((pInconsistencyType != ScheduledPayments.InconsistencyType.PaidValueLessThanValueOrder))
                {
                    // SP_ACTION 1 on the scheduled payment row gives ReleasedPay. A missing row, a
                    // DBNull action or any other value gives Pay.
                    decimal llAcao = 0;
                    if (pScheduledPaymRow != null)
                        if (pScheduledPaymRow["SP_ACTION"] != DBNull.Value)
                            llAcao = Convert.ToDecimal(pScheduledPaymRow["SP_ACTION"].ToString());
                    CardOrderStatus llStatusPedido;
                    if (pScheduledPaymRow != null && (int)llAcao == 1)
                        llStatusPedido = CardOrderStatus.ReleasedPay;
                    else
                        llStatusPedido = CardOrderStatus.Pay;
                    // The status letter is the enum's underlying value converted by
                    // Convert.ToChar.
                    pFieldValues.Add("COM_STATUS", Convert.ToChar(llStatusPedido));
                    // COM_REGDATE and COM_PAYDATE share one timestamp, while COM_LIBDATE below
                    // takes its own reading of DateTime.Now.
                    pFieldValues.Add("COM_REGDATE", pNow);
                    pFieldValues.Add("COM_REGUSER", pRegUser);
                    pFieldValues.Add("COM_PAYDATE", pNow);
                    // Of the two statuses that can be chosen above, only ReleasedPay passes this
                    // test.
                    if (llStatusPedido == CardOrderStatus.Released || llStatusPedido == CardOrderStatus.ReleasedPay) pFieldValues.Add("COM_LIBDATE", DateTime.Now);
                    Update(pTransaction, pCOM_ID, pFieldValues);
                }


                // The same test guards the recharge orders, so a PaidValueLessThanValueOrder
                // payment touches neither the header nor its recharge orders.
                if ((pInconsistencyType != ScheduledPayments.InconsistencyType.PaidValueLessThanValueOrder))
                {
                    RechargeOrderMt ro = new RechargeOrderMt();
                    DataTable dt = ro.ListByComId(pCOM_ID);
                    // The loop runs once per recharge order and pays each of them.
                    foreach (DataRow r2 in dt.Rows)
                    {
                        ro.Pay(pTransaction, Convert.ToDecimal(r2["ROM_TRANID"]), pScheduledPaymRow, pRegUser, pInconsistencyType,
                                 Convert.ToDecimal(r2["PRV_ID"]));
                    }
                }
            }
            catch (Exception er)
            {
                throw er;
            }
        }
        #endregion

        #region Release(Transaction pTransaction, decimal pCOM_ID, DateTime pReleaseDate, string pRegUser)
        /// <summary>
        /// Returns false, without writing anything, unless the number of items with status
        /// CardCreated equals COM_QUANTITY; for example, quantity 10 with 9 created gives false.
        /// Otherwise it sets ReleasedPay and COM_LIBDATE from pReleaseDate, releases each recharge
        /// order, and returns the result of the last call made.
        /// </summary>
        public bool Release
        (
            Transaction pTransaction,
            decimal pCOM_ID,
            DateTime pReleaseDate,
            string pRegUser
        )
        {
            bool pReleaseOk = true;
            try
            {
                FieldList pFieldValues = new FieldList();

                DateTime pNow = DateTime.Now;
                DataTable dt;
                CardOrderdt co = new CardOrderdt();

                // Both reads run in the caller's transaction, so item status changes that the
                // transaction has not committed yet are counted.
                dt = co.ListByComIdAndStatus(pTransaction, pCOM_ID, CardOrderdt.RodStatus.CardCreated);
                DataRow dr = RowByComId(pTransaction, pCOM_ID);

                if (dt.Rows.Count != Convert.ToInt16(dr["COM_QUANTITY"]))
                {
                    return false;
                }

                if (pReleaseOk)
                {

                    pFieldValues.Add("COM_STATUS", Convert.ToChar(CardOrderStatus.ReleasedPay));
                    pFieldValues.Add("COM_REGDATE", pNow);
                    pFieldValues.Add("COM_REGUSER", pRegUser);
                    pFieldValues.Add("COM_LIBDATE", pReleaseDate);
                    Update(pTransaction, pCOM_ID, pFieldValues);

                    RechargeOrderMt ro = new RechargeOrderMt();
                    dt = ro.ListByComId(pCOM_ID);
                    // As in Pay, each pass releases the recharge order of its row. The first false
                    // result stops the loop, but the order status written above is not undone here;
                    // that is left to the caller's transaction.
                    foreach (DataRow r2 in dt.Rows)
                    {
                        pReleaseOk = ro.Release(pTransaction, Convert.ToDecimal(r2["ROM_TRANID"]),
                            pRegUser, Convert.ToDecimal(r2["PRV_ID"]), pReleaseDate);
                        if (!pReleaseOk)
                            break;
                    }
                }
            }
            catch (Exception er)
            {
                throw er;
            }
            return pReleaseOk;
        }
        #endregion

        #region Update(Transaction pTransaction, decimal pCOM_ID, FieldList pFieldValues)
        /// <summary>
        /// Writes the given columns on every row of the COM_ID, in any version, inside the caller's
        /// transaction. The Pay and Release overloads build their FieldList for this method.
        /// </summary>
        public void Update
        (
            Transaction pTransaction,
            decimal pCOM_ID,
            FieldList pFieldValues
        )
        {
            try
            {
                UpdateCommand u = new UpdateCommand("CARDORDERMT");
                u.Fields.AddRange(pFieldValues);

                u.Condition = @"WHERE COM_ID = >>COM_ID";
                u.Conditions.Add("COM_ID", pCOM_ID);

                u.Execute(pTransaction);
            }
            catch (Exception er)
            {
                throw new Exception("Erro ao atualizar registro da tabela CARDORDERMT", er);
            }
        }
        #endregion

        #region ListByProvider(Decimal pPrvId, Int32 pPage, Int32 pNumberOfRegisters)
        /// <summary>
        /// An empty name and "-1" for COM_ID turn off both optional filters of gListByPrvId.
        /// </summary>
        public Data ListByProvider(Decimal pPrvId, Int32 pPage, Int32 pNumberOfRegisters)
        {

            return this.ListByProvider(pPrvId, String.Empty, "-1", pPage, pNumberOfRegisters);
        }
        public Data ListByProvider(Decimal pPrvId, String pUsrName, String pComId, Int32 pPage, Int32 pNumberOfRegisters)
        {
            Data results = null;

            try
            {
                SelectCommand select = new SelectCommand(gListByPrvId);
                select.Fields.Add(CardOrderMtTd._PRV_ID.Name, pPrvId);
                select.Fields.Add(CardOrderMtTd._COM_ID.Name, pComId.DBToDecimal());

                // The name is upper-cased and wrapped for LIKE; for example, "ana" becomes
                // "%ANA%".
                if (!String.IsNullOrEmpty(pUsrName)) select.Fields.Add(UserTd._USR_NAME.Name, "%" + pUsrName.ToUpper() + "%", ItemType.String);
                else select.Fields.Add(UserTd._USR_NAME.Name, DBNull.Value, ItemType.String);

                // The page number and the page size are passed to ReturnData together with the
                // query.
                results = select.ReturnData
                                (
                                    DataBase.Instance.CreateDatabase(),
                                    pPage,
                                    pNumberOfRegisters
                                );
            }
            catch (Exception er)
            {
                throw er;
            }

            return results;
        }
        #endregion
        /// <summary>
        /// Reads COM_ID and COM_QUANTITY inside the caller's transaction; Release compares
        /// COM_QUANTITY with the count of created cards.
        /// </summary>
        private DataRow RowByComId(Transaction pTransaction, decimal pComId)
        {
            DataRow dr = null;
            try
            {
                SqlQuery sqlQry;

                sqlQry = new SqlQuery(pTransaction, gRowByComId);
                sqlQry.AddParameter("COM_ID", pComId);
                dr = sqlQry.ExecuteDataRow();
            }
            catch (Exception er)
            {
                throw er;
            }
            return dr;
        }


        #region Corporativo
        #region CardOrderCorporateList
        /// <summary>
        /// Lista Ordens de compras de cartões do Corporativo dentro do ordermt
        /// </summary>
        public Data CardOrderCorporate(decimal pPrvId, decimal pComId, DateTime pStartDate, DateTime pEndDate, int pPage, int pNumberOfRegisters)
        {
            // Appends the WHERE clause to gCardOrderCorporateList piece by piece. Each optional
            // clause and its Fields entry are guarded by the same test, so every marker in the
            // text gets a value. A pComId of 0 or less, or DateTime.MinValue for a date, leaves
            // that filter out.
            Data results = null;

            string cQuery = gCardOrderCorporateList;

            try
            {
                cQuery += " WHERE COM.PRV_ID = >>PRV_ID ";

                if (pComId > 0)
                    cQuery += " AND COM.COM_ID = >>COM_ID";

                if (pStartDate != DateTime.MinValue)
                    cQuery += " AND COM.COM_DATE >= >>COM_DATE_INI";

                if (pEndDate != DateTime.MinValue)
                    cQuery += " AND COM.COM_DATE <= >>COM_DATE_END";

                cQuery += " ORDER BY COM.COM_DATE DESC";


                SelectCommand select = new SelectCommand(cQuery);
                select.Fields.Add("PRV_ID", pPrvId);

                if (pComId > 0)
                    select.Fields.Add("COM_ID", pComId);

                // The start is moved back to 00:00:00 and the end forward to 23:59:59, so both
                // boundary days are covered in full.
                if (pStartDate != DateTime.MinValue)
                    select.Fields.Add("COM_DATE_INI", new DateTime(pStartDate.Year, pStartDate.Month, pStartDate.Day, 0, 0, 0));

                if (pEndDate != DateTime.MinValue)
                    select.Fields.Add("COM_DATE_END", new DateTime(pEndDate.Year, pEndDate.Month, pEndDate.Day, 23, 59, 59));

                results = select.ReturnData
                                (
                                    DataBase.Instance.CreateDatabase(),
                                    pPage,
                                    pNumberOfRegisters
                                );
            }
            catch (Exception er)
            {
                throw er;
            }

            return results;
        }
        #endregion

        #region ReturnCardOrderMtCOM_ID
        /// <summary>
        /// Retorna Ordens de compras de cartões do Corporativo dentro do ordermt conforme COM_ID
        /// </summary>
        public OperationResult ReturnCardOrderMtByComId(decimal pComId)
        {
            // The table holds no rows when the COM_ID is not linked through an orderdetail row
            // with odt_id 2.
            OperationResult oResult = new OperationResult();
            try
            {
                SqlQuery sqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), gReturnCardOrderMtCOM_ID);
                sqlQuery.AddParameter("COM_ID", pComId);

                oResult.ReturnObjectDataTable = sqlQuery.ExecuteDataTable();
            }
            catch (Exception er)
            {
                throw er;
            }

            return oResult;
        }
        #endregion
        #endregion
        #region isAnexedToOrder()
        /// <summary>
        /// Verifica se o pedido está anexado à uma ordem de carregamento
        /// </summary>
        public decimal isAnexedToOrder()
        {
            // Returns the receipt number, or 0 when the scalar is DBNull. A null reference also
            // becomes 0, because Convert.ToDecimal maps null to 0.
            SelectCommand sqlSEQ = new SelectCommand(QUERYSCALARROM_RECEIPTNBR);
            sqlSEQ.Fields.Add("COM_ID", COM_ID);
            object OblResult = sqlSEQ.ReturnScalar(DataBase.Instance.CreateDatabase());

            decimal decResult;

            if (OblResult != DBNull.Value)
            {
                decResult = Convert.ToDecimal(OblResult);
            }
            else
            {
                decResult = 0;
            }

            return decResult;
        }
        #endregion

        /// <summary>
        /// Follows the same versioning steps as Pay() but writes status 'Q': it deactivates every
        /// row, inserts version n + 1 as 'A', and copies the item rows of version n with COD_SEQNBR
        /// renumbered from 1. One transaction covers all steps, and on failure the in-memory
        /// COM_SEQNBR and COM_STATUS keep their new values.
        /// </summary>
        [System.Obsolete("Método descontinuado, utilizar os demais 'Release' da classe")]
        #region Release()
        public void Release()
        {
            Transaction tran = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                Int32 pCODSEQNBR = 1;

                COM_SEQNBR = COM_SEQNBR + 1;

                UpdateCommand uc = new UpdateCommand("CARDORDERMT");
                uc.Fields.Add("COM_RECSTAT", "I", ItemType.String);
                uc.Condition = @"WHERE COM_ID = <<COM_ID";
                uc.Conditions.Add("COM_ID", COM_ID);
                uc.Execute(tran);


                COM_STATUS = "Q";


                InsertCommand belvevex = new InsertCommand("CARDORDERMT");
                belvevex.Fields.Add("COM_ID", COM_ID);
                belvevex.Fields.Add("COM_SEQNBR", COM_SEQNBR);
                belvevex.Fields.Add("COM_VALUE", COM_VALUE);
                belvevex.Fields.Add("COM_RECSTAT", "A");
                belvevex.Fields.Add("COM_REGDATE", COM_REGDATE);
                belvevex.Fields.Add("COM_REGUSER", COM_REGUSER);
                belvevex.Fields.Add("COM_STATUS", COM_STATUS);
                belvevex.Fields.Add("PRV_ID", PRV_ID);
                belvevex.Execute(tran);

                // Reads the version that precedes the new one, because COM_SEQNBR has already been
                // raised in memory.
                SelectCommand s = new SelectCommand(QUERYSELECTCARDORDERDT1);
                s.Fields.Add("COM_ID", COM_ID);
                s.Fields.Add("COM_SEQNBR", COM_SEQNBR - 1);
                DataTable dt = s.ReturnData(tran);

                foreach (DataRow r in dt.Rows)
                {
                    InsertCommand cdt = new InsertCommand("CARDORDERDT");
                    cdt.Fields.Add("COM_ID", COM_ID);
                    cdt.Fields.Add("COM_SEQNBR", COM_SEQNBR);
                    cdt.Fields.Add("COD_SEQNBR", pCODSEQNBR);
                    cdt.Fields.Add("COD_STATUS", "A");
                    // The values are converted to decimal here, so a DBNull in RI_ID or COD_VALUE
                    // throws and the whole release rolls back.
                    cdt.Fields.Add("RI_ID", Convert.ToDecimal(r["RI_ID"]));
                    cdt.Fields.Add("COD_REGDATE", COM_REGDATE);
                    cdt.Fields.Add("COD_REGUSER", COM_REGUSER);
                    cdt.Fields.Add("COD_VALUE", Convert.ToDecimal(r["COD_VALUE"]));
                    cdt.Execute(tran);

                    pCODSEQNBR++;
                }

                tran.Commit();
            }
            catch (Exception er)
            {
                tran.Rollback();

                throw new Exception("Erro ao atualizar", er);
            }
        }
        #endregion
        #endregion
    }
}
