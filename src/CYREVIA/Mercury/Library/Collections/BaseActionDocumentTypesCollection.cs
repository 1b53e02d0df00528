/*
 * Builds a fixed in-memory list of three action entries without querying any database. Each entry
 * is a BaseActionDocumentTypes made from a code and a label and stored in the inherited InnerList.
 * The All argument is ignored.
 */
using System;
using System.Collections;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Coleção de Actions.
	/// </summary>
    [Obsolete("Não deve ser utilizada", true)]
    public class BaseActionDocumentTypesCollection : System.Collections.CollectionBase, CYREVIA.Mercury.Library.Interface.ICollection
	{		
		/// <summary>
		/// Construtor de BaseActionDocumentTypesCollection. Cria as ações Aviso, Erro e
		/// Nenhuma Ação.
		/// </summary>
		/// <param name="All">Não utilizado.</param>
		public BaseActionDocumentTypesCollection(bool All)
		{
			// Each array supplies the constructor arguments for one entry, code first and label
			// second. Activator.CreateInstance therefore needs a BaseActionDocumentTypes
			// constructor that takes two arguments of matching types.
			object[] _objWarning,_objReject,_objNothing;
			_objWarning = new object[]{"W","Aviso"};
			// The order of insertion fixes the order of the list: the warning entry is at index 0,
			// the error entry at 1 and the no-action entry at 2.
			InnerList.Add(Activator.CreateInstance( typeof(BaseActionDocumentTypes), _objWarning));

			_objReject = new object[]{"E","Erro"};
			InnerList.Add(Activator.CreateInstance( typeof(BaseActionDocumentTypes), _objReject));

			_objNothing = new object[]{"N","Nenhuma Ação"};
			InnerList.Add(Activator.CreateInstance( typeof(BaseActionDocumentTypes), _objNothing));

		}
		#region ICollection Members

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
