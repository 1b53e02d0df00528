/*
 * Builds a registration request from a slip and posts it as JSON to a configured URL.
 * CaruanaBilletData maps the slip with the BankBilletBradesco rules, copies those fields into a
 * BankBilletCaruanaRequest and sets the bank code. Register takes that request as its first
 * argument. Register reads its URL, timeout and success codes through SettingsCaruana. It reports
 * failure through pRejectCode: TGATE03001 or TGATE03002 for a missing setting, TGATE_130_ plus the
 * reply's cdErro for a refused slip, and TGATE00999 for an exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Web.Script.Serialization;
using CYREVIA.Mercury.TranGate;
using CYREVIA.TranGate.Util;

namespace CYREVIA.TranGate.Payment.BankBillet
{
    /// <summary>
    /// Registers one slip with Caruana (bank 130), whose online registration takes the Bradesco
    /// layout and answers with CaruanaReturn.
    /// </summary>
    public class BankBilletCaruana
    {
        /// <summary>
        /// Posts the request as JSON and returns true only when the reply's cdErro is one of the
        /// configured success codes ("0" when none is set). pRejectCode stays "0" on success.
        /// </summary>
        public bool Register(BankBilletCaruanaRequest pCaruanaRequest, BilletToRegister pBilletToRegister, out string pRejectCode)
        {
            TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Início do registro caruana");

            // Only the failure paths change this value, so a registration that succeeds leaves it
            // as "0". _Result stays false unless the success-code check passes.
            pRejectCode = "0";
            bool _Result = false;

            // Settings are checked before any network work. An empty or missing URL returns at
            // once with TGATE03001, and nothing is sent or logged as a request.
            string _Url = SettingsCaruana.GetSetting("BANKBILLET_CARUANA__BILLETONLINEREGLINK");
            if (string.IsNullOrEmpty(_Url))
            {
                pRejectCode = "TGATE03001";
                return false;
            }

            string _TimeOut = SettingsCaruana.GetSetting("BANKBILLET_CARUANA__TIMEOUT");
            if (string.IsNullOrEmpty(_TimeOut))
            {
                pRejectCode = "TGATE03002";
                return false;
            }

            try
            {
                // Everything from serialization to parsing sits in one try. A non-numeric timeout
                // (int.Parse), a connection failure, a non-success HTTP status (GetResponse throws
                // WebException) or a reply that cannot be parsed all end in the catch as
                // TGATE00999.
                byte[] _PostData = Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(pCaruanaRequest));

                HttpWebRequest _Request = (HttpWebRequest)WebRequest.Create(_Url);
                // HttpWebRequest.Timeout is in milliseconds, so a setting of "30000" allows 30
                // seconds.
                _Request.Timeout = int.Parse(_TimeOut);
                _Request.Method = "POST";
                _Request.ContentType = "application/json";
                // ContentLength is the UTF-8 byte count, not the string length, so accented
                // characters in the JSON are counted at their encoded size.
                _Request.ContentLength = _PostData.Length;
                using (Stream _Stream = _Request.GetRequestStream())
                {
                    _Stream.Write(_PostData, 0, _PostData.Length);
                }

                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Início do Request para a API");
                string _Response;
                using (HttpWebResponse _HttpResponse = (HttpWebResponse)_Request.GetResponse())
                using (StreamReader _Reader = new StreamReader(_HttpResponse.GetResponseStream()))
                {
                    _Response = _Reader.ReadToEnd();
                }
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Request para a API finalizado");
                // The raw reply is logged before it is parsed, so a reply that fails to
                // deserialize is still recorded.
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, _Response);

                CaruanaReturn _Return = new JavaScriptSerializer().Deserialize<CaruanaReturn>(Utilities.JsonFromSOAP(_Response));

                string _SuccessCodes = SettingsCaruana.GetSetting("BANKBILLET_CARUANA__SUCCESSRETURN");
                // For example, the setting "0;00" gives the codes {"0", "00"}. An empty setting
                // falls back to {"0"} alone.
                string[] _Codes = !string.IsNullOrEmpty(_SuccessCodes) ? _SuccessCodes.Split(';') : new string[] { "0" };

                // This is an exact string match: a cdErro of "00" passes only if "00" is listed. A
                // null cdErro matches nothing and yields the reject code "TGATE_130_".
                _Result = _Codes.Contains(_Return.cdErro);
                if (!_Result)
                    pRejectCode = "TGATE_130_" + _Return.cdErro;

                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "RejectCode: " + pRejectCode);
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Resultado: " + _Result.ToString());
            }
            catch (Exception ex)
            {
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Erro durante registro caruana");
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, ex.ToString());

                pRejectCode = "TGATE00999";
            }

            TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Fim do registro caruana");
            return _Result;
        }

        /// <summary>
        /// Maps the slip with the Bradesco layout rules and sends it under bank code 130.
        /// </summary>
        public BankBilletCaruanaRequest CaruanaBilletData(BilletToRegister pBilletToRegister)
        {
            // The field mapping is taken entirely from BankBilletBradesco. A change to those rules
            // changes this request too.
            BankBilletBradescoRequest _Layout = new BankBilletBradesco().BradescoBilletData(pBilletToRegister);
            BankBilletCaruanaRequest _Request = new BankBilletCaruanaRequest();

            // Copies every public property of BankBilletBradescoRequest by reflection.
            // BankBilletCaruanaRequest derives from it and adds nothing, so the two objects have
            // the same property set.
            foreach (PropertyInfo _Property in typeof(BankBilletBradescoRequest).GetProperties())
                _Property.SetValue(_Request, _Property.GetValue(_Layout));

            // This assignment must come after the copy loop. Placed before it, the loop would
            // overwrite it with the value from the mapped layout.
            _Request.cdBanco = "130";
            return _Request;
        }
    }

    /// <summary>
    /// Caruana registration request: the Bradesco layout fields.
    /// </summary>
    public class BankBilletCaruanaRequest : BankBilletBradescoRequest
    {
    }
}
