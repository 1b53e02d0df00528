using System;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Coleção de Banks.
	/// </summary>
    [Serializable, Obsolete("Não deve ser utilizada", true)]
    public sealed class BankCollection : CollectionBase
	{
		/// <summary>
		/// Construtor padrão de BankCollection.
		/// </summary>
		public BankCollection() : base()
		{
		}


        /// <summary>
		/// Construtor de BankCollection.
		/// </summary>
		/// <param name="Page">Página.</param>
		/// <param name="NumberofRegs">Número de registros por página.</param>
		/// <param name="Filter">
		/// Condição para realizar um filtro na pesquisa, exemplo:
		/// WHERE
		///     BK_STATUS = 'A'
		///  <para/> Caso a filtragem não for necessária deixar como string vazia e o construtor
		/// pesquisará todos os registros.
		///	<para/> Exemplo: BankCollection collBanks = new BankCollection( "");
		///	<para/> Ou vazio collBanks = new BankCollection( );
		/// </param>
        public BankCollection(int Page, int NumberofRegs, string Filter) : base(typeof(CYREVIA.Mercury.Library.Class.Bank), NumberofRegs, Page, new object[]{"SELECT BK_ID,BK_DESC,BK_DESCSHORT,BK_STATUS,BK_REGDATE,BK_REGUSER FROM BANKS " + Filter}) {
        }

		/// <summary>
		/// Construtor de BankCollection. Este construtor retorna todos os bancos de
		/// acordo com a variável All, caso seja true, ela retorna todos os registros, caso
		/// contrário, retornará todos os registros com BK_STATUS = 'A'.
		/// </summary>
		/// <param name="All">
		/// Caso true, retorna todos os registro, caso false, retorna todos os registros com
		/// BK_STATUS="A".
		/// </param>
        public BankCollection(bool All) : base(typeof(CYREVIA.Mercury.Library.Class.Bank),1000,1, new object[]{"SELECT BK_ID,BK_DESC,BK_DESCSHORT,BK_STATUS,BK_REGDATE,BK_REGUSER FROM BANKS " + (All?" ":"WHERE BK_STATUS = 'A'") + " ORDER BY BK_DESC " }) {
        }
	}
}
