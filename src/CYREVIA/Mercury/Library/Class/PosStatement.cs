/*
 * Holds per-device POS sales totals for one provider and one of its stores. QUERYPOSSTATEMENT
 * joins transactions whose header status is 'Z' and whose detail lines are 'A' or 'O' to devices,
 * sessions and the provider-store links, then sums the line prices grouped by device, session end,
 * provider and store. An object is filled either from that query by the two ids or from seven
 * values, which the full constructor sets on the properties and then passes through Build to
 * BuildRow.
 */
using System;
using CYREVIA.Mercury.Library.Base;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    public sealed class PosStatement : CYREVIA.Mercury.Library.Base.Object
    {
        #region Campos
        private decimal _PD_CODE;
        public decimal PD_CODE
        {
          get { return _PD_CODE; }
          set { _PD_CODE = value; }
        }
        private decimal _PTD_TRANPRICE;
        public decimal PTD_TRANPRICE
        {
          get { return _PTD_TRANPRICE; }
          set { _PTD_TRANPRICE = value; }
        }
        private string _PD_DESC;
        public string PD_DESC
        {
          get { return _PD_DESC; }
          set { _PD_DESC = value; }
        }
        private DateTime _PS_ENDSESSION;
        public DateTime PS_ENDSESSION
        {
          get { return _PS_ENDSESSION; }
          set { _PS_ENDSESSION = value; }
        }
        private decimal _PRV_ID;
        public decimal PRV_ID
        {
          get { return _PRV_ID; }
          set { _PRV_ID = value; }
        }
        private decimal _PRVS_ID;
        public decimal PRVS_ID
        {
          get { return _PRVS_ID; }
          set { _PRVS_ID = value; }
        }
        private string _PRVS_DESC;
        public string PRVS_DESC
        {
          get { return _PRVS_DESC; }
          set { _PRVS_DESC = value; }
        }
        #endregion

        #region Construtores
        public PosStatement()
        {
        }

        /// <summary>
        /// The query can yield several groups, one per device and session end, while this
        /// constructor hands only the single row from ReturnDataRow to ReflectRow.
        /// </summary>
        public PosStatement(
              decimal prv_id
            , decimal prvs_id
            )
        {
          CYREVIA.Framework.DataBase.SelectCommand cmd = new SelectCommand(QUERYPOSSTATEMENT);
          cmd.Fields.Add("PRV_ID", prv_id, ItemType.Decimal);
          cmd.Fields.Add("PRVS_ID", prvs_id, ItemType.Decimal);
          
          DataRow dr = cmd.ReturnDataRow(DataBase.Instance.CreateDatabase());

          this.ReflectRow(dr);
        }

        /// <summary>
        /// Build only fills the base-class Row, so the properties are set here first; calling Build
        /// alone leaves them unchanged.
        /// </summary>
        public PosStatement(
              decimal pd_code
            , decimal ptd_tranprice
            , string pd_desc
            , DateTime ps_endsession
            , decimal prv_id
            , decimal prvs_id
            , string prvs_desc
            )
        {
          this.PD_CODE = pd_code;
          this.PTD_TRANPRICE = ptd_tranprice;
          this.PD_DESC = pd_desc;
          this.PS_ENDSESSION = ps_endsession;
          this.PRV_ID = prv_id;
          this.PRVS_ID = prvs_id;
          this.PRVS_DESC = prvs_desc;
          this.Build(pd_code, ptd_tranprice, pd_desc, ps_endsession, prv_id, prvs_id, prvs_desc);
        }
        #endregion

        /// <summary>
        /// Arguments reach BuildRow in the column order of QUERYPOSSTATEMENT.
        /// </summary>
        public void Build(decimal pd_code, decimal ptd_tranprice, string pd_desc, DateTime ps_endsession, decimal prv_id, decimal prvs_id, string prvs_desc)
        {
          this.BuildRow(this.Row, pd_code, ptd_tranprice, pd_desc, ps_endsession, prv_id, prvs_id, prvs_desc);
        }

        #region Constantes
        /// <summary>
        /// Example: two 'A' lines of 10.00 and 5.50 on the same device and session end become one
        /// row with Ptd_TranPrice 15.50, while lines whose transaction header status is not 'Z' are
        /// left out. Rows are ordered by device code, then device description.
        /// </summary>
        public static String QUERYPOSSTATEMENT = @"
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
       PtDt.Ptd_Status IN ('A', 'O') and prvprvs.prv_id = >>PRV_ID and prvs.prvs_id = >>PRVS_ID  group by PtDt.Pd_Code, PD.PD_DESC,ps.ps_endsession,prvprvs.prv_id,prvprvs.prvs_id,prvs.prvs_desc ORDER BY Ptdt.pd_code, Pd.Pd_Desc";
        #endregion
    }
}
