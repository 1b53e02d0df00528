using System;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Coleção de Application String.
	/// </summary>
    [Serializable, Obsolete("Não deve ser utilizada", true)]
    public sealed class ApplicationStringCollection : CollectionBase
	{
		/// <summary>
		/// Construtor padrão de ApplicationStringCollection.
		/// </summary>
		public ApplicationStringCollection() : base()
		{
		}


		/// <summary>
		/// Construtor de ApplicationStringCollection.
		/// </summary>
		/// <param name="Page">Página.</param>
		/// <param name="NumberofRegs">Número de registros por página.</param>
		/// <param name="Filter">
		/// Condição para realizar um filtro na pesquisa, exemplo:
		/// WHERE
		///     APP_ID = "condição"
		///  <para/> Caso a filtragem não for necessária deixar como string vazia e o construtor
        /// pesquisará todos os registros.
		///	<para/> Exemplo: ApplicationStringCollection collApplicationString =
        /// new ApplicationStringCollection( "");
		///	<para/> Ou vazio collApplicationString = new ApplicationStringCollection( );
		/// </param>
        public ApplicationStringCollection(int Page, int NumberofRegs, string Filter) : base(typeof(CYREVIA.Mercury.Library.Class.ApplicationString), NumberofRegs, Page, new object[]{"SELECT APP_ID,ISS_ID,APPSTR_SEQNBR,APPSTR_PRIORITY,APPSTR_STRING,APPSTR_STATUS,APPSTR_REGDATE,"
				  + "APPSTR_REGUSER FROM APPLICATIONSTRINGS " + Filter}) {
        }

		/// <summary>
		/// Construtor de ApplicationStringCollection. Este construtor retorna todas Aplicações
		/// de acordo com a variável All, caso seja true, ela retorna todos os registros, caso
		/// contrário, retornará todos os registros com APPSTR_STATUS = 'A'.
		/// </summary>
		/// <param name="All">
        /// Caso true, retorna todos os registro, caso false, retorna todos os registros com
        /// APPSTR_STATUS="A".
		/// </param>
        public ApplicationStringCollection(bool All) : base(typeof(CYREVIA.Mercury.Library.Class.ApplicationString),
            new object[]{"SELECT APP_ID,ISS_ID,APPSTR_SEQNBR,APPSTR_PRIORITY,APPSTR_STRING,APPSTR_STATUS,APPSTR_REGDATE,APPSTR_REGUSER FROM APPLICATIONSTRINGS "
				  + (All?" ":"WHERE APPSTR_STATUS = 'A'") }) {
        }
	}
}
