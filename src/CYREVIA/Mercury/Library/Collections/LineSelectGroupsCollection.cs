using System;

using CYREVIA.Mercury.Library.Class;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Collections das linhas TC
    // OBSOLETE.
    [Obsolete("Não deve ser utilizada", true)]
	/// </summary>
	public class LineSelectGroupsCollection : CollectionBase 
	{

		/// <summary>
		/// Inicializa uma instância da classe <see cref="LineSelectGroupsCollection"/> vazia
		/// </summary>
		public LineSelectGroupsCollection () : base ()
		{
			// Construtor de classes não utilizado 
			// para simular o comportamento esperado de uma coleção, ou seja, Collection.
		}
		
		/// <summary>
		/// Construtor de classes de coleção com todos os grupos de linhas (TC), ordenados pela descrição
		/// </summary>
        public LineSelectGroupsCollection(bool All)
            : base(
            typeof(LineSelectGroups), "SELECT LSG_ID,LSG_DESC FROM LINESELECTGROUPS ORDER BY LSG_DESC")
		{
		}

		
		// Construtor de classes de coleção, de acordo com o filtro e com paginação
        public LineSelectGroupsCollection(int Page, int NumberofRegs, string Filter)
            : base(
			typeof(LineSelectGroups), NumberofRegs,Page,"SELECT LSG_ID,LSG_DESC FROM LINESELECTGROUPS  "+ Filter + " ORDER BY LSG_DESC" )
		{
		}
	}
}
