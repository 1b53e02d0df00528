namespace CYREVIA.Mercury.Library.Collections {
	using System;
	using System.Collections;
	using CYREVIA.Mercury.Library.Class;


	/// <summary>
	/// Grupos de faixa de horários
	/// </summary>	
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class LineIntegTimeGroupsCollection : CollectionBase
	{
		/// <summary>
		/// Efetua a criação da coleção do pesquisar de LineIntegTimeGroups
		/// </summary>
		public LineIntegTimeGroupsCollection()
		{}
		/// <summary>
		/// Efetua a criação da coleção
		/// </summary>
		/// <param name="Page">página</param>
		/// <param name="NumberofRegs">número de registros por página</param>
		/// <param name="Filter">filtro</param>
		public LineIntegTimeGroupsCollection(int Page, int NumberofRegs, string Filter) : base(typeof(LineIntegTimeGroups), NumberofRegs, Page,
			new object[1] {
				"SELECT LITG_ID,LITG_STATUS,LITG_REGDATE,LITG_REGUSER,LITG_DESC " +
				"FROM LINEINTEGTIMEGROUPS " + Filter
				})
		{}

		/// <summary>
		/// Efetua a criação da coleção
		/// </summary>
		/// <param name="All">todos</param>
		public LineIntegTimeGroupsCollection(bool All) : base(typeof(LineIntegTimeGroups), new object[1] {
				"SELECT LITG_ID,LITG_STATUS,LITG_REGDATE,LITG_REGUSER,LITG_DESC " +
				"FROM LINEINTEGTIMEGROUPS "
			})
		{}
	}
}
