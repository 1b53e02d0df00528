using System;

namespace CYREVIA.TranGate.Util
{
    /// <summary>
    /// Result of a gateway operation; a default instance starts with IsSuccessful false and every
    /// reference unset.
    /// </summary>
    public class TrangateReturn
    {
        /// <summary>
        /// Construtor padrão
        /// </summary>
        public TrangateReturn() { }

        /// <summary>
        /// Inicializa a classe com o retorno da oeração
        /// </summary>
        /// <param name="pError"></param>
        public TrangateReturn(string pError)
        {
            this.IsSuccessful = false;
            this.RejectCode = pError;
        }

        public Boolean IsSuccessful { get; set; }
        public Int32 PaygateOrderId { get; set; }
        public String RedirectUrl { get; set; }
        public String RejectCode { get; set; }
        public String RegisterLog { get; set; }
        public Object Return { get; set; }
    }
}
