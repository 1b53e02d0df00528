/*
 * Holds one boleto's data as plain get/set properties with no logic of its own: amounts, dates,
 * discount and penalty settings, payer and instruction objects, and identifiers. Its DateTime
 * properties are value types, so any left unset read as DateTime.MinValue rather than null.
 */
using System;

namespace CYREVIA.TranGate.Payment.Models
{
    public class Boleto
    {
        public string especieDocumento { get; set; }
        public DateTime dataEmissao { get; set; }
        public string codigoBarras { get; set; }
        public string linhaDigitavel { get; set; }
        public double valor { get; set; }
        public DateTime dataVencimento { get; set; }
        /// <summary>
        /// This amount is an int while the others are double, so it holds no fractional part.
        /// </summary>
        public int valorAbatimento { get; set; }
        public int tipoDesconto { get; set; }
        public double valorPrimeiroDesconto { get; set; }
        public double valorSegundoDesconto { get; set; }
        public double valorTerceiroDesconto { get; set; }
        public int numeroParcela { get; set; }
        public bool aceite { get; set; }
        /// <summary>
        /// Fully qualified because these types live in the request models namespace.
        /// </summary>
        public CYREVIA.TranGate.Models.Request.Pagador pagador { get; set; }
        public CYREVIA.TranGate.Models.Request.MensagensInstrucao mensagensInstrucao { get; set; }

        public int quantidadeDiasFloat { get; set; }
        public int tipoJurosMora { get; set; }
        public DateTime dataJurosMora { get; set; }
        public int tipoMulta { get; set; }
        public DateTime dataMulta { get; set; }

        public int identificacaoEmissaoBoleto { get; set; }
        public int identificacaoDistribuicaoBoleto { get; set; }
        public int codigoProtesto { get; set; }
        public int codigoNegativacao { get; set; }
        public int numeroContaCorrente { get; set; }
        public int modalidade { get; set; }

        public string seuNumero { get; set; }

        /// <summary>
        /// Unlike the string seuNumero, this is numeric and reads 0 when unset.
        /// </summary>
        public int nossoNumero { get; set; }
        public int numeroContrato { get; set; }
    }
}
