// Stand-in for the banks' online slip registration (see Program.cs): each bank reads the request
// TranGate sends, checks it, keeps the slip and answers with the slip's bar code and typeable line,
// computed by the BoletoNet stand-in's FEBRABAN rules (bank code, due-date factor, amount, then one
// free field of agency, wallet, our number and account for every bank). A number a bank already holds
// for the payee is refused. Rejection codes and texts are the stand-in's own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Cryptography.Pkcs;
using System.Text;
using System.Xml.Linq;
using BoletoNet;

namespace TranGateHosts
{
    public static class Banks
    {
        /// <summary>The registered slips, by bank, agency, account and our number.</summary>
        private static readonly Dictionary<string, Boleto> gSlips = new Dictionary<string, Boleto>();
        /// <summary>Access tokens given by the Itaú and Sicoob token addresses.</summary>
        private static readonly HashSet<string> gTokens = new HashSet<string>();
        /// <summary>Santander tickets and the slip data each was bought for.</summary>
        private static readonly Dictionary<string, XElement> gTickets = new Dictionary<string, XElement>();
        /// <summary>Sicoob's last our number by contract: the bank numbers its slips.</summary>
        private static readonly Dictionary<string, int> gSicoobNumbers = new Dictionary<string, int>();

        /// <summary>
        /// Computes the slip and keeps it; null when the bank already holds this our number for the
        /// account. Throws (BoletoNet's message) when the slip can't have a bar code.
        /// </summary>
        private static Boleto Keep(int pBank, string pAgency, string pAccount, string pWallet, string pOurNumber, DateTime pDue, decimal pValue)
        {
            string lKey = pBank + "/" + pAgency + "/" + pAccount + "/" + pOurNumber.TrimStart('0');
            if (gSlips.ContainsKey(lKey))
                return null;
            Boleto lSlip = new Boleto
            {
                Banco = new Banco(pBank),
                Cedente = new Cedente(new ContaBancaria { Agencia = pAgency, Conta = pAccount }) { Carteira = pWallet },
                Carteira = pWallet,
                NossoNumero = pOurNumber,
                DataVencimento = pDue,
                ValorBoleto = pValue,
                DataDocumento = DateTime.Today
            };
            lSlip.Valida();
            gSlips.Add(lKey, lSlip);
            return lSlip;
        }

        private static string NewToken()
        {
            string lToken = Guid.NewGuid().ToString("N");
            gTokens.Add(lToken);
            return lToken;
        }

        /// <summary>An amount given in cents ("10350" is 103.50); -1 when not a positive number.</summary>
        private static decimal Cents(string pValue)
        {
            long lCents;
            return long.TryParse(pValue, NumberStyles.None, CultureInfo.InvariantCulture, out lCents) && lCents > 0 ? lCents / 100m : -1;
        }

        private static DateTime Date(string pValue, string pFormat)
        {
            DateTime lDate;
            return DateTime.TryParseExact(pValue, pFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out lDate) ? lDate : DateTime.MinValue;
        }

        #region Bradesco (237) and Caruana (130): the Bradesco layout

        /// <summary>
        /// The JSON request comes signed (PKCS#7 with the content attached, Base64); the signer must
        /// be the certificate the settings name. The answer's JSON goes in a SOAP envelope.
        /// </summary>
        public static Reply Bradesco(HttpListenerRequest pRequest, string pBody)
        {
            SignedCms lSigned = new SignedCms();
            try
            {
                lSigned.Decode(Convert.FromBase64String(pBody.Trim()));
                lSigned.CheckSignature(true);
            }
            catch (Exception)
            {
                return Soap(BradescoAnswer("1", "ASSINATURA INVALIDA"));
            }
            string lThumbprint = Program.Setting("BANKBILLET_BRADESCO__CERTTHUMBONLREG").Replace(" ", string.Empty);
            if (!string.Equals(lSigned.SignerInfos[0].Certificate.Thumbprint, lThumbprint, StringComparison.OrdinalIgnoreCase))
                return Soap(BradescoAnswer("2", "CERTIFICADO NAO CADASTRADO"));
            return Soap(RegisterBradescoLayout(237, Encoding.UTF8.GetString(lSigned.ContentInfo.Content)));
        }

