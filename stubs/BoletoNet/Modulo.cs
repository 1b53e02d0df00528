// Stand-in for Boleto.Net (see BoletoNet.csproj): FEBRABAN check digits.
namespace BoletoNet
{
    public static class Modulo
    {
        /// <summary>Module 10 (weights 2,1 from the right, digits of each product added).</summary>
        public static int Modulo10(string numero)
        {
            int soma = 0, peso = 2;
            for (int i = numero.Length - 1; i >= 0; i--)
            {
                int produto = (numero[i] - '0') * peso;
                soma += produto / 10 + produto % 10;
                peso = peso == 2 ? 1 : 2;
            }
            return (10 - soma % 10) % 10;
        }

        /// <summary>Module 11 with weights 2..9 from the right; returns the remainder's complement (11 - sum % 11).</summary>
        public static int Modulo11(string numero)
        {
            int soma = 0, peso = 2;
            for (int i = numero.Length - 1; i >= 0; i--)
            {
                soma += (numero[i] - '0') * peso;
                peso = peso == 9 ? 2 : peso + 1;
            }
            return 11 - soma % 11;
        }

        /// <summary>Digit of a bank code or account: 10 gives "X", 11 gives "0".</summary>
        public static string Modulo11Digito(string numero)
        {
            int dv = Modulo11(numero);
            return dv == 11 ? "0" : dv == 10 ? "X" : dv.ToString();
        }

        /// <summary>General digit of the 44-digit bar code: 0, 10 and 11 give 1.</summary>
        public static int DigitoCodigoBarras(string numero)
        {
            int dv = Modulo11(numero);
            return (dv == 0 || dv == 10 || dv == 11) ? 1 : dv;
        }
    }
}
