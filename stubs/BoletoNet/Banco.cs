// Stand-in for Boleto.Net (see BoletoNet.csproj): the bank of a slip.
namespace BoletoNet
{
    /// <summary>Bank of a slip, by its FEBRABAN code.</summary>
    public partial interface IBanco
    {
        int Codigo { get; }
        string Digito { get; }
        string Nome { get; }
    }

    /// <summary>Bank by FEBRABAN code; the check digit is the module-11 digit of the 3-digit code.</summary>
    public partial class Banco : IBanco
    {
        public Banco(int codigo)
        {
            Codigo = codigo;
        }

        public int Codigo { get; private set; }

        public string Digito
        {
            get { return Modulo.Modulo11Digito(Codigo.ToString("000")); }
        }

        public string Nome
        {
            get { return Codigo.ToString("000") + "-" + Digito; }
        }
    }
}