        /// <summary>Caruana takes the Bradesco layout as plain JSON.</summary>
        public static Reply Caruana(HttpListenerRequest pRequest, string pBody)
        {
            return Program.Json(200, RegisterBradescoLayout(130, pBody));
        }

        /// <summary>
        /// nuNegociacao is the agency (4) and the account (14); the amount comes in cents, the dates
        /// as dd.MM.yyyy. cdErro "0" registered, "3" invalid data, "4" number already registered.
        /// </summary>
        private static Dictionary<string, object> RegisterBradescoLayout(int pBank, string pJson)
        {
            Dictionary<string, object> lRequest = Program.JsonObject(pJson);
            string lNegotiation = Program.Member(lRequest, "nuNegociacao");
            string lNumber = Program.Member(lRequest, "nuTitulo");
            decimal lValue = Cents(Program.Member(lRequest, "vlNominalTitulo"));
            DateTime lDue = Date(Program.Member(lRequest, "dtVencimentoTitulo"), "dd.MM.yyyy");

            if (Program.Member(lRequest, "cdBanco") != pBank.ToString() || lNegotiation.Length != 18 || !lNegotiation.All(char.IsDigit))
                return BradescoAnswer("3", "NEGOCIACAO INVALIDA");
            if (lNumber.Length == 0 || !lNumber.All(char.IsDigit))
                return BradescoAnswer("3", "NUMERO DO TITULO INVALIDO");
            if (lValue <= 0)
                return BradescoAnswer("3", "VALOR DO TITULO INVALIDO");
            if (lDue == DateTime.MinValue)
                return BradescoAnswer("3", "DATA DE VENCIMENTO INVALIDA");

            Boleto lSlip;
            try
            {
                lSlip = Keep(pBank, lNegotiation.Substring(0, 4), lNegotiation.Substring(4), Program.Member(lRequest, "idProduto"), lNumber, lDue, lValue);
            }
            catch (Exception lException)
            {
                return BradescoAnswer("3", lException.Message.ToUpperInvariant());
            }
            if (lSlip == null)
                return BradescoAnswer("4", "TITULO JA REGISTRADO");

            Dictionary<string, object> lAnswer = BradescoAnswer("0", "REGISTRO EFETUADO COM SUCESSO");
            lAnswer["idProduto"] = Program.Member(lRequest, "idProduto");
            lAnswer["negociacao"] = lNegotiation;
            lAnswer["nuTituloGerado"] = lNumber;
            lAnswer["statusTitulo"] = "1";
            lAnswer["descStatusTitulo"] = "A VENCER";
            lAnswer["nomePagador"] = Program.Member(lRequest, "nomePagador");
            lAnswer["cpfcnpjPagador"] = Program.Member(lRequest, "nuCpfcnpjPagador");
            lAnswer["dtRegistro"] = DateTime.Today.ToString("dd.MM.yyyy");
            lAnswer["dtEmissao"] = Program.Member(lRequest, "dtEmissaoTitulo");
            lAnswer["dtVencimento"] = Program.Member(lRequest, "dtVencimentoTitulo");
            lAnswer["vlTitulo"] = Program.Member(lRequest, "vlNominalTitulo");
            lAnswer["cdBarras"] = lSlip.CodigoBarra;
            lAnswer["linhaDigitavel"] = lSlip.LinhaDigitavel;
            return lAnswer;
        }

        private static Dictionary<string, object> BradescoAnswer(string pCode, string pMessage)
        {
            return new Dictionary<string, object> { { "cdErro", pCode }, { "msgErro", pMessage } };
        }

        private static Reply Soap(Dictionary<string, object> pAnswer)
        {
            XNamespace lSoap = "http://schemas.xmlsoap.org/soap/envelope/";
            return Program.Xml(new XElement(lSoap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", lSoap),
                new XElement(lSoap + "Body", new XElement("registrarTituloResponse",
                    new XElement("return", Program.Json(200, pAnswer).Body)))));
        }

        #endregion

        #region Itaú (341)

        /// <summary>Client credentials (Basic and form) of the settings give a token.</summary>
        public static Reply ItauToken(HttpListenerRequest pRequest, string pBody)
        {
            var lForm = Program.Form(pBody);
            string lClient = Program.Setting("BANKBILLET_ITAU__CLIENT_ID");
            if (lForm["grant_type"] != "client_credentials" || lForm["client_id"] != lClient
                || Program.BasicCredentials(pRequest) != lClient + ":" + Program.Setting("BANKBILLET_ITAU__CLIENT_SECRET"))
                return Program.Json(401, new Dictionary<string, object> { { "error", "invalid_client" } });
            return Program.Json(200, new Dictionary<string, object> { { "access_token", NewToken() }, { "token_type", "Bearer" }, { "expires_in", 300 }, { "scope", lForm["scope"] } });
        }

