using System;


using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.Library.Interface;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Classe de coleções das descrições dos motivos que o credenciado está bloqueado
    // OBSOLETE.
    [Obsolete("Não deve ser utilizada", true)]
	/// </summary>
	[Serializable()]
	public sealed class ProvidersReasonsCollection : CollectionBase
	{
		/// <summary>
		/// Inicializa uma instância da classe <see cref="ProvidersReasonsCollection"/> vazia
		/// </summary>
		public ProvidersReasonsCollection () : base()
		{
		}

		/// <summary>
		/// Inicializa uma instância da classe <see cref="ProvidersReasonsCollection"/> e a preenche com todos os valores de uma tabela, do início ao fim.
		/// </summary>
		public ProvidersReasonsCollection (int Page, int NumberofRegs, string Filter) : base (typeof(ProvidersReasons), NumberofRegs, Page, "SELECT PR_ID, PR_DESC FROM PROVIDERSREASONS " + Filter + " ORDER BY PR_ID" )
		{
		}
	}	
}
