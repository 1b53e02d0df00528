/*
 * Shape of a boleto registration response: a list of Resultado entries, each pairing a Status with
 * its numeric codigo and the returned Boleto model.
 */
namespace CYREVIA.TranGate.Models.Response
{
    public class BankBilletSicoobResponse
    {
        /// <summary>
        /// Resultados stays null unless assigned, and a Status created without a codigo reads 0.
        /// </summary>
        private System.Collections.Generic.List<Resultado> _resultados;
        public System.Collections.Generic.List<Resultado> Resultados { get { return _resultados; } set { _resultados = value; } }

    }

    public class Resultado
    {
        private Status _status;
        private CYREVIA.TranGate.Payment.Models.Boleto _boleto;
        public Status status { get { return _status; } set { _status = value; } }
        public CYREVIA.TranGate.Payment.Models.Boleto boleto { get { return _boleto; } set { _boleto = value; } }
    }
    public class Status
    {
        private int _codigo;
        public int codigo { get { return _codigo; } set { _codigo = value; } }
    }

}
