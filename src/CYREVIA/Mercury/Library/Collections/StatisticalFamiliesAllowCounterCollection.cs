using System;

using CYREVIA.Mercury.Library.Class;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
    // OBSOLETE.
    [Obsolete("Não deve ser utilizada", true)]
	/// </summary>
	[Serializable()]
	public sealed class StatisticalFamiliesAllowCounterCollection : CollectionBase
	{
		/// <summary>
		/// Inicializa uma instância da classe <see cref="StatisticalFamiliesAllowCounterCollection"/> vazia
		/// </summary>
		public StatisticalFamiliesAllowCounterCollection () : base()
		{
		}

		/// <summary>
		/// Inicializa uma instância da classe <see cref="StatisticalFamiliesAllowCounterCollection"/> e a preenche com todos os valores de uma tabela, do início ao fim.
		/// </summary>
        public StatisticalFamiliesAllowCounterCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(StatisticalFamilies), NumberofRegs, Page, "SELECT SF_ID,SG_ID,SF_DESC,SF_SHORTDESC,SF_SORTORDER,SF_STATUS,SF_REGDATE,SF_REGUSER,CASE WHEN SF_PRINTONRECEIPT IS NULL THEN 0 ELSE SF_PRINTONRECEIPT END AS SF_PRINTONRECEIPT,SF_SWALLOWCOUNTER FROM STATISTICALFAMILIES WHERE SF_SWALLOWCOUNTER = 1 " + Filter)
		{
		}
		
		/// <summary>
		/// /// Inicializa uma instância da classe <see cref="StatisticalFamiliesAllowCounterCollection"/> e a preenche com todos os valores da tabela.
		/// </summary>
        public StatisticalFamiliesAllowCounterCollection(bool All)
            : base(typeof(StatisticalFamilies), "SELECT SF_ID,SG_ID,SF_DESC,SF_SHORTDESC,SF_SORTORDER,SF_STATUS,SF_REGDATE,SF_REGUSER,CASE WHEN SF_PRINTONRECEIPT IS NULL THEN 0 ELSE SF_PRINTONRECEIPT END AS SF_PRINTONRECEIPT,SF_SWALLOWCOUNTER FROM STATISTICALFAMILIES WHERE SF_SWALLOWCOUNTER = 1 ORDER BY SF_DESC")
		{
		}
	}	
}
