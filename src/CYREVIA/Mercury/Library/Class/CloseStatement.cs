/*
 * Loads, per device, the summed transaction price of closed sessions for one provider and provider
 * store. The id constructor binds both ids into QUERYCLOSESTATEMENT, runs it against a database
 * from DataBase.Instance and hands the returned row to the inherited ReflectRow. The full
 * constructor sets each property itself and then calls Build, which writes the same seven values
 * into the inherited Row through BuildRow.
 */
#region usings

using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    public sealed class CloseStatement : Base.Object
    {
        /// <summary>
        /// Sums Ptd_TranPrice over detail lines with status A or O whose transaction has status
        /// 'Z', grouped per device, session end and store, ordered by device code then description.
        /// The &gt;&gt;PRV_ID and &gt;&gt;PRVS_ID tokens are filled from the Fields added under the
        /// same names.
        /// </summary>
        private const string QUERYCLOSESTATEMENT = @"
        SELECT PtDt.Pd_Code,
       sum(PtDt.Ptd_TranPrice) Ptd_TranPrice,
       Pd.Pd_Desc,
       ps.ps_endsession,
       prvprvs.prv_id,
       prvprvs.prvs_id,
       prvs.prvs_desc
  FROM POS_TRANMT         PtMt inner join Providersstorexpos prvspos on ptmt.pd_code = prvspos.pd_code 
       join Providersxprovidersstore prvprvs on prvspos.prvs_id = prvprvs.prvs_id 
       join Providersstore Prvs on prvs.prvs_id = prvprvs.prvs_id,
       POS_DEVICE         Pd,
       POS_SESSIONXTRANMT PsTmt,
       POS_TRANDT         PtDt,
       POS_SESSION        Ps

 WHERE PtDt.Pd_Code = Pd.Pd_Code AND PtDt.Ptm_TranNbr = PtMt.Ptm_TranNbr AND
       PtDt.Pd_Code = PtMt.Pd_Code AND PtMt.Ptm_TranNbr = PsTmt.Ptm_TranNbr AND
       PtMt.Pd_Code = PsTmt.Pd_Code AND PsTmt.Ps_Id = Ps.Ps_Id AND
       PsTmt.Pd_Code = Ps.Pd_Code AND PtMt.Ptm_Status = 'Z' AND
       PtDt.Ptd_Status IN ('A', 'O') and prvprvs.prv_id = >>PRV_ID and prvprvs.prvs_id = >>PRVS_ID group by PtDt.Pd_Code, PD.PD_DESC,ps.ps_endsession,prvprvs.prv_id,prvprvs.prvs_id,prvs.prvs_desc ORDER BY Ptdt.pd_code, Pd.Pd_Desc";

        /// <summary>
        /// Função do construtor
        /// </summary>
        /// <param name="prv_id">CloseStatement</param>
        /// 
        public CloseStatement(decimal prv_id, decimal prvs_id)
        {
            SelectCommand Query = new SelectCommand(QUERYCLOSESTATEMENT);
            // The field names must match the >> tokens in the query without the prefix. Both ids
            // are bound as numeric.
            Query.Fields.Add("PRV_ID", prv_id, ItemType.Numeric);
            Query.Fields.Add("PRVS_ID", prvs_id, ItemType.Numeric);
            // The grouping can yield several rows, for example one per session end of a device,
            // but only the single row ReturnDataRow returns is kept.
            DataRow Row = Query.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(Row);
        }
                
        /// <summary>
        /// Leaves every property at its default: 0 for the decimals, null for the strings and
        /// DateTime.MinValue for PS_ENDSESSION.
        /// </summary>
        public CloseStatement() { }

        /// <summary>
        /// Construtor de preenchimento completo
        /// </summary>
        public CloseStatement(decimal pd_code, decimal ptd_tranprice, string pd_desc, DateTime ps_endsession, decimal prv_id, decimal prvs_id, string prvs_desc)
        {
            this.PD_CODE = pd_code;
            this.PTD_TRANPRICE = ptd_tranprice;
            this.PD_DESC = pd_desc;
            this.PS_ENDSESSION = ps_endsession;
            this.PRV_ID = prv_id;
            this.PRVS_ID = prvs_id;
            this.PRVS_DESC = prvs_desc;
            // Build only writes to the row and never sets properties. The assignments above are
            // what keep properties and row equal, in the query's column order.
            Build(pd_code, ptd_tranprice, pd_desc, ps_endsession, prv_id, prvs_id, prvs_desc);
        }

        /// <summary>
        /// Função para preencher o objeto
        /// </summary>
        public void Build(decimal pd_code, decimal ptd_tranprice, string pd_desc, DateTime ps_endsession, decimal prv_id, decimal prvs_id, string prvs_desc)
        {

            //Preenche o Dataset
            BuildRow(Row, new object[] { 
				pd_code,
				ptd_tranprice,
				pd_desc,
				ps_endsession,
                prv_id,
                prvs_id,
                prvs_desc
                
			});
        }

        #region Propriedades do Objeto

        /// <summary>
        /// Each property is a plain get/set over its backing field, named after the matching query
        /// column.
        /// </summary>
        private decimal _PD_CODE;
        public decimal PD_CODE { get { return _PD_CODE; } set { _PD_CODE = value; } }

        /// <summary>
        /// Holds the grouped sum, not a single transaction price.
        /// </summary>
        private decimal _PTD_TRANPRICE;
        public decimal PTD_TRANPRICE { get { return _PTD_TRANPRICE; } set { _PTD_TRANPRICE = value; } }

        private string _PD_DESC;
        public string PD_DESC { get { return _PD_DESC; } set { _PD_DESC = value; } }

        private DateTime _PS_ENDSESSION;
        public DateTime PS_ENDSESSION { get { return _PS_ENDSESSION; } set { _PS_ENDSESSION = value; } }

        private decimal _PRV_ID;
        public decimal PRV_ID { get { return _PRV_ID; } set { _PRV_ID = value; } }

        private decimal _PRVS_ID;
        public decimal PRVS_ID { get { return _PRVS_ID; } set { _PRVS_ID = value; } }

        private string _PRVS_DESC;
        public string PRVS_DESC { get { return _PRVS_DESC; } set { _PRVS_DESC = value; } }

        #endregion
    }
}
