// Stand-in for the municipal NFS-e service (see Program.cs): it takes the RPS that TranGate's
// InvoiceEmission.SendInvoice posts (form grupo, cnpj, arquivo = the TX2 text), issues the note with
// the next note number and answers "handle,batch,note number,AUTORIZADA", or a text holding
// "EXCEPTION" with the reason; GetInvoiceXML's request (Handle) is answered with the note as
// CompNfse/Nfse/InfNfse XML (ABRASF names) made from the RPS. Both need the settings' login (Basic).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace TranGateHosts
{
    public static class Nfse
    {
        /// <summary>The issued notes (XML) by handle.</summary>
        private static readonly Dictionary<string, XElement> gNotes = new Dictionary<string, XElement>();
        private static int gLastHandle;
        private static int gLastNumber;

        private static bool Authorized(HttpListenerRequest pRequest)
        {
            return Program.BasicCredentials(pRequest) == Program.Setting("NFE_LOGIN") + ":" + Program.Setting("NFE_PASSWORD");
        }

        /// <summary>Issues the note of the RPS block (INCLUIRRPS .. SALVARRPS) of the TX2 text.</summary>
        public static Reply Emission(HttpListenerRequest pRequest, string pBody)
        {
            if (!Authorized(pRequest))
                return Program.Text(401, "EXCEPTION,Usuário ou senha inválidos");
            var lForm = Program.Form(pBody);
            if (lForm["grupo"] != Program.Setting("NFE_GROUP") || lForm["cnpj"] != Program.Setting("NFE_CNPJ"))
                return Program.Text(200, "EXCEPTION,Grupo ou CNPJ não cadastrado");

            Dictionary<string, string> lHeader = new Dictionary<string, string>(), lBatch = new Dictionary<string, string>(), lRps = new Dictionary<string, string>();
            Dictionary<string, string> lBlock = lHeader;
            foreach (string lLine in (lForm["arquivo"] ?? string.Empty).Split('\n').Select(l => l.Trim()))
            {
                if (lLine == "INCLUIR") lBlock = lBatch;
                else if (lLine == "INCLUIRRPS") lBlock = lRps;
                else if (lLine == "SALVAR" || lLine == "SALVARRPS") lBlock = null;
                else if (lLine.Contains("=") && lBlock != null) lBlock[lLine.Substring(0, lLine.IndexOf('='))] = lLine.Substring(lLine.IndexOf('=') + 1);
            }

            string lDocument = Value(lRps, "CpfCnpjTomador");
            decimal lAmount;
            if (Value(lHeader, "formato") != "tx2" || lRps.Count == 0)
                return Program.Text(200, "EXCEPTION,Arquivo TX2 sem RPS");
            if (Value(lRps, "NumeroRps").Length == 0 || !Value(lRps, "NumeroRps").All(char.IsDigit))
                return Program.Text(200, "EXCEPTION,E010 NUMERO DO RPS INVALIDO");
            if (Value(lRps, "CpfCnpjPrestador").Length == 0)
                return Program.Text(200, "EXCEPTION,E120 CNPJ DO PRESTADOR INVALIDO");
            if (!(lDocument.Length == 11 || lDocument.Length == 14) || !lDocument.All(char.IsDigit))
                return Program.Text(200, "EXCEPTION,E160 CNPJ DO TOMADOR INVALIDO");
            if (!decimal.TryParse(Value(lRps, "ValorServicos").Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out lAmount) || lAmount <= 0)
                return Program.Text(200, "EXCEPTION,E030 VALOR DOS SERVICOS INVALIDO");

            string lHandle = (++gLastHandle).ToString();
            int lNumber = ++gLastNumber;
            gNotes.Add(lHandle, Note(lRps, lNumber));
            return Program.Text(200, lHandle + "," + Value(lBatch, "NumeroLote") + "," + lNumber + ",AUTORIZADA");
        }

        /// <summary>The note of the handle, or a text holding EXCEPTION when there is none.</summary>
        public static Reply Xml(HttpListenerRequest pRequest, string pBody)
        {
            if (!Authorized(pRequest))
                return Program.Text(401, "EXCEPTION,Usuário ou senha inválidos");
            XElement lNote;
            if (!gNotes.TryGetValue(pRequest.QueryString["Handle"] ?? string.Empty, out lNote))
                return Program.Text(200, "EXCEPTION,Nota não encontrada");
            return Program.Xml(lNote);
        }

        /// <summary>
        /// The note: its number, a check code (first 8 hex digits of the SHA-1 of provider document,
        /// number and RPS), the issue time, and the RPS's values under the ABRASF names.
        /// </summary>
        private static XElement Note(Dictionary<string, string> pRps, int pNumber)
        {
            string lCheck;
            using (SHA1 lSha = SHA1.Create())
                lCheck = BitConverter.ToString(lSha.ComputeHash(Encoding.UTF8.GetBytes(Value(pRps, "CpfCnpjPrestador") + "|" + pNumber + "|" + Value(pRps, "NumeroRps"))))
                                     .Replace("-", string.Empty).Substring(0, 8);
            DateTime lRpsDate;
            if (!DateTime.TryParseExact(Value(pRps, "DataEmissao"), "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out lRpsDate))
                lRpsDate = DateTime.Today;
            string lTaker = Value(pRps, "CpfCnpjTomador");

            return new XElement("CompNfse", new XElement("Nfse", new XElement("InfNfse",
                new XElement("Numero", pNumber),
                new XElement("CodigoVerificacao", lCheck),
                new XElement("DataEmissao", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                new XElement("IdentificacaoRps", Item(pRps, "Numero", "NumeroRps"), Item(pRps, "Serie", "SerieRps"), Item(pRps, "Tipo", "TipoRps")),
                new XElement("DataEmissaoRps", lRpsDate.ToString("yyyy-MM-dd")),
                Item(pRps, "NaturezaOperacao", "TipoTributacao"),
                Item(pRps, "RegimeEspecialTributacao", "RegimeEspecialTributacao"),
                Item(pRps, "OptanteSimplesNacional", "OptanteSimplesNacional"),
                Item(pRps, "IncentivadorCultural", "IncentivadorCultural"),
                new XElement("Competencia", new DateTime(lRpsDate.Year, lRpsDate.Month, 1).ToString("yyyy-MM-dd")),
                new XElement("Servico",
                    new XElement("Valores", Item(pRps, "ValorServicos", "ValorServicos"), Item(pRps, "IssRetido", "IssRetido"), Item(pRps, "ValorIss", "ValorIss"),
                        Item(pRps, "BaseCalculo", "BaseCalculo"), Item(pRps, "Aliquota", "AliquotaISS"), Item(pRps, "ValorLiquidoNfse", "ValorLiquidoNfse")),
                    Item(pRps, "ItemListaServico", "CodigoItemListaServico"), Item(pRps, "CodigoTributacaoMunicipio", "CodigoTributacaoMunicipio"),
                    Item(pRps, "Discriminacao", "DiscriminacaoServico"), Item(pRps, "CodigoMunicipio", "CodigoCidadePrestacao")),
                new XElement("PrestadorServico", new XElement("IdentificacaoPrestador", Item(pRps, "Cnpj", "CpfCnpjPrestador"), Item(pRps, "InscricaoMunicipal", "InscricaoMunicipalPrestador"))),
                new XElement("TomadorServico",
                    new XElement("IdentificacaoTomador", new XElement("CpfCnpj", new XElement(lTaker.Length == 14 ? "Cnpj" : "Cpf", lTaker)), Item(pRps, "InscricaoMunicipal", "InscricaoMunicipalTomador")),
                    Item(pRps, "RazaoSocial", "RazaoSocialTomador"),
                    new XElement("Endereco", Item(pRps, "Endereco", "EnderecoTomador"), Item(pRps, "Numero", "NumeroTomador"), Item(pRps, "Complemento", "ComplementoTomador"),
                        Item(pRps, "Bairro", "BairroTomador"), Item(pRps, "CodigoMunicipio", "CodigoCidadeTomador"), Item(pRps, "Uf", "UFTomador"), Item(pRps, "Cep", "CepTomador")),
                    new XElement("Contato", Item(pRps, "Telefone", "TelefoneTomador"), Item(pRps, "Email", "EmailTomador"))))));
        }

        /// <summary>The element pName holding the RPS's value of pKey; none when the RPS lacks it.</summary>
        private static XElement Item(Dictionary<string, string> pRps, string pName, string pKey)
        {
            return Value(pRps, pKey).Length > 0 ? new XElement(pName, Value(pRps, pKey)) : null;
        }

        private static string Value(Dictionary<string, string> pBlock, string pKey)
        {
            string lValue;
            return pBlock.TryGetValue(pKey, out lValue) ? lValue.Trim() : string.Empty;
        }
    }
}
