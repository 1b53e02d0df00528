// Stand-in for the CobreBemX COM component: the account object and its slips, in managed code.
// It keeps what the callers fill in, numbers each new slip from ProximoNossoNumero within
// InicioNossoNumero..FimNossoNumero, and renders a slip as an HTML page from those values. No bank
// layout is known here (the real component takes it from the licence file), so the HTML carries
// the slip data and no bar code. GravaArquivoRemessa writes the slips as a CNAB 240 or 400
// remittance file (ArquivoRemessa.cs). The licence check stays: a licence path that does not exist reads
// back as null, and without a licence no slip is rendered.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;

namespace CobreBemX
{
    /// <summary>
    /// The account object. The interop assembly has ContaCorrente as the coclass interface with
    /// ContaCorrenteClass behind it; here ContaCorrente is the class itself, so that both
    /// `new ContaCorrente()` and `new ContaCorrenteClass()` work without COM.
    /// </summary>
    public class ContaCorrente : IContaCorrente
    {
        private string _ArquivoLicenca;
        private readonly PadroesBoletoClass _PadroesBoleto = new PadroesBoletoClass();
        private readonly DocumentosCobrancaClass _DocumentosCobranca;
        private readonly ArquivoRemessaClass _ArquivoRemessa = new ArquivoRemessaClass();

        public ContaCorrente()
        {
            _DocumentosCobranca = new DocumentosCobrancaClass(this);
        }

        public string ArquivoLicenca
        {
            get { return _ArquivoLicenca; }
            set { _ArquivoLicenca = (!string.IsNullOrEmpty(value) && File.Exists(value)) ? value : null; }
        }

        public string CodigoAgencia { get; set; }
        public string NumeroContaCorrente { get; set; }
        public string CodigoCedente { get; set; }
        public string NomeCedente { get; set; }
        public string LocalPagamento { get; set; }
        public string InicioNossoNumero { get; set; }
        public string FimNossoNumero { get; set; }
        public string ProximoNossoNumero { get; set; }
        public string OutroDadoConfiguracao1 { get; set; }
        public string OutroDadoConfiguracao2 { get; set; }

        public IPadroesBoleto PadroesBoleto { get { return _PadroesBoleto; } }
        public IDocumentosCobranca DocumentosCobranca { get { return _DocumentosCobranca; } }
        public bool NaoUsarFatorVencimento { get; set; }
        public IArquivoRemessa ArquivoRemessa { get { return _ArquivoRemessa; } }

        /// <summary>Writes Diretorio/Arquivo with every slip added so far, in the layout named by ArquivoRemessa.Layout. Needs the licence.</summary>
        public void GravaArquivoRemessa()
        {
            if (_ArquivoLicenca == null)
                throw new InvalidOperationException("CobreBemX: arquivo de licença não encontrado.");
            _ArquivoRemessa.Grava(this);
        }

        /// <summary>
        /// Gives the next "nosso número": ProximoNossoNumero plus one, zero padded to the width of
        /// FimNossoNumero, and advances ProximoNossoNumero. Empty when ProximoNossoNumero is not a
        /// number; an exception when the range up to FimNossoNumero is used up.
        /// </summary>
        internal string NextNossoNumero()
        {
            long lLast;
            if (!long.TryParse(ProximoNossoNumero, NumberStyles.Integer, CultureInfo.InvariantCulture, out lLast))
                return string.Empty;

            long lNext = lLast + 1;
            long lEnd;
            if (long.TryParse(FimNossoNumero, NumberStyles.Integer, CultureInfo.InvariantCulture, out lEnd) && lNext > lEnd)
                throw new InvalidOperationException("CobreBemX: faixa de nosso número esgotada (" + FimNossoNumero + ").");

            ProximoNossoNumero = lNext.ToString(CultureInfo.InvariantCulture);
            return ProximoNossoNumero.PadLeft(FimNossoNumero == null ? 0 : FimNossoNumero.Length, '0');
        }

