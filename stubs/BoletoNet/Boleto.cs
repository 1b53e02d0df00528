// Stand-in for Boleto.Net (see BoletoNet.csproj): the slip, its FEBRABAN bar code and typeable line.
using System;
using System.Linq;

namespace BoletoNet
{
    public partial class Boleto
    {
        /// <summary>Base date of the due-date factor (FEBRABAN): factor 1000 is 03/07/2000.</summary>
        private static readonly DateTime DataBaseFator = new DateTime(1997, 10, 7);

        public IBanco Banco { get; set; }
        public Cedente Cedente { get; set; }
        public Sacado Sacado { get; set; }
        public string Especie { get; set; }
        public string LocalPagamento { get; set; }
        public string NossoNumero { get; set; }
        public string Carteira { get; set; }
        public string NumeroDocumento { get; set; }
        public DateTime DataDocumento { get; set; }
        /// <summary>Left at DateTime.MinValue, the slip has no due date (factor 0000).</summary>
        public DateTime DataVencimento { get; set; }
        public decimal ValorBoleto { get; set; }
        public decimal PercJurosMora { get; set; }
        public decimal JurosMora { get; set; }
        public decimal PercMulta { get; set; }
        public decimal ValorMulta { get; set; }
        public int NumeroParcela { get; set; }

        /// <summary>44-digit bar code, set by Valida.</summary>
        public string CodigoBarra { get; private set; }
        /// <summary>47-digit typeable line, formatted, set by Valida.</summary>
        public string LinhaDigitavel { get; private set; }

        /// <summary>
        /// Checks the slip has what the bar code needs and computes the bar code and typeable line;
        /// throws when it lacks them. The free field (positions 20-44) is laid out as agency (4),
        /// wallet (2), our number (11), account (7), zero: the banks' own free-field variants are
        /// not reproduced.
        /// </summary>
        public void Valida()
        {
            if (Banco == null)
                throw new Exception("Banco não informado.");
            if (Cedente == null || Cedente.ContaBancaria == null)
                throw new Exception("Cedente ou conta bancária não informados.");
            if (string.IsNullOrEmpty(NossoNumero))
                throw new Exception("Nosso número não informado.");
            if (ValorBoleto < 0)
                throw new Exception("Valor do boleto inválido.");

            string campoLivre = Numero(Cedente.ContaBancaria.Agencia, 4)
                              + Numero(string.IsNullOrEmpty(Carteira) ? Cedente.Carteira : Carteira, 2)
                              + Numero(NossoNumero, 11)
                              + Numero(Cedente.ContaBancaria.Conta, 7)
                              + "0";
            string semDigito = Banco.Codigo.ToString("000") + "9" + FatorVencimento() + Valor() + campoLivre;
            int dv = Modulo.DigitoCodigoBarras(semDigito);
            CodigoBarra = semDigito.Substring(0, 4) + dv + semDigito.Substring(4);

            string campo1 = CodigoBarra.Substring(0, 4) + CodigoBarra.Substring(19, 5);
            string campo2 = CodigoBarra.Substring(24, 10);
            string campo3 = CodigoBarra.Substring(34, 10);
            campo1 += Modulo.Modulo10(campo1);
            campo2 += Modulo.Modulo10(campo2);
            campo3 += Modulo.Modulo10(campo3);
            LinhaDigitavel = campo1.Substring(0, 5) + "." + campo1.Substring(5) + " "
                           + campo2.Substring(0, 5) + "." + campo2.Substring(5) + " "
                           + campo3.Substring(0, 5) + "." + campo3.Substring(5) + " "
                           + CodigoBarra.Substring(4, 1) + " "
                           + CodigoBarra.Substring(5, 14);
        }

        /// <summary>Days from 07/10/1997 to the due date; after 9999 the count restarts at 1000.</summary>
        private string FatorVencimento()
        {
            if (DataVencimento == DateTime.MinValue)
                return "0000";
            int dias = (DataVencimento.Date - DataBaseFator).Days;
            while (dias > 9999)
                dias -= 9000;
            if (dias < 1000)
                throw new Exception("Data de vencimento inválida.");
            return dias.ToString("0000");
        }

        private string Valor()
        {
            return decimal.Round(ValorBoleto * 100, 0).ToString("0").PadLeft(10, '0');
        }

        /// <summary>The digits of pTexto, right-aligned in pTamanho digits; longer numbers keep their last digits.</summary>
        private static string Numero(string pTexto, int pTamanho)
        {
            string digitos = new string((pTexto ?? string.Empty).Where(char.IsDigit).ToArray()).PadLeft(pTamanho, '0');
            return digitos.Substring(digitos.Length - pTamanho);
        }
    }
}
