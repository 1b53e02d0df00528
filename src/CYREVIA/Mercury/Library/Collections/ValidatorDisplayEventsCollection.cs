using System;

using CYREVIA.Mercury.Library.Class;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Classe de coleções com os eventos relacionados aos led's dos validadoradores.
    // OBSOLETE.
    [Obsolete("Não deve ser utilizada", true)]
	/// </summary>
	[Serializable()]
	public sealed class ValidatorDisplayEventsCollection : CollectionBase
	{
		/// <summary>
		/// Inicializa uma instância da classe <see cref="ValidatorDisplayEventsCollection"/> e a preenche com todos os valores da tabela.
		/// </summary>
		public ValidatorDisplayEventsCollection () : base ( typeof (ValidatorDisplayEvents), "SELECT VDE_ID, VDE_DESC FROM VALIDATORDISPLAYEVENTS")
		{
		}

		/// <summary>
		/// Inicializa uma instância da classe <see cref="ValidatorDisplayEventsCollection"/> e a preenche com todos os valores de uma tabela, de acordo com o filtro, com paginação.
		/// </summary>
        public ValidatorDisplayEventsCollection(int Page, int NumberofRegs, string Filter)
			: base (typeof (ValidatorDisplayEvents), NumberofRegs, Page, "SELECT VDE_ID, VDE_DESC FROM VALIDATORDISPLAYEVENTS " + Filter)
		{
		}
		
		/// <summary>
		/// Inicializa uma instância da classe <see cref="ValidatorDisplayEventsCollection"/> e a preenche com todos os valores da tabela
		/// </summary>
		public ValidatorDisplayEventsCollection (bool All) : base ( typeof (ValidatorDisplayEvents), "SELECT VDE_ID, VDE_DESC FROM VALIDATORDISPLAYEVENTS" )
		{
		}
	}	
}
