/*
 * Builds a bank billet registration request from a BilletToRegister and sends it to a web service
 * configured in settings. BradescoBilletData copies the billet's payee, amount, payer and penalty
 * data into a BankBilletBradescoRequest, fitting each field to a fixed width and filling the rest
 * with constants. Register serializes that request to JSON, signs it as a CMS/PKCS#7 message with
 * a certificate found through a settings key, and posts it Base64-encoded. It then reads the
 * reply, passes it through JsonFromSOAP, deserializes it into BradescoReturn, and accepts it when
 * cdErro is one of the configured success codes. Both methods write progress to TangateLog, keyed
 * by bank code, payee document and BilletNN.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Net;
using System.Security;
using System.Data.Common;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;
using System.Web.Script.Serialization;

using CYREVIA.TranGate.Util;

namespace CYREVIA.TranGate.Payment.BankBillet
{
    public class BankBilletBradesco
    {
        /// <summary>
        /// Returns true only when the service answers with a configured success code. Otherwise
        /// pRejectCode carries the reason: TGATE01001, TGATE01002 or TGATE00002 for missing setup,
        /// TGATE_237_ plus the service code for a rejection, and TGATE00999 for an exception while
        /// reading or parsing the reply.
        /// </summary>
        public Boolean Register(BankBilletBradescoRequest pBradescoRequest, BilletToRegister pBilletToRegister, out String pRejectCode)
        {
            Util.TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Início do registro bradesco");
            // Starts as "0" so that a successful registration reports "0" as its reject code.
            pRejectCode = "0";
            Boolean Result = false;
            // An empty URL setting ends the call before any certificate lookup or network work
            // happens.
            String WebServiceURI = Mercury.TranGate.SettingsBradesco.GetSetting("BANKBILLET_BRADESCO__BILLETONLINEREGLINK");
            if (String.IsNullOrEmpty(WebServiceURI))
            {
                pRejectCode = "TGATE01001";
                return false;
            }
            // This setting is read again below and parsed with int.Parse, so it has to be a whole
            // number of milliseconds.
            String WebServiceTimeOut = Mercury.TranGate.SettingsBradesco.GetSetting("BANKBILLET_BRADESCO__TIMEOUT");
            if (String.IsNullOrEmpty(WebServiceTimeOut))
            {
                pRejectCode = "TGATE01002";
                return false;
            }
            var JsonRequest = new JavaScriptSerializer();
            // The certificate is found through the thumbprint held in a settings key, and its
            // private key is needed later by ComputeSignature.
            X509Certificate2 Certificate = CYREVIA.TranGate.Util.Utilities.GetCertificate(Mercury.TranGate.SettingsBradesco.GetSetting("BANKBILLET_BRADESCO__CERTTHUMBONLREG"));
            if (Certificate == null)
            {
                pRejectCode = "TGATE00002";
                return false;
            }

            // The JSON text is encoded as UTF-8 and wrapped in a CMS SignedData message. Passing
            // false to SignedCms embeds the content instead of detaching it, so the service gets
            // payload and signature in one blob.
            var pDataRequest = JsonRequest.Serialize(pBradescoRequest);
            byte[] signedBytes = new UTF8Encoding().GetBytes(pDataRequest);
            ContentInfo contentInfo = new ContentInfo(signedBytes);
            SignedCms signedCms = new SignedCms(contentInfo, false);
            // The signer is identified by issuer name and serial number, and Encode returns the
            // DER form of the message, which is then Base64-encoded.
            CmsSigner signer = new CmsSigner(SubjectIdentifierType.IssuerAndSerialNumber, Certificate);
            signedCms.ComputeSignature(signer);
            byte[] bSigned = signedCms.Encode();
            string strSigned64 = Convert.ToBase64String(bSigned);

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(WebServiceURI);
            // HttpWebRequest.Timeout is in milliseconds, so the setting must hold milliseconds,
            // not seconds.
            req.Timeout = int.Parse(Mercury.TranGate.SettingsBradesco.GetSetting("BANKBILLET_BRADESCO__TIMEOUT"));
            // The request goes out with the process's default network credentials.
            req.Credentials = CredentialCache.DefaultNetworkCredentials;
            req.Method = "POST";
            // The body is the Base64 text of the signed message, sent as UTF-8 bytes.
            // ContentLength must match postData exactly, or the write fails.
            req.ContentType = "text/xml";
            byte[] postData = Encoding.UTF8.GetBytes(strSigned64);
            req.ContentLength = postData.Length;
            // Signing errors and failures while opening or writing the request stream happen
            // outside the try below, so they reach the caller instead of becoming TGATE00999.
            Stream postStream = req.GetRequestStream();
            try
            {
                // The finally block disposes the stream even if Write throws, which completes the
                // request body before GetResponse is called.
                postStream.Write(postData, 0, postData.Length);
            }
            finally
            {
                postStream?.Dispose();
                postStream = null;
            }
            var strResponse = "";
            // This try covers sending the request, reading the reply, parsing and the code check.
            // Any exception in that span turns into TGATE00999 with Result still false.
            try
            {
                Util.TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Início do Request para a API");
                // GetResponse throws a WebException for HTTP error statuses, so a non-2xx reply
                // takes the catch path.
                HttpWebResponse res = (HttpWebResponse)req.GetResponse();
                using (Stream S = res.GetResponseStream())
                using (StreamReader SR = new StreamReader(S))
                { strResponse = SR.ReadToEnd(); }

                // The raw text is logged in full, but only the output of JsonFromSOAP is
                // deserialized.
                String re = Util.Utilities.JsonFromSOAP(strResponse);
                Util.TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Request para a API finalizado");
                Util.TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, strResponse);
                // The success check below depends on cdErro in the deserialized BradescoReturn.
                var Response = new JavaScriptSerializer().Deserialize<CYREVIA.TranGate.Payment.BankBillet.BradescoReturn>(re);

                String[] Codes;
                // The setting is a ';'-separated list of accepted codes, and when it is empty only
                // "0" counts. For example, with "0;10", a cdErro of "10" succeeds, while "5" fails
                // with reject code TGATE_237_5.
                if (!String.IsNullOrEmpty(Mercury.TranGate.SettingsBradesco.GetSetting("BANKBILLET_BRADESCO__SUCCESSRETURN")))
                    Codes = Mercury.TranGate.SettingsBradesco.GetSetting("BANKBILLET_BRADESCO__SUCCESSRETURN").Split(';');
                else
                    Codes = new String[] { "0" };
                // Contains compares whole strings exactly, so " 0" or "00" does not match "0".
                Result = Codes.Contains(Response.cdErro);
                if (!Result)
                    pRejectCode = "TGATE_237_" + Response.cdErro;
                Util.TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "RejectCode: " + pRejectCode);
                Util.TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Resultado: " + Result.ToString());
            }
            catch (Exception ex)
            {
                Util.TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Erro durante registro bradesco");
                Util.TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, ex.ToString());

                // The exception text goes to the log. The caller only sees this generic code.
                pRejectCode = "TGATE00999";
            }
            // This closing log entry is written on both the success and the exception path.
            Util.TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Fim do registro bradesco");
            return Result;
        }

        /// <summary>
        /// Maps a BilletToRegister onto a new request object for Register. A null billet returns a
        /// request with no fields set. The method also changes the billet itself, replacing
        /// PayerDescription with its cleaned form and PayerAddressZipCode with digits only.
        /// </summary>
        public CYREVIA.TranGate.Payment.BankBillet.BankBilletBradescoRequest BradescoBilletData(CYREVIA.TranGate.Payment.BankBillet.BilletToRegister pBilletToRegister)
        {
            // Extras are skipped only when AvoidExtraValues is exactly "1", and null or empty
            // counts as not skipping.
            var AvoidExtra = "";
            CYREVIA.TranGate.Payment.BankBillet.BankBilletBradescoRequest pBradescoRequest = new BankBilletBradescoRequest();
            if (pBilletToRegister != null)
            {
                // Type 6 splits the payee document into a 9-character part from offset 0 and a
                // 2-character part from offset 9, matching an 11-digit individual taxpayer number,
                // with branch "0". Type 8 splits it 8 + 4 + 2 from offsets 0, 8 and 12, matching a
                // 14-digit company number. Any other type leaves these fields unset.
                if (pBilletToRegister.CedenteDocumentType == 6)
                {
                    pBradescoRequest.nuCPFCNPJ = Util.Utilities.FitStringLengthV2(pBilletToRegister.CedenteDocumentNumber, 9, 9, '0', 0, true, true, true, false);
                    pBradescoRequest.filialCPFCNPJ = "0";
                    pBradescoRequest.ctrlCPFCNPJ = Util.Utilities.FitStringLengthV2(pBilletToRegister.CedenteDocumentNumber, 2, 2, '0', 9, true, true, true, false);
                }
                else if (pBilletToRegister.CedenteDocumentType == 8)
                {
                    pBradescoRequest.nuCPFCNPJ = Util.Utilities.FitStringLengthV2(pBilletToRegister.CedenteDocumentNumber, 8, 8, '0', 0, true, true, true, false);
                    pBradescoRequest.filialCPFCNPJ = Util.Utilities.FitStringLengthV2(pBilletToRegister.CedenteDocumentNumber, 4, 4, '0', 8, true, true, true, false);
                    pBradescoRequest.ctrlCPFCNPJ = Util.Utilities.FitStringLengthV2(pBilletToRegister.CedenteDocumentNumber, 2, 2, '0', 12, true, true, true, false);
                }
                pBradescoRequest.cdTipoAcesso = "2";
                pBradescoRequest.clubBanco = "YOUR_CLUB_BANK_CODE";
                pBradescoRequest.cdTipoContrato = "48";

                pBradescoRequest.idProduto = pBilletToRegister.CedentePurse;
                // The agency is fitted to 4 characters, followed by the account part before '-',
                // fitted to 14. The account goes through Int64 first, which drops leading zeros,
                // so "0045678-9" becomes 45678 before padding. Text without a numeric prefix makes
                // Convert.ToInt64 throw.
                pBradescoRequest.nuNegociacao = (Util.Utilities.FitStringLengthV2(pBilletToRegister.CedenteAgency, 4, 4, '0', 0, true, true, true, false))
                    + (Util.Utilities.FitStringLengthV2(Convert.ToInt64(pBilletToRegister.CedenteCC.Split('-')[0]).ToString(), 14, 14, '0', 0, true, true, true, false));
                pBradescoRequest.cdBanco = "237";
                pBradescoRequest.tpRegistro = "1";
                // The customer number comes from RomReceiptNumber and the title number from
                // BilletNN, so both identify the same billet in the service's records.
                pBradescoRequest.nuCliente = pBilletToRegister.RomReceiptNumber.ToString();

                //Billet Data
                pBradescoRequest.dtEmissaoTitulo = pBilletToRegister.BilletProcessDate.ToString("dd.MM.yyyy");
                // Both dates use the day.month.year pattern with dots.
                pBradescoRequest.dtVencimentoTitulo = pBilletToRegister.BilletExpireDate.ToString("dd.MM.yyyy");
                pBradescoRequest.tpVencimento = "0";
                if (!String.IsNullOrEmpty(pBilletToRegister.AvoidExtraValues))
                    AvoidExtra = pBilletToRegister.AvoidExtraValues;
                Decimal VlNominalTitulo = 0;
                // For example, Value 100.00, administrative tax 2.50 and BilletValue 1.90 give
                // 104.40 unless AvoidExtraValues is "1", in which case the amount is 100.00.
                // ClearNumber then formats it with 2 decimals.
                if (AvoidExtra.Equals("1"))
                    VlNominalTitulo = pBilletToRegister.Value;
                else
                    VlNominalTitulo = pBilletToRegister.Value + pBilletToRegister.BilletAdministrativeTax + pBilletToRegister.BilletValue;
                pBradescoRequest.vlNominalTitulo = Util.Utilities.ClearNumber(VlNominalTitulo, 2);
                pBradescoRequest.cdEspecieTitulo = "17";
                pBradescoRequest.prazoProtestoAutomaticoNegativacao = "0";

                //Debitor Data
                if (!String.IsNullOrEmpty(pBilletToRegister.PayerDescription))
                    pBilletToRegister.PayerDescription = Util.Utilities.CleanInput(pBilletToRegister.PayerDescription);
                else
                    pBilletToRegister.PayerDescription = String.Empty;
                // A null description becomes empty above, so Length is safe here. Names longer
                // than 70 characters are cut.
                if (pBilletToRegister.PayerDescription.Length > 70)
                    pBradescoRequest.nomePagador = pBilletToRegister.PayerDescription.Substring(0, 70);
                else
                    pBradescoRequest.nomePagador = pBilletToRegister.PayerDescription;
                // Without an address object, the payer address fields stay unset. When it is
                // present, the road, number, district and city are cut to 40, 10, 40 and 30
                // characters.
                if (pBilletToRegister.PayerAddresses != null)
                {
                    if (pBilletToRegister.PayerAddresses.PayerAddressRoad.Length > 40)
                        pBradescoRequest.logradouroPagador = pBilletToRegister.PayerAddresses.PayerAddressRoad.Substring(0, 40);
                    else
                        pBradescoRequest.logradouroPagador = pBilletToRegister.PayerAddresses.PayerAddressRoad;
                    if (pBilletToRegister.PayerAddresses.PayerAddressNumber.Length > 10)
                        pBradescoRequest.nuLogradouroPagador = pBilletToRegister.PayerAddresses.PayerAddressNumber.Substring(0, 10);
                    else
                        pBradescoRequest.nuLogradouroPagador = pBilletToRegister.PayerAddresses.PayerAddressNumber;
                    // Only digits are kept and stored back on the billet, then split into 5
                    // characters from offset 0 and 3 from offset 5. For example, "12345-678"
                    // becomes "12345678", giving "12345" and "678".
                    if (!String.IsNullOrEmpty(pBilletToRegister.PayerAddresses.PayerAddressZipCode))
                    {
                        pBilletToRegister.PayerAddresses.PayerAddressZipCode = Util.Utilities.GetOnlyNumbers(pBilletToRegister.PayerAddresses.PayerAddressZipCode);
                        pBradescoRequest.cepPagador = Util.Utilities.FitStringLengthV2(pBilletToRegister.PayerAddresses.PayerAddressZipCode, 5, 5, '0', 0, true, true, true, false);
                        pBradescoRequest.complementoCepPagador = Util.Utilities.FitStringLengthV2(pBilletToRegister.PayerAddresses.PayerAddressZipCode, 3, 3, '0', 5, true, true, true, false);
                    }
                    else
                    {
                        pBradescoRequest.cepPagador = "";
                        pBradescoRequest.complementoCepPagador = "";
                    }
                    if (pBilletToRegister.PayerAddresses.PayerDistrict.Length > 40)
                        pBradescoRequest.bairroPagador = pBilletToRegister.PayerAddresses.PayerDistrict.Substring(0, 40);
                    else
                        pBradescoRequest.bairroPagador = pBilletToRegister.PayerAddresses.PayerDistrict;
                    if (pBilletToRegister.PayerAddresses.PayerCity.Length > 30)
                        pBradescoRequest.municipioPagador = pBilletToRegister.PayerAddresses.PayerCity.Substring(0, 30);
                    else
                        pBradescoRequest.municipioPagador = pBilletToRegister.PayerAddresses.PayerCity;
                    // The state code is cut to 2 characters.
                    if (pBilletToRegister.PayerAddresses.PayerStateCode.Length > 2)
                        pBradescoRequest.ufPagador = pBilletToRegister.PayerAddresses.PayerStateCode.Substring(0, 2);
                    else
                        pBradescoRequest.ufPagador = pBilletToRegister.PayerAddresses.PayerStateCode.ToString();
                    // The complement is optional and is cut to 15 characters, with empty text sent
                    // when it is missing.
                    if (!String.IsNullOrEmpty(pBilletToRegister.PayerAddresses.PayerComplement))
                    {
                        if (pBilletToRegister.PayerAddresses.PayerComplement.Length > 15)
                            pBradescoRequest.complementoLogradouroPagador = pBilletToRegister.PayerAddresses.PayerComplement.Substring(0, 15);
                        else
                            pBradescoRequest.complementoLogradouroPagador = pBilletToRegister.PayerAddresses.PayerComplement;
                    }
                    else
                    {
                        pBradescoRequest.complementoLogradouroPagador = "";
                    }

                }
                // Document type 8 maps to indicator "2" and type 6 to "1", both padded to 14
                // characters after ClearDocNumber. Any other type falls through to the zero
                // fallback.
                if (pBilletToRegister.PayerDocumentType == 8)
                {
                    pBradescoRequest.cdIndCpfcnpjPagador = "2";
                    pBradescoRequest.nuCpfcnpjPagador = Util.Utilities.FitStringLengthV2(pBilletToRegister.PayerDocNumber.ClearDocNumber(), 14, 14, '0', 0, true, true, true, false);
                }
                else if (pBilletToRegister.PayerDocumentType == 6)
                {
                    pBradescoRequest.cdIndCpfcnpjPagador = "1";
                    pBradescoRequest.nuCpfcnpjPagador = Util.Utilities.FitStringLengthV2(pBilletToRegister.PayerDocNumber.ClearDocNumber(), 14, 14, '0', 0, true, true, true, false);
                }
                // Because the check uses the number that was produced, not the type, a recognized
                // type whose cleaned number fits to empty also ends up as "0"/"0".
                if (String.IsNullOrEmpty(pBradescoRequest.nuCpfcnpjPagador))
                {
                    pBradescoRequest.nuCpfcnpjPagador = "0";
                    pBradescoRequest.cdIndCpfcnpjPagador = "0";
                }

                //Template values
                pBradescoRequest.nuSequenciaContrato = "0";
                pBradescoRequest.eNuSequenciaContrato = "0";
                pBradescoRequest.cdProduto = "0";
                // The fields from here on are mostly fixed values: zero or empty for unused
                // contract, protest and partial payment options, with partial payment set to "N".
                pBradescoRequest.nuTitulo = pBilletToRegister.BilletNN.ToString();
                pBradescoRequest.tpProtestoAutomaticoNegativacao = "0";
                pBradescoRequest.prazoProtestoAutomaticoNegativacao = "0";
                pBradescoRequest.controleParticipante = "";
                pBradescoRequest.cdPagamentoParcial = "N";
                pBradescoRequest.qtdePagamentoParcial = "0";

                //Mercury data
                if (pBilletToRegister.CedenteHasParticularContract == 0)
                {
                    // Penalty and interest are sent only when the payee has no particular
                    // contract, and otherwise these four fields are left untouched. In each pair,
                    // type "0" means a fixed amount with 2 decimals and the percentage "0". Any
                    // other type sends the amount as a percentage with 5 decimals, fitted to 8
                    // characters, and the fixed value "0".
                    if (pBilletToRegister.BilletPenaltyType.ToString().Equals("0"))
                    {
                        pBradescoRequest.vlMulta = Util.Utilities.ClearNumber(pBilletToRegister.BilletPenaltyAmount, 2);
                        pBradescoRequest.percentualMulta = "0";
                    }
                    else
                    {
                        pBradescoRequest.percentualMulta = Util.Utilities.FitStringLengthV2(Util.Utilities.ClearNumber(pBilletToRegister.BilletPenaltyAmount, 5), 8, 8, '0', 0, true, true, true, false);
                        pBradescoRequest.vlMulta = "0";
                    }

                    // Interest follows the same rule as the penalty above, using
                    // BilletInterestType and BilletInterestAmount.
                    if (pBilletToRegister.BilletInterestType.ToString().Equals("0"))
                    {
                        pBradescoRequest.vlJuros = Util.Utilities.ClearNumber(pBilletToRegister.BilletInterestAmount, 2);
                        pBradescoRequest.percentualJuros = "0";
                    }
                    else
                    {
                        pBradescoRequest.percentualJuros = Util.Utilities.FitStringLengthV2(Util.Utilities.ClearNumber(pBilletToRegister.BilletInterestAmount, 5), 8, 8, '0', 0, true, true, true, false);
                        pBradescoRequest.vlJuros = "0";
                    }
                }

                // Days for interest and penalty, discounts, bonus, rebate, IOF, payer e-mail and
                // guarantor data are always sent as zero or empty.
                pBradescoRequest.qtdeDiasJuros = "0";
                pBradescoRequest.qtdeDiasMulta = "0";
                pBradescoRequest.percentualDesconto1 = "0";
                pBradescoRequest.vlDesconto1 = "0";
                pBradescoRequest.dataLimiteDesconto1 = "";
                pBradescoRequest.percentualDesconto2 = "0";
                pBradescoRequest.vlDesconto2 = "0";
                pBradescoRequest.dataLimiteDesconto2 = "";
                pBradescoRequest.percentualDesconto3 = "0";
                pBradescoRequest.vlDesconto3 = "0";
                pBradescoRequest.dataLimiteDesconto3 = "";
                pBradescoRequest.percentualBonificacao = "0";
                pBradescoRequest.prazoBonificacao = "0";
                pBradescoRequest.vlBonificacao = "0";
                pBradescoRequest.dtLimiteBonificacao = "";
                pBradescoRequest.vlAbatimento = "0";
                pBradescoRequest.vlIOF = "0";
                pBradescoRequest.endEletronicoPagador = "";
                pBradescoRequest.nomeSacadorAvalista = "";
                pBradescoRequest.logradouroSacadorAvalista = "";
                pBradescoRequest.nuLogradouroSacadorAvalista = "";
                pBradescoRequest.complementoLogradouroSacadorAvalista = "";
                pBradescoRequest.cepSacadorAvalista = "0";
                pBradescoRequest.complementoCepSacadorAvalista = "0";
                pBradescoRequest.bairroSacadorAvalista = "";
                pBradescoRequest.municipioSacadorAvalista = "";
                pBradescoRequest.ufSacadorAvalista = "";
                pBradescoRequest.cdIndCpfcnpjSacadorAvalista = "0";
                pBradescoRequest.nuCpfcnpjSacadorAvalista = "0";
                pBradescoRequest.endEletronicoSacadorAvalista = "";
            }
            // Fields never assigned, such as payee document parts for unknown types, keep whatever
            // the request class sets by default.
            return pBradescoRequest;
        }
    }
}
