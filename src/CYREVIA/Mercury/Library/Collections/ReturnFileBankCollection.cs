using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de ReturnFileBank 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class ReturnFileBankCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public ReturnFileBankCollection()
            : base(typeof(ReturnFileBank),
              "SELECT RFM_FILENAME, RFM_SEQNBR, RFM_UPLOADDATE, ",
              "RFM_PROCESSDATE, RFM_STATUSFILE, RFM_STATUS, ",
              "RFM_REGDATE, RFM_REGUSER, BK_ID ",
              "FROM RETURNFILESMT ORDER BY RFM_UPLOADDATE DESC"
              ) { }

    }
}