        /// <summary>
        /// Needs a token given here, the itau-chave of the settings and the payee's document as
        /// identificador. The our number's digit is checked (module 10 of agency, account, wallet and
        /// number; of wallet and number for wallets 126, 131, 146, 150 and 168). A refusal answers 400
        /// with codigo, mensagem and the fields (campos); a registered slip answers 200 without codigo.
        /// </summary>
        public static Reply ItauRegister(HttpListenerRequest pRequest, string pBody)
        {
            if (!gTokens.Contains(pRequest.Headers["access_token"] ?? string.Empty))
                return ItauRefusal(401, "Token de acesso inválido", null);
            if (pRequest.Headers["itau-chave"] != Program.Setting("BANKBILLET_ITAU__ITAU_CHAVE"))
                return ItauRefusal(401, "itau-chave inválida", null);

            Dictionary<string, object> lRequest = Program.JsonObject(pBody);
            Dictionary<string, object> lPayee = lRequest.ContainsKey("beneficiario") ? lRequest["beneficiario"] as Dictionary<string, object> : null;
            string lAgency = Program.Member(lPayee, "agencia_beneficiario");
            string lAccount = Program.Member(lPayee, "conta_beneficiario");
            string lWallet = Program.Member(lRequest, "tipo_carteira_titulo");
            string lNumber = Program.Member(lRequest, "nosso_numero");
            decimal lValue = Cents(Program.Member(lRequest, "valor_cobrado"));
            DateTime lDue = Date(Program.Member(lRequest, "data_vencimento"), "yyyy-MM-dd");

            List<object> lFields = new List<object>();
            if (Program.Member(lPayee, "cpf_cnpj_beneficiario").PadLeft(14, '0') != pRequest.Headers["identificador"])
                lFields.Add(ItauField("identificador", "Não corresponde ao documento do beneficiário"));
            if (lAgency.Length != 4 || lAccount.Length != 7 || !(lAgency + lAccount).All(char.IsDigit))
                lFields.Add(ItauField("beneficiario", "Agência ou conta inválida"));
            if (lNumber.Length != 8 || !lNumber.All(char.IsDigit))
                lFields.Add(ItauField("nosso_numero", "Deve ter 8 dígitos"));
            else if (lFields.Count == 0 && Program.Member(lRequest, "digito_verificador_nosso_numero") != ItauDigit(lAgency, lAccount, lWallet, lNumber))
                lFields.Add(ItauField("digito_verificador_nosso_numero", "Dígito não confere"));
            if (lValue <= 0)
                lFields.Add(ItauField("valor_cobrado", "Valor inválido"));
            if (lDue == DateTime.MinValue && Program.Member(lRequest, "tipo_pagamento") != "1")
                lFields.Add(ItauField("data_vencimento", "Data inválida"));
            if (lFields.Count > 0)
                return ItauRefusal(400, "Dados inválidos", lFields);

            Boleto lSlip;
            try
            {
                lSlip = Keep(341, lAgency, lAccount, lWallet, lNumber, lDue, lValue);
            }
            catch (Exception lException)
            {
                return ItauRefusal(400, lException.Message, null);
            }
            if (lSlip == null)
                return ItauRefusal(409, "Título já registrado", null);

            return Program.Json(200, new Dictionary<string, object>
            {
                { "beneficiario", lPayee },
                { "tipo_carteira_titulo", lWallet },
                { "nosso_numero", lNumber },
                { "digito_verificador_nosso_numero", Program.Member(lRequest, "digito_verificador_nosso_numero") },
                { "data_vencimento", Program.Member(lRequest, "data_vencimento") },
                { "valor_titulo", Program.Member(lRequest, "valor_cobrado") },
                { "data_processamento", DateTime.Today.ToString("yyyy-MM-dd") },
                { "codigo_barras", lSlip.CodigoBarra },
                { "numero_linha_digitavel", lSlip.LinhaDigitavel }
            });
        }

