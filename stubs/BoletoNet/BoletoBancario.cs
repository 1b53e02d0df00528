// Stand-in for Boleto.Net (see BoletoNet.csproj): renders a slip as a PDF page.
using System;
using System.Globalization;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace BoletoNet
{
    public partial class BoletoBancario
    {
        private short _codigoBanco;

        /// <summary>Setting the bank code gives Banco the bank of that code.</summary>
        public short CodigoBanco
        {
            get { return _codigoBanco; }
            set
            {
                _codigoBanco = value;
                Banco = new Banco(value);
            }
        }

        public IBanco Banco { get; private set; }
        public Boleto Boleto { get; set; }
        /// <summary>When set, the interest/penalty lines the slip would write are left out; the cedente's and sacado's instructions are printed either way.</summary>
        public bool OcultarInstrucoes { get; set; }

        /// <summary>
        /// One A4 page with the slip's fields, the typeable line and the interleaved 2 of 5 bar
        /// code. Computes the codes (Boleto.Valida) when they are not there yet. The logo and
        /// bar-image URLs of Boleto.Net's web rendering are not used by the PDF.
        /// </summary>
        public byte[] MontaBytesPDF(bool convertLinhaDigitavelToImage, string urlImagemLogo, string urlImagemBarra)
        {
            if (Boleto == null)
                throw new InvalidOperationException("Boleto não informado.");
            if (Boleto.Banco == null)
                Boleto.Banco = Banco;
            if (Boleto.CodigoBarra == null)
                Boleto.Valida();

            CultureInfo ptBR = new CultureInfo("pt-BR");
            Font rotulo = new Font(Font.HELVETICA, 6);
            Font texto = new Font(Font.HELVETICA, 9);
            Font linha = new Font(Font.HELVETICA, 11, Font.BOLD);

            using (MemoryStream ms = new MemoryStream())
            {
                Document doc = new Document(PageSize.A4, 30, 30, 30, 30);
                PdfWriter writer = PdfWriter.GetInstance(doc, ms);
                doc.Open();

                PdfPTable cab = new PdfPTable(new float[] { 1f, 4f });
                cab.WidthPercentage = 100;
                cab.AddCell(new PdfPCell(new Phrase(Boleto.Banco.Nome, linha)));
                // The convertLinhaDigitavelToImage argument is ignored in this stub, which always
                // writes the typeable line as text. Boleto.Net draws that line as an image when
                // the flag is true.
                cab.AddCell(new PdfPCell(new Phrase(Boleto.LinhaDigitavel, linha)) { HorizontalAlignment = Element.ALIGN_RIGHT });
                doc.Add(cab);

                PdfPTable t = new PdfPTable(new float[] { 3f, 1f });
                t.WidthPercentage = 100;
                Campo(t, "Local de pagamento", Boleto.LocalPagamento, rotulo, texto);
                Campo(t, "Vencimento", Boleto.DataVencimento == DateTime.MinValue ? "Contra apresentação" : Boleto.DataVencimento.ToString("dd/MM/yyyy"), rotulo, texto);
                Campo(t, "Cedente", Boleto.Cedente.Nome + " - " + Boleto.Cedente.CPFCNPJ, rotulo, texto);
                Campo(t, "Agência / Código do cedente", Conta(Boleto.Cedente) + " / " + Boleto.Cedente.Codigo, rotulo, texto);
                Campo(t, "Data do documento / Nº do documento / Espécie", Boleto.DataDocumento.ToString("dd/MM/yyyy") + " / " + Boleto.NumeroDocumento + " / " + Boleto.Especie, rotulo, texto);
                Campo(t, "Nosso número", Boleto.NossoNumero, rotulo, texto);
                Campo(t, "Carteira" + (Boleto.NumeroParcela > 0 ? " / Parcela" : string.Empty), Boleto.Carteira + (Boleto.NumeroParcela > 0 ? " / " + Boleto.NumeroParcela : string.Empty), rotulo, texto);
                Campo(t, "(=) Valor do documento", Boleto.ValorBoleto.ToString("N2", ptBR), rotulo, texto);

                PdfPCell instrucoes = new PdfPCell();
                instrucoes.Colspan = 2;
                instrucoes.AddElement(new Phrase("Instruções", rotulo));
                if (!OcultarInstrucoes)
                {
                    if (Boleto.PercMulta > 0 || Boleto.ValorMulta > 0)
                        instrucoes.AddElement(new Phrase("Após o vencimento cobrar multa de " + (Boleto.PercMulta > 0 ? Boleto.PercMulta.ToString("N2", ptBR) + "%" : "R$ " + Boleto.ValorMulta.ToString("N2", ptBR)), texto));
                    if (Boleto.PercJurosMora > 0 || Boleto.JurosMora > 0)
                        instrucoes.AddElement(new Phrase("Após o vencimento cobrar juros de " + (Boleto.PercJurosMora > 0 ? Boleto.PercJurosMora.ToString("N2", ptBR) + "% ao dia" : "R$ " + Boleto.JurosMora.ToString("N2", ptBR) + " ao dia"), texto));
                }
                foreach (Instrucao i in Boleto.Cedente.Instrucoes)
                    instrucoes.AddElement(new Phrase(i.Descricao, texto));
                if (Boleto.Sacado != null)
                    foreach (Instrucao i in Boleto.Sacado.Instrucoes)
                        instrucoes.AddElement(new Phrase(i.Descricao, texto));
                t.AddCell(instrucoes);

                PdfPCell sacado = new PdfPCell();
                sacado.Colspan = 2;
                sacado.AddElement(new Phrase("Sacado", rotulo));
                if (Boleto.Sacado != null)
                {
                    sacado.AddElement(new Phrase(Boleto.Sacado.Nome + " - " + Boleto.Sacado.CPFCNPJ, texto));
                    Endereco e = Boleto.Sacado.Endereco;
                    if (e != null && !string.IsNullOrEmpty(e.End))
                        sacado.AddElement(new Phrase(e.End + " - " + e.Bairro + " - " + e.Cidade + "/" + e.UF + " - CEP " + e.CEP, texto));
                }
                t.AddCell(sacado);
                doc.Add(t);

                BarcodeInter25 barras = new BarcodeInter25();
                barras.Code = Boleto.CodigoBarra;
                barras.GenerateChecksum = false;
                barras.Font = null;
                barras.BarHeight = 36;
                Image imagem = barras.CreateImageWithBarcode(writer.DirectContent, null, null);
                doc.Add(imagem);

                doc.Close();
                return ms.ToArray();
            }
        }

        private static void Campo(PdfPTable pTabela, string pRotulo, string pValor, Font pFonteRotulo, Font pFonteValor)
        {
            PdfPCell c = new PdfPCell();
            c.AddElement(new Phrase(pRotulo, pFonteRotulo));
            c.AddElement(new Phrase(pValor ?? string.Empty, pFonteValor));
            pTabela.AddCell(c);
        }

        private static string Conta(Cedente pCedente)
        {
            ContaBancaria c = pCedente.ContaBancaria;
            return c.Agencia + (string.IsNullOrEmpty(c.DigitoAgencia) ? string.Empty : "-" + c.DigitoAgencia)
                 + " / " + c.Conta + (string.IsNullOrEmpty(c.DigitoConta) ? string.Empty : "-" + c.DigitoConta);
        }
    }
}
