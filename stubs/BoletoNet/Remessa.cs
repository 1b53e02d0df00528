// Stand-in for Boleto.Net (see BoletoNet.csproj): remittance data of one slip.
namespace BoletoNet
{
    public partial class Remessa
    {
        /// <summary>Two-digit occurrence code of the slip in the remittance file (01 entry, 02 cancellation, 06 due-date change...).</summary>
        public string CodigoOcorrencia { get; set; }
    }

    /// <summary>Kind of document of a slip, by the bank's code for it.</summary>
    public partial class EspecieDocumento
    {
        public EspecieDocumento(int codigoBanco, string codigo)
        {
            CodigoBanco = codigoBanco;
            Codigo = codigo;
        }

        public int CodigoBanco { get; private set; }
        public string Codigo { get; private set; }
    }

    public static partial class BancoFactory
    {
        public static IBanco InstanciaBanco(int codigoBanco)
        {
            return new Banco(codigoBanco);
        }
    }
}