        private static string ItauDigit(string pAgency, string pAccount, string pWallet, string pNumber)
        {
            string lWallet = pWallet.PadLeft(3, '0');
            bool lWalletOnly = new[] { "126", "131", "146", "150", "168" }.Contains(lWallet);
            return Modulo.Modulo10((lWalletOnly ? string.Empty : pAgency + pAccount.Substring(2)) + lWallet + pNumber).ToString();
        }

        private static Dictionary<string, object> ItauField(string pField, string pMessage)
        {
            return new Dictionary<string, object> { { "campo", pField }, { "mensagem", pMessage } };
        }

        private static Reply ItauRefusal(int pStatus, string pMessage, List<object> pFields)
        {
            Dictionary<string, object> lAnswer = new Dictionary<string, object> { { "codigo", pStatus.ToString() }, { "mensagem", pMessage } };
            if (pFields != null)
                lAnswer["campos"] = pFields;
            return Program.Json(pStatus, lAnswer);
        }

        #endregion

        #region Santander (33)

        /// <summary>
        /// The slip data (XML) buys a ticket that holds it: retCode 0 with the ticket, or 1 with the
        /// reason (mensagem) when the data can't make a slip or the station is not the settings' one.
        /// The agreement (codConv) is read by its digits.
        /// </summary>
        public static Reply SantanderTicket(HttpListenerRequest pRequest, string pBody)
        {
            XElement lRequest = XElement.Parse(pBody);
            string lReason = null;
            if (Element(lRequest, "estacao") != Program.Setting("BANKBILLET_SANTANDER__ESTACAO"))
                lReason = "ESTACAO NAO CADASTRADA";
            else if (!Element(lRequest, "codConv").Any(char.IsDigit))
                lReason = "CONVENIO INVALIDO";
            else if (Element(lRequest, "nossoNumero").Length == 0 || !Element(lRequest, "nossoNumero").All(char.IsDigit))
                lReason = "NOSSO NUMERO INVALIDO";
            else if (Cents(Element(lRequest, "vlNominal")) <= 0)
                lReason = "VALOR NOMINAL INVALIDO";
            else if (Date(Element(lRequest, "dtVencto"), "ddMMyyyy") == DateTime.MinValue)
                lReason = "DATA DE VENCIMENTO INVALIDA";
            if (lReason != null)
                return Program.Xml(new XElement("GetTicket", new XElement("retCode", "1"), new XElement("mensagem", lReason)));

            string lTicket = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            gTickets.Add(lTicket, lRequest);
            return Program.Xml(new XElement("GetTicket", new XElement("retCode", "0"), new XElement("ticket", lTicket)));
        }

        /// <summary>
        /// The ticket (used once) registers the slip it holds: situacao 00 with the bar code and
        /// typeable line; 20 unknown ticket, 30 no bar code possible, 01 number already registered.
        /// </summary>
        public static Reply SantanderTitle(HttpListenerRequest pRequest, string pBody)
        {
            XElement lData;
            string lTicket = Element(XElement.Parse(pBody), "ticket");
            if (!gTickets.TryGetValue(lTicket, out lData))
                return SantanderAnswer(null, null, "20", "TICKET INVALIDO");
            gTickets.Remove(lTicket);

            Boleto lSlip;
            try
            {
                lSlip = Keep(33, string.Empty, new string(Element(lData, "codConv").Where(char.IsDigit).ToArray()), string.Empty, Element(lData, "nossoNumero"),
                             Date(Element(lData, "dtVencto"), "ddMMyyyy"), Cents(Element(lData, "vlNominal")));
            }
            catch (Exception lException)
            {
                return SantanderAnswer(lData, null, "30", lException.Message.ToUpperInvariant());
            }
            return lSlip == null ? SantanderAnswer(lData, null, "01", "TITULO JA REGISTRADO") : SantanderAnswer(lData, lSlip, "00", string.Empty);
        }

