using System;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// 
    /// Classe que representa a lista de informações de recarga dos cartões
    /// 
    /// </summary>
    /// <history>
    /// criado em: 08/12/2006 16:44:20
    /// </history>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class CardsxrechargeinfoCollection : CollectionBase
    {
        /// <summary>
        /// Passes an empty argument array to the base; no query text is supplied.
        /// </summary>
        public CardsxrechargeinfoCollection()
            : base(new object[0])
        {

        }

        /// <summary>
        /// Filter follows the table name directly, so it must be empty or start with WHERE. The
        /// base receives NumberofRegs before Page.
        /// </summary>
        public CardsxrechargeinfoCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.Cardsxrechargeinfo), NumberofRegs, Page,
                          "SELECT CRI_SEQ,ISS_ID,CD_ID,CRD_SNR,RI_ID,CRI_DT_BEGIN,CRI_DT_END,CRI_REGDATE,CRI_REGUSER FROM CARDSXRECHARGEINFO " + Filter
              )
        { }
    }
}
