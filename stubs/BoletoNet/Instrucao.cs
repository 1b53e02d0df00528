// Stand-in for Boleto.Net (see BoletoNet.csproj): one instruction text printed on the slip.
namespace BoletoNet
{
    public partial class Instrucao
    {
        public Instrucao(int codigoBanco)
        {
            CodigoBanco = codigoBanco;
        }

        public int CodigoBanco { get; private set; }
        public string Descricao { get; set; }
    }
}
