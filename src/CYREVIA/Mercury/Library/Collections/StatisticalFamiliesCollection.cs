namespace CYREVIA.Mercury.Library.Collections
{
    using System;
    using CYREVIA.Mercury.Library;
    using CYREVIA.Mercury.Library.Class;

    /// <summary>
    /// Classe de manutenção de coleção do objeto <see cref="CYREVIA.Mercury.Library.Class.StatisticalFamilies"/>
    /// </summary>
    [Serializable]
    [System.Obsolete("Não deve ser utilizada", true)]
    public sealed class StatisticalFamiliesCollection: CollectionBase
    {
        /// <summary>
        /// Construtor básico para iniciar uma nova collection
        /// </summary>
        public StatisticalFamiliesCollection(): base() 
        { 
        }

        /// <summary>
        /// Construtor básico para carregar uma coleção paginada pelos parametros passados e filtro passados
        /// </summary>
        /// <param name="Page"></param>
        /// <param name="NumberofRegs"></param>
        /// <param name="Filter"></param>
        public StatisticalFamiliesCollection(int Page, int NumberofRegs, string Filter) :base(typeof(StatisticalFamilies), NumberofRegs, Page, new object[] {
            "SELECT SF_ID,SG_ID,SF_DESC,SF_SHORTDESC,SF_SORTORDER,SF_STATUS,SF_REGDATE,SF_REGUSER," + 
                              "CASE WHEN SF_PRINTONRECEIPT IS NULL THEN 0 ELSE SF_PRINTONRECEIPT END AS SF_PRINTONRECEIPT,SF_SWALLOWCOUNTER " + 
                                "FROM STATISTICALFAMILIES " + Filter
        }) { }

        /// <summary>
        /// Construtor básico para carregar uma collection de uma query sem ser paginada
        /// </summary>
        /// <param name="All">Todos os campos</param>
        public StatisticalFamiliesCollection(bool All): base(typeof(StatisticalFamilies), new object[] {
            "SELECT SF_ID,SG_ID,SF_DESC,SF_SHORTDESC,SF_SORTORDER,SF_STATUS,SF_REGDATE,SF_REGUSER," + 
                              "CASE WHEN SF_PRINTONRECEIPT IS NULL THEN 0 ELSE SF_PRINTONRECEIPT END AS SF_PRINTONRECEIPT,SF_SWALLOWCOUNTER " + 
                                "FROM STATISTICALFAMILIES " + (All?"":"") + " ORDER BY SF_DESC"
        }) { }
        
    }
}
