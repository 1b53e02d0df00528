namespace CYREVIA.Mercury.Library.Collections {
	using System;
	using System.Collections;
	using CYREVIA.Mercury.Library.Class;


	/// <summary>
	/// Faixa de horário de integração
	/// </summary>	
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class LineintegTimeLimitsCollection : CollectionBase
	{
		/// <summary>
		/// Efetua a criação da coleção do pesquisar de LineIntegTimeLimits
		/// </summary>
		public LineintegTimeLimitsCollection()
		{}
		/// <summary>
		/// Efetua a criação da coleção
		/// </summary>
		/// <param name="Page">página</param>
		/// <param name="NumberofRegs">número de registros por página</param>
		/// <param name="Filter">filtro</param>
		public LineintegTimeLimitsCollection(int Page, int NumberofRegs, string Filter) : base(typeof(LineIntegTimeLimits), NumberofRegs, Page,
			new object[1] {
				"SELECT LIT_ID,LIT_DESC,LIT_BINID,LIT_STATUS,LIT_REGDATE,LIT_REGUSER " + 
				"FROM LINEINTEGTIMELIMITS " + Filter
				})
		{}

		/// <summary>
		/// Efetua a criação da coleção
		/// </summary>
		/// <param name="All">true</param>
		public LineintegTimeLimitsCollection(bool All) : base(typeof(LineIntegTimeLimits), new object[1] {
				"SELECT LIT_ID,LIT_DESC,LIT_BINID,LIT_STATUS,LIT_REGDATE,LIT_REGUSER " + 
				"FROM LINEINTEGTIMELIMITS "
			})
		{}
	}
}