        public string get_GeraHTMLBoleto(int Index)
        {
            if (_ArquivoLicenca == null)
                throw new InvalidOperationException("CobreBemX: arquivo de licença não encontrado.");
            if (Index < 0 || Index >= _DocumentosCobranca.Count)
                throw new ArgumentOutOfRangeException("Index");

            IDocumentoCobranca lDoc = _DocumentosCobranca[Index];
            IPadroesBoleto lDocPad = lDoc.PadroesBoleto;
            CultureInfo lBr = new CultureInfo("pt-BR");

            StringBuilder lHtml = new StringBuilder();
            lHtml.Append("<html><head><meta charset=\"utf-8\"/><title>Boleto ").Append(Enc(lDoc.NumeroDocumento)).Append("</title></head><body>");
            lHtml.Append("<table class=\"boleto\" border=\"1\" cellspacing=\"0\" cellpadding=\"3\">");

            if (!string.IsNullOrEmpty(_PadroesBoleto.PadroesBoletoEmail.URLLogotipo))
                lHtml.Append("<tr><td colspan=\"2\"><img src=\"").Append(Enc(_PadroesBoleto.PadroesBoletoEmail.URLLogotipo)).Append("\" alt=\"\"/></td></tr>");

            Row(lHtml, "Local de pagamento", LocalPagamento);
            Row(lHtml, "Cedente", First(NomeCedente, First(lDocPad.IdentificacaoCedente, _PadroesBoleto.IdentificacaoCedente)));
            Row(lHtml, "Agência / Código do cedente", CodigoAgencia + " / " + CodigoCedente);
            Row(lHtml, "Conta corrente", NumeroContaCorrente);
            Row(lHtml, "Nosso número", lDoc.NossoNumero);
            Row(lHtml, "Número do documento", lDoc.NumeroDocumento);
            Row(lHtml, "Data do documento", lDoc.DataDocumento);
            Row(lHtml, "Vencimento", string.IsNullOrEmpty(lDoc.DataVencimento) ? "Contra apresentação" : lDoc.DataVencimento);
            if (lDoc.NumeroParcelaCarnet > 0)
                Row(lHtml, "Parcela", lDoc.NumeroParcelaCarnet.ToString(CultureInfo.InvariantCulture));
            Row(lHtml, "Valor do documento", lDoc.ValorDocumento.ToString("N2", lBr));

            StringBuilder lInstr = new StringBuilder(First(lDocPad.InstrucoesCaixa, _PadroesBoleto.InstrucoesCaixa));
            if (lDoc.ValorMultaAtraso > 0) Line(lInstr, "Multa por atraso: R$ " + lDoc.ValorMultaAtraso.ToString("N2", lBr));
            if (lDoc.PercentualMultaAtraso > 0) Line(lInstr, "Multa por atraso: " + lDoc.PercentualMultaAtraso.ToString("N2", lBr) + "%");
            if (lDoc.ValorJurosDiaAtraso > 0) Line(lInstr, "Juros por dia de atraso: R$ " + lDoc.ValorJurosDiaAtraso.ToString("N2", lBr));
            if (lDoc.PercentualJurosDiaAtraso > 0) Line(lInstr, "Juros por dia de atraso: " + lDoc.PercentualJurosDiaAtraso.ToString("N2", lBr) + "%");
            Row(lHtml, "Instruções", lInstr.ToString());

            Row(lHtml, "Sacado", lDoc.NomeSacado + " - CPF/CNPJ: " + lDoc.CPFSacado);
            Row(lHtml, "Endereço", lDoc.EnderecoSacado + " - " + lDoc.BairroSacado + " - " + lDoc.CidadeSacado + "/" + lDoc.EstadoSacado + " - CEP: " + lDoc.CepSacado);
            Row(lHtml, "Demonstrativo", First(lDocPad.Demonstrativo, _PadroesBoleto.Demonstrativo));

            lHtml.Append("</table></body></html>");
            return lHtml.ToString();
        }

        private static string First(string pValue, string pOther)
        {
            return string.IsNullOrEmpty(pValue) ? (pOther ?? string.Empty) : pValue;
        }

        private static void Line(StringBuilder pText, string pLine)
        {
            if (pText.Length > 0) pText.Append('\n');
            pText.Append(pLine);
        }

        private static string Enc(string pText)
        {
            return WebUtility.HtmlEncode(pText ?? string.Empty).Replace("\r\n", "<br/>").Replace("\n", "<br/>");
        }

        private static void Row(StringBuilder pHtml, string pLabel, string pValue)
        {
            pHtml.Append("<tr><th align=\"left\">").Append(Enc(pLabel)).Append("</th><td>").Append(Enc(pValue)).Append("</td></tr>");
        }
    }

    /// <summary>The class name callers create (new ContaCorrenteClass()).</summary>
    public class ContaCorrenteClass : ContaCorrente
    {
    }

    internal class DocumentosCobrancaClass : IDocumentosCobranca
    {
        private readonly ContaCorrente _Conta;
        private readonly List<IDocumentoCobranca> _Documentos = new List<IDocumentoCobranca>();

        internal DocumentosCobrancaClass(ContaCorrente pConta)
        {
            _Conta = pConta;
        }

        public IDocumentoCobranca Add
        {
            get
            {
                DocumentoCobrancaClass lDoc = new DocumentoCobrancaClass();
                lDoc.NossoNumero = _Conta.NextNossoNumero();
                _Documentos.Add(lDoc);
                return lDoc;
            }
        }

        public int Count { get { return _Documentos.Count; } }

        public IDocumentoCobranca this[int Index] { get { return _Documentos[Index]; } }
    }

    internal class DocumentoCobrancaClass : IDocumentoCobranca
    {
        private readonly PadroesBoletoClass _PadroesBoleto = new PadroesBoletoClass();

        public string NomeSacado { get; set; }
        public string CPFSacado { get; set; }
        public string EnderecoSacado { get; set; }
        public string BairroSacado { get; set; }
        public string CidadeSacado { get; set; }
        public string EstadoSacado { get; set; }
        public string CepSacado { get; set; }
        public string DataDocumento { get; set; }
        public string DataVencimento { get; set; }
        public string NumeroDocumento { get; set; }
        public string NossoNumero { get; set; }
        public double ValorDocumento { get; set; }
        public double PercentualJurosDiaAtraso { get; set; }
        public double ValorJurosDiaAtraso { get; set; }
        public double PercentualMultaAtraso { get; set; }
        public double ValorMultaAtraso { get; set; }
        public int NumeroParcelaCarnet { get; set; }
        public string AcaoCobrancaRemessa { get; set; }
        public IPadroesBoleto PadroesBoleto { get { return _PadroesBoleto; } }
    }

    internal class PadroesBoletoClass : IPadroesBoleto
    {
        private readonly PadroesBoletoEmailClass _PadroesBoletoEmail = new PadroesBoletoEmailClass();

        public string Demonstrativo { get; set; }
        public string InstrucoesCaixa { get; set; }
        public string IdentificacaoCedente { get; set; }
        public IPadroesBoletoEmail PadroesBoletoEmail { get { return _PadroesBoletoEmail; } }
    }

    internal class PadroesBoletoEmailClass : IPadroesBoletoEmail
    {
        public string URLLogotipo { get; set; }
        public string URLImagensCodigoBarras { get; set; }
    }
}
