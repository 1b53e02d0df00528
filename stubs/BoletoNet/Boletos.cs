// Stand-in for Boleto.Net (see BoletoNet.csproj): the slips of one remittance file.
using System.Collections.Generic;

namespace BoletoNet
{
    public partial class Boletos : List<Boleto>
    {
        public IBanco Banco { get; set; }
    }

    public partial class Boleto
    {
        public EspecieDocumento EspecieDocumento { get; set; }
        /// <summary>"A" accepted by the payer, anything else not.</summary>
        public string Aceite { get; set; }
        public Remessa Remessa { get; set; }
        /// <summary>The bank only registers the slip, the payee prints it (CNAB 400 position 93: 2, else 1).</summary>
        public bool ApenasRegistrar { get; set; }
        /// <summary>The slip is paid by automatic debit (CNAB 400 position 94: S, else N).</summary>
        public bool DebitoAutomatico { get; set; }
        /// <summary>Partner payees (credit split) and the amount of the slip each one gets.</summary>
        public string CedId1 { get; set; }
        public decimal ValorCedId1 { get; set; }
        public string CedId2 { get; set; }
        public decimal ValorCedId2 { get; set; }
        public string CedId3 { get; set; }
        public decimal ValorCedId3 { get; set; }
        public string CedId4 { get; set; }
        public decimal ValorCedId4 { get; set; }
    }
}
