/*
 * Reads, inserts and updates RELEASEDCREDIT rows and answers two lookups on CREDITSERIES. The key
 * constructor loads one row through a query whose columns follow Build's parameter order, and
 * Build sets the properties before handing the raw values to BuildRow. Add and Update write
 * whatever the properties currently hold, with Update matching on RCT_SEQNBR, so the object has to
 * be filled before either is called. The static ReturnSeries and ReturnValueOfSerie need no
 * instance: one lists series with status B or A, the other gives one series' emitted total.
 */
using System;
using System.Data;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    [Attributes.ClassDetails("Descrição para Releasedcredit ")]
    public sealed class ReleasedCredit : Base.Object
    {
        public enum SelectType
        {
            Get_Info
        }

        /// <summary>
        /// Lists every released credit, newest registration first; unlike QUERYRELEASEDCREDIT it
        /// leaves out CRS_CREDITTYPE and RCT_STATUS.
        /// </summary>
        public const string CONST_Get_Info =
                                @"SELECT RCT_SEQNBR, CRS_ID, RCT_AMOUNT,
                                            RCT_DC, RCT_REGUSER, RCT_REGDATE, RCT_DATEINI
                                        FROM RELEASEDCREDIT
                                        ORDER BY RCT_REGDATE DESC";

        const string QUERY_Get_Info =
                                @"SELECT RCT_SEQNBR, CRS_ID, RCT_AMOUNT,
                                            RCT_DC, RCT_REGUSER, RCT_REGDATE, RCT_DATEINI
                                        FROM RELEASEDCREDIT
                                        ORDER BY RCT_REGDATE DESC";

        //Resgata as informacoes de um release individual
        private const string QUERYRELEASEDCREDIT = "SELECT RCT_SEQNBR,CRS_ID,CRS_CREDITTYPE,RCT_AMOUNT,RCT_DC,RCT_REGDATE,RCT_REGUSER,RCT_STATUS,RCT_DATEINI FROM RELEASEDCREDIT WHERE rct_seqnbr = >>RCT_SEQNBR";

        //Retorna todas as series disponiveis e abertas
        private const string QUERYRETURNSERIES = "SELECT CRS_ID FROM CREDITSERIES WHERE CRS_STATUS IN ('B', 'A') ORDER BY CRS_ID DESC";

        //Retorna o valor de uma serie o CRS_ID é o ID da serie
        private const string QUERYRETURNVALUEOFSERIE = "SELECT CRS_TOTALEMITTED,CRS_STATUS FROM CREDITSERIES WHERE CRS_ID = >>CRS_ID";

        #region Atributos
        private decimal _RCT_SEQNBR;
        private decimal _CRS_ID;
        /// <summary>
        /// Held as text; Build stores an empty string when the database gives DBNull.
        /// </summary>
        private string _CRS_CREDITTYPE;
        private decimal _RCT_AMOUNT;
        private string _RCT_DC;
        private DateTime _RCT_REGDATE;
        private string _RCT_REGUSER;
        private string _RCT_STATUS;
        private DateTime _RCT_DATEINI;
        #endregion

        #region Construtores

        /// <summary>
        /// Default Constructor
        /// </summary>
        public ReleasedCredit()
        {
        }

        /// <summary>
        /// Preenche a classe a partir da chave primária
        /// </summary>
        public ReleasedCredit(decimal pRct_seqnbr)
        {
            // >>RCT_SEQNBR takes its value from cmd.Fields by name, and the columns come back in
            // Build's parameter order.
            SelectCommand cmd = new SelectCommand(ReleasedCredit.QUERYRELEASEDCREDIT);
            cmd.Fields.Add("RCT_SEQNBR", pRct_seqnbr);

            this.ReflectRow(cmd.ReturnDataRow(DataBase.Instance.CreateDatabase()));
        }

        /// <summary>
        /// Reflection Constructor 
        /// </summary>
        public ReleasedCredit(decimal pRct_seqnbr, decimal pCrs_id, object pCrs_credittype, decimal pRct_amount, string pRct_dc, DateTime pRct_regdate, string pRct_reguser, string pRct_status, DateTime pRct_dateini)
        {
            // The credit type stays an object so a DBNull read from a row can reach Build's check.
            this.Build(pRct_seqnbr, pCrs_id, pCrs_credittype, pRct_amount, pRct_dc, pRct_regdate, pRct_reguser, pRct_status, pRct_dateini);
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Constructor Interno
        /// </summary>
        public void Build(decimal pRct_seqnbr, decimal pCrs_id, object pCrs_credittype, decimal pRct_amount, string pRct_dc, DateTime pRct_regdate, string pRct_reguser, string pRct_status, DateTime pRct_dateini)
        {
            this.RCT_SEQNBR = pRct_seqnbr;
            this.CRS_ID = pCrs_id;
            // DBNull becomes an empty string, but a plain null throws on ToString; the array for
            // BuildRow below keeps the original object, so the row may hold DBNull where the
            // property holds "".
            this.CRS_CREDITTYPE = (pCrs_credittype == DBNull.Value ? "" : pCrs_credittype.ToString());
            this.RCT_AMOUNT = pRct_amount;
            this.RCT_DC = pRct_dc;
            this.RCT_REGDATE = pRct_regdate;
            this.RCT_REGUSER = pRct_reguser;
            this.RCT_STATUS = pRct_status;
            this.RCT_DATEINI = pRct_dateini;

            BuildRow(this.Row, new Object[] { pRct_seqnbr, pCrs_id, pCrs_credittype, pRct_amount, pRct_dc, pRct_regdate, pRct_reguser, pRct_status, pRct_dateini });
        }

        /// <summary>
        /// The key must already be in RCT_SEQNBR, since nothing here generates it; a
        /// default-constructed object writes key 0 unless the caller sets it.
        /// </summary>
        public void Add()
        {
            try
            {
                InsertCommand cmd = new InsertCommand("RELEASEDCREDIT");
                cmd.Fields.Add("RCT_SEQNBR", this.RCT_SEQNBR);
                cmd.Fields.Add("CRS_ID", this.CRS_ID);
                cmd.Fields.Add("RCT_AMOUNT", this.RCT_AMOUNT);
                cmd.Fields.Add("RCT_DC", this.RCT_DC, ItemType.String);
                cmd.Fields.Add("RCT_REGDATE", this.RCT_REGDATE, ItemType.Date);
                cmd.Fields.Add("RCT_REGUSER", this.RCT_REGUSER, ItemType.String);
                cmd.Fields.Add("RCT_STATUS", this.RCT_STATUS, ItemType.String);
                cmd.Fields.Add("RCT_DATEINI", this.RCT_DATEINI, ItemType.Date);
                cmd.Fields.Add("CRS_CREDITTYPE", this.CRS_CREDITTYPE, ItemType.String);

                cmd.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Any failure, including one while building the command, comes back as a new
                // Exception with the original kept as its inner exception.
                throw new Exception("Erro ao inserir um crédito", ex);
            }
        }

        /// <summary>
        /// Writes every column, the key included, but the condition matches on the same RCT_SEQNBR
        /// value, so the key itself cannot change through this method.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand cmd = new UpdateCommand("RELEASEDCREDIT");
                cmd.Fields.Add("RCT_SEQNBR", this.RCT_SEQNBR);
                cmd.Fields.Add("CRS_ID", this.CRS_ID);
                cmd.Fields.Add("RCT_AMOUNT", this.RCT_AMOUNT);
                cmd.Fields.Add("RCT_DC", this.RCT_DC, ItemType.String);
                cmd.Fields.Add("RCT_REGDATE", this.RCT_REGDATE, ItemType.Date);
                cmd.Fields.Add("RCT_REGUSER", this.RCT_REGUSER, ItemType.String);
                cmd.Fields.Add("RCT_STATUS", this.RCT_STATUS, ItemType.String);
                cmd.Fields.Add("RCT_DATEINI", this.RCT_DATEINI, ItemType.Date);
                cmd.Fields.Add("CRS_CREDITTYPE", this.CRS_CREDITTYPE, ItemType.String);
                // The condition placeholder uses << rather than the >> of the select queries, and
                // takes its value from cmd.Conditions, not cmd.Fields.
                cmd.Condition = " WHERE RCT_SEQNBR = <<RCT_SEQNBR";
                cmd.Conditions.Add("RCT_SEQNBR", this.RCT_SEQNBR);

                cmd.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar um Crédito", ex);
            }
        }

        /// <summary>
        /// Returns a table with a single CRS_ID column for series whose status is B or A, highest
        /// id first; failures are wrapped with the original as inner exception.
        /// </summary>
        public static System.Data.DataTable ReturnSeries()
        {
            try
            {
                SelectCommand cmd = new SelectCommand(ReleasedCredit.QUERYRETURNSERIES);

                return cmd.ReturnData(DataBase.Instance.CreateDatabase());
            }

            catch (Exception ex)
            {
                throw new Exception("Erro ao retornar os dados da serie", ex);
            }
        }

        public static decimal ReturnValueOfSerie(decimal pCRS_ID)
        {
            try
            {
                SelectCommand cmd = new SelectCommand(ReleasedCredit.QUERYRETURNVALUEOFSERIE);
                cmd.Fields.Add("CRS_ID", pCRS_ID);

                DataRow row = cmd.ReturnDataRow(DataBase.Instance.CreateDatabase());
                // Status "A" returns 0 before the total is read; any other status returns
                // CRS_TOTALEMITTED, so status "B" with total 1500 gives 1500 while status "A" with
                // 1500 gives 0.
                if (row["CRS_STATUS"].ToString() == "A")
                    return 0M;

                // The total passes through text before Convert.ToDecimal, so parsing follows the
                // current culture, and a DBNull total becomes an empty string that throws a
                // FormatException, which the catch wraps.
                return Convert.ToDecimal(row["CRS_TOTALEMITTED"].ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao retornar o valor da serie", ex);
            }
        }

        #endregion

        #region Propriedades

        [PrimaryKey]
        [ReadOnly]
        [Hidden(false, false, true)]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        public decimal RCT_SEQNBR
        {
            get { return _RCT_SEQNBR; }
            set { _RCT_SEQNBR = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal CRS_ID
        {
            get { return _CRS_ID; }
            set { _CRS_ID = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 1)]
        public string CRS_CREDITTYPE
        {
            get { return _CRS_CREDITTYPE; }
            set { _CRS_CREDITTYPE = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal RCT_AMOUNT
        {
            get { return _RCT_AMOUNT; }
            set { _RCT_AMOUNT = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 1)]
        public string RCT_DC
        {
            get { return _RCT_DC; }
            set { _RCT_DC = value; }
        }

        [System.ComponentModel.DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime RCT_REGDATE
        {
            get { return _RCT_REGDATE; }
            set { _RCT_REGDATE = value; }
        }

        [System.ComponentModel.DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        [PropertyDetails("Usuário", VarType.String, 20)]
        public string RCT_REGUSER
        {
            get { return _RCT_REGUSER; }
            set { _RCT_REGUSER = value; }
        }

        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string RCT_STATUS
        {
            get { return _RCT_STATUS; }
            set { _RCT_STATUS = value; }
        }

        public DateTime RCT_DATEINI
        {
            get { return _RCT_DATEINI; }
            set { _RCT_DATEINI = value; }
        }

        #endregion
    }
}
