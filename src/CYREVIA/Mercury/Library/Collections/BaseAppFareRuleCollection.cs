/*
 * Builds six fixed lookup lists in memory from hard-coded code and description pairs, with no
 * database access. Each class derives from System.Collections.CollectionBase, and its constructor
 * turns every pair into an object through Activator.CreateInstance. For that to work, the target
 * class needs a public constructor taking two strings; without one, creation fails at run time
 * with MissingMethodException. Entries keep the order in which they are added, so index 0 holds
 * the first pair written in the constructor. Five classes carry Obsolete with error set to true,
 * which makes any reference to them a compile error, while BaseStatusCollection only raises a
 * warning.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// 
    /// Classe que representa a lista de tipos de regra de tarifa
    /// 
    /// </summary>
    /// <history>
    /// criado em: 08/12/2006 16:44:20
    /// </history>
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class BaseAppFareRuleCollection : System.Collections.CollectionBase, CYREVIA.Mercury.Library.Interface.ICollection
    {
        /// <summary>
        /// Builds nine entries whose code and text are the same string, in the order 0, 1, 2, 16,
        /// 17, 18, 32, 33, 34. All of them are BaseReloadModTypes objects, the same class the
        /// reload mode list further down fills.
        /// </summary>
        public BaseAppFareRuleCollection(bool All)
        {
            // The pair goes in as an object array so Activator.CreateInstance can match it to a
            // constructor by argument count and type; an exception thrown inside that constructor
            // reaches the caller wrapped in TargetInvocationException.
            object[] collection0 = { "0", "0" };
            // Adding through InnerList writes straight to the backing ArrayList, so the
            // OnValidate, OnInsert and OnInsertComplete hooks of CollectionBase are not called for
            // these entries.
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseReloadModTypes), collection0));

            object[] collection1 = { "1", "1" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseReloadModTypes), collection1));

            object[] collection2 = { "2", "2" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseReloadModTypes), collection2));

            // The codes jump from 2 to 16 and from 18 to 32; they are literal strings and none is
            // derived from another, so adding a code means adding another pair here.
            object[] collection16 = { "16", "16" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseReloadModTypes), collection16));

            object[] collection17 = { "17", "17" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseReloadModTypes), collection17));

            object[] collection18 = { "18", "18" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseReloadModTypes), collection18));

            object[] collection32 = { "32", "32" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseReloadModTypes), collection32));

            object[] collection33 = { "33", "33" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseReloadModTypes), collection33));

            object[] collection34 = { "34", "34" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseReloadModTypes), collection34));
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

    /// <summary>
    /// 
    /// Classe que representa a lista de ações de motivo de hot list
    /// 
    /// </summary>
    /// <history>
    /// criado em: 08/12/2006 16:44:20
    /// </history>
    [Obsolete("Não deve ser utilizada", true)]
    class BaseHotListReasonActionCollection : System.Collections.CollectionBase, CYREVIA.Mercury.Library.Interface.ICollection
    {
        /// <summary>
        /// Fills four hot list reason actions with codes "1" to "4" in ascending order, so index n
        /// holds code n+1; for example, index 2 is "3", "Cancelar por uso indevido". With no access
        /// modifier, the class is internal to its assembly.
        /// </summary>
        public BaseHotListReasonActionCollection(bool All)
        {
            object[] collection0

                = { "1", "Cancelar" };
            // The first string is matched positionally to the first constructor parameter of
            // BaseHotListReasonAction and the action text to the second, so swapping them in the
            // array swaps code and text in the object.
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseHotListReasonAction), collection0));

            object[] collection1 = { "2", "Bloquear" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseHotListReasonAction), collection1));

            object[] collection2 = { "3", "Cancelar por uso indevido" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseHotListReasonAction), collection2));

            object[] collection3 = { "4", "Reativar" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseHotListReasonAction), collection3));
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

    /// <summary>
    /// 
    /// Classe que representa a lista de tipos de motivo de hot list
    /// 
    /// </summary>
    /// <history>
    /// criado em: 08/12/2006 16:44:24
    /// </history>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class BaseHotListReasonTypeCollection : System.Collections.CollectionBase, CYREVIA.Mercury.Library.Interface.ICollection
    {

        /// <summary>
        /// Construtor da Classe
        /// </summary>
        /// <param name="All"></param>
        /// <history>
        /// criado em: 07/05/2008
        /// </history>
        public BaseHotListReasonTypeCollection(bool All)
        {
            // Codes here are single letters rather than numbers: A, S, R and E, added in that
            // order, each paired with its text as the second constructor argument of
            // BaseHotListReasonType.
            object[] collection0 = { "A", "Aplicação" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseHotListReasonType), collection0));

            object[] collection1 = { "S", "Unico" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseHotListReasonType), collection1));

            object[] collection2 = { "R", "Intervalo" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseHotListReasonType), collection2));

            object[] collection3 = { "E", "Todos" };
            // Four entries in total, so the inherited Count property reports 4 right after
            // construction.
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseHotListReasonType), collection3));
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

    /// <summary>
    /// 
    /// Classe que representa a lista de modos de recarga
    /// 
    /// </summary>
    /// <history>
    /// criado em: 08/12/2006 16:44:20
    /// </history>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class BaseReloadModTypesCollection : System.Collections.CollectionBase, CYREVIA.Mercury.Library.Interface.ICollection
    {

        /// <summary>
        /// Construtor da Classe
        /// </summary>
        /// <param name="All"></param>
        /// <history>
        /// criado em: 07/05/2008
        /// </history>
        public BaseReloadModTypesCollection(bool All)
        {
            // Only two reload modes are listed, "0" and "1", and entry n carries code n, so
            // position and code agree.
            object[] collection0 = { "0", "No Accumulating recharge" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseReloadModTypes), collection0));

            object[] collection1 = { "1", "Accumulating recharge" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseReloadModTypes), collection1));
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

    /// <summary>
    /// 
    /// Classe que representa a lista de tipos de recarga
    /// 
    /// </summary>
    /// <history>
    /// criado em: 08/12/2006 16:44:20
    /// </history>
    [Obsolete("Não deve ser utilizada", true)]
    class BaseReloadsTypesCollection : System.Collections.CollectionBase, CYREVIA.Mercury.Library.Interface.ICollection
    {

        /// <summary>
        /// Construtor da Classe
        /// </summary>
        /// <param name="All"></param>
        /// <history>
        /// criado em: 07/05/2008
        /// </history>
        public BaseReloadsTypesCollection(bool All)
        {
            // Three reload types with codes "0" to "2", each built as BaseReloadsTypes; the
            // position in the list equals the numeric code, so index 2 is "Reload per Quota". This
            // class is internal and not sealed.
            object[] collection0 = { "0", "Reload per Application" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseReloadsTypes), collection0));

            object[] collection1 = { "1", "Reload per Line" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseReloadsTypes), collection1));

            object[] collection2 = { "2", "Reload per Quota" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseReloadsTypes), collection2));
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

    /// <summary>
    /// 
    /// Classe que representa a lista de status
    /// 
    /// </summary>
    /// <history>
    /// criado em: 09/09/2008
    /// </history>
    [Obsolete("Não deve ser utilizada", false)]
    public class BaseStatusCollection : System.Collections.CollectionBase, CYREVIA.Mercury.Library.Interface.ICollection
    {
        /// <summary>
        /// Unlike the other lists here, this class still compiles when referenced and produces only
        /// an obsolete warning, so it is the only list in this file that other code can still use.
        /// </summary>
        public BaseStatusCollection(bool All)
        {
            // Status "A" is added first and "I" second despite the variable names, so index 0 is
            // Ativo and index 1 is Inativo.
            object[] collection1 = { "A", "Ativo" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseStatus), collection1));

            object[] collection0 = { "I", "Inativo" };
            InnerList.Add(Activator.CreateInstance(typeof(CYREVIA.Mercury.Library.Class.BaseStatus), collection0));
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
