namespace CYREVIA.Mercury.Library.Collections
{
	#region Using

	using System;
	using System.Collections;
	using CYREVIA.Mercury.Library.Class;

	#endregion

    /// <summary>
    /// Lista de tipos de rotas que se integram
    /// </summary>
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class LineIntegrationTypesCollection : System.Collections.CollectionBase
	{
        /// <summary>
		/// Efetua a criação da coleção do pesquisar de LineIntegration
		/// </summary>
        /// <param name="All">todos</param>
		public LineIntegrationTypesCollection( bool All )
		{
			object[] oLI = new object[] { @"L", @"Linha" };
            // The constructor taking two strings is resolved only at run time, so a missing match
            // throws here instead of failing to compile.
            this.InnerList.Add( Activator.CreateInstance( typeof( LineIntegrationTypes ), oLI ) );

			// The list always holds exactly these two entries, in this order.
			object[] oInt = new object[] { @"I", @"Integração" };
            this.InnerList.Add( Activator.CreateInstance( typeof( LineIntegrationTypes ), oInt ) );
		}
	}
}
