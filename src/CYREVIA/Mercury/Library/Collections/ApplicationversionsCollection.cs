using System;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Coleção de Versões de Software de Aplicação.
	/// </summary>
    [Serializable, Obsolete("Não deve ser utilizada", true)]
    public sealed class ApplicationversionsCollection : CollectionBase
	{
		/// <summary>
		/// Construtor padrão de ApplicationversionsCollection.
		/// </summary>
		public ApplicationversionsCollection() : base()
		{
		}


		/// <summary>
		/// Construtor de ApplicationversionsCollection.
		/// </summary>
		/// <param name="Page">Página.</param>
		/// <param name="NumberofRegs">Número de registros por página.</param>
		/// <param name="Filter">
		/// Condição para realizar um filtro na pesquisa, exemplo:
		/// WHERE
		///     APP_ID = "condição"
		///  <para/> Caso a filtragem não for necessária deixar como string vazia e o construtor
        /// pesquisará todos os registros.
		///	<para/> Exemplo: ApplicationversionsCollection collApplicationversions =
        /// new ApplicationversionsCollection( "");
		///	<para/> Ou vazio collApplicationversions = new ApplicationversionsCollection( );
		/// </param>
        public ApplicationversionsCollection(int Page, int NumberofRegs, string Filter) : base(typeof(CYREVIA.Mercury.Library.Class.ApplicationVersions), NumberofRegs, Page, new object[]{"SELECT APP_ID,ISS_ID,APPVER_VERSIONNBR,APPVER_VALIDITY,APPVER_STATUS,APPVER_REGDATE,APPVER_REGUSER"
				  + " FROM APPLICATIONVERSIONS " + Filter}) {
        }

		/// <summary>
		/// Construtor de ApplicationversionsCollection. Este construtor retorna todas as versões dos sw. de aplicação de
		/// acordo com a variável All, caso seja true, ela retorna todos os registros, caso
		/// contrário, retornará todos os registros com APPVER_STATUS = 'A'.
		/// </summary>
		/// <param name="All">
        /// Caso true, retorna todos os registro, caso false, retorna todos os registros com
        /// APPVER_STATUS="A".
		/// </param>
        public ApplicationversionsCollection(bool All) : base(typeof(CYREVIA.Mercury.Library.Class.ApplicationVersions), new object[]{"SELECT APP_ID,ISS_ID,APPVER_VERSIONNBR,APPVER_VALIDITY,APPVER_STATUS,APPVER_REGDATE,APPVER_REGUSER"
				  + " FROM APPLICATIONVERSIONS " + (All?" ":" WHERE APPVER_STATUS = 'A' ")}) {
        }
	}
}
