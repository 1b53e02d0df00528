using System;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Coleção de Functions of Application.
	/// </summary>
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class ApplicationFunctionsCollection : CollectionBase
	{
		/// <summary>
		/// Construtor de ApplicationFunctionsCollection.
		/// </summary>
		/// <param name="Page">Página.</param>
		/// <param name="NumberofRegs">Número de registros por página.</param>
		/// <param name="Filter">
		/// Condição para realizar um filtro na pesquisa, exemplo:
		/// WHERE
		///     AF_ID = "condição"
		///  <para/> Caso a filtragem não for necessária deixar como string vazia e o construtor
        /// pesquisará todos os registros.
		///	<para/> Exemplo: ApplicationFunctionsCollection collApplicationFunctions =
        /// new ApplicationFunctionsCollection( "");
		///	<para/> Ou vazio collApplicationFunctions = new ApplicationFunctionsCollection( );
		/// </param>
        public ApplicationFunctionsCollection(int Page, int NumberofRegs, string Filter) : base(typeof(CYREVIA.Mercury.Library.Class.ApplicationFunctions), NumberofRegs, Page, new object[]{@"SELECT AF_ID,AF_DESC,AF_STATUS,AF_REGDATE,AF_REGUSER FROM APPLICATIONFUNCTIONS " + Filter + " ORDER BY AF_DESC"}) {
        }

		/// <summary>
		/// Construtor de ApplicationFunctionsCollection. Este construtor retorna todas as funções dos sw. de aplicação,
		/// ordenadas por AF_DESC.
    	/// </summary>
		/// <param name="All">
        /// Não altera o resultado; todos os registros são retornados.
		/// </param>
        public ApplicationFunctionsCollection(bool All) : base(typeof(CYREVIA.Mercury.Library.Class.ApplicationFunctions), new object[]{@"SELECT AF_ID,AF_DESC,AF_STATUS,AF_REGDATE,AF_REGUSER FROM APPLICATIONFUNCTIONS " + (All ? "" : "") + " ORDER BY AF_DESC"}) {
        }

        /// <summary>
        /// Construtor padrão de ApplicationFunctionsCollection.
        /// </summary>
        public ApplicationFunctionsCollection() : base()
        {
        }
	}
}
