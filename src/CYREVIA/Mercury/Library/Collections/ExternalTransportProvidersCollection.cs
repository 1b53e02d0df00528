using System;
using System.Collections;

using CYREVIA.Mercury.Library.Class;

using Direction = CYREVIA.Mercury.Library.Collections.Direction;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Summary description for ExternalTransportProvidersCollection.
    // OBSOLETE.
    [Obsolete("Não deve ser utilizada", true)]
	/// </summary>
	[Serializable()]
	public sealed class ExternalTransportProvidersCollection : CollectionBase
	{
		/// <summary>
		/// Inicializa uma instância da classe <see cref="ExternalTransportProvidersCollection"/> vazia
		/// </summary>
		public ExternalTransportProvidersCollection() : base ()  
		{
		}

		/// <summary>
		/// Inicializa uma instância da classe <see cref="ExternalTransportProvidersCollection"/> e a preenche com todos os valores de uma tabela, com paginação.
		/// </summary>
		public ExternalTransportProvidersCollection (int Page, int NumberofRegs, string Filter)
			: base ( typeof (ExternalTransportProviders), NumberofRegs, Page, "SELECT ETP_ISSID, ETP_TPID, ETP_DESC, ETP_STATUS, ETP_REGDATE, ETP_REGUSER FROM EXTERNALTRANSPORTPROVIDERS " + Filter )
		{  
		}

		/// <summary>
		/// /// Inicializa uma instância da classe <see cref="ExternalTransportProvidersCollection"/> e a preenche com todos os valores da tabela.
		/// </summary>
        public ExternalTransportProvidersCollection (bool All) : base ( typeof (ExternalTransportProviders), "SELECT ETP_ISSID, ETP_TPID, ETP_DESC, ETP_STATUS, ETP_REGDATE, ETP_REGUSER FROM EXTERNALTRANSPORTPROVIDERS " + (All ? "" : "WHERE ETP_STATUS = 'A'") + " ORDER BY ETP_DESC")
		{}
	}
}
