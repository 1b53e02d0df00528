using System;

using CYREVIA.Mercury.Library.Class;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Classe de coleções dos totais de fechamento de sessões dos POS, por loja do credenciado.
	[Obsolete("Não deve ser utilizada", true)]
	[Serializable()]
    /// OBSOLETE.
    /// </summary>
	public sealed class CloseStatementCollection : CollectionBase
	{
		/// <summary>
		/// Construtor padrão da classe <see cref="CloseStatementCollection"/>
		/// </summary>
		public CloseStatementCollection () : base()
		{
		}

        /// <summary>
        /// Construtor de classe, com paginação e filtro
        /// </summary>
        public CloseStatementCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(PosStatement), NumberofRegs, Page, @" SELECT PtDt.Pd_Code,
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
       PtDt.Ptd_Status IN ('A', 'O') and " + Filter + " group by PtDt.Pd_Code, PD.PD_DESC,ps.ps_endsession,prvprvs.prv_id,prvprvs.prvs_id,prvs.prvs_desc ORDER BY Ptdt.pd_code,ps_endsession ASC, Pd.Pd_Desc")
		{
		}

        /// <summary>
		/// Construtor de classe, SEM paginação e SEM filtro
		/// </summary>
        public CloseStatementCollection(bool All) : base(typeof(PosStatement), @" SELECT PtDt.Pd_Code,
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
       PtDt.Ptd_Status IN ('A', 'O') group by PtDt.Pd_Code, PD.PD_DESC,ps.ps_endsession,prvprvs.prv_id,prvprvs.prvs_id,prvs.prvs_desc ORDER BY Ptdt.pd_code,ps_endsession ASC, Pd.Pd_Desc")
        {
        }
	}
}
