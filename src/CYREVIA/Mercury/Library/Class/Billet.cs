/*
 * Represents one payment slip (boleto) stored as a row of SCHEDULEDPAYMENTS, and loads, creates
 * and updates such rows and writes PDF files for them. The constructors fill the private fields in
 * one of two ways: they run a lookup query and copy the returned row, held in the inherited Row,
 * field by field, or they pass the caller's values to the Build and Build2 overloads. DBNull
 * columns mostly become 0 or DateTime.MinValue. InsertBillet does all its work in one transaction:
 * it advances the NOSSONUMERO counter, picks an unused SP_NN, inserts the slip and its details,
 * and then commits. The static PDF helpers write into the folder named by the PathPdfBillets app
 * setting.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using CYREVIA.Mercury.Globalization;
using System.IO;
using CYREVIA.Mercury.Utility;
using System.Collections.Generic;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Row, Status and StatusType come from Base.Object. Each lookup below stores its query result
    /// in Row before it maps the columns.
    /// </summary>
    [Serializable]
    public class Billet : Base.Object
    {

        #region Constantes

        /// <summary>
        /// Query template for slip lists. The caller's extra filter text goes at {0}, and because
        /// WHERE 1 = 1 is always true that text can be empty or start with AND. The LEFT JOINs keep
        /// slips that have no matching recharge, and their provider columns then come back null.
        /// Grouping with MAX(ROM_SEQNBR) merges recharge rows that differ only in sequence number
        /// into one slip row. The selected columns line up, in order, with the parameters of the
        /// twelve-argument constructor.
        /// </summary>
        public const string CONST_BilletList = @"
                                                SELECT DISTINCT SCHEDULEDPAYMENTS.BK_ID,
                                                                SCHEDULEDPAYMENTS.CED_ID,
                                                                PROVIDERS.PRV_SHORTDESC,
                                                                RECHARGEORDERMT.PRV_ID PRV_ID,
                                                                RECHARGEORDERMT.ROM_TRANID TransactionId,
                                                                SCHEDULEDPAYMENTS.SP_DTVCTO,
                                                                SCHEDULEDPAYMENTS.SP_DTPROCESS,
                                                                SCHEDULEDPAYMENTS.SP_NN,
                                                                SCHEDULEDPAYMENTS.SP_VALUE Value,
                                                                SCHEDULEDPAYMENTS.SP_DTPAYMENT,
                                                                MAX(RECHARGEORDERMT.ROM_SEQNBR) ROM_SEQNBR,
                                                                NVL(SCHEDULEDPAYMENTS.SP_VALORBOLETO, 0) AS SP_VALORBOLETO,
                                                                RECHARGEORDERMT.ROM_RECEIPTNBR ROM_RECEIPTNBR
                                                  FROM SCHEDULEDPAYMENTS
                                                  LEFT JOIN RECHARGEORDERMT
                                                    ON SCHEDULEDPAYMENTS.SP_ROMTRANID = RECHARGEORDERMT.ROM_TRANID
                                                   AND SCHEDULEDPAYMENTS.PRV_ID = RECHARGEORDERMT.PRV_ID
                                                  LEFT JOIN PROVIDERS
                                                    ON PROVIDERS.PRV_ID = RECHARGEORDERMT.PRV_ID
                                                 WHERE 1 = 1
                                                   {0}
                                                 GROUP BY SCHEDULEDPAYMENTS.BK_ID,
                                                          SCHEDULEDPAYMENTS.CED_ID,
                                                          PROVIDERS.PRV_SHORTDESC,
                                                          RECHARGEORDERMT.PRV_ID,
                                                          RECHARGEORDERMT.ROM_TRANID,
                                                          SCHEDULEDPAYMENTS.SP_DTVCTO,
                                                          SCHEDULEDPAYMENTS.SP_DTPROCESS,
                                                          SCHEDULEDPAYMENTS.SP_NN,
                                                          SCHEDULEDPAYMENTS.SP_VALUE,
                                                          SCHEDULEDPAYMENTS.SP_DTPAYMENT,
                                                          SCHEDULEDPAYMENTS.SP_VALORBOLETO,
                                                          RECHARGEORDERMT.ROM_RECEIPTNBR
                                                 ORDER BY RECHARGEORDERMT.ROM_RECEIPTNBR DESC";

        /// <summary>
        /// Lists slips from two sources joined by UNION ALL. Filter text for the recharge branch
        /// goes at {0} and for the order branch at {1}. The CAST(NULL ...) columns give both
        /// branches the same column count, order and types, which UNION ALL requires. The order
        /// branch finds ROM_RECEIPTNBR through ORDERDETAIL rows with ODT_ID 1 joined to
        /// RECHARGEORDERMT, and COM_ID through rows with ODT_ID 2 joined to CARDORDERMT. Each of
        /// these scalar subqueries makes the database raise an error if it returns more than one
        /// row. OD_STATUS is aliased ROM_STATUS so that both branches share the column name.
        /// </summary>
        public const string CONST_BilletListOrderMt = @"SELECT DISTINCT
                                                             SP.BK_ID, SP.CED_ID,
                                                             ROM.PRV_ID,
                                                             CAST(NULL AS NUMERIC(10,0)) AS OD_ID,
                                                             ROM.ROM_TRANID ROM_TRANID,
                                                             ROM.ROM_SEQNBR,
                                                             SP.SP_DTVCTO, SP.SP_DTPROCESS,
                                                             SP.SP_NN, SP.SP_VALUE Value, SP.SP_DTPAYMENT,
                                                             NVL(SP.SP_VALORBOLETO,0) as SP_VALORBOLETO,
                                                             SPT.SPT_ID,
                                                             SPT.SPT_DESCRIPTION,
                                                             ROM.ROM_RECEIPTNBR,
                                                             CAST(NULL AS NUMERIC(10,0)) AS COM_ID,
                                                             ROM.ROM_STATUS ROM_STATUS,
                                                             PRV.PRV_SHORTDESC
                                                        FROM SCHEDULEDPAYMENTS SP 
                                                       INNER JOIN RECHARGEORDERMT ROM 
                                                          ON SP.SP_ROMTRANID = ROM.ROM_TRANID
                                                         AND SP.PRV_ID = ROM.PRV_ID
                                                         AND ROM.ROM_RECSTAT = 'A'
                                                        LEFT JOIN SCHEDULEDPAYMENTSTYPE SPT
                                                          ON SP.SPT_ID = SPT.SPT_ID
                                                       INNER JOIN PROVIDERS PRV
                                                          ON SP.PRV_ID = PRV.PRV_ID
                                                       WHERE 1=1
                                                             {0}
                                                       UNION ALL
                                                      SELECT DISTINCT
                                                             SP.BK_ID, SP.CED_ID,
                                                             OD_SP.PRV_ID,
                                                             OD_SP.OD_ID,
                                                             CAST(NULL AS NUMERIC(10,0)) AS ROM_TRANID,
                                                             CAST(NULL AS NUMERIC(10,0)) AS ROM_SEQNBR,
                                                             SP.SP_DTVCTO, SP.SP_DTPROCESS,
                                                             SP.SP_NN, SP.SP_VALUE Value, SP.SP_DTPAYMENT,
                                                             NVL(SP.SP_VALORBOLETO,0) as SP_VALORBOLETO,
                                                             SPT.SPT_ID,
                                                             SPT.SPT_DESCRIPTION,
                                                             (SELECT ROM.ROM_RECEIPTNBR
                                                                FROM ORDERMT OD_ROM 
                                                               INNER JOIN ORDERDETAIL ODT 
                                                                  ON OD_ROM.OD_ID = ODT.OD_ID 
                                                                 AND ODT.ODT_ID = 1
                                                               INNER JOIN RECHARGEORDERMT ROM 
                                                                  ON ODT.ODDT_ORDER_ID = ROM.ROM_TRANID 
                                                                 AND OD_ROM.PRV_ID = ROM.PRV_ID 
                                                                 AND ROM.ROM_RECSTAT = 'A'
                                                               WHERE OD_ROM.OD_ID = OD_SP.OD_ID) AS ROM_RECEIPTNBR,
                                                             (SELECT COM.COM_ID
                                                                FROM ORDERMT OD_COM 
                                                               INNER JOIN ORDERDETAIL ODT 
                                                                  ON OD_COM.OD_ID = ODT.OD_ID 
                                                                 AND ODT.ODT_ID = 2
                                                               INNER JOIN CARDORDERMT COM 
                                                                  ON ODT.ODDT_ORDER_ID = COM.COM_ID 
                                                                 AND OD_COM.PRV_ID = COM.PRV_ID
                                                               WHERE OD_COM.OD_ID = OD_SP.OD_ID) AS COM_ID,
                                                             OD_SP.OD_STATUS ROM_STATUS,
                                                             PRV.PRV_SHORTDESC
                                                        FROM SCHEDULEDPAYMENTS SP 
                                                       INNER JOIN ORDERMT OD_SP 
                                                          ON SP.OD_ID = OD_SP.OD_ID 
                                                         AND SP.PRV_ID = OD_SP.PRV_ID
                                                        LEFT JOIN SCHEDULEDPAYMENTSTYPE SPT
                                                          ON SP.SPT_ID = SPT.SPT_ID
                                                       INNER JOIN PROVIDERS PRV
                                                          ON SP.PRV_ID = PRV.PRV_ID
                                                        WHERE 1=1
                                                              {1}";

        #endregion

        #region Propriedades Private

        /// <summary>
        /// Finds the active SP_TYPE 1 slip for a card order. The &gt;&gt;NAME markers in these
        /// queries are bound to the Fields or Conditions entries added under the same name.
        /// </summary>
        private const string QUERYSCHEDULEDPAYMENTS = @"SELECT * 
                                                          FROM SCHEDULEDPAYMENTS  
                                                         WHERE COM_ID =  >>COM_ID 
                                                           AND SP_STATUS = 'A' 
                                                           AND SP_TYPE=1";

        /// <summary>
        /// The constructor passes the same DateTime for both bounds, so BETWEEN x AND x matches
        /// only a stored due date exactly equal to it, time part included.
        /// </summary>
        private const string QUERYSCHEDULEDPAYMENTSBYSPNN = @"SELECT * 
                                                                FROM SCHEDULEDPAYMENTS 
                                                               WHERE SP_NN = >>SP_NN 
                                                                 AND SP_DTVCTO BETWEEN >>SP_DTVCTO_BEGIN 
                                                                 AND >>SP_DTVCTO_END";

        /// <summary>
        /// Has no status filter, so inactive slips of the provider and type can match too. The
        /// three-argument constructor appends an SP_ID condition to this text.
        /// </summary>
        private const string QUERYSCHEDULEDPAYMENTSBYPRVID = @"SELECT * 
                                                                 FROM SCHEDULEDPAYMENTS 
                                                                WHERE SP_TYPE = >>SP_TYPE  
                                                                  AND PRV_ID = >>PRV_ID";

        /// <summary>
        /// The LEFT JOIN adds the return-code description and still keeps slips whose SPRC_ID has
        /// no match; in that case SPRC_DESCRIPTION comes back null.
        /// </summary>
        private const string QUERYSCHEDULEDPAYMENTSBYROMTRANID = @"SELECT SP.*, SPRC.SPRC_DESCRIPTION
                                                                     FROM SCHEDULEDPAYMENTS SP
                                                                     LEFT JOIN SCHEDULEDPAYMENTSRETURNCODES SPRC
                                                                       ON SPRC.SPRC_ID = SP.SPRC_ID
                                                                    WHERE SP.PRV_ID = >>PRV_ID 
                                                                      AND SP.SP_ROMTRANID = >>SP_ROMTRANID 
                                                                      AND SP.SP_STATUS = 'A'";

        /// <summary>
        /// InsertBillet runs this right after it increments the counter, inside the same
        /// transaction, so it reads the value after the increment.
        /// </summary>
        private const string QUERYNOSSONUMERO = @"SELECT NN_SEQVALUE 
                                                    FROM NOSSONUMERO 
                                                   WHERE BK_ID = >>BK_ID 
                                                     AND NN_STATUS='A'";

        /// <summary>
        /// Reads the whole active NOSSONUMERO row. InsertBillet uses it as the template for the new
        /// row it creates when the counter rolls over.
        /// </summary>
        private const string QUERYNOSSONUMERONN_STATUS = @"SELECT * 
                                                             FROM NOSSONUMERO 
                                                             WHERE NN_STATUS='A' 
                                                             AND NN_ID = >>NN_ID 
                                                             AND BK_ID = >>BK_ID";

        /// <summary>
        /// Counts slips with a given SP_NN over the whole table, with no bank, cedente or status
        /// filter. InsertBillet uses it to skip numbers that are already taken.
        /// </summary>
        private const string QUERYSCHEDULEDPAYMENTSCOUNT = @"SELECT COUNT(1) 
                                                               FROM SCHEDULEDPAYMENTS 
                                                              WHERE SP_NN = >>SP_NN";

        /// <summary>
        /// Gives every active slip for the report, ordered by registration date.
        /// </summary>
        private const string QUERYDATABILLET = @"SELECT SP_REGDATE, 
                                                        SP_DTPAYMENT, 
                                                        SP_VALUE 
                                                   FROM SCHEDULEDPAYMENTS 
                                                  WHERE SP_STATUS = 'A' 
                                                  ORDER BY SP_REGDATE";

        /// <summary>
        /// Loads one active slip by SP_ID. The slip type's own BK_ID and CED_ID are aliased
        /// NEW_BK_ID and NEW_CED_ID so they don't collide with the slip's columns of the same
        /// names. Both joins are LEFT, so a slip with no type or no return code still comes back,
        /// with those columns null.
        /// </summary>
        private const string QUERYSCHEDULEDPAYMENTSBYSPID = @"SELECT SP.SP_ID,
                                                                     SP.BK_ID,
                                                                     SP.CED_ID,
                                                                     SP.PRV_ID,
                                                                     SP.SP_ROMTRANID,
                                                                     SP.SP_DTVCTO,
                                                                     SP.SP_DTPROCESS,
                                                                     SP.SP_NN,
                                                                     SP.SP_VALUE,
                                                                     SP.SP_DTPAYMENT,
                                                                     SP.SP_VALORBOLETO,
                                                                     SP.SP_SERVICEFEE,
                                                                     SP.SP_TAXAADMINISTRATIVA,
                                                                     SPT.SPT_ID,
                                                                     SPT.CED_ID AS NEW_CED_ID,
                                                                     SPT.BK_ID AS NEW_BK_ID,
                                                                     SP.SP_PENALTYTYPE,
                                                                     SP.SP_PENALTYAMNT,
                                                                     SP.SP_INTERESTTYPE,
                                                                     SP.SP_INTERESTAMNT,
                                                                     SP.SP_FILEGENERATED,
                                                                     SP.SP_STATUS,
                                                                     SP.SP_OVERDUEPENALTYAMNT,
                                                                     SPRC.SPRC_DESCRIPTION
                                                                FROM SCHEDULEDPAYMENTS SP
                                                                LEFT JOIN SCHEDULEDPAYMENTSTYPE SPT
                                                                  ON SP.SPT_ID = SPT.SPT_ID
                                                                LEFT JOIN SCHEDULEDPAYMENTSRETURNCODES SPRC
                                                                  ON SPRC.SPRC_ID = SP.SPRC_ID
                                                               WHERE SP_ID = >>SP_ID
                                                                 AND SP_STATUS = 'A'";

        /// <summary>
        /// Adds up SRTX_VALUE over this slip's tax rows whose master has RTXM_TYPE 1. When no rows
        /// match, SUM yields NULL, and ReturnSRTX_VALUE turns that into 0.
        /// </summary>
        private const string gQUERYRETURNSRTX_VALUE = @"SELECT SUM(SRTX.SRTX_VALUE)
                                                          FROM SCHEDULEDPAYMENTSXRECHTAXESDT SRTX
                                                         INNER JOIN RECHARGETAXESDT RTXD
                                                            ON SRTX.RTXM_ID = RTXD.RTXM_ID
                                                           AND SRTX.RTXD_ID = RTXD.RTXD_ID
                                                         INNER JOIN RECHARGETAXESMT RTXM
                                                            ON RTXD.RTXM_ID = RTXM.RTXM_ID
                                                         WHERE SRTX.SP_ID = >>SP_ID
                                                           AND RTXM.RTXM_TYPE = 1";

        #endregion

        #region "fields / properties"
        /// <summary>
        /// Backs PRV_ID. It is set by every loader and Build overload.
        /// </summary>
        private decimal _prvid;
        /// <summary>
        /// Backs TransactionID. Most loaders put SP_ROMTRANID here, but the CardOrdermt constructor
        /// puts COM_ID here.
        /// </summary>
        private decimal _tranid;
        /// <summary>
        /// Built from the slip's own BK_ID and CED_ID columns, even in Build(decimal), where the
        /// BK_ID and CED_ID properties hold the type's values instead.
        /// </summary>
        private Cedente cedente;
        private DateTime _SP_DTVCTO;
        private DateTime _SP_DTPROCESS;
        private decimal _SP_NN;
        private decimal _SP_VALUE;
        /// <summary>
        /// DateTime.MinValue here means the slip has no payment date.
        /// </summary>
        private DateTime _SP_DTPAYMENT;
        private decimal _ROM_SEQNBR;
        private decimal _SP_VALORBOLETO;
        /// <summary>
        /// Zero here means not loaded: the SRTX_VALUE getter queries the database while this field
        /// is 0.
        /// </summary>
        private decimal _SRTX_VALUE;
        private decimal _ROM_RECEIPTNBR;
        private decimal _SP_ID;
        private decimal _SP_SERVICEFEE;
        private decimal _SP_TAXAADMINISTRATIVA;
        private decimal _SPT_ID;
        /// <summary>
        /// Set only by Build(decimal), from the slip type's NEW_BK_ID, so it can differ from the
        /// bank held in Cedente.
        /// </summary>
        private decimal _BK_ID;
        private decimal _CED_ID;
        private decimal _SP_PENALTYTYPE;
        private decimal _SP_PENALTYAMNT;
        private decimal _SP_INTERESTTYPE;
        private decimal _SP_INTERESTAMNT;
        /// <summary>
        /// UpdateVencimento resets the values 1 and 2 back to 0 here.
        /// </summary>
        private decimal _SP_FILEGENERATED;
        private decimal _SP_OVERDUEPENALTYAMNT;
        private string _SPRC_DESCRIPTION;

        /// <summary>
        /// MinValue means no payment date. A loader sets it when the column is DBNull, and it is
        /// also what an unset DateTime holds by default.
        /// </summary>
        public DateTime SP_DTPAYMENT
        {
            set
            {
                _SP_DTPAYMENT = value;
            }
            get
            {
                return _SP_DTPAYMENT;
            }
        }

        public decimal PRV_ID
        {
            set
            {
                _prvid = value;
            }
            get
            {
                return _prvid;
            }
        }

        /// <summary>
        /// Compared as text in GetPayedValue when Row is null. It is 0 when the twelve-argument
        /// Build receives DBNull or null. Build2 and the three-argument constructor never set it.
        /// </summary>
        public decimal TransactionID
        {
            set
            {
                _tranid = value;
            }
            get
            {
                return _tranid;
            }
        }

        /// <summary>
        /// Only the twelve-argument Build fills this. It is 0 after every other loader.
        /// </summary>
        public decimal ROM_RECEIPTNBR
        {
            set
            {
                _ROM_RECEIPTNBR = value;
            }
            get
            {
                return _ROM_RECEIPTNBR;
            }
        }

        /// <summary>
        /// Like ROM_RECEIPTNBR, this is filled only by the twelve-argument Build, from the
        /// MAX(ROM_SEQNBR) column of the list query.
        /// </summary>
        public decimal ROM_SEQNBR
        {
            set
            {
                _ROM_SEQNBR = value;
            }
            get
            {
                return _ROM_SEQNBR;
            }
        }

        /// <summary>
        /// Informa o Cedente / Nosso Número de um boleto
        /// </summary>
        public Cedente Cedente
        {
            set
            {
                cedente = value;
            }
            get
            {
                return cedente;
            }
        }

        /// <summary>
        /// Only Build(decimal) loads the service fee and administrative fee. Every other loader
        /// leaves them 0.
        /// </summary>
        public decimal SP_SERVICEFEE
        {
            set
            {
                _SP_SERVICEFEE = value;
            }
            get
            {
                return _SP_SERVICEFEE;
            }
        }

        public decimal SP_TAXAADMINISTRATIVA
        {
            set
            {
                _SP_TAXAADMINISTRATIVA = value;
            }
            get
            {
                return _SP_TAXAADMINISTRATIVA;
            }
        }

        /// <summary>
        /// Data de vencimento do boleto
        /// </summary>
        public DateTime SP_DTVCTO
        {
            set
            {
                _SP_DTVCTO = value;
            }
            get
            {
                return _SP_DTVCTO;
            }
        }

        /// <summary>
        /// Data de processamento do boleto
        /// </summary>
        public DateTime SP_DTPROCESS
        {
            set
            {
                _SP_DTPROCESS = value;
            }
            get
            {
                return _SP_DTPROCESS;
            }
        }

        /// <summary>
        /// Número do seqüencial que identifica o boleto dentro do cedente
        /// </summary>
        public decimal SP_NN
        {
            set
            {
                _SP_NN = value;
            }
            get
            {
                return _SP_NN;
            }
        }

        /// <summary>
        /// Holds the SP_VALUE column, which the list queries alias as Value. InsertBillet stores
        /// the sum of the detail amounts in that column.
        /// </summary>
        public decimal Value
        {
            set
            {
                _SP_VALUE = value;
            }
            get
            {
                return _SP_VALUE;
            }
        }

        /// <summary>
        /// Valor Cobrado pelo Boleto
        /// </summary>
        public decimal SP_VALORBOLETO
        {
            set
            {
                _SP_VALORBOLETO = value;
            }
            get
            {
                return _SP_VALORBOLETO;
            }
        }

        /// <summary>
        /// Reading this property can hit the database. See the getter below.
        /// </summary>
        public decimal SRTX_VALUE
        {
            set
            {
                _SRTX_VALUE = value;
            }
            get
            {
                // A stored 0 means not loaded, so the getter runs ReturnSRTX_VALUE. The result is
                // returned without being stored in the field, so a slip whose sum really is 0 runs
                // the query again on every read.
                if (_SRTX_VALUE == 0)
                {
                    return ReturnSRTX_VALUE();
                }
                else
                {
                    return _SRTX_VALUE;
                }
            }
        }

        /// <summary>
        /// UpdateVencimento, UpdateFileGenerate and ReturnSRTX_VALUE all select the row by this
        /// key, so it must be loaded before they are called.
        /// </summary>
        public decimal SP_ID
        {
            set
            {
                _SP_ID = value;
            }
            get
            {
                return _SP_ID;
            }
        }

        /// <summary>
        /// 0 when the slip has no type row, because the join is LEFT. Only Build(decimal) sets it.
        /// </summary>
        public decimal SPT_ID
        {
            set
            {
                _SPT_ID = value;
            }
            get
            {
                return _SPT_ID;
            }
        }

        /// <summary>
        /// Holds the type's bank (NEW_BK_ID) after Build(decimal), or 0 when the slip has no type.
        /// Use Cedente for the slip's own bank.
        /// </summary>
        public decimal BK_ID
        {
            set
            {
                _BK_ID = value;
            }
            get
            {
                return _BK_ID;
            }
        }

        /// <summary>
        /// Filled by Build(decimal) from NEW_CED_ID in the same way as BK_ID, and 0 when no type is
        /// joined.
        /// </summary>
        public decimal CED_ID
        {
            set
            {
                _CED_ID = value;
            }
            get
            {
                return _CED_ID;
            }
        }

        public decimal SP_PENALTYTYPE
        {
            set
            {
                _SP_PENALTYTYPE = value;
            }
            get
            {
                return _SP_PENALTYTYPE;
            }
        }

        public decimal SP_PENALTYAMNT
        {
            set
            {
                _SP_PENALTYAMNT = value;
            }
            get
            {
                return _SP_PENALTYAMNT;
            }
        }

        public decimal SP_INTERESTTYPE
        {
            set
            {
                _SP_INTERESTTYPE = value;
            }
            get
            {
                return _SP_INTERESTTYPE;
            }
        }

        public decimal SP_INTERESTAMNT
        {
            set
            {
                _SP_INTERESTAMNT = value;
            }
            get
            {
                return _SP_INTERESTAMNT;
            }
        }

        public decimal SP_FILEGENERATED
        {
            set
            {
                _SP_FILEGENERATED = value;
            }
            get
            {
                return _SP_FILEGENERATED;
            }
        }

        public decimal SP_OVERDUEPENALTYAMNT
        {
            set
            {
                _SP_OVERDUEPENALTYAMNT = value;
            }
            get
            {
                return _SP_OVERDUEPENALTYAMNT;
            }
        }

        /// <summary>
        /// Empty rather than null when the slip has no return code, because DBNull.ToString()
        /// returns an empty string.
        /// </summary>
        public string SPRC_DESCRIPTION
        {
            set
            {
                _SPRC_DESCRIPTION = value;
            }
            get
            {
                return _SPRC_DESCRIPTION;
            }
        }
        #endregion

        #region "Constructors"

        /// <summary>
        /// Criação de nova instancia sem carregar os dados do boleto
        /// </summary>
        public Billet()
        {

        }

        /// <summary>
        /// Looks up the active slip by the order's ProviderID and TransactionID. Build wraps any
        /// failure and clears Row when it finishes.
        /// </summary>
        public Billet(Order order)
        {
            Build(order);
        }

        /// <summary>
        /// Criar um novo boleto a partir do Order
        /// </summary>
        public Billet(CardOrdermt pMt)
        {
            // Loads the active SP_TYPE 1 slip whose COM_ID matches the card order.
            var Select = new SelectCommand(QUERYSCHEDULEDPAYMENTS);
            Select.Fields.Add("COM_ID", pMt.COM_ID);
            // Row stays set after this constructor, so GetPayedValue later takes SP_ROMTRANID from
            // this row rather than from TransactionID, which here holds COM_ID.
            Row = Select.ReturnDataRow(DataBase.Instance.CreateDatabase());
            SP_ID = Convert.ToInt32(Row["SP_ID"]);
            // BK_ID and CED_ID go through Convert.ToInt32, so a value outside the Int32 range
            // throws OverflowException.
            Cedente = new Cedente(Convert.ToInt32(Row["BK_ID"]), Convert.ToInt32(Row["CED_ID"]));
            PRV_ID = Convert.ToDecimal(Row["PRV_ID"]);
            // TransactionID receives COM_ID here, not SP_ROMTRANID as in the other loaders.
            TransactionID = Convert.ToDecimal(Row["COM_ID"]);
            // These four columns have no DBNull check, so a null in any of them makes Convert
            // throw InvalidCastException, and nothing here catches it.
            _SP_DTVCTO = Convert.ToDateTime(Row["SP_DTVCTO"]);
            _SP_DTPROCESS = Convert.ToDateTime(Row["SP_DTPROCESS"]);
            _SP_NN = Convert.ToDecimal(Row["SP_NN"]);
            _SP_VALUE = Convert.ToDecimal(Row["SP_VALUE"]);
            if (Row["SP_DTPAYMENT"] != DBNull.Value)
                _SP_DTPAYMENT = Convert.ToDateTime(Row["SP_DTPAYMENT"]);
            else
                _SP_DTPAYMENT = DateTime.MinValue;

            if (Row["SP_VALORBOLETO"] != DBNull.Value)
                _SP_VALORBOLETO = Convert.ToDecimal(Row["SP_VALORBOLETO"]);
            else
                _SP_VALORBOLETO = 0;

            if (Row["SP_FILEGENERATED"] != DBNull.Value)
                _SP_FILEGENERATED = Convert.ToDecimal(Row["SP_FILEGENERATED"]);
            else
                _SP_FILEGENERATED = 0;
        }

        /// <summary>
        /// Criar um novo boleto
        /// </summary>
        public Billet(Int32 pNossoNumero, DateTime pVencto)
        {
            // Finds a slip by SP_NN and its exact due date. SP_ID, SP_VALORBOLETO and
            // SP_FILEGENERATED are not mapped here and stay 0.
            var Select = new SelectCommand(QUERYSCHEDULEDPAYMENTSBYSPNN);
            Select.Fields.Add("SP_NN", pNossoNumero);
            // The two copies are bound as both ends of the BETWEEN, so only an exact match on the
            // due date passes.
            var pVencto1 = pVencto;
            var pVencto2 = pVencto;
            Select.Fields.Add("SP_DTVCTO_BEGIN", pVencto1);
            Select.Fields.Add("SP_DTVCTO_END", pVencto2);
            // Row stays set after this constructor, as with the CardOrdermt one, so GetPayedValue
            // uses this row.
            Row = Select.ReturnDataRow(DataBase.Instance.CreateDatabase());
            Cedente = new Cedente(Convert.ToInt32(Row["BK_ID"]), Convert.ToInt32(Row["CED_ID"]));
            PRV_ID = Convert.ToDecimal(Row["PRV_ID"]);
            TransactionID = Convert.ToDecimal(Row["SP_ROMTRANID"]);
            _SP_DTVCTO = Convert.ToDateTime(Row["SP_DTVCTO"]);
            _SP_DTPROCESS = Convert.ToDateTime(Row["SP_DTPROCESS"]);
            _SP_NN = Convert.ToDecimal(Row["SP_NN"]);
            _SP_VALUE = Convert.ToDecimal(Row["SP_VALUE"]);
            // Unlike the other loaders, a null SP_ROMTRANID here makes Convert throw instead of
            // falling back to a default.
            if (Row["SP_DTPAYMENT"] != DBNull.Value)
                _SP_DTPAYMENT = Convert.ToDateTime(Row["SP_DTPAYMENT"]);
            else
                _SP_DTPAYMENT = DateTime.MinValue;
        }

        /// <summary>
        /// The query has no ORDER BY and no status filter, so several slips can match. The object
        /// is built from the single row that ReturnDataRow returns.
        /// </summary>
        public Billet(decimal pPrv_id, decimal pSp_type)
        {
            var Select = new SelectCommand(QUERYSCHEDULEDPAYMENTSBYPRVID);
            Select.Fields.Add("SP_TYPE", pSp_type);
            Select.Fields.Add("PRV_ID", pPrv_id);
            // This Row is not cleared either, which affects GetPayedValue in the same way.
            Row = Select.ReturnDataRow(DataBase.Instance.CreateDatabase());
            Cedente = new Cedente(Convert.ToInt32(Row["BK_ID"]), Convert.ToInt32(Row["CED_ID"]));
            PRV_ID = Convert.ToDecimal(Row["PRV_ID"]);
            TransactionID = Convert.ToDecimal(Row["SP_ROMTRANID"]);
            _SP_DTVCTO = Convert.ToDateTime(Row["SP_DTVCTO"]);
            _SP_DTPROCESS = Convert.ToDateTime(Row["SP_DTPROCESS"]);
            _SP_NN = Convert.ToDecimal(Row["SP_NN"]);
            _SP_VALUE = Convert.ToDecimal(Row["SP_VALUE"]);
            if (Row["SP_DTPAYMENT"] != DBNull.Value)
                _SP_DTPAYMENT = Convert.ToDateTime(Row["SP_DTPAYMENT"]);
            else
                _SP_DTPAYMENT = DateTime.MinValue;
            // SP_ID is mapped here, so the update methods and SRTX_VALUE can be used after this
            // constructor.
            _SP_ID = Convert.ToDecimal(Row["SP_ID"]);
        }

        /// <summary>
        /// Narrows the provider and type lookup to one slip by SP_ID. TransactionID and
        /// SP_VALORBOLETO are not mapped here.
        /// </summary>
        public Billet(decimal pPrv_id, decimal pSp_type, decimal pSp_id)
        {
            string vQuery;
            SelectCommand Select;

            vQuery = QUERYSCHEDULEDPAYMENTSBYPRVID;
            // The leading space keeps the appended condition apart from the last marker of the
            // base query.
            vQuery += " AND SP_ID = >>SP_ID";

            Select = new SelectCommand(vQuery);
            Select.Fields.Add("SP_TYPE", pSp_type);
            Select.Fields.Add("PRV_ID", pPrv_id);
            Select.Fields.Add("SP_ID", pSp_id);
            Row = Select.ReturnDataRow(DataBase.Instance.CreateDatabase());
            Cedente = new Cedente(Convert.ToInt32(Row["BK_ID"]), Convert.ToInt32(Row["CED_ID"]));
            PRV_ID = Convert.ToDecimal(Row["PRV_ID"]);
            _SP_DTVCTO = Convert.ToDateTime(Row["SP_DTVCTO"]);
            _SP_DTPROCESS = Convert.ToDateTime(Row["SP_DTPROCESS"]);
            _SP_NN = Convert.ToDecimal(Row["SP_NN"]);
            _SP_VALUE = Convert.ToDecimal(Row["SP_VALUE"]);
            // There is no else branch here, so a DBNull payment date leaves the field at its
            // default, which is DateTime.MinValue, the same result the other loaders set
            // explicitly.
            if (Row["SP_DTPAYMENT"] != DBNull.Value)
                _SP_DTPAYMENT = Convert.ToDateTime(Row["SP_DTPAYMENT"]);
            _SP_ID = Convert.ToDecimal(Row["SP_ID"]);
        }

        /// <summary>
        /// Cria um Boleto a partir do código do boleto e do cedente
        /// </summary>
        public Billet(decimal pBK_ID, decimal pCED_ID, decimal pPRV_ID, decimal pTransactionID, DateTime pSP_DTVCTO, DateTime pSP_DTPROCESS,
                      decimal pSP_NN, decimal pSP_VALUE, object pSP_DTPAYMENT, object pROM_SEQNBR, object pSP_VALORBOLETO, object pROM_RECEIPTNBR)
        {
            // No slip query runs here. The values come from the caller, in the same order as the
            // columns of CONST_BilletList.
            Build(pBK_ID, pCED_ID, pPRV_ID, pTransactionID, pSP_DTVCTO, pSP_DTPROCESS, pSP_NN, pSP_VALUE, pSP_DTPAYMENT, pROM_SEQNBR, pSP_VALORBOLETO, pROM_RECEIPTNBR);
        }

        public Billet(decimal pSP_ID, decimal pBK_ID, decimal pCED_ID, decimal pPRV_ID, DateTime pSP_DTVCTO, DateTime pSP_DTPROCESS,
                      decimal pSP_NN, decimal pSP_VALUE, object pSP_DTPAYMENT, object pSP_VALORBOLETO)
        {
            // Takes the caller's values with SP_ID but without a transaction or recharge fields,
            // which stay 0.
            Build2(pSP_ID, pBK_ID, pCED_ID, pPRV_ID, pSP_DTVCTO, pSP_DTPROCESS, pSP_NN, pSP_VALUE, pSP_DTPAYMENT, pSP_VALORBOLETO);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the active slip linked to an order's recharge transaction. Any failure comes back
        /// as an Exception whose InnerException is the original error.
        /// </summary>
        protected void Build(Order order)
        {
            try
            {
                // The query binds ProviderID and TransactionID, so both must match the slip's
                // PRV_ID and SP_ROMTRANID.
                var Select = new SelectCommand(QUERYSCHEDULEDPAYMENTSBYROMTRANID);
                Select.Fields.Add("PRV_ID", order.ProviderID);
                Select.Fields.Add("SP_ROMTRANID", order.TransactionID);
                Row = Select.ReturnDataRow(DataBase.Instance.CreateDatabase());
                // SP_ID passes through Convert.ToInt32 before it is stored as a decimal, so values
                // beyond the Int32 range throw.
                SP_ID = Convert.ToInt32(Row["SP_ID"]);
                Cedente = new Cedente(Convert.ToInt32(Row["BK_ID"]), Convert.ToInt32(Row["CED_ID"]));
                PRV_ID = Convert.ToDecimal(Row["PRV_ID"]);
                // When SP_ROMTRANID is null, TransactionID keeps whatever value it already held.
                if (Row["SP_ROMTRANID"] != DBNull.Value)
                    TransactionID = Convert.ToDecimal(Row["SP_ROMTRANID"]);
                // DBNull.ToString() is empty, so this check skips null due dates and leaves
                // _SP_DTVCTO at DateTime.MinValue.
                if (!string.IsNullOrEmpty(Row["SP_DTVCTO"].ToString()))
                    _SP_DTVCTO = Convert.ToDateTime(Row["SP_DTVCTO"]);
                // SP_DTPROCESS, SP_NN and SP_VALUE are read without a DBNull check; a null in any
                // of them throws, and the catch below wraps it.
                _SP_DTPROCESS = Convert.ToDateTime(Row["SP_DTPROCESS"]);
                _SP_NN = Convert.ToDecimal(Row["SP_NN"]);
                _SP_VALUE = Convert.ToDecimal(Row["SP_VALUE"]);
                if (Row["SP_DTPAYMENT"] != DBNull.Value)
                    _SP_DTPAYMENT = Convert.ToDateTime(Row["SP_DTPAYMENT"]);
                else
                {
                    _SP_DTPAYMENT = DateTime.MinValue;
                }

                if (Row["SP_VALORBOLETO"] != DBNull.Value)
                    _SP_VALORBOLETO = Convert.ToDecimal(Row["SP_VALORBOLETO"]);
                else
                {
                    _SP_VALORBOLETO = 0;
                }

                if (Row["SP_FILEGENERATED"] != DBNull.Value)
                    SP_FILEGENERATED = Convert.ToDecimal(Row["SP_FILEGENERATED"]);
                else
                {
                    SP_FILEGENERATED = 0;
                }

                if (Row["SP_PENALTYTYPE"] != DBNull.Value)
                    _SP_PENALTYTYPE = Convert.ToDecimal(Row["SP_PENALTYTYPE"]);
                else
                {
                    _SP_PENALTYTYPE = 0;
                }

                if (Row["SP_PENALTYAMNT"] != DBNull.Value)
                    _SP_PENALTYAMNT = Convert.ToDecimal(Row["SP_PENALTYAMNT"]);
                else
                {
                    _SP_PENALTYAMNT = 0;
                }

                if (Row["SP_INTERESTTYPE"] != DBNull.Value)
                    _SP_INTERESTTYPE = Convert.ToDecimal(Row["SP_INTERESTTYPE"]);
                else
                {
                    _SP_INTERESTTYPE = 0;
                }

                if (Row["SP_INTERESTAMNT"] != DBNull.Value)
                    _SP_INTERESTAMNT = Convert.ToDecimal(Row["SP_INTERESTAMNT"]);
                else
                {
                    _SP_INTERESTAMNT = 0;
                }

                // The query only returns rows with SP_STATUS 'A', so a row that is found always
                // yields Enabled here. The Disabled branches apply only to other values.
                if (Row["SP_STATUS"] != DBNull.Value)
                {
                    if (Row["SP_STATUS"].ToString().ToUpper().Equals("A"))
                        Status = StatusType.Enabled;
                    else
                        Status = StatusType.Disabled;
                }
                else
                {
                    Status = StatusType.Disabled;
                }

                // The query's LEFT JOIN gives DBNull when there is no return code, and ToString
                // turns that into an empty string.
                _SPRC_DESCRIPTION = Row["SPRC_DESCRIPTION"].ToString();

            }
            catch (Exception ex)
            {
                // The original error is kept as InnerException, so callers see the generic message
                // but can inspect the cause.
                throw new Exception("Erro ao construir um Boleto", ex);
            }
            finally
            {
                // Row is cleared even on success, so members that read this.Row afterwards find
                // nothing after a Build; GetPayedValue then uses TransactionID instead.
                Row = null;
            }
        }

        /// <summary>
        /// Constroi o boleto enviando o ID do boleto
        /// </summary>
        public void Build(decimal pSP_ID)
        {
            // Loads a slip by SP_ID along with its fee, type and penalty columns. This is the only
            // loader that fills BK_ID, CED_ID, SPT_ID and the fee fields.
            try
            {
                // Only active slips are found, so passing the SP_ID of an inactive slip ends in
                // the wrapped exception.
                var Select = new SelectCommand(QUERYSCHEDULEDPAYMENTSBYSPID);
                Select.Fields.Add("SP_ID", pSP_ID);
                Row = Select.ReturnDataRow(DataBase.Instance.CreateDatabase());
                SP_ID = Convert.ToInt32(Row["SP_ID"]);
                // The Cedente comes from the slip's own BK_ID and CED_ID, while the BK_ID and
                // CED_ID properties set further down come from the type table.
                Cedente = new Cedente(Convert.ToInt32(Row["BK_ID"]), Convert.ToInt32(Row["CED_ID"]));
                PRV_ID = Convert.ToDecimal(Row["PRV_ID"]);
                if (Row["SP_ROMTRANID"] != DBNull.Value)
                    TransactionID = Convert.ToDecimal(Row["SP_ROMTRANID"]);
                if (!string.IsNullOrEmpty(Row["SP_DTVCTO"].ToString()))
                    _SP_DTVCTO = Convert.ToDateTime(Row["SP_DTVCTO"]);
                _SP_DTPROCESS = Convert.ToDateTime(Row["SP_DTPROCESS"]);
                _SP_NN = Convert.ToDecimal(Row["SP_NN"]);
                _SP_VALUE = Convert.ToDecimal(Row["SP_VALUE"]);
                if (Row["SP_DTPAYMENT"] != DBNull.Value)
                    _SP_DTPAYMENT = Convert.ToDateTime(Row["SP_DTPAYMENT"]);
                else
                {
                    _SP_DTPAYMENT = DateTime.MinValue;
                }

                if (Row["SP_VALORBOLETO"] != DBNull.Value)
                    _SP_VALORBOLETO = Convert.ToDecimal(Row["SP_VALORBOLETO"]);
                else
                {
                    _SP_VALORBOLETO = 0;
                }

                // Each of the optional numeric columns below falls back to 0 when it is null, so 0
                // cannot be told apart from a missing value afterwards.
                if (Row["SP_SERVICEFEE"] != DBNull.Value)
                    _SP_SERVICEFEE = Convert.ToDecimal(Row["SP_SERVICEFEE"]);
                else
                {
                    _SP_SERVICEFEE = 0;
                }

                if (Row["SP_TAXAADMINISTRATIVA"] != DBNull.Value)
                    SP_TAXAADMINISTRATIVA = Convert.ToDecimal(Row["SP_TAXAADMINISTRATIVA"]);
                else
                {
                    SP_TAXAADMINISTRATIVA = 0;
                }

                // The type join is LEFT, so a slip without a type gets SPT_ID 0, and also BK_ID 0
                // and CED_ID 0 from the two branches that follow.
                if (Row["SPT_ID"] != DBNull.Value)
                    SPT_ID = Convert.ToDecimal(Row["SPT_ID"]);
                else
                {
                    SPT_ID = 0;
                }

                // BK_ID takes the type's bank, so it can differ from Cedente's bank for the same
                // slip.
                if (Row["NEW_BK_ID"] != DBNull.Value)
                    this.BK_ID = Convert.ToDecimal(Row["NEW_BK_ID"]);
                else
                {
                    BK_ID = 0;
                }

                if (Row["NEW_CED_ID"] != DBNull.Value)
                    this.CED_ID = Convert.ToDecimal(Row["NEW_CED_ID"]);
                else
                {
                    CED_ID = 0;
                }

                if (Row["SP_PENALTYTYPE"] != DBNull.Value)
                    this.SP_PENALTYTYPE = Convert.ToDecimal(Row["SP_PENALTYTYPE"]);
                else
                {
                    SP_PENALTYTYPE = 0;
                }

                if (Row["SP_PENALTYAMNT"] != DBNull.Value)
                    this.SP_PENALTYAMNT = Convert.ToDecimal(Row["SP_PENALTYAMNT"]);
                else
                {
                    SP_PENALTYAMNT = 0;
                }

                if (Row["SP_INTERESTTYPE"] != DBNull.Value)
                    this.SP_INTERESTTYPE = Convert.ToDecimal(Row["SP_INTERESTTYPE"]);
                else
                {
                    SP_INTERESTTYPE = 0;
                }

                if (Row["SP_INTERESTAMNT"] != DBNull.Value)
                    this.SP_INTERESTAMNT = Convert.ToDecimal(Row["SP_INTERESTAMNT"]);
                else
                {
                    SP_INTERESTAMNT = 0;
                }

                if (Row["SP_FILEGENERATED"] != DBNull.Value)
                    this.SP_FILEGENERATED = Convert.ToDecimal(Row["SP_FILEGENERATED"]);
                else
                {
                    SP_FILEGENERATED = 0;
                }

                if (Row["SP_OVERDUEPENALTYAMNT"] != DBNull.Value)
                    this.SP_OVERDUEPENALTYAMNT = Convert.ToDecimal(Row["SP_OVERDUEPENALTYAMNT"]);
                else
                {
                    SP_OVERDUEPENALTYAMNT = 0;
                }

                // The same status rule as in Build(Order) applies: the query filters on 'A', so a
                // row that is found gives Enabled.
                if (Row["SP_STATUS"] != DBNull.Value)
                {
                    if (Row["SP_STATUS"].ToString().ToUpper().Equals("A"))
                        Status = StatusType.Enabled;
                    else
                        Status = StatusType.Disabled;
                }
                else
                {
                    Status = StatusType.Disabled;
                }

                _SPRC_DESCRIPTION = Row["SPRC_DESCRIPTION"].ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao construir um Boleto", ex);
            }
            finally
            {
                Row = null;
            }
        }

        /// <summary>
        /// Sums this slip's RTXM_TYPE 1 tax values. The exception message names the ISS discount.
        /// Any database or conversion error is rethrown wrapped.
        /// </summary>
        public decimal ReturnSRTX_VALUE()
        {
            try
            {
                SelectCommand Select;
                object result;
                decimal parReturn = 0;
                Select = new SelectCommand(gQUERYRETURNSRTX_VALUE);
                // Uses _SP_ID, so on a slip loaded without SP_ID this sums the rows for SP_ID 0.
                Select.Fields.Add("SP_ID", _SP_ID);
                result = Select.ReturnScalar(DataBase.Instance.CreateDatabase());
                // ReturnScalar can give null when there is no row, or DBNull when SUM finds
                // nothing; both leave the result at 0. For example, two matching rows of 1.50 and
                // 2.25 return 3.75.
                if (result != null && result != DBNull.Value)
                    parReturn = Convert.ToDecimal(result);
                return parReturn;
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao retornar a soma do valor de desconto do ISS", ex);
            }
        }

        /// <summary>
        /// Returns the first credit ('C') entry, newest first, whose recharge matches this slip, or
        /// 0 when there is none. It reads this.Row when set, and otherwise uses TransactionID.
        /// </summary>
        public float GetPayedValue()
        {
            var parReturn = 0.0f;
            // Only PRV_ID is bound. Every account entry of the provider is fetched and filtered in
            // memory below.
            var Param = new ReturnData.List_Data_Parameters();
            Param.Add("PRV_ID", PRV_ID);
            var Payments = default(DataTable);
            // The sort puts the newest date first and breaks ties by RPAD_TRANID descending, so
            // the first match found by the loop is the most recent entry. The LEFT JOIN adds no
            // selected columns.
            Payments = ReturnData.ReturnDataTable(@"SELECT RPAD_ROMTRANID, RPAD_DC, RPAD_AMOUNT, RPAD_DATE
                                                    FROM RECHARGEPROVIDERACCOUNTDT 
                                                        LEFT JOIN RECHARGEORDERMT 
                                                            ON RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID = RECHARGEORDERMT.ROM_TRANID
                                                                AND RECHARGEORDERMT.PRV_ID = RECHARGEPROVIDERACCOUNTDT.PRV_ID
                                                                AND RECHARGEORDERMT.ROM_RECSTAT = 'A'
                                                    WHERE RECHARGEPROVIDERACCOUNTDT.PRV_ID = >>PRV_ID 
                                                    ORDER BY RPAD_DATE DESC,RPAD_TRANID DESC ", Param);

            // this.Row is written out because the loop variable below is also named Row. Both
            // sides are compared as text; for example, TransactionID 4521 becomes "4521".
            var romTranId = this.Row != null ? this.Row["SP_ROMTRANID"].ToString() : TransactionID.ToString();

            // This Row is the local loop variable and hides the inherited Row inside the loop.
            foreach (DataRow Row in Payments.Rows)
            {
                // The match is on exact text: the transaction id string must be identical, and
                // RPAD_DC must be the uppercase "C".
                if (Row["RPAD_ROMTRANID"].ToString() == romTranId && Row["RPAD_DC"].ToString() == "C")
                {
                    // The decimal amount is converted to float, so amounts with many significant
                    // digits can lose precision.
                    parReturn = Convert.ToSingle(Row["RPAD_AMOUNT"]);
                    break;
                }
            }

            return parReturn;
        }

        /// <summary>
        /// Constroi a esntrança enviando o Código da Instituição Bancária e do Código do Cedente
        /// </summary>
        public void Build(decimal pBK_ID, decimal pCED_ID, decimal pPRV_ID, object pTransactionID, DateTime pSP_DTVCTO, DateTime pSP_DTPROCESS,
                      decimal pSP_NN, decimal pSP_VALUE, object pSP_DTPAYMENT, object pROM_SEQNBR, object pSP_VALORBOLETO, object pROM_RECEIPTNBR)
        {
            // Fills the fields straight from the arguments, with no slip query. DBNull arguments
            // become 0 or DateTime.MinValue.
            try
            {
                // The bank and cedente are narrowed to Int32 for Cedente, so values beyond that
                // range throw OverflowException, which the catch wraps.
                Cedente = new Cedente(Convert.ToInt32(pBK_ID), Convert.ToInt32(pCED_ID));
                PRV_ID = pPRV_ID;
                // A C# null also gives 0, because Convert.ToDecimal(null) returns 0. Only DBNull
                // is tested explicitly.
                TransactionID = pTransactionID == DBNull.Value ? 0 : Convert.ToDecimal(pTransactionID);
                _SP_DTVCTO = pSP_DTVCTO;
                _SP_DTPROCESS = pSP_DTPROCESS;
                _SP_NN = pSP_NN;
                _SP_VALUE = pSP_VALUE;
                // For the same reason, a C# null payment date becomes DateTime.MinValue, because
                // Convert.ToDateTime(null) returns MinValue.
                _SP_DTPAYMENT = pSP_DTPAYMENT == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(pSP_DTPAYMENT);
                _ROM_SEQNBR = pROM_SEQNBR == DBNull.Value ? 0 : Convert.ToDecimal(pROM_SEQNBR);
                _SP_VALORBOLETO = pSP_VALORBOLETO == DBNull.Value ? 0 : Convert.ToDecimal(pSP_VALORBOLETO);
                _ROM_RECEIPTNBR = pROM_RECEIPTNBR == DBNull.Value ? 0 : Convert.ToDecimal(pROM_RECEIPTNBR);
                // BuildRow receives the raw arguments rather than the converted fields, so DBNull
                // values reach it unchanged.
                BuildRow(Row, pBK_ID, pCED_ID, pPRV_ID, pTransactionID, pSP_DTVCTO, pSP_DTPROCESS, pSP_NN, pSP_VALUE, pSP_DTPAYMENT, pROM_SEQNBR, pSP_VALORBOLETO, pROM_RECEIPTNBR);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao construir um Boleto", ex);
            }
        }

        /// <summary>
        /// A lighter builder with SP_ID but no transaction, sequence or receipt values, which stay
        /// 0.
        /// </summary>
        public void Build2(decimal pSP_ID, decimal pBK_ID, decimal pCED_ID, decimal pPRV_ID, DateTime pSP_DTVCTO, DateTime pSP_DTPROCESS,
                      decimal pSP_NN, decimal pSP_VALUE, object pSP_DTPAYMENT, object pSP_VALORBOLETO)
        {
            try
            {
                // Setting SP_ID first means the update methods can target this slip after Build2.
                SP_ID = pSP_ID;
                Cedente = new Cedente(Convert.ToInt32(pBK_ID), Convert.ToInt32(pCED_ID));
                PRV_ID = pPRV_ID;
                _SP_DTVCTO = pSP_DTVCTO;
                _SP_DTPROCESS = pSP_DTPROCESS;
                _SP_NN = pSP_NN;
                _SP_VALUE = pSP_VALUE;
                _SP_DTPAYMENT = pSP_DTPAYMENT == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(pSP_DTPAYMENT);
                _SP_VALORBOLETO = pSP_VALORBOLETO == DBNull.Value ? 0 : Convert.ToDecimal(pSP_VALORBOLETO);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao construir um Boleto", ex);
            }
        }

        /// <summary>
        /// Returns the registration date, payment date and value of all active slips, with no
        /// filter.
        /// </summary>
        public static DataTable GetBilletReportData()
        {
            SelectCommand Select = new SelectCommand(QUERYDATABILLET);
            return Select.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Realiza a inserção de um novo boleto
        /// </summary>
        public static Decimal InsertBillet(Bank pBank, decimal pSp_Type, decimal pPRV_ID, System.DateTime pVencDate, List<ScheduledPaymentsDetail> pDetails, string pREGUSER, string pSTATUS)
        {
            // Every command below runs in this transaction, so any failure before Commit undoes
            // the counter change, the slip and the details together.
            Transaction trans = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                decimal lSP_ID;
                decimal lSP_NN;
                Int32 lQtd;
                decimal lValue = 0;
                bool InsertFinish = false;

                // SP_VALUE is the sum of the detail amounts. Details of 10.00 and 5.50 give 15.50,
                // and an empty list gives 0.
                foreach (ScheduledPaymentsDetail item in pDetails)
                {
                    ScheduledPaymentsDetail lDetail = item;
                    lValue += lDetail.SPD_AMOUNT;
                }

                SqlQuery cmdSql;
                SelectCommand Select;
                DataRow bank;
                UpdateCommand Update;
                InsertCommand Insert;

                // The counter is incremented before it is read, so the query below returns the new
                // value. Because both run in the transaction, a rollback restores the counter as
                // well.
                cmdSql = new SqlQuery(trans, "UPDATE NOSSONUMERO SET NN_SEQVALUE = NN_SEQVALUE+1 WHERE NN_STATUS='A' AND NN_ID = >>NN_ID AND BK_ID = >>BK_ID");
                cmdSql.AddParameter("NN_ID", pBank.Cedente.NN_ID);
                cmdSql.AddParameter("BK_ID", pBank.BK_ID);
                cmdSql.ExecuteNonQuery();
                InsertFinish = false;
                // Pesquisa o Maior Seqüencial de Nosso Número de um cedente
                Select = new SelectCommand(QUERYNOSSONUMERO);
                Select.Fields.Add("BK_ID", pBank.BK_ID);
                // Convert.ToDecimal of a null scalar gives 0, so a bank with no active row
                // continues with SP_NN 0.
                lSP_NN = Convert.ToDecimal(Select.ReturnScalar(trans));

                // Verifica se o valor de sequencial do nosso número é maior que o máximo
                if (lSP_NN >= Convert.ToDecimal(Settings.ReturnSPValue("NOSSONUMERO_FINAL", "VTWEB")))
                {
                    // After a rollover the new slip gets SP_NN 1.
                    lSP_NN = 1;
                    // Retona os dados do novo nosso número
                    Select = new SelectCommand(QUERYNOSSONUMERONN_STATUS);
                    Select.Fields.Add("NN_ID", pBank.Cedente.NN_ID);
                    Select.Fields.Add("BK_ID", pBank.BK_ID);
                    // The active row is read before it is deactivated, because its values are
                    // copied into the new row inserted below.
                    bank = Select.ReturnDataRow(trans);

                    // Atualiza o nosso números anterior para Inativo
                    Update = new UpdateCommand("NOSSONUMERO");
                    // Marks the current active NOSSONUMERO row of this bank and NN_ID as inactive
                    // ('I'), so only the new row inserted below stays active.
                    Update.Fields.Add("NN_STATUS", "I");
                    Update.Condition = " WHERE NN_STATUS='A' AND NN_ID = >>NN_ID AND BK_ID = >>BK_ID";
                    Update.Conditions.Add("BK_ID", pBank.BK_ID);
                    Update.Conditions.Add("NN_ID", pBank.Cedente.NN_ID);
                    Update.Execute(trans);

                    Insert = new InsertCommand("NOSSONUMERO");
                    Insert.Fields.Add("BK_ID", bank["BK_ID"]);
                    // The new row's NN_ID is the old one plus 1, and BK_ID, the range columns and
                    // CED_CARTEIRA are copied from the old row.
                    Insert.Fields.Add("NN_ID", Convert.ToDecimal(bank["NN_ID"]) + 1);
                    Insert.Fields.Add("NN_SEQINI", bank["NN_SEQINI"]);
                    Insert.Fields.Add("NN_SEQEND", bank["NN_SEQEND"]);
                    Insert.Fields.Add("NN_SEQVALUE", bank["NN_ID"]);
                    Insert.Fields.Add("NN_STATUS", "A");
                    Insert.Fields.Add("NN_REGDATE", DateTime.Now);
                    Insert.Fields.Add("NN_REGUSER", "VTWEB");
                    Insert.Fields.Add("CED_CARTEIRA", bank["CED_CARTEIRA"]);
                    Insert.Execute(trans);

                    // This flag skips the duplicate search, so after a rollover SP_NN 1 is used
                    // without checking whether it is taken.
                    InsertFinish = true;
                }

                // Without a rollover, the number moves up until no slip uses it. For example, with
                // counter 120 and existing slips numbered 120 and 121, the loop settles on 122.
                if (!InsertFinish)
                {
                    // Pesquisa se existe na tabela o mesmo Nosso Número e atualiza o Nosso Número
                    Select = new SelectCommand(QUERYSCHEDULEDPAYMENTSCOUNT);
                    Select.Fields.Add("SP_NN", lSP_NN);
                    lQtd = Convert.ToInt32(Select.ReturnScalar(trans));

                    // The count covers the whole table, so a number used by any bank or cedente is
                    // skipped. The NOSSONUMERO counter is not advanced to the number that is
                    // finally chosen.
                    while (lQtd != 0)
                    {
                        lSP_NN++;
                        Select = new SelectCommand(QUERYSCHEDULEDPAYMENTSCOUNT);
                        Select.Fields.Add("SP_NN", lSP_NN);
                        lQtd = Convert.ToInt32(Select.ReturnScalar(trans));
                    }
                }

                // Seleciona o Valor do Sequencial do boleto e atualiza o seqüencial do primaryKey
                lSP_ID = DataBase.Max.NextValue("SCHEDULEDPAYMENTS", "SP_ID");

                // SP_ID comes from DataBase.Max.NextValue just above; the same value is written to
                // each detail row below.
                var insertBillet = new InsertCommand("SCHEDULEDPAYMENTS");
                insertBillet.Fields.Add("SP_ID", lSP_ID);
                insertBillet.Fields.Add("BK_ID", pBank.BK_ID);
                insertBillet.Fields.Add("CED_ID", pBank.Cedente.CED_ID);
                insertBillet.Fields.Add("NN_ID", pBank.Cedente.NN_ID);
                insertBillet.Fields.Add("PRV_ID", pPRV_ID);
                insertBillet.Fields.Add("SP_VALUE", lValue);
                insertBillet.Fields.Add("SP_DTVCTO", pVencDate);
                // SP_DTPROCESS is given the due date, the same value as SP_DTVCTO.
                insertBillet.Fields.Add("SP_DTPROCESS", pVencDate);
                insertBillet.Fields.Add("SP_STATUS", pSTATUS);
                insertBillet.Fields.Add("SP_NN", lSP_NN);
                insertBillet.Fields.Add("SP_REGUSER", DateTime.Now);
                // The slip's charge is copied from the cedente's CED_VALORBOLETO at insert time.
                insertBillet.Fields.Add("SP_VALORBOLETO", pBank.Cedente.CED_VALORBOLETO);
                insertBillet.Fields.Add("SP_TYPE", pSp_Type);
                insertBillet.Execute(trans);

                // Each detail is tied to the new slip, stamped with the user and the current time,
                // set to 'A', and added inside the transaction.
                foreach (ScheduledPaymentsDetail item in pDetails)
                {
                    ScheduledPaymentsDetail lDetail = item;

                    lDetail.SP_ID = lSP_ID;
                    lDetail.SPD_REGUSER = pREGUSER;
                    lDetail.SPD_REGDATE = DateTime.Now;
                    lDetail.SPD_STATUS = "A";
                    lDetail.Add(trans);
                }

                // Nothing is kept until this commit. The new SP_ID is returned only after it
                // succeeds.
                trans.Commit();

                return lSP_ID;
            }
            catch (Exception ex)
            {
                // Rolls back first and then wraps the error, so the counter, NOSSONUMERO rows,
                // slip and details all go back to how they were before the call.
                trans.Rollback();
                throw new Exception("Erro ao inserir um Boleto", ex);
            }
        }

        /// <summary>
        /// Atualiza a data de vencimento do boleto
        /// </summary>
        /// <param name="pVencto"></param>
        public void UpdateVencimento(DateTime pVencto)
        {
            // Verifica de a data é a mesma
            if (SP_DTVCTO.Date == pVencto.Date)
                return;

            // The check above compares dates only, so a change that differs only in the time part
            // writes nothing.
            var trans = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                // The property changes before the write, and the catch does not restore it, so
                // after a failure the object holds the new date while the database keeps the old
                // one.
                SP_DTVCTO = pVencto;
                var updateBillet = new UpdateCommand("SCHEDULEDPAYMENTS");
                updateBillet.Fields.Add("SP_DTVCTO", SP_DTVCTO, ItemType.Date);
                // If the file-generation flag is 1 or 2, it is reset to 0 in the same UPDATE as
                // the new date. Any other value is left as stored.
                if (SP_FILEGENERATED == 1 || SP_FILEGENERATED == 2)
                {
                    SP_FILEGENERATED = 0;
                    updateBillet.Fields.Add("SP_FILEGENERATED", SP_FILEGENERATED, ItemType.Decimal);
                }
                // The row is chosen by SP_ID alone, so SP_ID must be loaded. With SP_ID 0 the
                // update targets SP_ID 0.
                updateBillet.Conditions.Add("SP_ID", SP_ID, ItemType.Decimal);
                updateBillet.Condition = "WHERE SP_ID = <<SP_ID";
                updateBillet.Execute(trans);
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                throw new Exception("Erro ao atualizar data de vencimento de um Boleto", ex);
            }
        }

        /// <summary>
        /// Atualiza o status de geração de arquivo do boleto
        /// </summary>
        /// <param name="pFileGenerate"></param>
        public void UpdateFileGenerate(decimal pFileGenerate)
        {
            // Does nothing if the flag already has this value.
            if (SP_FILEGENERATED == pFileGenerate)
                return;

            var trans = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                // As in UpdateVencimento, the field is set before the write and is not restored if
                // the write fails.
                SP_FILEGENERATED = pFileGenerate;
                var updateBillet = new UpdateCommand("SCHEDULEDPAYMENTS");
                updateBillet.Fields.Add("SP_FILEGENERATED", SP_FILEGENERATED, ItemType.Decimal);
                updateBillet.Conditions.Add("SP_ID", SP_ID, ItemType.Decimal);
                updateBillet.Condition = "WHERE SP_ID = <<SP_ID";
                updateBillet.Execute(trans);
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                throw new Exception("Erro ao atualizar o status de registro do boleto", ex);
            }
        }

        /// <summary>
        /// Returns only the hash. The PDF helpers below add the folder and the .pdf extension
        /// themselves.
        /// </summary>
        public static string CreateHashFilePdfName(string pFileName)
        {
            return Hashing.HashString(pFileName);
        }

        /// <summary>
        /// Checks for the file in the PathPdfBillets folder with .pdf appended to the given name.
        /// </summary>
        public static bool VerifyExistsPdfBillet(string pFileName)
        {
            var parReturn = false;
            var PathPdfBillets = ConfigurationManager.AppSettings["PathPdfBillets"];

            // The path is joined with plain +, so the setting needs a trailing separator. A
            // missing setting is null, and null + name makes the name relative to the current
            // directory.
            if (File.Exists(PathPdfBillets + pFileName + ".pdf"))
                parReturn = true;

            return parReturn;
        }

        /// <summary>
        /// Renders up to two HTML pages to BMP images through temporary files and places each image
        /// on its own A4 page of a PDF. Only a list of exactly two entries gets a second page, and
        /// an empty list throws when pHtmls[0] is read.
        /// </summary>
        public static void GeneratePdfFromImage(List<string> pHtmls, string pFileOrderName)
        {
            // GetTempFileName creates an empty file, and the FileStream below overwrites it with
            // FileMode.Create.
            var TempDir = Path.GetTempFileName();
            string sHtml;
            var lImages = new List<MemoryStream>();

            using (var fs = new FileStream(TempDir, FileMode.Create))
            {
                // Encoding.Default is the system's default code page on .NET Framework, so
                // characters outside it don't survive into the temporary file.
                using (var w = new StreamWriter(fs, Encoding.Default))
                {
                    // Both branches take pHtmls[0]; the second entry is written further down.
                    if (pHtmls.Count.Equals(2))
                        sHtml = pHtmls[0];
                    else
                        sHtml = pHtmls[0];

                    w.Write(sHtml);
                    w.Close();
                }
            }

            // WebsiteThumbnailImageGenerator renders the temporary HTML file to a bitmap. Both
            // pages use the same four size arguments.
            var bitmap = WebsiteThumbnailImageGenerator.GetWebSiteThumbnail(TempDir, 680, 1096, 680, 1096);

            using (var memory = new MemoryStream())
            {
                // The bitmap is saved as BMP into the stream, whose buffer is later passed to
                // iTextSharp's Image.GetInstance. The temporary file is deleted once it has been
                // rendered.
                bitmap.Save(memory, ImageFormat.Bmp);
                lImages.Add(memory);
                File.Delete(TempDir);
            }

            // Caso tenha 2 páginas, gera a imagem da segunda página
            if (pHtmls.Count.Equals(2))
            {
                // The second page repeats the steps of the first with its own temporary file,
                // which is deleted after rendering.
                TempDir = Path.GetTempFileName();

                using (var fs = new FileStream(TempDir, FileMode.Create))
                {
                    using (var w = new StreamWriter(fs, Encoding.Default))
                    {
                        var sHtml2 = pHtmls[1];
                        w.Write(sHtml2);
                        w.Close();
                    }
                }

                using (var memory = new MemoryStream())
                {
                    var bitmap2 = WebsiteThumbnailImageGenerator.GetWebSiteThumbnail(TempDir, 680, 1096, 680, 1096);
                    bitmap2.Save(memory, ImageFormat.Bmp);
                    lImages.Add(memory);
                }

                File.Delete(TempDir);
            }

            // The PDF goes to the same folder that VerifyExistsPdfBillet checks, under the given
            // name plus .pdf.
            var PathPdfBillets = ConfigurationManager.AppSettings["PathPdfBillets"];
            var myFilePath = PathPdfBillets + pFileOrderName + ".pdf";

            // FileMode.Create replaces an existing PDF of the same name, and FileShare.None keeps
            // other handles off the file while it is written.
            using (var fs = new FileStream(myFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // The iTextSharp margins are left 35, right 0, top 40 and bottom 0 points.
                using (var doc = new Document(PageSize.A4, 35, 0, 40, 0))
                {
                    using (var writer = PdfWriter.GetInstance(doc, fs))
                    {
                        doc.Open();

                        var iImage = new List<iTextSharp.text.Image>();

                        if (lImages.Count > 0)
                        {
                            var gif = iTextSharp.text.Image.GetInstance(lImages[0].GetBuffer());
                            iImage.Add(gif);
                        }

                        // The second image is added only when two HTML pages were given and both
                        // images exist.
                        if (pHtmls.Count.Equals(2) && lImages.Count.Equals(2))
                        {
                            var png = iTextSharp.text.Image.GetInstance(lImages[1].GetBuffer());
                            iImage.Add(png);
                        }

                        foreach (var item in iImage)
                        {
                            // ScaleAbsolute sets the printed size in points regardless of the
                            // bitmap's pixel size. NewPage after each image puts each image on its
                            // own page.
                            item.ScaleAbsolute(535, 800);
                            doc.Add(item);
                            doc.NewPage();
                        }

                        doc.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Turns HTML into a B4 PDF with iTextSharp's HtmlWorker. The file is written into the
        /// PathPdfBillets folder, and one with the same name is replaced.
        /// </summary>
        public static void GeneratePdf(string pHtml, string pFileOrderName)
        {
            var PathPdfBillets = ConfigurationManager.AppSettings["PathPdfBillets"];
            var myFilePath = PathPdfBillets + pFileOrderName + ".pdf";

            using (var fs = new FileStream(myFilePath, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (var doc = new Document(PageSize.B4))
                {
                    using (var writer = PdfWriter.GetInstance(doc, fs))
                    {
                        // Asks PDF viewers to use their default print scaling for this document.
                        writer.AddViewerPreference(PdfName.Printscaling, PdfName.Appdefault);
                        doc.Open();

                        using (var sr = new StringReader(pHtml))
                        {
                            var styles = new StyleSheet();

                            // HtmlWorker returns a flat list of elements parsed from the HTML,
                            // using an empty style sheet.
                            var objects = HtmlWorker.ParseToList(sr, styles);

                            foreach (var item in objects)
                            {
                                // Only tables and divs reach the page. Other element types,
                                // paragraphs included, are not added.
                                if (item is PdfPTable || item is PdfDiv)
                                    doc.Add(item);

                                // A paragraph element is not added; instead it starts a new page,
                                // so paragraphs in the HTML work as page breaks.
                                if (item.Type == Element.PARAGRAPH)
                                    doc.NewPage();
                            }

                            doc.SetMarginMirroring(true);
                        }

                        doc.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Saves bytes that have already been produced to the PathPdfBillets folder under the given
        /// name plus .pdf.
        /// </summary>
        public static void WriteFileBytes(byte[] pFile, string pFileOrderName)
        {
            var PathPdfBillets = ConfigurationManager.AppSettings["PathPdfBillets"];
            var myFilePath = PathPdfBillets + pFileOrderName + ".pdf";
            // WriteAllBytes creates the file or overwrites it if it already exists.
            System.IO.File.WriteAllBytes(myFilePath, pFile);
        }
        #endregion
    }
}
