using System.Collections.Generic;

namespace CYREVIA.TranGate.Payment.BankBillet
{
    /// <summary>
    /// Reply of the Itaú registration: no "codigo" on success; on rejection a code, a message and,
    /// per field, the messages in "campos".
    /// </summary>
    public class ItauReturn
    {
        public string codigo { get; set; }
        public string mensagem { get; set; }
        public List<campos> campos { get; set; }
    }

    public class campos
    {
        public string mensagem { get; set; }
    }

    /// <summary>
    /// Token reply of the Itaú token address.
    /// </summary>
    public class TokenAcess
    {
        public string access_token { get; set; }
    }
}
