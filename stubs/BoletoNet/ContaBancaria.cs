// Stand-in for Boleto.Net (see BoletoNet.csproj): the payee's bank account.
namespace BoletoNet
{
    public partial class ContaBancaria
    {
        public string Agencia { get; set; }
        public string DigitoAgencia { get; set; }
        public string Conta { get; set; }
        public string DigitoConta { get; set; }
    }
}
