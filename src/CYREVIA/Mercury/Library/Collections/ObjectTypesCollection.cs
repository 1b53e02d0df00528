namespace CYREVIA.Mercury.Library.Collections
{
    using System;
    using CYREVIA.Mercury.Library;
    using CYREVIA.Mercury.Library.Class;

    /// <summary>
    /// Classe de manutenção de coleção do objeto <see cref="CYREVIA.Mercury.Library.Class.ObjectTypes"/>
    /// </summary>
    [Serializable]
    [System.Obsolete("Não deve ser utilizada", true)]
    public sealed class ObjectTypesCollection: CollectionBase
    {
        /// <summary>
        /// Construtor básico para iniciar uma nova collection
        /// </summary>
        public ObjectTypesCollection() : base()
        {
        }

        /// <summary>
        /// Construtor básico para carregar uma coleção paginada pelos parametros passados e filtro passados
        /// </summary>
        /// <param name="Page"></param>
        /// <param name="NumberofRegs"></param>
        /// <param name="Filter"></param>
        public ObjectTypesCollection(int Page, int NumberofRegs, string Filter): base(typeof(ObjectTypes), NumberofRegs, Page, new object[]{"SELECT OT_ID,OT_DESC,OT_STATUS,OT_REGDATE,OT_REGUSER FROM OBJECTTYPES " + Filter})
        {
        }

		/// <summary>
		/// Construtor básico para carregar uma collection de uma query sem ser paginada
		/// </summary>
		/// <param name="All">Todos os registros, independente de status</param>
        public ObjectTypesCollection(bool All)
            : base(typeof(ObjectTypes), new object[] { "SELECT OT_ID,OT_DESC,OT_STATUS,OT_REGDATE,OT_REGUSER FROM OBJECTTYPES   " + (All ? " " : "WHERE OT_STATUS = 'A'") })
		{}
    }
}
