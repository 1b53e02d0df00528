using System;

using CYREVIA.Mercury.Library.Interface;


namespace CYREVIA.Mercury.Library.Collections
{
    using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.Security;

    using CYREVIA.Mercury.Library.Class;
	

	/// <summary>
	/// Classe de coleções Taxas de Remuneração
	/// ---- Esta classe não está sendo utilizada ---- //
	/// </summary>
    [Obsolete("Não deve ser utilizada", false)]
	public class RemunerationFeeCollection : System.Collections.CollectionBase, ICollection
	{
		/// <summary>
		/// Inicializa uma instância da classe <see cref="RemunerationFeeCollection"/> com as taxas ativa e inativa
		/// </summary>
        public RemunerationFeeCollection(bool All)
		{
            // Two fixed entries, in this order: Ativo with 1, then Inativo with 0. The All
            // argument does not change the content.
            this.InnerList.Add(new RemunerationFee("Ativo", 1));
            this.InnerList.Add(new RemunerationFee("Inativo", 0));
        }


        #region - Métodos não implementados
        /// <summary>
        /// These explicit members are reachable only through an ICollection reference, and each
        /// always throws. The inherited Count property still works.
        /// </summary>
        string ICollection.Paginacao(int RegistrosPorPagina, int Pagina)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        void ICollection.Ordenacao(string Coluna, Direction ordenacao)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        void ICollection.Filtro(string Filtro)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        int ICollection.Count()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
	}
}
