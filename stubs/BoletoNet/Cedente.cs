// Stand-in for Boleto.Net (see BoletoNet.csproj): the payee (cedente).
using System.Collections.Generic;

namespace BoletoNet
{
    public partial class Cedente
    {
        public Cedente()
            : this(null)
        {
        }

        public Cedente(ContaBancaria contaBancaria)
        {
            ContaBancaria = contaBancaria;
            Instrucoes = new List<Instrucao>();
        }

        public ContaBancaria ContaBancaria { get; set; }
        public string Nome { get; set; }
        public string CPFCNPJ { get; set; }
        public string Carteira { get; set; }
        public string Codigo { get; set; }
        public IList<Instrucao> Instrucoes { get; set; }
        /// <summary>Agreement number with the bank (identifies the payee in remittance files).</summary>
        public long Convenio { get; set; }
        /// <summary>Transmission code some banks require in the remittance header.</summary>
        public string CodigoTransmissao { get; set; }
    }
}
