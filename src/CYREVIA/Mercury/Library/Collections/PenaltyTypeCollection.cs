/*
 * Provides a fixed collection of two PenaltyType entries, which the constructor fills. Each of its
 * explicitly implemented paging, sorting, filtering and counting members throws when called.
 */
using System;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// The false argument makes any use of this type a compiler warning rather than an error.
    /// </summary>
    [Obsolete("Não deve ser utilizada", false)]
    public class PenaltyTypeCollection : System.Collections.CollectionBase, CYREVIA.Mercury.Library.Interface.ICollection
	{
		/// <summary>
		/// The All argument is not read: every instance holds code 0 "Valor" followed by code 1
		/// "Percentual".
		/// </summary>
		public PenaltyTypeCollection( bool All ) : base()
		{
			InnerList.Add(new CYREVIA.Mercury.Library.Class.PenaltyType( 0 ,"Valor" ));
			InnerList.Add(new CYREVIA.Mercury.Library.Class.PenaltyType( 1 ,"Percentual" ));
		}

		#region ICollection Members

		/// <summary>
		/// These members are only reachable through the ICollection interface; the CollectionBase
		/// members such as Count still work.
		/// </summary>
		string CYREVIA.Mercury.Library.Interface.ICollection.Paginacao(int RegistrosPorPagina, int Pagina)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		void CYREVIA.Mercury.Library.Interface.ICollection.Ordenacao(string Coluna, Direction ordenacao)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		void CYREVIA.Mercury.Library.Interface.ICollection.Filtro(string Filtro)
		{
			throw new Exception("The method or operation is not implemented.");
		}

		int CYREVIA.Mercury.Library.Interface.ICollection.Count()
		{
			throw new Exception("The method or operation is not implemented.");
		}

		#endregion
	}
}
