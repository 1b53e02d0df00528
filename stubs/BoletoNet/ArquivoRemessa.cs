// Stand-in for Boleto.Net (see BoletoNet.csproj): writes a bank remittance file (CNAB 400 or 240).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace BoletoNet
{
    /// <summary>
    /// Remittance file of slips in FEBRABAN's fixed-width layouts: CNAB 240 when the layout name
    /// has "240" in it, CNAB 400 otherwise. Positions follow the common (Bradesco-style) CNAB 400
    /// and the FEBRABAN CNAB 240 segments P and Q; the banks' own variants are not reproduced.
    /// Lines end with CR LF; the stream is closed when written, as Boleto.Net's writer closes it.
    /// </summary>
    public partial class ArquivoRemessa
    {
        public ArquivoRemessa(string layout)
        {
            Layout = layout ?? string.Empty;
        }

        public string Layout { get; private set; }
        /// <summary>"1" when the credit of each slip is split among partner payees (CedId1..4).</summary>
        public string Partilhado { get; set; }

        /// <summary>
        /// Writes the file for boletos to stream. numeroArquivoRemessa is the file's sequence
        /// number for this payee; gerarTrailerDetalhes puts the slip count and total amount in the
        /// file trailer.
        /// </summary>
        public void GerarArquivoRemessa(string numeroConvenio, IBanco banco, Cedente cedente, Boletos boletos, Stream arquivo, int numeroArquivoRemessa, bool gerarTrailerDetalhes)
        {
            if (banco == null) throw new ArgumentNullException("banco");
            if (cedente == null || cedente.ContaBancaria == null) throw new ArgumentException("Cedente ou conta bancária não informados.");
            if (boletos == null) throw new ArgumentNullException("boletos");
            foreach (Boleto b in boletos)
                if (string.IsNullOrEmpty(b.NossoNumero)) throw new ArgumentException("Boleto sem nosso número.");

            // The layout is picked from the name, and every line is built here; banco supplies
            // only Codigo and Nome. In Boleto.Net the bank's IBanco implementation writes each
            // header, detail and trailer line, so bank-specific positions come out differently.
            List<string> linhas = Layout.Contains("240")
                ? Cnab240(numeroConvenio, banco, cedente, boletos, numeroArquivoRemessa, gerarTrailerDetalhes)
                : Cnab400(numeroConvenio, banco, cedente, boletos, numeroArquivoRemessa, gerarTrailerDetalhes);

            byte[] bytes = Encoding.GetEncoding("ISO-8859-1").GetBytes(string.Join("\r\n", linhas) + "\r\n");
            arquivo.Write(bytes, 0, bytes.Length);
            arquivo.Close();
        }

        private List<string> Cnab400(string convenio, IBanco banco, Cedente cedente, Boletos boletos, int sequencia, bool trailerDetalhes)
        {
            List<string> l = new List<string>();
            DateTime hoje = DateTime.Today;
            l.Add(Linha(400, "0", "1", "REMESSA", "01", A("COBRANCA", 15), N(convenio, 20), A(cedente.Nome, 30),
                N(banco.Codigo, 3), A(banco.Nome, 15), hoje.ToString("ddMMyy"), A("", 8), "MX", N(sequencia, 7), A("", 277), N(l.Count + 1, 6)));
            decimal total = 0;
            foreach (Boleto b in boletos)
            {
                bool rateio = Partilhado == "1";
                string carteira = string.IsNullOrEmpty(b.Carteira) ? cedente.Carteira : b.Carteira;
                decimal percMulta = b.PercMulta > 0 ? b.PercMulta : (b.ValorMulta > 0 && b.ValorBoleto > 0 ? b.ValorMulta * 100 / b.ValorBoleto : 0);
                decimal jurosDia = b.JurosMora > 0 ? b.JurosMora : b.ValorBoleto * b.PercJurosMora / 100;
                total += b.ValorBoleto;
                l.Add(Linha(400, "1", N(0, 19),
                    "0" + N(carteira, 3) + N(cedente.ContaBancaria.Agencia, 5) + N(cedente.ContaBancaria.Conta, 7) + N(cedente.ContaBancaria.DigitoConta, 1),
                    A(b.NumeroDocumento, 25), N(0, 3), percMulta > 0 ? "2" : "0", V(percMulta, 4), N(b.NossoNumero, 11), DigitoNossoNumero(carteira, b.NossoNumero),
                    N(0, 10), b.ApenasRegistrar ? "2" : "1", b.DebitoAutomatico ? "S" : "N", A("", 10), rateio ? "R" : " ", "2", A("", 2), Ocorrencia(b), A(b.NumeroDocumento, 10), Data(b.DataVencimento),
                    V(b.ValorBoleto, 13), N(0, 3), N(0, 5), N(b.EspecieDocumento == null ? "" : b.EspecieDocumento.Codigo, 2), b.Aceite == "A" ? "A" : "N",
                    Data(b.DataDocumento), "00", "00", V(jurosDia, 13), N(0, 6), N(0, 13), N(0, 13), N(0, 13),
                    TipoInscricao(b.Sacado), N(b.Sacado == null ? "" : b.Sacado.CPFCNPJ, 14), A(b.Sacado == null ? "" : b.Sacado.Nome, 40),
                    A(Endereco(b.Sacado), 40), A(Instrucao(b, 0), 12), N(b.Sacado == null ? "" : b.Sacado.Endereco.CEP, 8), A(Instrucao(b, 1), 60), N(l.Count + 1, 6)));
                if (rateio)
                    l.Add(Linha(400, "3", A(b.CedId1, 20), V(b.ValorCedId1, 13), A(b.CedId2, 20), V(b.ValorCedId2, 13),
                        A(b.CedId3, 20), V(b.ValorCedId3, 13), A(b.CedId4, 20), V(b.ValorCedId4, 13), A("", 261), N(l.Count + 1, 6)));
            }
            l.Add(trailerDetalhes
                ? Linha(400, "9", N(boletos.Count, 6), V(total, 13), A("", 374), N(l.Count + 1, 6))
                : Linha(400, "9", A("", 393), N(l.Count + 1, 6)));
            return l;
        }

        private List<string> Cnab240(string convenio, IBanco banco, Cedente cedente, Boletos boletos, int sequencia, bool trailerDetalhes)
        {
            List<string> l = new List<string>();
            DateTime agora = DateTime.Now;
            ContaBancaria c = cedente.ContaBancaria;
            string banco3 = N(banco.Codigo, 3);
            string empresa = TipoInscricao(cedente.CPFCNPJ) + N(cedente.CPFCNPJ, 14) + A(convenio, 20)
                + N(c.Agencia, 5) + A(c.DigitoAgencia, 1) + N(c.Conta, 12) + A(c.DigitoConta, 1) + " ";
            l.Add(Linha(240, banco3, "0000", "0", A("", 9), empresa, A(cedente.Nome, 30), A(banco.Nome, 30), A("", 10), "1",
                agora.ToString("ddMMyyyy"), agora.ToString("HHmmss"), N(sequencia, 6), "084", "00000", A("", 20), A(cedente.CodigoTransmissao, 20), A("", 29)));
            l.Add(Linha(240, banco3, "0001", "1", "R", "01", "  ", "042", " ", empresa.Substring(0, 1) + N(cedente.CPFCNPJ, 15).Substring(0, 15),
                A(convenio, 20), N(c.Agencia, 5), A(c.DigitoAgencia, 1), N(c.Conta, 12), A(c.DigitoConta, 1), " ", A(cedente.Nome, 30),
                A("", 40), A("", 40), N(sequencia, 8), agora.ToString("ddMMyyyy"), N(0, 8), A("", 33)));
            int registro = 0;
            decimal total = 0;
            foreach (Boleto b in boletos)
            {
                string carteira = string.IsNullOrEmpty(b.Carteira) ? cedente.Carteira : b.Carteira;
                total += b.ValorBoleto;
                l.Add(Linha(240, banco3, "0001", "3", N(++registro, 5), "P", " ", Ocorrencia(b), N(c.Agencia, 5), A(c.DigitoAgencia, 1),
                    N(c.Conta, 12), A(c.DigitoConta, 1), " ", A(N(b.NossoNumero, 11) + DigitoNossoNumero(carteira, b.NossoNumero), 20), N(carteira, 1),
                    "1", "1", "2", "2", A(b.NumeroDocumento, 15), Data8(b.DataVencimento), V(b.ValorBoleto, 15), N(0, 5), " ",
                    N(b.EspecieDocumento == null ? "" : b.EspecieDocumento.Codigo, 2), b.Aceite == "A" ? "A" : "N", Data8(b.DataDocumento),
                    b.JurosMora > 0 ? "1" : b.PercJurosMora > 0 ? "2" : "3", Data8(b.DataVencimento),
                    V(b.JurosMora > 0 ? b.JurosMora : b.PercJurosMora * 30, 15), "0", N(0, 8), N(0, 15), N(0, 15), N(0, 15),
                    A(b.NumeroDocumento, 25), "3", "00", "1", "000", "09", N(0, 10), " "));
                Sacado s = b.Sacado ?? new Sacado();
                l.Add(Linha(240, banco3, "0001", "3", N(++registro, 5), "Q", " ", Ocorrencia(b), TipoInscricao(s.CPFCNPJ), N(s.CPFCNPJ, 15),
                    A(s.Nome, 40), A(s.Endereco.End, 40), A(s.Endereco.Bairro, 15), N(s.Endereco.CEP, 8), A(s.Endereco.Cidade, 15),
                    A(s.Endereco.UF, 2), "0", N(0, 15), A("", 40), "000", A("", 20), A("", 8)));
            }
            l.Add(Linha(240, banco3, "0001", "5", A("", 9), N(registro + 2, 6),
                trailerDetalhes ? N(boletos.Count, 6) + V(total, 17) : N(0, 23), N(0, 23), N(0, 23), N(0, 23), A("", 8), A("", 117)));
            l.Add(Linha(240, banco3, "9999", "9", A("", 9), N(1, 6), N(l.Count + 1, 6), N(0, 6), A("", 205)));
            return l;
        }

        /// <summary>Joins the fields; a line of another width than the layout's is a fault here.</summary>
        private static string Linha(int tamanho, params string[] campos)
        {
            string linha = string.Concat(campos);
            if (linha.Length != tamanho)
                throw new InvalidOperationException(string.Format("Linha de remessa com {0} posições, esperado {1}.", linha.Length, tamanho));
            return linha;
        }

        /// <summary>Digits right-aligned with zeros; longer numbers keep their last digits.</summary>
        private static string N(object valor, int tamanho)
        {
            string d = new string(Convert.ToString(valor, CultureInfo.InvariantCulture).Where(char.IsDigit).ToArray()).PadLeft(tamanho, '0');
            return d.Substring(d.Length - tamanho);
        }

        /// <summary>Text upper-case without accents, left-aligned with spaces, cut to the size.</summary>
        private static string A(string texto, int tamanho)
        {
            string t = new string((texto ?? string.Empty).Normalize(NormalizationForm.FormD)
                .Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark).ToArray()).ToUpperInvariant();
            t = t.Replace('\r', ' ').Replace('\n', ' ');
            return t.Length > tamanho ? t.Substring(0, tamanho) : t.PadRight(tamanho);
        }

        /// <summary>Amount in cents (two implied decimals).</summary>
        private static string V(decimal valor, int tamanho)
        {
            return N(decimal.Round(valor * 100, 0).ToString("0", CultureInfo.InvariantCulture), tamanho);
        }

        private static string Data(DateTime data)
        {
            return data == DateTime.MinValue ? "000000" : data.ToString("ddMMyy");
        }

        private static string Data8(DateTime data)
        {
            return data == DateTime.MinValue ? "00000000" : data.ToString("ddMMyyyy");
        }

        private static string Ocorrencia(Boleto b)
        {
            return N(b.Remessa == null || string.IsNullOrEmpty(b.Remessa.CodigoOcorrencia) ? "01" : b.Remessa.CodigoOcorrencia, 2);
        }

        private static string TipoInscricao(Sacado s)
        {
            return "0" + TipoInscricao(s == null ? null : s.CPFCNPJ);
        }

        /// <summary>1 for a CPF (11 digits or fewer), 2 for a CNPJ.</summary>
        private static string TipoInscricao(string documento)
        {
            return N(documento ?? "", 14).TrimStart('0').Length > 11 ? "2" : "1";
        }

        private static string Endereco(Sacado s)
        {
            return s == null || s.Endereco == null ? "" : s.Endereco.End;
        }

        /// <summary>Text of the payer's n-th instruction, or empty.</summary>
        private static string Instrucao(Boleto b, int n)
        {
            if (b.Sacado == null || b.Sacado.Instrucoes == null || b.Sacado.Instrucoes.Count <= n)
                return "";
            return b.Sacado.Instrucoes[n].Descricao;
        }

        /// <summary>Check digit of wallet + our number, module 11 with weights 2 to 7 ("P" for remainder 1).</summary>
        private static string DigitoNossoNumero(string carteira, string nossoNumero)
        {
            string numero = N(carteira, 2) + N(nossoNumero, 11);
            int soma = 0, peso = 2;
            for (int i = numero.Length - 1; i >= 0; i--)
            {
                soma += (numero[i] - '0') * peso;
                peso = peso == 7 ? 2 : peso + 1;
            }
            int resto = soma % 11;
            return resto == 0 ? "0" : resto == 1 ? "P" : (11 - resto).ToString();
        }
    }
}
