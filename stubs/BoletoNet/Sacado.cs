// Stand-in for Boleto.Net (see BoletoNet.csproj): the payer (sacado) and its address.
using System.Collections.Generic;

namespace BoletoNet
{
    public partial class Sacado
    {
        public Sacado()
        {
            Endereco = new Endereco();
            Instrucoes = new List<Instrucao>();
        }

        public Sacado(string cpfcnpj, string nome)
            : this()
        {
            CPFCNPJ = cpfcnpj;
            Nome = nome;
        }

        public string Nome { get; set; }
        public string CPFCNPJ { get; set; }
        public Endereco Endereco { get; set; }
        public IList<Instrucao> Instrucoes { get; set; }
    }

    public partial class Endereco
    {
        public string End { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string CEP { get; set; }
        public string UF { get; set; }
    }
}