        /// <summary>GetTitle: the slip data echoed with the situation and, when registered, the codes.</summary>
        private static Reply SantanderAnswer(XElement pData, Boleto pSlip, string pSituation, string pError)
        {
            XElement lAnswer = new XElement("GetTitle", new XElement("situacao", pSituation), new XElement("descricaoErro", pError));
            if (pData != null)
                foreach (string lName in new[] { "codBanco", "codConv", "nossoNumero", "seuNumero", "dtEmissao", "dtVencto", "vlNominal", "especie", "nome", "tpAmbiente", "estacao", "nsu", "dtNsu" })
                    lAnswer.Add(new XElement(lName, Element(pData, lName)));
            if (pSlip != null)
                lAnswer.Add(new XElement("dtEntr", DateTime.Today.ToString("ddMMyyyy")), new XElement("cdBarra", pSlip.CodigoBarra), new XElement("linDig", pSlip.LinhaDigitavel));
            return Program.Xml(lAnswer);
        }

        private static string Element(XElement pParent, string pName)
        {
            XElement lElement = pParent.Element(pName);
            return lElement != null ? lElement.Value.Trim() : string.Empty;
        }

        #endregion

        #region Sicoob (756)

        /// <summary>The client id of the settings (form) gets a token.</summary>
        public static Reply SicoobToken(HttpListenerRequest pRequest, string pBody)
        {
            var lForm = Program.Form(pBody);
            if (lForm["grant_type"] != "client_credentials" || lForm["client_id"] != Program.Setting("BANKBILLET__SICOOB__CLIENT_ID"))
                return Program.Json(401, new Dictionary<string, object> { { "error", "invalid_client" } });
            return Program.Json(200, new Dictionary<string, object> { { "access_token", NewToken() }, { "token_type", "Bearer" }, { "expires_in", 300 }, { "scope", lForm["scope"] } });
        }

        /// <summary>
        /// A list of slips with a Bearer token given here and the settings' client_id: the bank gives
        /// each the next our number of its contract. 207 with one result a slip (status 200 and the
        /// slip, or 400 and the reason).
        /// </summary>
        public static Reply SicoobRegister(HttpListenerRequest pRequest, string pBody)
        {
            string lAuthorization = pRequest.Headers["Authorization"] ?? string.Empty;
            if (!lAuthorization.StartsWith("Bearer ") || !gTokens.Contains(lAuthorization.Substring(7)) || pRequest.Headers["client_id"] != Program.Setting("BANKBILLET__SICOOB__CLIENT_ID"))
                return Program.Json(401, new Dictionary<string, object> { { "mensagem", "Token de acesso inválido" } });

            List<object> lResults = new List<object>();
            foreach (Dictionary<string, object> lRequest in new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Dictionary<string, object>[]>(pBody))
            {
                string lContract = Program.Member(lRequest, "numeroContrato");
                decimal lValue;
                DateTime lDue;
                if (!decimal.TryParse(Program.Member(lRequest, "valor"), NumberStyles.Number, CultureInfo.InvariantCulture, out lValue) || lValue <= 0
                    || !DateTime.TryParse(Program.Member(lRequest, "dataVencimento"), CultureInfo.InvariantCulture, DateTimeStyles.None, out lDue))
                {
                    lResults.Add(SicoobResult(400, "Valor ou data de vencimento inválidos", null));
                    continue;
                }

                int lNumber;
                gSicoobNumbers.TryGetValue(lContract, out lNumber);
                Boleto lSlip;
                try
                {
                    lSlip = Keep(756, string.Empty, Program.Member(lRequest, "numeroContaCorrente"), Program.Member(lRequest, "modalidade"), (lNumber + 1).ToString(), lDue, lValue);
                }
                catch (Exception lException)
                {
                    lResults.Add(SicoobResult(400, lException.Message, null));
                    continue;
                }
                gSicoobNumbers[lContract] = lNumber + 1;

                Dictionary<string, object> lSlipAnswer = new Dictionary<string, object>(lRequest);
                lSlipAnswer["nossoNumero"] = lNumber + 1;
                lSlipAnswer["codigoBarras"] = lSlip.CodigoBarra;
                lSlipAnswer["linhaDigitavel"] = lSlip.LinhaDigitavel;
                lResults.Add(SicoobResult(200, "Boleto incluído com sucesso", lSlipAnswer));
            }
            return Program.Json(207, new Dictionary<string, object> { { "Resultados", lResults } });
        }

        private static Dictionary<string, object> SicoobResult(int pCode, string pMessage, Dictionary<string, object> pSlip)
        {
            return new Dictionary<string, object>
            {
                { "status", new Dictionary<string, object> { { "codigo", pCode }, { "mensagem", pMessage } } },
                { "boleto", pSlip }
            };
        }

        #endregion
    }
}
