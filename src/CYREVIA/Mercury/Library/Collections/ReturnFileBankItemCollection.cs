using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de ReturnFileBankItem 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class ReturnFileBankItemCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="returnfilebank">ReturnFileBank que será usada como base para a Query</param>
        public ReturnFileBankItemCollection(ReturnFileBank returnfilebank)
            : base(
                 typeof(ReturnFileBankItem),
                 "SELECT RFM_FILENAME, RFM_SEQNBR, ",
                 "RFD_ID, RFD_NN, RFD_LINE, RFD_STATUS ",
                 "FROM RETURNFILESDT ",
                 "WHERE RFM_FILENAME = '",
                        (returnfilebank.FILENAME ?? String.Empty).Replace("'", "''"),
                        "' AND RFM_SEQNBR = ",
                        returnfilebank.SEQNBR,
                        " ORDER BY RFM_SEQNBR DESC"
            ) { }

        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public ReturnFileBankItemCollection() : base() { }
    }
}
