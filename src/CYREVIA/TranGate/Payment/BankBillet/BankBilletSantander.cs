/*
 * Registers a slip in two XML posts that share one request object. BilletDataSantander maps the
 * slip onto a BankBilletSantanderRequest. Register first posts that request to the ticket URL.
 * Only if retCode is "0" does it store the returned ticket in the same object and post it again to
 * the registration URL. Both posts go through Post<T>, which serializes the request and
 * deserializes the reply as GetTicket or GetTitle. The settings and reject codes come from
 * SettingsSantander and follow the same TGATE scheme as the other registrations, with the prefix
 * TGATE_33_.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using CYREVIA.Mercury.TranGate;
using CYREVIA.TranGate.Util;

namespace CYREVIA.TranGate.Payment.BankBillet
{
    /// <summary>
    /// Registers one slip with Santander (bank 33): the slip data first buys a ticket (GetTicket),
    /// then the request carrying that ticket registers the title (GetTitle). Both calls post and
    /// read XML.
    /// </summary>
    public class BankBilletSantander
    {
        /// <summary>
        /// Returns true only when the ticket comes back with retCode "0" and the title with
        /// situacao "00". pRejectCode stays "0" on success.
        /// </summary>
        public bool Register(BankBilletSantanderRequest pSantanderRequest, BilletToRegister pBilletToRegister, out string pRejectCode)
        {
            TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Início do registro santander");

            // Only failure paths overwrite this value, so a successful registration leaves it as
            // "0".
            pRejectCode = "0";
            bool _Result = false;

            // The three settings are checked in order, and the first missing one decides the code:
            // ticket URL TGATE04001, registration URL TGATE04002, timeout TGATE04003. No request
            // is sent in these cases.
            string _TicketUrl = SettingsSantander.GetSetting("BANKBILLET_SANTANDER__TICKETLINK");
            if (string.IsNullOrEmpty(_TicketUrl))
            {
                pRejectCode = "TGATE04001";
                return false;
            }

            string _Url = SettingsSantander.GetSetting("BANKBILLET_SANTANDER__BILLETONLINEREGLINK");
            if (string.IsNullOrEmpty(_Url))
            {
                pRejectCode = "TGATE04002";
                return false;
            }

            string _TimeOut = SettingsSantander.GetSetting("BANKBILLET_SANTANDER__TIMEOUT");
            if (string.IsNullOrEmpty(_TimeOut))
            {
                pRejectCode = "TGATE04003";
                return false;
            }

            try
            {
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Início da requisição do ticket");
                // int.Parse runs inside the try, so a non-numeric timeout ends in the catch as
                // TGATE00999. Both posts use the same timeout.
                GetTicket _Ticket = Post<GetTicket>(_TicketUrl, int.Parse(_TimeOut), pSantanderRequest);
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Ticket retCode: " + _Ticket.retCode);

                // When the ticket is refused, the registration URL is never called. _Result stays
                // false, and the reject code carries the ticket's retCode, e.g. "TGATE_33_" plus
                // that code.
                if (_Ticket.retCode != "0")
                {
                    pRejectCode = "TGATE_33_" + _Ticket.retCode;
                }
                else
                {
                    // This changes the caller's request object. The second post re-serializes the
                    // whole request, now with the ticket, and the caller sees the ticket set after
                    // Register returns.
                    pSantanderRequest.ticket = _Ticket.ticket;

                    TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Início do Request para a API");
                    GetTitle _Title = Post<GetTitle>(_Url, int.Parse(_TimeOut), pSantanderRequest);
                    TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Request para a API finalizado");
                    TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Situacao: " + _Title.situacao + " - " + _Title.descricaoErro);

                    // Exact string comparison: only "00" counts as registered, so "0" or a null
                    // situacao is a refusal.
                    _Result = _Title.situacao == "00";
                    if (!_Result)
                        pRejectCode = "TGATE_33_" + _Title.situacao;
                }

                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "RejectCode: " + pRejectCode);
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Resultado: " + _Result.ToString());
            }
            catch (Exception ex)
            {
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Erro durante registro santander");
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, ex.ToString());

                pRejectCode = "TGATE00999";
            }

            TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Fim do registro santander");
            return _Result;
        }

        /// <summary>
        /// Posts the request as XML and reads the reply as T.
        /// </summary>
        private static T Post<T>(string pUrl, int pTimeOut, BankBilletSantanderRequest pRequest)
        {
            // Both calls serialize the full BankBilletSantanderRequest. Which reply type is parsed
            // is chosen only by T.
            byte[] _PostData;
            using (StringWriter _Writer = new StringWriter())
            {
                new XmlSerializer(typeof(BankBilletSantanderRequest)).Serialize(_Writer, pRequest);
                _PostData = Encoding.UTF8.GetBytes(_Writer.ToString());
            }

            HttpWebRequest _Request = (HttpWebRequest)WebRequest.Create(pUrl);
            _Request.Timeout = pTimeOut;
            _Request.Method = "POST";
            _Request.ContentType = "text/xml; charset=utf-8";
            // The byte count of the UTF-8 data, not the string length.
            _Request.ContentLength = _PostData.Length;
            using (Stream _Stream = _Request.GetRequestStream())
            {
                _Stream.Write(_PostData, 0, _PostData.Length);
            }

            // GetResponse throws WebException on a non-success HTTP status, so an error reply
            // never reaches the deserializer; Register's catch handles it.
            using (HttpWebResponse _Response = (HttpWebResponse)_Request.GetResponse())
            using (Stream _Stream = _Response.GetResponseStream())
            {
                // XmlSerializer reads straight from the response stream. A root element that does
                // not match T throws InvalidOperationException, which Register turns into
                // TGATE00999.
                return (T)new XmlSerializer(typeof(T)).Deserialize(_Stream);
            }
        }

        /// <summary>
        /// Maps a slip onto the Santander fields: dates as ddMMyyyy, amounts with two implied
        /// decimals, payer text cut to the field widths.
        /// </summary>
        public BankBilletSantanderRequest BilletDataSantander(BilletToRegister pBilletToRegister)
        {
            BankBilletSantanderRequest _Request = new BankBilletSantanderRequest();

            // A four-digit bank code here, while the reject codes use the prefix "TGATE_33_".
            _Request.codBanco = "0033";
            _Request.codConv = pBilletToRegister.CodCedente;
            // PayerDocumentType 8 gives "02". Any other value, including unknown types, gives
            // "01".
            _Request.tpDoc = pBilletToRegister.PayerDocumentType == 8 ? "02" : "01";
            // Only the result of GetOnlyNumbers on the payer document is fitted, with a width of
            // 15 and '0' as the fill character.
            _Request.numDoc = Utilities.FitStringLengthV2(Utilities.GetOnlyNumbers(pBilletToRegister.PayerDocNumber), 15, 15, '0', 0, true, true, true, false);
            _Request.nome = Utilities.GetSizeLimitedString(Utilities.CleanInput(pBilletToRegister.PayerDescription), 40);

            // With no addresses, ender, bairro, cidade, uf and cep stay null, and XmlSerializer
            // leaves out null string members.
            if (pBilletToRegister.PayerAddresses != null)
            {
                // The limit applies to the joined road and number. For example, a 38-character
                // road, the space and "123" make 42 characters against a limit of 40.
                _Request.ender = Utilities.GetSizeLimitedString(pBilletToRegister.PayerAddresses.PayerAddressRoad + " " + pBilletToRegister.PayerAddresses.PayerAddressNumber, 40);
                _Request.bairro = Utilities.GetSizeLimitedString(pBilletToRegister.PayerAddresses.PayerDistrict, 30);
                _Request.cidade = Utilities.GetSizeLimitedString(pBilletToRegister.PayerAddresses.PayerCity, 20);
                _Request.uf = Utilities.GetSizeLimitedString(pBilletToRegister.PayerAddresses.PayerStateCode, 2);
                _Request.cep = Utilities.FitStringLengthV2(Utilities.GetOnlyNumbers(pBilletToRegister.PayerAddresses.PayerAddressZipCode), 8, 8, '0', 0, true, true, true, false);
            }

            // nossoNumero is fitted to 13 characters, while nsu below takes BilletNN exactly as
            // given.
            _Request.nossoNumero = Utilities.FitStringLengthV2(pBilletToRegister.BilletNN, 13, 13, '0', 0, true, true, true, false);
            _Request.seuNumero = pBilletToRegister.RomReceiptNumber.ToString();
            _Request.dtEmissao = pBilletToRegister.BilletProcessDate.ToString("ddMMyyyy");
            _Request.dtVencto = pBilletToRegister.BilletExpireDate.ToString("ddMMyyyy");

            // "1".Equals keeps a null AvoidExtraValues on the summed branch. For example, Value
            // 100.00, tax 2.50 and BilletValue 1.90 give 104.40 unless the flag is "1".
            decimal _Value = "1".Equals(pBilletToRegister.AvoidExtraValues) ? pBilletToRegister.Value
                                                                          : pBilletToRegister.Value + pBilletToRegister.BilletAdministrativeTax + pBilletToRegister.BilletValue;
            _Request.vlNominal = Utilities.ClearNumber(_Value, 2);
            _Request.especie = "02";

            // Penalty and interest are sent only when CedenteHasParticularContract is 0. Otherwise
            // pcMulta and pcJuro stay null and are omitted from the XML.
            if (pBilletToRegister.CedenteHasParticularContract == 0)
            {
                _Request.pcMulta = Utilities.ClearNumber(pBilletToRegister.BilletPenaltyAmount, 2);
                _Request.pcJuro = Utilities.ClearNumber(pBilletToRegister.BilletInterestAmount, 2);
            }

            // Discount, protest and days-to-write-off are always sent as "0".
            _Request.tpDesc = "0";
            _Request.tpProtesto = "0";
            _Request.qtDiasBaixa = "0";
            // Unlike the URLs and timeout, these two settings are not checked in Register.
            // Whatever GetSetting returns is sent.
            _Request.tpAmbiente = SettingsSantander.GetSetting("BANKBILLET_SANTANDER__TIPO_AMBIENTE");
            _Request.estacao = SettingsSantander.GetSetting("BANKBILLET_SANTANDER__ESTACAO");
            _Request.nsu = pBilletToRegister.BilletNN;
            // Uses the server's local clock at mapping time, not the slip's dates.
            _Request.dtNsu = DateTime.Now.ToString("ddMMyyyy");

            return _Request;
        }
    }
}
