namespace CYREVIA.Mercury.Library.Collections
{
    #region Using

    using System;
    using System.Collections;
    using CYREVIA.Mercury.Library.Class;

    #endregion

    /// <summary>
    /// Lista de rotas que se integram
    /// </summary>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class LineIntegrationSearchCollection : CollectionBase
    {
        /// <summary>
        /// Efetua a criação da coleção do pesquisar de LineIntegration
        /// </summary>
        public LineIntegrationSearchCollection()
        { }

        /// <summary>
        /// Efetua a criação da coleção
        /// </summary>
        /// <param name="Page">página</param>
        /// <param name="NumberofRegs">número de registros por página</param>
        /// <param name="Filter">filtro</param>
        public LineIntegrationSearchCollection( int Page, int NumberofRegs, string Filter )
            : base(typeof(LineIntegrationSearch), NumberofRegs, Page,
            new object[1]{
            "SELECT DISTINCT LI.LI_ORIG_LMID, LM.LM_DESCSHORT " + 
            "FROM LINEINTEGRATION LI "+
	        "INNER JOIN LINEMT LM ON (LM.LM_ID = LI.LI_ORIG_LMID)" +
            "WHERE LI_STATUS = 'A' " + Filter
            })
        { }

        /// <summary>
        /// Efetua a criação da coleção
        /// </summary>
        /// <param name="All">todos</param>
        public LineIntegrationSearchCollection( bool All )
            : base(typeof(LineIntegrationSearch), new object[1]{
            "SELECT DISTINCT LI.LI_ORIG_LMID, LM.LM_DESCSHORT " + 
            "FROM LINEINTEGRATION LI "+
            "INNER JOIN LINEMT LM ON (LM.LM_ID = LI.LI_ORIG_LMID)" +
            "WHERE LI_STATUS = 'A'"
            })
        { }
    }
}
