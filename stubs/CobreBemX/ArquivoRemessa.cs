// Stand-in for the CobreBemX COM component: the remittance file (arquivo de remessa) of an account.
// GravaArquivoRemessa writes every slip of DocumentosCobranca in FEBRABAN's fixed-width layouts:
// CNAB 240 (file header, lot header, segments P, Q and R per slip, lot trailer, file trailer) when
// the layout name has "240" in it, CNAB 400 (header, one type-1 detail per slip, trailer) for any
// other name (CNAB400, INTERCHANGE). The real component takes the bank, its layout variant and the
// payee's CNPJ from the licence file; none of that is known here, so the bank code is "000", the
// bank name and payee document are blank/zero, and no nosso número check digit is written. The
// callers patch those fields afterwards (CNABCUSTOM_<CED_ID> field map, CHANGEBANKCOD).
// Lines are 240/400 characters, ISO-8859-1 without accents, each ending with CR LF.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace CobreBemX
{
    internal class ArquivoRemessaClass : IArquivoRemessa
    {
        private const string Banco = "000";

        public string Diretorio { get; set; }
        public string Layout { get; set; }
        public string Arquivo { get; set; }
        public int Sequencia { get; set; }

        internal void Grava(ContaCorrente pConta)
        {
            List<string> lLinhas = (Layout ?? string.Empty).Contains("240") ? Cnab240(pConta) : Cnab400(pConta);
            File.WriteAllText(Path.Combine(Diretorio ?? string.Empty, Arquivo), string.Join("\r\n", lLinhas) + "\r\n", Encoding.GetEncoding("ISO-8859-1"));
        }

        private List<string> Cnab240(ContaCorrente pConta)
        {
            List<string> l = new List<string>();
            DateTime lAgora = DateTime.Now;
            string lConta = N(Parte(pConta.CodigoAgencia, 0), 5) + A(Parte(pConta.CodigoAgencia, 1), 1)
                + N(Parte(pConta.NumeroContaCorrente, 0), 12) + A(Parte(pConta.NumeroContaCorrente, 1), 1) + " ";

            l.Add(Linha(240, Banco, "0000", "0", A("", 9), "0", N("", 14), A(pConta.CodigoCedente, 20), lConta, A(pConta.NomeCedente, 30),
                A("", 30), A("", 10), "1", lAgora.ToString("ddMMyyyy"), lAgora.ToString("HHmmss"), N(Sequencia, 6), "084", "00000", A("", 69)));
            l.Add(Linha(240, Banco, "0001", "1", "R", "01", "  ", "042", " ", "0", N("", 15), A(pConta.CodigoCedente, 20), lConta,
                A(pConta.NomeCedente, 30), A("", 80), N(Sequencia, 8), lAgora.ToString("ddMMyyyy"), N("", 8), A("", 33)));

            int lRegistro = 0;
            double lTotal = 0;
            for (int i = 0; i < pConta.DocumentosCobranca.Count; i++)
            {
                IDocumentoCobranca d = pConta.DocumentosCobranca[i];
                string lOcorrencia = Ocorrencia(d);
                string lVencimento = Data(d.DataVencimento, "ddMMyyyy");
                lTotal += d.ValorDocumento;

                string lJuros = d.ValorJurosDiaAtraso > 0 ? "1" + lVencimento + V(d.ValorJurosDiaAtraso, 15)
                    : d.PercentualJurosDiaAtraso > 0 ? "2" + lVencimento + V(d.PercentualJurosDiaAtraso * 30, 15)
                    : "3" + N("", 23);
                l.Add(Linha(240, Banco, "0001", "3", N(++lRegistro, 5), "P", " ", lOcorrencia, lConta, A(d.NossoNumero, 20),
                    "1", "1", "1", "2", "2", A(d.NumeroDocumento, 15), lVencimento, V(d.ValorDocumento, 15), N("", 5), " ", "99", "N",
                    Data(d.DataDocumento, "ddMMyyyy"), lJuros, "0", N("", 53), A(d.NumeroDocumento, 25), "3", "00", "2", "000", "09", N("", 10), " "));

                l.Add(Linha(240, Banco, "0001", "3", N(++lRegistro, 5), "Q", " ", lOcorrencia, TipoInscricao(d.CPFSacado), N(d.CPFSacado, 15),
                    A(d.NomeSacado, 40), A(d.EnderecoSacado, 40), A(d.BairroSacado, 15), N(d.CepSacado, 8), A(d.CidadeSacado, 15),
                    A(d.EstadoSacado, 2), "0", N("", 15), A("", 40), "000", A("", 28)));

                string lMulta = d.ValorMultaAtraso > 0 ? "1" + lVencimento + V(d.ValorMultaAtraso, 15)
                    : d.PercentualMultaAtraso > 0 ? "2" + lVencimento + V(d.PercentualMultaAtraso, 15)
                    : "0" + N("", 23);
                l.Add(Linha(240, Banco, "0001", "3", N(++lRegistro, 5), "R", " ", lOcorrencia, "0", N("", 23), "0", N("", 23), lMulta,
                    A("", 110), N("", 16), " ", N("", 12), "  ", "0", A("", 9)));
            }

            l.Add(Linha(240, Banco, "0001", "5", A("", 9), N(lRegistro + 2, 6), N(pConta.DocumentosCobranca.Count, 6), V(lTotal, 17),
                N("", 69), A("", 125)));
            l.Add(Linha(240, Banco, "9999", "9", A("", 9), N(1, 6), N(l.Count + 1, 6), N("", 6), A("", 205)));
            return l;
        }

        private List<string> Cnab400(ContaCorrente pConta)
        {
            List<string> l = new List<string>();
            l.Add(Linha(400, "0", "1", "REMESSA", "01", A("COBRANCA", 15), A(pConta.CodigoCedente, 20), A(pConta.NomeCedente, 30),
                Banco, A("", 15), DateTime.Now.ToString("ddMMyy"), A("", 10), N(Sequencia, 7), A("", 277), N(1, 6)));

            string lEmpresa = "0" + N("", 3) + N(Parte(pConta.CodigoAgencia, 0), 5) + N(Parte(pConta.NumeroContaCorrente, 0), 7)
                + N(Parte(pConta.NumeroContaCorrente, 1), 1);
            for (int i = 0; i < pConta.DocumentosCobranca.Count; i++)
            {
                IDocumentoCobranca d = pConta.DocumentosCobranca[i];
                double lPercMulta = d.PercentualMultaAtraso > 0 ? d.PercentualMultaAtraso
                    : (d.ValorMultaAtraso > 0 && d.ValorDocumento > 0 ? d.ValorMultaAtraso * 100 / d.ValorDocumento : 0);
                double lJurosDia = d.ValorJurosDiaAtraso > 0 ? d.ValorJurosDiaAtraso : d.ValorDocumento * d.PercentualJurosDiaAtraso / 100;
                l.Add(Linha(400, "1", N("", 19), lEmpresa, A(d.NumeroDocumento, 25), N("", 3), lPercMulta > 0 ? "2" : "0", V(lPercMulta, 4),
                    N(d.NossoNumero, 12), N("", 10), "2", "N", A("", 10), " ", "2", "  ", Ocorrencia(d), A(d.NumeroDocumento, 10),
                    Data(d.DataVencimento, "ddMMyy"), V(d.ValorDocumento, 13), N("", 8), "99", "N", Data(d.DataDocumento, "ddMMyy"), "0000",
                    V(lJurosDia, 13), N("", 45), "0" + TipoInscricao(d.CPFSacado), N(d.CPFSacado, 14), A(d.NomeSacado, 40),
                    A(d.EnderecoSacado, 40), A("", 12), N(d.CepSacado, 8), A("", 60), N(l.Count + 1, 6)));
            }

            l.Add(Linha(400, "9", A("", 393), N(l.Count + 1, 6)));
            return l;
        }

        /// <summary>Joins the fields; a line of another width than the layout's is a fault here.</summary>
        private static string Linha(int pTamanho, params string[] pCampos)
        {
            string lLinha = string.Concat(pCampos);
            if (lLinha.Length != pTamanho)
                throw new InvalidOperationException(string.Format("CobreBemX: linha de remessa com {0} posições, esperado {1}.", lLinha.Length, pTamanho));
            return lLinha;
        }

        /// <summary>Digits right-aligned with zeros; longer numbers keep their last digits.</summary>
        private static string N(object pValor, int pTamanho)
        {
            string d = new string(Convert.ToString(pValor, CultureInfo.InvariantCulture).Where(char.IsDigit).ToArray()).PadLeft(pTamanho, '0');
            return d.Substring(d.Length - pTamanho);
        }

        /// <summary>Text upper-case without accents or line breaks, left-aligned with spaces, cut to the size.</summary>
        private static string A(string pTexto, int pTamanho)
        {
            string t = new string((pTexto ?? string.Empty).Normalize(NormalizationForm.FormD)
                .Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark).ToArray()).ToUpperInvariant();
            t = t.Replace('\r', ' ').Replace('\n', ' ');
            return t.Length > pTamanho ? t.Substring(0, pTamanho) : t.PadRight(pTamanho);
        }

        /// <summary>Amount in cents (two implied decimals).</summary>
        private static string V(double pValor, int pTamanho)
        {
            return N(Math.Round(pValor * 100, MidpointRounding.AwayFromZero).ToString("0", CultureInfo.InvariantCulture), pTamanho);
        }

        /// <summary>A dd/MM/yyyy date in the given format; zeros when empty.</summary>
        private static string Data(string pData, string pFormato)
        {
            DateTime lData;
            if (!DateTime.TryParseExact(pData, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out lData))
                return new string('0', pFormato.Length);
            return lData.ToString(pFormato, CultureInfo.InvariantCulture);
        }

        /// <summary>Part 0 (number) or 1 (check digit) of a value such as "01234-5".</summary>
        private static string Parte(string pValor, int pParte)
        {
            string[] lPartes = (pValor ?? string.Empty).Split('-');
            return lPartes.Length > pParte ? lPartes[pParte].Trim() : string.Empty;
        }

        private static string Ocorrencia(IDocumentoCobranca d)
        {
            return N(string.IsNullOrEmpty(d.AcaoCobrancaRemessa) ? "01" : d.AcaoCobrancaRemessa, 2);
        }

        /// <summary>1 for a CPF (11 digits or fewer), 2 for a CNPJ.</summary>
        private static string TipoInscricao(string pDocumento)
        {
            return N(pDocumento ?? "", 14).TrimStart('0').Length > 11 ? "2" : "1";
        }
    }
}
