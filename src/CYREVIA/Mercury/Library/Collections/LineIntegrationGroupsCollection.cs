using System;

using CYREVIA.Mercury.Library.Class;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Classe de coleções das linge de integração de acesso
    // OBSOLETE.
    [Obsolete("Não deve ser utilizada", true)]
	/// </summary>
	[Serializable()]
	public sealed class LineIntegrationGroupsCollection : CollectionBase
	{
		/// <summary>
		/// Inicializa uma instância da classe <see cref="LineIntegrationGroupsCollection"/> vazia
		/// </summary>
		public LineIntegrationGroupsCollection () : base()
		{
		}

		/// <summary>
		/// Inicializa uma instância da classe <see cref="LineIntegrationGroupsCollection"/> e a preenche com todos os valores de uma tabela, do início ao fim.
		/// </summary>
		public LineIntegrationGroupsCollection (int Page, int NumberofRegs, string Filter) : base (typeof (LineIntegrationGroups), NumberofRegs, Page, "SELECT LIG_ID, LIG_DESC, LIG_STATUS, LIG_REGDATE, LIG_REGUSER FROM LINEINTEGRATIONGROUPS " + Filter )
		{
		}
		
		/// <summary>
		/// Inicializa uma instância da classe <see cref="LineIntegrationGroupsCollection"/> e a preenche com todos os registros da tabela, sem paginação.
		/// </summary>
        public LineIntegrationGroupsCollection (bool All) : base ( typeof (LineIntegrationGroups), "SELECT LIG_ID, LIG_DESC, LIG_STATUS, LIG_REGDATE, LIG_REGUSER FROM LINEINTEGRATIONGROUPS ORDER BY LIG_DESC"  )
		{
		}
	}	
}
