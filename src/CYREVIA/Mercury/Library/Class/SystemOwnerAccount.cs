/*
 * Manages the accounts that balancing can assign, kept in SYSTEMOWNERACCOUNT, and picks which
 * active account (status "A") receives the next order's billet. Define_SystemOwner sums the active
 * accounts' running totals and ranks each account by how far its share sits below its target
 * SYOA_PERCENT; the first row of that ranking wins. DoBalance uses that winner to insert the
 * billet and adds the order value to SYOA_AMOUNT through UpdateAmountValues. PayBalance later
 * finds the account behind a paid order and adds the value to SYOA_PAYAMOUNT. ZeroAccount resets
 * all three counters, and the remaining static helpers look up descriptions, logos, ids and order
 * values from scheduled payments.
 */
using System;
using System.ComponentModel;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Attributes;

using System.Data;
using System.Web.UI;
using CYREVIA.Mercury.Library;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Conta cedente para balanceamento
    /// </summary>
    
    [Serializable()]
    [ClassDetails("Conta - Balanceamento")]
    public sealed class Systemowneraccount : global::CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Audit listing: one row per owner account with its counters and target percent, plus
        /// TOTAL_VALUE, the sum of ROD_AMOUNT over recharge order details reached through scheduled
        /// payments that share the account's BK_ID and CED_ID, filtered by the &gt;&gt;ROM_RECSTAT
        /// and &gt;&gt;ROM_STATUS parameters. It is a string.Format template: ReturnAudit fills {0}
        /// with an extra join condition or a blank, so any other brace added to this text would
        /// make string.Format throw.
        /// </summary>
        private const string QUERY_AUDIT = "SELECT SO.SYO_DESC           ,\r\n                                                    SOA.SYOA_AMOUNT       ,\r\n                                                    SOA.SYOA_PAYAMOUNT    ,\r\n                                                    SOA.SYOA_EXCLUDEAMOUNT,\r\n                                                    SOA.SYOA_PERCENT      ,\r\n                                                    (SELECT NVL( SUM(ROD.ROD_AMOUNT), 0 )\r\n                                                       FROM SCHEDULEDPAYMENTS SP            \r\n                                                       JOIN RECHARGEORDERMT ROMT\r\n                                                         ON ROMT.ROM_TRANID  = SP.SP_ROMTRANID\r\n                                                        AND ROMT.PRV_ID      = SP.PRV_ID\r\n                                                       JOIN RECHARGEORDERDT ROD\r\n                                                         ON ROD.PRV_ID      = ROMT.PRV_ID\r\n                                                        AND ROD.ROM_TRANID  = ROMT.ROM_TRANID\r\n                                                        AND ROD.ROM_SEQNBR  = ROMT.ROM_SEQNBR\r\n                                                        AND ROMT.ROM_RECSTAT = >>ROM_RECSTAT\r\n                                                        AND ROMT.ROM_STATUS  = >>ROM_STATUS {0}\r\n                                                      WHERE SP.BK_ID  = SOA.BK_ID\r\n                                                        AND SP.CED_ID = SOA.CED_ID) AS TOTAL_VALUE\r\n                                               FROM SYSTEMOWNER SO\r\n                                               JOIN SYSTEMOWNERACCOUNT SOA\r\n                                                 ON SO.SYO_ID = SOA.SYO_ID";
        /// <summary>
        /// Loads one row by primary key for the loading constructors, listing every column that
        /// ReflectRow receives.
        /// </summary>
        private const string QUERY_CONSTRUCTOR = "SELECT SYOA_ID,SYO_ID,SYOA_AMOUNT,SYOA_PAYAMOUNT,SYOA_EXCLUDEAMOUNT,BK_ID,CED_ID,SYOA_PERCENT,SYOA_REGDATE,SYOA_REGUSER,SYOA_STATUS FROM SYSTEMOWNERACCOUNT WHERE SYOA_ID = >>SYOA_ID";
        /// <summary>
        /// Fallback ranking used when there are no totals to divide by: active accounts in SYOA_ID
        /// order, so the lowest id is picked.
        /// </summary>
        private const string QUERYGETFIRSTACCOUNT = @"SELECT SYOA_ID,
                                                        BK_ID,
                                                        CED_ID                                                        
                                                        FROM SYSTEMOWNERACCOUNT 
                                                        WHERE SYOA_STATUS = >>SYOA_STATUS 
                                                        ORDER BY SYOA_ID";
        /// <summary>
        /// Resolves the bank of a cedente; Add and Update take BK_ID from this lookup instead of
        /// the _BK_ID field.
        /// </summary>
        private const string QUERY_BANK = "SELECT BK_ID FROM CEDENTE WHERE CED_ID = >>CED_ID";
        /// <summary>
        /// Oracle total for the amount-based ranking: summed SYOA_AMOUNT minus summed
        /// SYOA_EXCLUDEAMOUNT over active accounts. With no active rows both SUMs are NULL, the
        /// result is NULL, and Define_SystemOwner treats that as zero.
        /// </summary>
        private const string QUERY_TOTAL_AMOUNT_ORACLE = "SELECT SUM(NVL(SYOA_AMOUNT,0)) - SUM (NVL(SYOA_EXCLUDEAMOUNT,0)) \r\n                                                            FROM SYSTEMOWNERACCOUNT WHERE SYOA_STATUS = >>SYOA_STATUS";
        /// <summary>
        /// SQL Server form of the same total, using ISNULL where the Oracle text uses NVL.
        /// </summary>
        private const string QUERY_TOTAL_AMOUNT_SQL = "SELECT SUM(ISNULL(SYOA_AMOUNT,0)) - SUM (ISNULL(SYOA_EXCLUDEAMOUNT,0)) \r\n                                                            FROM SYSTEMOWNERACCOUNT WHERE SYOA_STATUS = >>SYOA_STATUS";
        /// <summary>
        /// Ranks active accounts by target percent minus the share of the total they already hold.
        /// Example with TOTAL_VALUE 400: account A has percent 60 and net amount 300, giving 60 -
        /// 75 = -15; account B has percent 40 and net 100, giving 40 - 25 = 15. Ordering DESC puts
        /// B first, the account furthest below its target, and SYOA_ID breaks ties. TOTAL_VALUE
        /// must be nonzero, which Define_SystemOwner checks before binding it.
        /// </summary>
        private const string QUERY_AMOUNT_ORACLE = @"SELECT SYOA_ID,
                                                        BK_ID,
                                                        CED_ID,
                                                        CAST(SYOA_PERCENT - ((NVL(SYOA_AMOUNT,0) - NVL(SYOA_EXCLUDEAMOUNT,0)) * 100) / >>TOTAL_VALUE AS NUMERIC(12,4)) AS REALSYOAPERCENT
                                                        FROM SYSTEMOWNERACCOUNT 
                                                        WHERE SYOA_STATUS = >>SYOA_STATUS 
                                                        ORDER BY REALSYOAPERCENT DESC,SYOA_ID";
        /// <summary>
        /// SQL Server form of the amount-based ranking. The formula and ordering are the same as
        /// the Oracle text.
        /// </summary>
        private const string QUERY_AMOUNT_SQL = @"SELECT SYOA_ID,
                                                        BK_ID,
                                                        CED_ID,
                                                        CAST(SYOA_PERCENT - ((ISNULL(SYOA_AMOUNT,0) - ISNULL(SYOA_EXCLUDEAMOUNT,0)) * 100) / >>TOTAL_VALUE AS NUMERIC(12,4)) AS REALSYOAPERCENT
                                                        FROM SYSTEMOWNERACCOUNT 
                                                        WHERE SYOA_STATUS = >>SYOA_STATUS 
                                                        ORDER BY REALSYOAPERCENT DESC,SYOA_ID";

        #region Balanceamento pelos pagamentos
        /// <summary>
        /// Oracle total of SYOA_PAYAMOUNT over active accounts, used when the BALANCEPAYVALUE
        /// setting is "1".
        /// </summary>
        private const string QUERY_TOTAL_AMOUNT_ORACLE_BALANCEPAYVALUE = @"SELECT SUM(NVL(SYOA_PAYAMOUNT,'0'))
                                                                                FROM SYSTEMOWNERACCOUNT
                                                                                WHERE SYOA_STATUS = >>SYOA_STATUS";
        /// <summary>
        /// SQL Server form of the pay-amount total.
        /// </summary>
        private const string QUERY_TOTAL_AMOUNT_SQL_BALANCEPAYVALUE = @"SELECT SUM(ISNULL(SYOA_PAYAMOUNT,'0'))
                                                                                FROM SYSTEMOWNERACCOUNT
                                                                                WHERE SYOA_STATUS = >>SYOA_STATUS";
        /// <summary>
        /// Pay-based ranking. Division binds before subtraction, so PERCENTUALPARAESTABELECIDO =
        /// SYOA_PERCENT - PAYAMOUNT / (TOTAL_VALUE / 100). Example with total 1000: percent 30 and
        /// pay 200 gives 30 - 20 = 10; percent 70 and pay 800 gives 70 - 80 = -10, so the first
        /// account ranks higher. PERCENTUALPAGOINDIVIDUAL is selected, but Define_SystemOwner reads
        /// back only SYOA_ID, BK_ID and CED_ID.
        /// </summary>
        private const string QUERY_AMOUNT_ORACLE_BALANCEPAYVALUE = @"SELECT SYOA_ID,
                                                                        BK_ID,
                                                                        CED_ID,
                                                                        SYOA_PERCENT,
                                                                        CAST(NVL(SYOA_PAYAMOUNT, 0) / (>>TOTAL_VALUE / 100) AS NUMERIC(12,4)) AS PERCENTUALPAGOINDIVIDUAL,
                                                                        CAST(SYOA_PERCENT - (NVL(SYOA_PAYAMOUNT, 0)) / (>>TOTAL_VALUE / 100) AS NUMERIC(12,4)) AS PERCENTUALPARAESTABELECIDO
                                                                        FROM SYSTEMOWNERACCOUNT
                                                                        WHERE SYOA_STATUS = >>SYOA_STATUS
                                                                        ORDER BY PERCENTUALPARAESTABELECIDO DESC, SYOA_ID";
        /// <summary>
        /// SQL Server form of the pay-based ranking, with the same computed columns and ordering.
        /// </summary>
        private const string QUERY_AMOUNT_SQL_BALANCEPAYVALUE = @"SELECT SYOA_ID,
                                                                        BK_ID,
                                                                        CED_ID,
                                                                        SYOA_PERCENT,
                                                                        CAST(ISNULL(SYOA_PAYAMOUNT, 0) / (>>TOTAL_VALUE / 100) AS NUMERIC(12,4)) AS PERCENTUALPAGOINDIVIDUAL,
                                                                        CAST(SYOA_PERCENT - (ISNULL(SYOA_PAYAMOUNT, 0)) / (>>TOTAL_VALUE / 100) AS NUMERIC(12,4)) AS PERCENTUALPARAESTABELECIDO
                                                                        FROM SYSTEMOWNERACCOUNT
                                                                        WHERE SYOA_STATUS = >>SYOA_STATUS
                                                                        ORDER BY PERCENTUALPARAESTABELECIDO DESC, SYOA_ID";
        #endregion

        /// <summary>
        /// Counts active accounts; DoBalance and PayBalance do nothing when this is zero.
        /// </summary>
        private const string QUERY_COUNTACTIVE_SYSTEMOWNERACCOUNT = "SELECT COUNT(1) FROM SYSTEMOWNERACCOUNT WHERE SYOA_STATUS = >>SYOA_STATUS";
        /// <summary>
        /// Backing fields mirror the SYSTEMOWNERACCOUNT columns. Build, the loading constructors
        /// and the property setters fill them, and Add and Update write them back.
        /// </summary>
        private decimal _SYOA_ID;
        private decimal _SYO_ID;
        /// <summary>
        /// Running total of order values assigned by DoBalance, scaled by 100 like every value
        /// returned by returnOrderValue.
        /// </summary>
        private decimal _SYOA_AMOUNT;
        /// <summary>
        /// Running total of paid order values, added to by PayBalance.
        /// </summary>
        private decimal _SYOA_PAYAMOUNT;
        /// <summary>
        /// Subtracted from SYOA_AMOUNT in the amount-based total and ranking.
        /// </summary>
        private decimal _SYOA_EXCLUDEAMOUNT;
        /// <summary>
        /// Add and Update never write this field; the column is taken from CEDENTE through
        /// QUERY_BANK.
        /// </summary>
        private decimal _BK_ID;
        private decimal _CED_ID;
        /// <summary>
        /// Target share in percent that the ranking queries compare each account against.
        /// </summary>
        private decimal _SYOA_PERCENT;
        private DateTime _SYOA_REGDATE;
        private string _SYOA_REGUSER;
        private string _SYOA_STATUS;

        /// <summary>
        /// Returns the SYO_DESC of the owner whose account cedente appears in scheduled payments
        /// for the recharge orders with this receipt number and provider. ExecuteScalar keeps only
        /// the first row, so when several accounts match, one of them is returned. A null or DBNull
        /// result becomes an empty string.
        /// </summary>
        public static string ReturnSystemOwnerDesc(decimal pReceiptNBR, decimal pPRV_ID)
        {
            // The PRV_ID condition sits inside the SCHEDULEDPAYMENTS subquery, after the inner
            // ROM_TRANID subquery closes, so it filters scheduled payments rather than owner
            // accounts.
            var str = "SELECT SO.SYO_DESC\r\n" +
                "                                  FROM SYSTEMOWNERACCOUNT SOA\r\n" +
                "                                  JOIN SYSTEMOWNER SO ON SOA.SYO_ID = SO.SYO_ID\r\n" +
                "                                 WHERE CED_ID IN\r\n" +
                "                                       (SELECT DISTINCT CED_ID\r\n" +
                "                                          FROM SCHEDULEDPAYMENTS\r\n" +
                "                                         WHERE SP_ROMTRANID IN (SELECT DISTINCT ROM_TRANID\r\n" +
                "                                                                  FROM RECHARGEORDERMT\r\n" +
                "                                                                 WHERE ROM_RECEIPTNBR = >>ROM_RECEIPTNBR)\r\n" +
                "                                    AND PRV_ID = >>PRV_ID)";

            CYREVIA.Framework.DataBase.SqlQuery _command = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), str);
            _command.AddParameter("ROM_RECEIPTNBR", pReceiptNBR);
            _command.AddParameter("PRV_ID", pPRV_ID);
            var _SyoDesc = _command.ExecuteScalar();
            // Both DBNull (NULL column) and null (no row) map to an empty string, so callers never
            // get null back.
            return ((_SyoDesc != System.DBNull.Value) && (_SyoDesc != null)) ? _SyoDesc.ToString() : "";
        }

        /// <summary>
        /// Same lookup as ReturnSystemOwnerLogoPath, except the scheduled payments are found by
        /// their OD_ID order id rather than through a recharge receipt.
        /// </summary>
        public static string ReturnSystemOwnerLogoPathOrderMT(decimal pOD_ID)
        {
            var str = "SELECT SO.SYO_LOGOPATH\r\n" +
                "                                  FROM SYSTEMOWNERACCOUNT SOA\r\n" +
                "                                  JOIN SYSTEMOWNER SO ON SOA.SYO_ID = SO.SYO_ID\r\n" +
                "                                 WHERE CED_ID IN\r\n" +
                "                                       (SELECT DISTINCT CED_ID\r\n" +
                "                                          FROM SCHEDULEDPAYMENTS\r\n" +
                "                                         WHERE OD_ID = >>OD_ID)";

            CYREVIA.Framework.DataBase.SqlQuery _command = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), str);
            _command.AddParameter("OD_ID", pOD_ID);
            var _SyoLogoPath = _command.ExecuteScalar();
            return ((_SyoLogoPath != System.DBNull.Value) && (_SyoLogoPath != null)) ? _SyoLogoPath.ToString() : "";
        }

        /// <summary>
        /// Returns SYO_LOGOPATH for the account whose cedente appears in scheduled payments of the
        /// given receipt number and provider. It uses the same join shape as ReturnSystemOwnerDesc
        /// and also falls back to an empty string.
        /// </summary>
        public static string ReturnSystemOwnerLogoPath(decimal pReceiptNBR, decimal pPRV_ID)
        {
            var str = "SELECT SO.SYO_LOGOPATH\r\n" +
                "                                  FROM SYSTEMOWNERACCOUNT SOA\r\n" +
                "                                  JOIN SYSTEMOWNER SO ON SOA.SYO_ID = SO.SYO_ID\r\n" +
                "                                 WHERE CED_ID IN\r\n" +
                "                                       (SELECT DISTINCT CED_ID\r\n" +
                "                                          FROM SCHEDULEDPAYMENTS\r\n" +
                "                                         WHERE SP_ROMTRANID IN (SELECT DISTINCT ROM_TRANID\r\n" +
                "                                                                  FROM RECHARGEORDERMT\r\n" +
                "                                                                 WHERE ROM_RECEIPTNBR = >>ROM_RECEIPTNBR)\r\n" +
                "                                        AND PRV_ID = >>PRV_ID)";

            CYREVIA.Framework.DataBase.SqlQuery _command = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), str);
            _command.AddParameter("ROM_RECEIPTNBR", pReceiptNBR);
            _command.AddParameter("PRV_ID", pPRV_ID);
            var _SyoLogoPath = _command.ExecuteScalar();
            return ((_SyoLogoPath != System.DBNull.Value) && (_SyoLogoPath != null)) ? _SyoLogoPath.ToString() : "";
        }

        /// <summary>
        /// Loads the account by id on a new database connection outside any transaction. Populating
        /// the fields is left to ReflectRow.
        /// </summary>
        public Systemowneraccount(decimal pSYOA_ID)
        {
            SelectCommand _Select = new SelectCommand(QUERY_CONSTRUCTOR);
            _Select.Fields.Add("SYOA_ID", pSYOA_ID);
            DataRow _Row = _Select.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            ReflectRow(_Row);
        }

        /// <summary>
        /// Loads the account inside the caller's transaction, so it sees rows the same transaction
        /// inserted or updated. DoBalance and PayBalance rely on this.
        /// </summary>
        public Systemowneraccount(CYREVIA.Framework.DataBase.Transaction pTransaction, decimal pSYOA_ID)
        {
            SelectCommand _Select = new SelectCommand(QUERY_CONSTRUCTOR);
            _Select.Fields.Add("SYOA_ID", pSYOA_ID);
            DataRow _Row = _Select.ReturnDataRow(pTransaction);
            ReflectRow(_Row);
        }

        /// <summary>
        /// Builds an instance from values in memory without touching the database.
        /// </summary>
        public Systemowneraccount(decimal syoa_id, decimal syo_id, decimal syoa_amount, decimal syoa_payamount, decimal syoa_excludeamount, decimal bk_id, decimal ced_id, decimal syoa_percent, DateTime syoa_regdate, string syoa_reguser, string syoa_status)
        {
            Build(syoa_id, syo_id, syoa_amount, syoa_payamount, syoa_excludeamount, bk_id, ced_id, syoa_percent, syoa_regdate, syoa_reguser, syoa_status);
        }

        /// <summary>
        /// Empty instance for callers that set properties and then call Add.
        /// </summary>
        public Systemowneraccount()
        {
        }

        /// <summary>
        /// Monta a classe
        /// </summary>
        /// <param name="syoa_id"></param>
        /// <param name="syo_id"></param>
        /// <param name="syoa_amount"></param>
        /// <param name="syoa_payamount"></param>
        /// <param name="syoa_excludeamount"></param>
        /// <param name="bk_id"></param>
        /// <param name="ced_id"></param>
        /// <param name="syoa_percent"></param>
        /// <param name="syoa_regdate"></param>
        /// <param name="syoa_reguser"></param>
        /// <param name="syoa_status"></param>
        public void Build(decimal syoa_id, decimal syo_id, decimal syoa_amount, decimal syoa_payamount, decimal syoa_excludeamount, decimal bk_id, decimal ced_id, decimal syoa_percent, DateTime syoa_regdate, string syoa_reguser, string syoa_status)
        {
            // Assigns every backing field and then mirrors the same values into the base Row
            // through BuildRow, so the fields and the row agree.
            _SYOA_ID = syoa_id;
            _SYO_ID = syo_id;
            _SYOA_AMOUNT = syoa_amount;
            _SYOA_PAYAMOUNT = syoa_payamount;
            _SYOA_EXCLUDEAMOUNT = syoa_excludeamount;
            _BK_ID = bk_id;
            _CED_ID = ced_id;
            _SYOA_PERCENT = syoa_percent;
            _SYOA_REGDATE = syoa_regdate;
            _SYOA_REGUSER = syoa_reguser;
            _SYOA_STATUS = syoa_status;
            BuildRow(Row, syoa_id, syo_id, syoa_amount, syoa_payamount, syoa_excludeamount, bk_id, ced_id, syoa_percent, syoa_regdate, syoa_reguser, syoa_status);
        }

        /// <summary>
        /// Chave primária da tabela Systemowneraccount
        /// </summary>
        [PrimaryKey()]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Attributes.ReadOnly()]
        [Hidden(false,true,true)]
        public decimal SYOA_ID
        {
            // Add overwrites this with a newly generated value, so any id set beforehand is
            // ignored on insert.
            get { return this._SYOA_ID; }
            set { this._SYOA_ID = value; }
        }

        /// <summary>
        /// Id do Sistem Owner
        /// </summary>
        [PropertyDetails("Empresa - Balanceamento", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.SystemownerCollection", "SYO_DESC", "SYO_ID", true, "Selecione")]
        public decimal SYO_ID
        {
            get { return this._SYO_ID; }
            set { this._SYO_ID = value; }
        }

        /// <summary>
        /// Amount 
        /// </summary>
        [PropertyDetails("Valor", VarType.Currency, -1)]
        [Hidden()]
        [HiddenDataGrid()]
        public decimal SYOA_AMOUNT
        {
            // Stored on Add and Update as it stands; DoBalance changes it in the database only
            // through UpdateAmountValues, which adds to the column rather than replacing it.
            get { return this._SYOA_AMOUNT; }
            set { this._SYOA_AMOUNT = value; }
        }

        /// <summary>
        /// Pay amount 
        /// </summary>
        [PropertyDetails("Pedidos Pagos", VarType.Currency, -1)]
        [Hidden()]
        public decimal SYOA_PAYAMOUNT
        {
            // UpdateAmountValues adds to this column in SQL, so the in-memory value can lag behind
            // the row after a balancing step.
            get { return this._SYOA_PAYAMOUNT; }
            set { this._SYOA_PAYAMOUNT = value; }
        }

        /// <summary>
        /// Amount excluded 
        /// </summary>
        [PropertyDetails("Valor Excluído", VarType.Currency, -1)]
        [Hidden()]
        [HiddenDataGrid()]
        public decimal SYOA_EXCLUDEAMOUNT
        {
            get { return this._SYOA_EXCLUDEAMOUNT; }
            set { this._SYOA_EXCLUDEAMOUNT = value; }
        }

        /// <summary>
        /// Chave primária da tabela BANK
        /// </summary>
        [Hidden()]
        [PropertyDetails("Banco", VarType.Decimal, 3)]
        [HiddenDataGrid()]
        public decimal BK_ID
        {
            // Only filled by loading or Build; writes take the bank from the cedente's CEDENTE
            // row.
            get { return this._BK_ID; }
            set { this._BK_ID = value; }
        }

        /// <summary>
        /// Id do cedente
        /// </summary>
        [Hidden(true, false, false)]
        [PropertyDetails("Id Cedente", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.CedenteCollection", "CED_DESCSHORT", "CED_ID", true, "Selecione")]
        [HiddenDataGrid()]
        public decimal CED_ID
        {
            get { return this._CED_ID; }
            set { this._CED_ID = value; }
        }

        /// <summary>
        /// Percentual já pago da conta do systainowner
        /// </summary>
        [PropertyDetails("Percentual Pago", VarType.Decimal, -1)]
        [Hidden()]
        public decimal SYOA_PERCENTPAGO
        {
            // Each read runs a database query. The account's pay amount is expressed as a percent
            // of the summed pay amount of all rows.
            get { return calcPercentPayed(this._SYOA_PAYAMOUNT ); }
        }

        /// <summary>
        /// Percentual proporcional da conta, conforme regras de Balance
        /// </summary>
        [PropertyDetails("Percentual Vigente", VarType.Decimal, -1)]
        [Hidden(true, false, false)]
        public decimal SYOA_PERCENT
        {
            // Compared by the ranking queries against the share an account already holds; accounts
            // furthest below it are chosen first.
            get { return this._SYOA_PERCENT; }
            set { this._SYOA_PERCENT = value; }
        }

        /// <summary>
        /// The argument is divided by one hundredth of the pay total. Example: argument 250 and
        /// total 1000 gives 250 / 10 = 25.00. A total of zero returns 0 and avoids dividing by
        /// zero.
        /// </summary>
        private decimal calcPercentPayed( decimal _SYOA_PERCENT )
        {
            CYREVIA.Framework.DataBase.DataBase _database = CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase();
            string _desc = "";
            decimal _percent = 0;

            // The total covers every row in the table regardless of SYOA_STATUS, unlike the
            // balancing queries, which only count active accounts.
            if (_database.DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
                _desc = "SELECT SUM(NVL(SYOA.SYOA_PAYAMOUNT,'0'))\r\n" +
                        "                                FROM SYSTEMOWNERACCOUNT SYOA";
            else
                _desc = "SELECT SUM(ISNULL(SYOA.SYOA_PAYAMOUNT,'0'))\r\n" +
                        "                                FROM SYSTEMOWNERACCOUNT SYOA";
              

            CYREVIA.Framework.DataBase.SqlQuery _query = new CYREVIA.Framework.DataBase.SqlQuery(_database, _desc );
            // Convert.ToDecimal turns a null scalar into 0, which then goes to the zero branch.
            _percent = Convert.ToDecimal( _query.ExecuteScalar() );

            if (_percent != 0)
            {
                // Formatting with "#0.00" and parsing back rounds to two decimal places; both
                // steps use the current culture, so they round-trip.
                return decimal.Parse((_SYOA_PERCENT / (_percent / 100)).ToString("#0.00"));
            }
            return 0;
        }

        /// <summary>
        /// Data de registro
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [DefaultValue("REGDATE")]
        [HiddenDataGrid()]
        [Hidden()]
        public DateTime SYOA_REGDATE
        {
            // DefaultValue("REGDATE") marks this for the framework's default handling; the class
            // itself writes whatever is in the field.
            get { return this._SYOA_REGDATE; }
            set { this._SYOA_REGDATE = value; }
        }

        /// <summary>
        /// Usuário que registrou a Systemowneraccount
        /// </summary>
        [PropertyDetails("Usuário", VarType.String, 20)]
        [Hidden()]
        [HiddenDataGrid()]
        [DefaultValue("REGUSER")]
        public string SYOA_REGUSER
        {
            get { return this._SYOA_REGUSER; }
            set { this._SYOA_REGUSER = value; }
        }

        /// <summary>
        /// Status da Systemowneraccount
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string SYOA_STATUS
        {
            // The queries in this class only treat "A" as active; other values remove the account
            // from balancing, counting and zeroing.
            get { return this._SYOA_STATUS; }
            set { this._SYOA_STATUS = value; }
        }

        /// <summary>
        /// Inserir a classe
        /// </summary>
        public void Add()
        {
            // Any failure is rethrown wrapped in a new exception, with the original as
            // InnerException.
            try
            {
                // Without a transaction, the id lookup, bank lookup and insert run as separate
                // operations on this database object.
                CYREVIA.Framework.DataBase.DataBase _database = CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase();
                InsertCommand _insert = new InsertCommand("SYSTEMOWNERACCOUNT");
                CYREVIA.Framework.DataBase.SqlQuery _getbank = new CYREVIA.Framework.DataBase.SqlQuery(_database, QUERY_BANK);

                // Takes the next value for the column from Max and stores it in the instance, so
                // after Add the object carries the id of the new row.
                _SYOA_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("SYSTEMOWNERACCOUNT", "SYOA_ID");

                _getbank.AddParameter("CED_ID", _CED_ID);

                _insert.Fields.Add("SYOA_ID", _SYOA_ID);
                _insert.Fields.Add("SYO_ID", _SYO_ID);
                // BK_ID comes from the cedente's bank, not from the BK_ID property. If the cedente
                // has no CEDENTE row, the scalar is passed to the insert as is.
                _insert.Fields.Add("BK_ID", _getbank.ExecuteScalar());
                _insert.Fields.Add("CED_ID", _CED_ID);
                _insert.Fields.Add("SYOA_PERCENT", _SYOA_PERCENT);
                _insert.Fields.Add("SYOA_REGDATE", _SYOA_REGDATE);
                _insert.Fields.Add("SYOA_REGUSER", _SYOA_REGUSER);
                _insert.Fields.Add("SYOA_STATUS", _SYOA_STATUS);
                _insert.Fields.Add("SYOA_AMOUNT", _SYOA_AMOUNT);
                _insert.Fields.Add("SYOA_PAYAMOUNT", _SYOA_PAYAMOUNT);
                _insert.Fields.Add("SYOA_EXCLUDEAMOUNT", _SYOA_EXCLUDEAMOUNT);
                _insert.Execute(_database);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar", ex);
            }
        }

        /// <summary>
        /// Inserir a classe na trnasação recebida
        /// </summary>
        /// <param name="pTransaction"></param>
        public void Add(CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            // _control true means the caller owns the transaction and must commit or roll back. It
            // becomes false only when this method creates the transaction itself.
            bool _control = true;

            try
            {
                // A null transaction is allowed: a private one is opened, committed on success and
                // rolled back on failure.
                if (pTransaction == null)
                {
                    pTransaction = new CYREVIA.Framework.DataBase.Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                    _control = false;
                }
                InsertCommand _insert = new InsertCommand("SYSTEMOWNERACCOUNT");
                // The bank lookup runs inside the transaction, so it sees a cedente inserted
                // earlier in the same transaction.
                CYREVIA.Framework.DataBase.SqlQuery _getbank = new CYREVIA.Framework.DataBase.SqlQuery(pTransaction, QUERY_BANK);

                _SYOA_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("SYSTEMOWNERACCOUNT", "SYOA_ID");
                
                _insert.Fields.Add("SYOA_ID", _SYOA_ID);
                _getbank.AddParameter("CED_ID", _CED_ID);
                _insert.Fields.Add("SYO_ID", _SYO_ID);
                _insert.Fields.Add("BK_ID", _getbank.ExecuteScalar() );
                _insert.Fields.Add("CED_ID", _CED_ID);
                _insert.Fields.Add("SYOA_PERCENT", _SYOA_PERCENT);
                _insert.Fields.Add("SYOA_REGDATE", _SYOA_REGDATE);
                _insert.Fields.Add("SYOA_REGUSER", _SYOA_REGUSER);
                _insert.Fields.Add("SYOA_STATUS", _SYOA_STATUS);
                _insert.Fields.Add("SYOA_AMOUNT", _SYOA_AMOUNT);
                _insert.Fields.Add("SYOA_PAYAMOUNT", _SYOA_PAYAMOUNT);
                _insert.Fields.Add("SYOA_EXCLUDEAMOUNT", _SYOA_EXCLUDEAMOUNT);
                _insert.Execute(pTransaction);
                // Commits only a transaction this method opened; a caller's transaction is left
                // open for the caller.
                if (!_control)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back only a self-created transaction and leaves the caller's for the
                // caller to handle.
                if (!_control)
                    pTransaction.Rollback();
                throw new Exception("Erro ao inserir", ex);
            }
        }

        /// <summary>
        /// Alterar a classe
        /// </summary>
        public void Update()
        {
            // Writes every column except SYOA_ID, which is used only in the WHERE condition, so a
            // changed id in memory targets a different row.
            try
            {
                UpdateCommand _Update;
                CYREVIA.Framework.DataBase.DataBase _database = CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase();
                _Update = new UpdateCommand("SYSTEMOWNERACCOUNT");
                CYREVIA.Framework.DataBase.SqlQuery _getbank = new CYREVIA.Framework.DataBase.SqlQuery(_database, QUERY_BANK);
                _getbank.AddParameter("CED_ID", _CED_ID);
                _Update.Fields.Add("SYO_ID", _SYO_ID);
                // As in Add, BK_ID is refreshed from the cedente's bank on every update.
                _Update.Fields.Add("BK_ID", _getbank.ExecuteScalar());
                _Update.Fields.Add("CED_ID", _CED_ID);
                _Update.Fields.Add("SYOA_PERCENT", _SYOA_PERCENT);
                _Update.Fields.Add("SYOA_REGDATE", _SYOA_REGDATE);
                _Update.Fields.Add("SYOA_REGUSER", _SYOA_REGUSER);
                _Update.Fields.Add("SYOA_STATUS", _SYOA_STATUS);
                _Update.Fields.Add("SYOA_AMOUNT", _SYOA_AMOUNT);
                _Update.Fields.Add("SYOA_PAYAMOUNT", _SYOA_PAYAMOUNT);
                _Update.Fields.Add("SYOA_EXCLUDEAMOUNT", _SYOA_EXCLUDEAMOUNT);
                // UpdateCommand conditions use the << marker, while SqlQuery and SelectCommand
                // text in this class use >>.
                _Update.Condition = "WHERE SYOA_ID = <<SYOA_ID";
                _Update.Conditions.Add("SYOA_ID", _SYOA_ID);
                _Update.Execute(_database);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir", ex);
            }
        }

        /// <summary>
        /// Alterar a classe na transação recebida
        /// </summary>
        /// <param name="pTransaction"></param>
        public void Update(CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            // Same ownership rule as Add(Transaction): only a self-created transaction is
            // committed or rolled back here.
            bool _control = true;

            try
            {
                if (pTransaction == null)
                {
                    pTransaction = new CYREVIA.Framework.DataBase.Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                    _control = false;
                }

                UpdateCommand _Update;
                _Update = new UpdateCommand("SYSTEMOWNERACCOUNT");
                CYREVIA.Framework.DataBase.SqlQuery _getbank = new CYREVIA.Framework.DataBase.SqlQuery(pTransaction, QUERY_BANK);
                _getbank.AddParameter("CED_ID", _CED_ID);
                _Update.Fields.Add("SYO_ID", _SYO_ID);
                _Update.Fields.Add("BK_ID", _getbank.ExecuteScalar());
                _Update.Fields.Add("CED_ID", _CED_ID);
                _Update.Fields.Add("SYOA_PERCENT", _SYOA_PERCENT);
                _Update.Fields.Add("SYOA_REGDATE", _SYOA_REGDATE);
                _Update.Fields.Add("SYOA_REGUSER", _SYOA_REGUSER);
                _Update.Fields.Add("SYOA_STATUS", _SYOA_STATUS);
                _Update.Fields.Add("SYOA_AMOUNT", _SYOA_AMOUNT);
                _Update.Fields.Add("SYOA_PAYAMOUNT", _SYOA_PAYAMOUNT);
                _Update.Fields.Add("SYOA_EXCLUDEAMOUNT", _SYOA_EXCLUDEAMOUNT);
                _Update.Condition = "WHERE SYOA_ID = <<SYOA_ID";
                _Update.Conditions.Add("SYOA_ID", _SYOA_ID);
                _Update.Execute(pTransaction);
                if (!_control)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                if (!_control)
                    pTransaction.Rollback();
                throw new Exception("Erro ao inserir", ex);
            }
        }

        /// <summary>
        /// Maps a receipt number to a recharge order transaction id. ExecuteScalar keeps the first
        /// of the DISTINCT values, and a null scalar becomes 0 through Convert.ToDecimal.
        /// </summary>
        public static decimal returnROM_TRANID(decimal pROM_RECEIPTNBR)
        {
            CYREVIA.Framework.DataBase.SqlQuery _sq;
            var _s = "SELECT DISTINCT ROM_TRANID FROM RECHARGEORDERMT WHERE ROM_RECEIPTNBR = >>ROM_RECEIPTNBR";
            _sq = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), _s);
            _sq.AddParameter("ROM_RECEIPTNBR", pROM_RECEIPTNBR);
            return Convert.ToDecimal(_sq.ExecuteScalar());
        }

        /// <summary>
        /// Transaction-bound form, so the lookup sees recharge orders written earlier in the same
        /// transaction.
        /// </summary>
        public static decimal returnROM_TRANID(CYREVIA.Framework.DataBase.Transaction pTransaction, decimal pROM_RECEIPTNBR)
        {
            CYREVIA.Framework.DataBase.SqlQuery _sq;
            var _s = "SELECT DISTINCT ROM_TRANID FROM RECHARGEORDERMT WHERE ROM_RECEIPTNBR = >>ROM_RECEIPTNBR";
            _sq = new CYREVIA.Framework.DataBase.SqlQuery(pTransaction, _s);
            _sq.AddParameter("ROM_RECEIPTNBR", pROM_RECEIPTNBR);
            return Convert.ToDecimal(_sq.ExecuteScalar());
        }

        /// <summary>
        /// Finds the owner account whose BK_ID and CED_ID match the scheduled payment of the
        /// receipt's recharge order for this provider. When no row matches and the scalar comes
        /// back null, the result is 0.
        /// </summary>
        public static decimal returnSYOA_ID(decimal pROM_RECEIPTNBR, decimal pPRV_ID)
        {
            var _s = "";
            // The receipt is first resolved to a single ROM_TRANID, so when several ids exist only
            // the first one returned is used.
            decimal _SP_ROMTRANID = returnROM_TRANID(pROM_RECEIPTNBR);
            _s = "SELECT SYSTEMOWNERACCOUNT.SYOA_ID FROM SCHEDULEDPAYMENTS \r\n" +
                            "                            JOIN RECHARGEORDERMT \r\n" +
                            "                            ON RECHARGEORDERMT.ROM_TRANID = SCHEDULEDPAYMENTS.SP_ROMTRANID \r\n" +
                            "                            AND SCHEDULEDPAYMENTS.PRV_ID = RECHARGEORDERMT.PRV_ID\r\n" +
                            "                            JOIN SYSTEMOWNERACCOUNT\r\n" +
                            "                            ON SCHEDULEDPAYMENTS.BK_ID = SYSTEMOWNERACCOUNT.BK_ID\r\n" +
                            "                            AND SCHEDULEDPAYMENTS.CED_ID = SYSTEMOWNERACCOUNT.CED_ID\r\n" +
                            "                            WHERE SP_ROMTRANID = >>SP_ROMTRANID AND RECHARGEORDERMT.PRV_ID = >>PRV_ID";
            decimal _result;
            CYREVIA.Framework.DataBase.SqlQuery _sq = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), _s);

            _sq.AddParameter("SP_ROMTRANID", _SP_ROMTRANID);
            _sq.AddParameter("PRV_ID", pPRV_ID);
            _result = Convert.ToDecimal(_sq.ExecuteScalar());

            return _result;
        }

        /// <summary>
        /// Same account lookup for orders identified by OD_ID: ORDERMT joins to SCHEDULEDPAYMENTS
        /// and then to the matching bank and cedente pair.
        /// </summary>
        public static decimal returnOrderMTSYOA_ID(decimal pOD_ID)
        {
            var _s = "SELECT SYSTEMOWNERACCOUNT.SYOA_ID FROM SCHEDULEDPAYMENTS \r\n" +
                        "                            JOIN ORDERMT \r\n" +
                        "                            ON ORDERMT.OD_ID = SCHEDULEDPAYMENTS.OD_ID \r\n" +
                        "                            JOIN SYSTEMOWNERACCOUNT\r\n" +
                        "                            ON SCHEDULEDPAYMENTS.BK_ID = SYSTEMOWNERACCOUNT.BK_ID\r\n" +
                        "                            AND SCHEDULEDPAYMENTS.CED_ID = SYSTEMOWNERACCOUNT.CED_ID\r\n" +
                        "                            WHERE ORDERMT.OD_ID = >>OD_ID ";
            decimal _result;
            CYREVIA.Framework.DataBase.SqlQuery _sq = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), _s);

            _sq.AddParameter("OD_ID", pOD_ID);
            _result = Convert.ToDecimal(_sq.ExecuteScalar());

            return _result;
        }

        /// <summary>
        /// Transaction-bound account lookup used by PayBalance. The receipt-to-transaction step
        /// uses the overload without a transaction, and only the join query runs in pTran.
        /// </summary>
        public static decimal returnSYOA_ID(CYREVIA.Framework.DataBase.Transaction pTran, decimal pROM_RECEIPTNBR, decimal pPRV_ID)
        {
            decimal _SP_ROMTRANID = returnROM_TRANID(pROM_RECEIPTNBR);
            decimal _result;
            var _s = "SELECT SYSTEMOWNERACCOUNT.SYOA_ID FROM SCHEDULEDPAYMENTS \r\n" +
                                        "                            JOIN RECHARGEORDERMT \r\n" +
                                        "                            ON RECHARGEORDERMT.ROM_TRANID = SCHEDULEDPAYMENTS.SP_ROMTRANID \r\n" +
                                        "                            AND SCHEDULEDPAYMENTS.PRV_ID = RECHARGEORDERMT.PRV_ID\r\n" +
                                        "                            JOIN SYSTEMOWNERACCOUNT\r\n" +
                                        "                            ON SCHEDULEDPAYMENTS.BK_ID = SYSTEMOWNERACCOUNT.BK_ID\r\n" +
                                        "                            AND SCHEDULEDPAYMENTS.CED_ID = SYSTEMOWNERACCOUNT.CED_ID\r\n" +
                                        "                            WHERE SP_ROMTRANID = >>SP_ROMTRANID AND RECHARGEORDERMT.PRV_ID = >>PRV_ID";
            CYREVIA.Framework.DataBase.SqlQuery _sq = new CYREVIA.Framework.DataBase.SqlQuery(pTran, _s);

            _sq.AddParameter("SP_ROMTRANID", _SP_ROMTRANID);
            _sq.AddParameter("PRV_ID", pPRV_ID);
            _result = Convert.ToDecimal(_sq.ExecuteScalar());

            return _result;
        }

        /// <summary>
        /// Returns SP_VALUE of the scheduled payment for the order id times 100. Example: SP_VALUE
        /// 12.34 gives 1234.
        /// </summary>
        public static decimal returnOrderMTValue(decimal pBANK_ID, decimal pCED_ID, decimal pOD_ID, decimal pPRV_ID)
        {
            var _s = "SELECT SCHP.SP_VALUE FROM SCHEDULEDPAYMENTS SCHP \r\n" +
                                    "                          WHERE BK_ID = >>BK_ID \r\n" +
                                    "                                AND CED_ID = >>CED_ID \r\n" +
                                    "                                AND OD_ID = >>OD_ID\r\n" +
                                    "                                AND PRV_ID = >>PRV_ID";
            decimal _result;
            CYREVIA.Framework.DataBase.SqlQuery _sq = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), _s);

            _sq.AddParameter("BK_ID", pBANK_ID);
            _sq.AddParameter("CED_ID", pCED_ID);
            _sq.AddParameter("OD_ID", pOD_ID);
            _sq.AddParameter("PRV_ID", pPRV_ID);
            _result = Convert.ToDecimal(_sq.ExecuteScalar()) * 100;

            return _result;
        }

        /// <summary>
        /// Same value lookup keyed by recharge transaction id instead of OD_ID; the result is also
        /// multiplied by 100.
        /// </summary>
        public static decimal returnOrderValue(decimal pBANK_ID, decimal pCED_ID, decimal pROM_TRANID, decimal pPRV_ID)
        {
            var _s = "SELECT SCHP.SP_VALUE FROM SCHEDULEDPAYMENTS SCHP \r\n" +
                                    "                          WHERE BK_ID = >>BK_ID \r\n" +
                                    "                                AND CED_ID = >>CED_ID \r\n" +
                                    "                                AND SP_ROMTRANID = >>SP_ROMTRANID\r\n" +
                                    "                                AND PRV_ID = >>PRV_ID";
            decimal _result;
            CYREVIA.Framework.DataBase.SqlQuery _sq = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), _s);

            _sq.AddParameter("BK_ID", pBANK_ID);
            _sq.AddParameter("CED_ID", pCED_ID);
            _sq.AddParameter("SP_ROMTRANID", pROM_TRANID);
            _sq.AddParameter("PRV_ID", pPRV_ID);
            _result = Convert.ToDecimal(_sq.ExecuteScalar()) * 100;

            return _result;
        }

        /// <summary>
        /// Transaction-bound form used by DoBalance and PayBalance, so it reads scheduled payments
        /// written earlier in the same transaction.
        /// </summary>
        public static decimal returnOrderValue(CYREVIA.Framework.DataBase.Transaction pTran, decimal pBANK_ID, decimal pCED_ID, decimal pROM_TRANID, decimal pPRV_ID)
        {
            decimal _result;
            var _s = "SELECT SCHP.SP_VALUE FROM SCHEDULEDPAYMENTS SCHP \r\n" +
                                    "                          WHERE BK_ID = >>BK_ID \r\n" +
                                    "                                AND CED_ID = >>CED_ID \r\n" +
                                    "                                AND SP_ROMTRANID = >>SP_ROMTRANID\r\n" +
                                    "                                AND PRV_ID = >>PRV_ID";
            CYREVIA.Framework.DataBase.SqlQuery _sq = new CYREVIA.Framework.DataBase.SqlQuery(pTran, _s);

            _sq.AddParameter("BK_ID", pBANK_ID);
            _sq.AddParameter("CED_ID", pCED_ID);
            _sq.AddParameter("SP_ROMTRANID", pROM_TRANID);
            _sq.AddParameter("PRV_ID", pPRV_ID);
            // The ×100 scaling matches the ROM_ADMINTAX * 100 that callers subtract, keeping both
            // in the same unit. Example: SP_VALUE 50 and admin tax 2 give 5000 - 200 = 4800.
            _result = Convert.ToDecimal(_sq.ExecuteScalar()) * 100;

            return _result;
        }

        /// <summary>
        /// Chooses the active account to receive the next order and returns its SYOA_ID, with its
        /// bank and cedente in the out parameters. It first computes a total, then runs the
        /// matching ranking query and takes its first row. The out parameters start at -1 and are
        /// overwritten only once a row is read.
        /// </summary>
        public static decimal Define_SystemOwner(out decimal pBank, out decimal pCedente)
        {
            decimal Return = 0;
            decimal _SYOA_ID = -1;
            object _objResult;
            SelectCommand _Query_Total;
            DataTable _tsystem;
            DataRow _rsystem;
            // "1" selects pay-based balancing; any other value, including a missing setting,
            // selects amount-based balancing. The setting is read again on every call.
            bool BalancePayValue = Settings.ReturnSPValue("BALANCEPAYVALUE", "VTWEB") == "1";

            pBank = -1;
            pCedente = -1;

            CYREVIA.Framework.DataBase.DataBase _database = CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase();

            // Each query exists in an Oracle and a SQL Server form; the database type picks the
            // one whose null function the server understands.
            if (_database.DataBaseType == DataBaseType.Oracle)
            {
                _Query_Total = (BalancePayValue) ? new SelectCommand(QUERY_TOTAL_AMOUNT_ORACLE_BALANCEPAYVALUE) : 
                                                   new SelectCommand(QUERY_TOTAL_AMOUNT_ORACLE);
            }
            else
            {
                _Query_Total = (BalancePayValue) ? new SelectCommand(QUERY_TOTAL_AMOUNT_SQL_BALANCEPAYVALUE) : 
                                                   new SelectCommand(QUERY_TOTAL_AMOUNT_SQL);
            }

            // SYOA_STATUS is added to this first command only; any command created afterwards gets
            // its own status value further down.
            _Query_Total.Fields.Add("SYOA_STATUS", "A");

            _objResult = _Query_Total.ReturnScalar(_database);

            // A NULL sum comes back as DBNull, whose ToString is empty, so Return stays 0. No
            // active rows therefore behaves like a zero total.
            if (!string.IsNullOrEmpty(_objResult.ToString()))
                Return = Convert.ToDecimal(_objResult);

            // A nonzero total is needed as the divisor of TOTAL_VALUE in the ranking queries; zero
            // would make them divide by zero.
            if (Return != 0)
            {
                if (_database.DataBaseType == DataBaseType.Oracle)
                {
                    _Query_Total = (BalancePayValue) ? new SelectCommand(QUERY_AMOUNT_ORACLE_BALANCEPAYVALUE) : 
                                                       new SelectCommand(QUERY_AMOUNT_ORACLE);
                }
                else
                {
                    _Query_Total = (BalancePayValue) ? new SelectCommand(QUERY_AMOUNT_SQL_BALANCEPAYVALUE) : 
                                                       new SelectCommand(QUERY_AMOUNT_SQL);
                }
                // TOTAL_VALUE is bound to the total just computed, so each account's share is
                // measured against the same figure the ranking divides by.
                _Query_Total.Fields.Add("TOTAL_VALUE", Return);
            }
            else
            {
                // When the pay total is zero, for example right after ZeroAccount or before any
                // payment, pay-based mode falls back to the amount total and the amount ranking.
                if (BalancePayValue)
                {
                    if (_database.DataBaseType == DataBaseType.Oracle)
                        _Query_Total = new SelectCommand(QUERY_TOTAL_AMOUNT_ORACLE);
                    else
                        _Query_Total = new SelectCommand(QUERY_TOTAL_AMOUNT_SQL);

                    _Query_Total.Fields.Add("SYOA_STATUS", "A");
                    _objResult = _Query_Total.ReturnScalar(_database);

                    decimal RETURN2 = 0;
                    if (!string.IsNullOrEmpty(_objResult.ToString()))
                        RETURN2 = Convert.ToDecimal(_objResult);

                    // If amounts are also zero, neither ranking can divide, so the lowest active
                    // SYOA_ID is chosen.
                    if (RETURN2 == 0)
                    {
                        _Query_Total = new SelectCommand(QUERYGETFIRSTACCOUNT);
                    }
                    else
                    {
                        if (_database.DataBaseType == DataBaseType.Oracle)
                            _Query_Total = new SelectCommand(QUERY_AMOUNT_ORACLE);
                        else
                            _Query_Total = new SelectCommand(QUERY_AMOUNT_SQL);

                        _Query_Total.Fields.Add("TOTAL_VALUE", RETURN2);
                    }
                }
                else
                {
                    // Amount mode with a zero total goes straight to the lowest active SYOA_ID.
                    _Query_Total = new SelectCommand(QUERYGETFIRSTACCOUNT);
                }
            }

            // Every candidate query filters by >>SYOA_STATUS, so the active status is bound here
            // for whichever command was chosen above.
            _Query_Total.Fields.Add("SYOA_STATUS", "A");
            _tsystem = _Query_Total.ReturnData(_database);
            // Row 0 is the highest-ranked account, or the lowest id on the fallback path. The
            // method expects at least one active account, which DoBalance checks with
            // CountActive_SystemOwnerAccounts before calling.
            _rsystem = _tsystem.Rows[0];

            _SYOA_ID = Convert.ToDecimal(_rsystem["SYOA_ID"]);
            pBank = Convert.ToDecimal(_rsystem["BK_ID"]);
            pCedente = Convert.ToDecimal(_rsystem["CED_ID"]);


            return _SYOA_ID;
        }

        /// <summary>
        /// Same selection logic, run entirely inside pTransaction so totals include amounts added
        /// earlier in that transaction. pTransaction must not be null, because its DataBase is read
        /// right away.
        /// </summary>
        public static decimal Define_SystemOwner(CYREVIA.Framework.DataBase.Transaction pTransaction, out decimal pBank, out decimal pCedente)
        {
            decimal Return = 0;
            decimal _SYOA_ID = -1;
            pBank = -1;
            pCedente = -1;
            
            object _objResult = null;
            SelectCommand _Query_Total;
            DataTable _tsystem;
            DataRow _rsystem;
            bool BalancePayValue = Settings.ReturnSPValue("BALANCEPAYVALUE", "VTWEB") == "1";

            if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
            {
                _Query_Total = (BalancePayValue) ? new SelectCommand(QUERY_TOTAL_AMOUNT_ORACLE_BALANCEPAYVALUE) : 
                                                   new SelectCommand(QUERY_TOTAL_AMOUNT_ORACLE);
            }
            else
            {
                _Query_Total = (BalancePayValue) ? new SelectCommand(QUERY_TOTAL_AMOUNT_SQL_BALANCEPAYVALUE) : 
                                                   new SelectCommand(QUERY_TOTAL_AMOUNT_SQL);
            }

            _Query_Total.Fields.Add("SYOA_STATUS", "A");

            // As in the other overload, a NULL sum reaches the IsNullOrEmpty check as DBNull and
            // leaves Return at 0.
            _objResult = _Query_Total.ReturnScalar(pTransaction);

            if (!string.IsNullOrEmpty(_objResult.ToString()))
                Return = Convert.ToDecimal(_objResult);

            if (Return != 0)
            {
                if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                {
                    _Query_Total = (BalancePayValue) ? new SelectCommand(QUERY_AMOUNT_ORACLE_BALANCEPAYVALUE) : 
                                                       new SelectCommand(QUERY_AMOUNT_ORACLE);
                }
                else
                {
                    _Query_Total = (BalancePayValue) ? new SelectCommand(QUERY_AMOUNT_SQL_BALANCEPAYVALUE) : 
                                                       new SelectCommand(QUERY_AMOUNT_SQL);
                }

                _Query_Total.Fields.Add("TOTAL_VALUE", Return);
            }
            else
            {
                // Pay-based mode with a zero pay total falls back to the amount-based total, the
                // same as the non-transactional overload.
                if (BalancePayValue)
                {
                    if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                        _Query_Total = new SelectCommand(QUERY_TOTAL_AMOUNT_ORACLE);
                    else
                        _Query_Total = new SelectCommand(QUERY_TOTAL_AMOUNT_SQL);

                    _Query_Total.Fields.Add("SYOA_STATUS", "A");
                    _objResult = _Query_Total.ReturnScalar(pTransaction);

                    decimal RETURN2 = 0;
                    if (!string.IsNullOrEmpty(_objResult.ToString()))
                        RETURN2 = Convert.ToDecimal(_objResult);

                    if (RETURN2 == 0)
                    {
                        _Query_Total = new SelectCommand(QUERYGETFIRSTACCOUNT);
                    }
                    else
                    {
                        if (pTransaction.DataBase.DataBaseType == DataBaseType.Oracle)
                            _Query_Total = new SelectCommand(QUERY_AMOUNT_ORACLE);
                        else
                            _Query_Total = new SelectCommand(QUERY_AMOUNT_SQL);

                        _Query_Total.Fields.Add("TOTAL_VALUE", RETURN2);
                    }
                }
                else
                {
                    _Query_Total = new SelectCommand(QUERYGETFIRSTACCOUNT);
                }
            }

            // Binds the active status for whichever ranking or fallback command was chosen; each
            // earlier command that received a status was replaced.
            _Query_Total.Fields.Add("SYOA_STATUS", "A");
            _tsystem = _Query_Total.ReturnData(pTransaction);
            // Takes the top-ranked row; an empty result would leave no row 0 to read.
            _rsystem = _tsystem.Rows[0];

            _SYOA_ID = Convert.ToDecimal(_rsystem["SYOA_ID"]);
            pBank = Convert.ToDecimal(_rsystem["BK_ID"]);
            pCedente = Convert.ToDecimal(_rsystem["CED_ID"]);
            return _SYOA_ID;
        }

        /// <summary>
        /// Counts active accounts on a new connection; Convert.ToDecimal turns the COUNT into a
        /// decimal for comparison with zero.
        /// </summary>
        public static decimal CountActive_SystemOwnerAccounts()
        {
            SelectCommand _Query_Total = new SelectCommand(QUERY_COUNTACTIVE_SYSTEMOWNERACCOUNT);
            _Query_Total.Fields.Add("SYOA_STATUS", "A");
            return Convert.ToDecimal(_Query_Total.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));
        }

        /// <summary>
        /// Transaction-bound count, used by DoBalance and PayBalance so accounts added in the same
        /// transaction are counted.
        /// </summary>
        public static decimal CountActive_SystemOwnerAccounts(CYREVIA.Framework.DataBase.Transaction pTran)
        {
            SelectCommand _Query_Total = new SelectCommand(QUERY_COUNTACTIVE_SYSTEMOWNERACCOUNT);
            _Query_Total.Fields.Add("SYOA_STATUS", "A");
            return Convert.ToDecimal(_Query_Total.ReturnScalar(pTran));
        }

        /// <summary>
        /// Returns false and leaves the order untouched when there is no active account. Otherwise
        /// it picks an account, issues the billet through that account's bank and cedente, and adds
        /// the order value to the account's SYOA_AMOUNT. All steps share pTransaction, so a
        /// caller's rollback undoes the billet and the amount together.
        /// </summary>
        public static bool DoBalance(CYREVIA.Framework.DataBase.Transaction pTransaction, Order pOrder, DateTime? pExpirationDate)
        {
            bool result = false;

            if (Systemowneraccount.CountActive_SystemOwnerAccounts(pTransaction) != 0)
            {
                decimal _SYOA_ID;
                decimal _Bank;
                decimal _Cedente;

                // This call uses the transactional overload, so the ranking sees amounts updated
                // earlier in the same transaction.
                _SYOA_ID = Define_SystemOwner(pTransaction, out _Bank, out _Cedente);
                // The billet bank object is built from the chosen account's bank and cedente ids.
                Bank _banco = new Bank(_Bank, _Cedente);
                // DateTime.MinValue is treated like no date, so the order keeps its existing
                // expiration date.
                if (pExpirationDate.HasValue && pExpirationDate.Value != DateTime.MinValue)
                    pOrder.ExpirationDate = pExpirationDate.Value;
                pOrder.InsertBillet(_banco, pTransaction);
                // Reloaded in the transaction so UpdateAmountValues targets the chosen SYOA_ID.
                Systemowneraccount _systemaccount = new Systemowneraccount(pTransaction, _SYOA_ID);
                decimal _returnvalue;
                // Only the setting value "1" keeps the full scheduled value; any other value
                // subtracts the order's admin tax, scaled by 100 to match returnOrderValue.
                if ( lBALANCE_ORDERTAX == "1")
                    _returnvalue = returnOrderValue(pTransaction, _Bank, _Cedente, pOrder.TransactionID, pOrder.ProviderID);
                else
                    _returnvalue = returnOrderValue(pTransaction, _Bank, _Cedente, pOrder.TransactionID, pOrder.ProviderID) - (pOrder.ROM_ADMINTAX * 100);
                // Only SYOA_AMOUNT grows here; the pay and exclude deltas are 0.
                _systemaccount.UpdateAmountValues(pTransaction, _returnvalue, 0, 0);
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Builds the audit table from QUERY_AUDIT. When ORDERDAYSRANGE is set and not "0", only
        /// recharge orders dated after now minus that many days count toward TOTAL_VALUE.
        /// </summary>
        public static DataTable ReturnAudit()
        {
            CYREVIA.Framework.DataBase.SqlQuery consulta;

            var _orderDaysRange = Settings.ReturnSPValue("ORDERDAYSRANGE", "VTWEB");
            // An empty setting and "0" both disable the date filter.
            var _usesdayRange = !string.IsNullOrEmpty(_orderDaysRange) && _orderDaysRange != "0";

            // The date condition is added to the JOIN on RECHARGEORDERMT, so it narrows the summed
            // orders without removing accounts from the list.
            if (_usesdayRange)
                consulta = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()
                , string.Format(QUERY_AUDIT, " AND ROMT.ROM_DATE > >>ROM_DATE "));
            else
                consulta = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()
                    , string.Format(QUERY_AUDIT, " "));

            consulta.AddParameter("ROM_RECSTAT", "A");
            consulta.AddParameter("ROM_STATUS", "N");

            if (_usesdayRange)
            {
                var _date = DateTime.Now;
                _date = _date.AddDays(Convert.ToDouble(_orderDaysRange) * -1);
                consulta.AddParameter("ROM_DATE", _date);
            }

            return consulta.ExecuteDataTable();
        }

        /// <summary>
        /// Zerar o saldo da conta
        /// </summary>
        public static void ZeroAccount()
        {
            // Resets all three counters on every active account on a new connection. After this,
            // Define_SystemOwner sees zero totals and falls back to the lowest active SYOA_ID
            // until amounts build up again.
            UpdateCommand _command = new UpdateCommand("SYSTEMOWNERACCOUNT");
            _command.Fields.Add("SYOA_AMOUNT", 0);
            _command.Fields.Add("SYOA_PAYAMOUNT", 0);
            _command.Fields.Add("SYOA_EXCLUDEAMOUNT", 0);
            _command.Condition = " WHERE SYOA_STATUS = <<SYOA_STATUS ";
            _command.Conditions.Add("SYOA_STATUS", "A");
            _command.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Zerar o saldo da conta
        /// </summary>
        public static void ZeroAccount(CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            // Same reset inside the caller's transaction, so it commits or rolls back with the
            // caller's other work.
            UpdateCommand _command = new UpdateCommand("SYSTEMOWNERACCOUNT");
            _command.Fields.Add("SYOA_AMOUNT", 0);
            _command.Fields.Add("SYOA_PAYAMOUNT", 0);
            _command.Fields.Add("SYOA_EXCLUDEAMOUNT", 0);
            _command.Condition = " WHERE SYOA_STATUS = <<SYOA_STATUS ";
            _command.Conditions.Add("SYOA_STATUS", "A");
            _command.Execute(pTransaction);
        }

        /// <summary>
        /// Método que atualiza o valor pago na conta da entidade que manteve o pedido
        /// </summary>
        /// <param name="pTransaction"></param>
        /// <param name="pOrder"></param>
        public static void PayBalance(CYREVIA.Framework.DataBase.Transaction pTransaction, Order pOrder)
        {
            // Stays 0 unless an account is found; it is only used when one is.
            decimal _returnvalue = 0;
            // Does nothing when there are no active accounts.
            if (Systemowneraccount.CountActive_SystemOwnerAccounts(pTransaction) != 0)
            {
                // A result of 0 means no account matched this receipt and provider, and the order
                // is skipped.
                decimal _SYOA_ID = Systemowneraccount.returnSYOA_ID(pTransaction, pOrder.ROM_RECEIPTNBR, pOrder.provider.PRV_ID);
                if (_SYOA_ID != 0)
                {
                    Systemowneraccount _systemaccount = new Systemowneraccount(pTransaction, _SYOA_ID);
                    // The receipt is mapped to a transaction id again so the scheduled payment
                    // value can be looked up by bank, cedente and that id.
                    decimal SP_ROMTRANID = returnROM_TRANID(pTransaction, pOrder.ROM_RECEIPTNBR);
                    // The same admin-tax rule as DoBalance, so paid amounts and assigned amounts
                    // use the same basis.
                    if ( lBALANCE_ORDERTAX == "1" )
                        _returnvalue = returnOrderValue(pTransaction, _systemaccount.BK_ID, _systemaccount.CED_ID, SP_ROMTRANID, pOrder.provider.PRV_ID);
                    else
                        _returnvalue = returnOrderValue(pTransaction, _systemaccount.BK_ID, _systemaccount.CED_ID, SP_ROMTRANID, pOrder.provider.PRV_ID) - (pOrder.ROM_ADMINTAX * 100);
                    // Only SYOA_PAYAMOUNT grows here, which moves the account's standing in the
                    // pay-based ranking.
                    _systemaccount.UpdateAmountValues(pTransaction, 0, _returnvalue, 0);
                }
            }
        }

        /// <summary>
        /// Adds the three deltas to the stored counters in a single UPDATE. Because the database
        /// does the addition, the in-memory fields are left as they were. Passing 0 leaves a
        /// counter unchanged, and a null transaction gets a private one that is committed or rolled
        /// back here.
        /// </summary>
        public void UpdateAmountValues(CYREVIA.Framework.DataBase.Transaction pTransaction
            , decimal pSyoaAmount, decimal pSyoaPayAmount, decimal pSyoaExcludeAmount)
        {

            bool _control = true;

            try
            {
                if (pTransaction == null)
                {
                    pTransaction = new CYREVIA.Framework.DataBase.Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                    _control = false;
                }

                // Incrementing in SQL avoids a read-then-write in .NET; a NULL column would stay
                // NULL after adding.
                string _cmd = "UPDATE\r\n" +
                                "                                SYSTEMOWNERACCOUNT\r\n" +
                                "                         SET \r\n" +
                                "                                 SYOA_AMOUNT        = SYOA_AMOUNT + >>SYOA_AMOUNT\r\n" +
                                "                                ,SYOA_PAYAMOUNT     = SYOA_PAYAMOUNT + >>SYOA_PAYAMOUNT\r\n" +
                                "                                ,SYOA_EXCLUDEAMOUNT = SYOA_EXCLUDEAMOUNT + >>SYOA_EXCLUDEAMOUNT\r\n" +
                                "                         WHERE\r\n" +
                                "                                SYOA_ID = >>SYOA_ID";

                CYREVIA.Framework.DataBase.SqlQuery _sq = new CYREVIA.Framework.DataBase.SqlQuery(pTransaction, _cmd);

                _sq.AddParameter("SYOA_AMOUNT", pSyoaAmount);
                _sq.AddParameter("SYOA_PAYAMOUNT", pSyoaPayAmount);
                _sq.AddParameter("SYOA_EXCLUDEAMOUNT", pSyoaExcludeAmount);
                // Uses the SYOA_ID property of this instance, so the object must have been loaded
                // or built with the target id.
                _sq.AddParameter("SYOA_ID", SYOA_ID);
                _sq.ExecuteNonQuery();

                // Commits only a transaction this method opened.
                if (!_control)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back only a self-created transaction, then rethrows with the original
                // exception as InnerException.
                if (!_control)
                    pTransaction.Rollback();
                throw new Exception("Erro ao atualizar valores da tabela SYSTEMOWNERACCOUNT", ex);
            }
        }

        /// <summary>
        /// Read once, when the class is first initialized, and shared by DoBalance and PayBalance.
        /// A later change to the setting takes effect only when the type is loaded again.
        /// </summary>
        public static string lBALANCE_ORDERTAX = Settings.ReturnSPValue("BALANCE_ORDERTAX", "VTWEB");
    }
}
