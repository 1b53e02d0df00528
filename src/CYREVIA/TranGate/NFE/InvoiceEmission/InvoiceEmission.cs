/*
 * Calls an invoice web service over HTTP with Basic authentication. SendInvoice posts TX2 text to
 * emit an invoice; GetInvoice and GetInvoiceXML fetch the result as bytes or as text, keyed by the
 * handle that emission returns. Each method first checks that its settingsNFE entries are
 * non-empty, sets the request timeout from NFE_TIMEOUT and logs its start and end through
 * TangateLog. A response body containing EXCEPTION is treated as a failure. SendInvoice reports
 * errors through out parameters, while the two fetch methods rethrow.
 */
using CYREVIA.Mercury.TranGate;
using CYREVIA.TranGate.Util;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace CYREVIA.TranGate.NFE.InvoiceEmission
{
    public class InvoiceEmission
    {
        /// <summary>
        /// Returns true when the body lacks EXCEPTION. pRejectCode stays "0" on success; otherwise
        /// it holds a fixed reason, EX_XXX, or the whole response text. The other out values are
        /// filled only from a well-formed reply.
        /// </summary>
        public bool SendInvoice(string pTX2Data, decimal pInvoiceId, out string pRejectCode, out string pHandleId, out string pBatchId, out string pReceiptId, out string pResult)
        {
            pHandleId = string.Empty;
            pRejectCode = "0";
            pBatchId = string.Empty;
            pReceiptId = string.Empty;
            pResult = string.Empty;
            bool RetPos = false;
            string[] aRetPos1 = null;

            TangateLog.Save(pInvoiceId, "Início da rotina de envio de Nota Fiscal");

            try
            {
                // Each missing setting returns false with its own reason. These returns sit inside
                // the try, so the finally block still logs the end of the routine.
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_EMISSIONLINK")))
                {
                    pRejectCode = "LINK NÃO ENCONTRADO";
                    return false;
                }
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_LOGIN")))
                {
                    pRejectCode = "LOGIN NÃO ENCONTRADO";
                    return false;
                }
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_PASSWORD")))
                {
                    pRejectCode = "SENHA NÃO ENCONTRADA";
                    return false;
                }
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_GROUP")))
                {
                    pRejectCode = "GRUPO NÃO ENCONTRADO";
                    return false;
                }
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_CNPJ")))
                {
                    pRejectCode = "CNPJ NÃO ENCONTRADO";
                    return false;
                }
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_TIMEOUT")))
                {
                    pRejectCode = "INFORMAÇÃO DE TIMEOUT NÃO ENCONTRADO";
                    return false;
                }

                // Only the TX2 content is percent-escaped, so characters such as & or = inside it
                // cannot split the form fields.
                string postData = $"grupo={SettingsNFE.GetSetting("NFE_GROUP")}&cnpj={SettingsNFE.GetSetting("NFE_CNPJ")}&arquivo={Uri.EscapeDataString(pTX2Data)}";

                var request = (HttpWebRequest)WebRequest.Create(SettingsNFE.GetSetting("NFE_EMISSIONLINK"));

                // NFE_TIMEOUT is in milliseconds. A non-numeric value makes int.Parse throw, and
                // the outer catch turns that into EX_XXX and false.
                request.Timeout = int.Parse(SettingsNFE.GetSetting("NFE_TIMEOUT"));

                request.Method = "POST";
                request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = postData.Length;
                request.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.9.0.1) Gecko/2008070208 Firefox/3.0.1";

                // The Basic credentials are login:password, encoded with Encoding.Default and then
                // turned into Base64.
                request.Headers.Add("Authorization", "Basic " + System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(SettingsNFE.GetSetting("NFE_LOGIN") + ":" + SettingsNFE.GetSetting("NFE_PASSWORD"))));

                var data = System.Text.Encoding.UTF8.GetBytes(postData);

                // This replaces the earlier character count, because the header must equal the
                // bytes written. Those can be more than the characters: an unescaped accented
                // letter in the group name is one character but two UTF-8 bytes.
                request.ContentLength = data.Length;

                using (var stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }

                try
                {
                    // HttpWebRequest raises a WebException on non-success HTTP statuses, so those
                    // land in the inner catch below.
                    TangateLog.Save(pInvoiceId, "Início da requisição para a API");

                    //Get response
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    string r;
                    using (Stream stream = response.GetResponseStream())
                    {
                        r = new StreamReader(stream).ReadToEnd();
                    }

                    // The marker is matched case-sensitively anywhere in the body, and the full
                    // body becomes the reject code.
                    if (r.Contains("EXCEPTION"))
                    {
                        RetPos = false;
                        pRejectCode = r;
                    }
                    else
                    {
                        RetPos = true;

                        // A successful reply is comma-separated. For example, "9876,12,3456,OK"
                        // gives handle 9876, batch 12, receipt 3456 and result OK.
                        aRetPos1 = r.Split(new char[] { ',' });

                        // Parts after the fourth are dropped. A reply with fewer than four parts
                        // still returns true, with all four outputs left empty.
                        if (aRetPos1.Length >= 4)
                        {
                            if (aRetPos1.FirstOrDefault() != null)
                                pHandleId = aRetPos1.FirstOrDefault();
                            if (aRetPos1.GetValue(1) != null)
                                pBatchId = aRetPos1.GetValue(1).ToString();
                            if (aRetPos1.GetValue(2) != null)
                                pReceiptId = aRetPos1.GetValue(2).ToString();
                            if (aRetPos1.GetValue(3) != null)
                                pResult = aRetPos1.GetValue(3).ToString();
                        }
                    }
                }
                catch (Exception ex)
                {

                    // On a failure during the request or the read, the full exception is logged
                    // under the invoice id and the method falls through to return false.
                    pRejectCode = "EX_XXX";

                    TangateLog.Save(pInvoiceId, $"Exception durante o registro");
                    TangateLog.Save(pInvoiceId, ex.ToString());

                    RetPos = false;
                }
            }
            catch (Exception ex)
            {
                pRejectCode = "EX_XXX";

                TangateLog.Save(pInvoiceId, $"Exception durante o registro");
                TangateLog.Save(pInvoiceId, ex.ToString());

                return false;
            }
            finally
            {
                TangateLog.Save(pInvoiceId, "Fim da rotina de envio de Nota Fiscal");
            }

            return RetPos;
        }
        /// <summary>
        /// Downloads the NFE_PDFLINK response for a handle as raw bytes. A missing setting returns
        /// null with a reason in pRejectCode. Any request or read error is logged and rethrown as a
        /// new Exception carrying only the message, so callers must catch it rather than test for
        /// null.
        /// </summary>
        public byte[] GetInvoice(string pHandleId, out string pRejectCode)
        {
            pRejectCode = string.Empty;
            byte[] returnValue;

            // All logging in this method uses the fixed id 100; the method has no invoice id
            // parameter.
            TangateLog.Save(100, "Início da rotina de impressão de Nota Fiscal");
            try
            {
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_PDFLINK")))
                {
                    pRejectCode = "LINK NÃO ENCONTRADO";
                    return null;
                }
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_LOGIN")))
                {
                    pRejectCode = "LOGIN NÃO ENCONTRADO";
                    return null;
                }
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_PASSWORD")))
                {
                    pRejectCode = "SENHA NÃO ENCONTRADA";
                    return null;
                }
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_GROUP")))
                {
                    pRejectCode = "GRUPO NÃO ENCONTRADO";
                    return null;
                }
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_CNPJ")))
                {
                    pRejectCode = "CNPJ NÃO ENCONTRADO";
                    return null;
                }
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_TIMEOUT")))
                {
                    pRejectCode = "INFORMAÇÃO DE TIMEOUT NÃO ENCONTRADO";
                    return null;
                }

                // The query string is appended directly to NFE_PDFLINK, so that setting must not
                // already contain a query of its own.
                string sParams = string.Format("?grupo={0}&cnpj={1}&NomeCidade={2}&Handle={3}&Url=0", SettingsNFE.GetSetting("NFE_GROUP"), SettingsNFE.GetSetting("NFE_CNPJ"), "SAOJOSEDORIOPRETO", pHandleId);

                var request = (HttpWebRequest)WebRequest.Create(SettingsNFE.GetSetting("NFE_PDFLINK") + sParams);

                request.Timeout = int.Parse(SettingsNFE.GetSetting("NFE_TIMEOUT"));

                request.Method = "GET";
                request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                request.ContentType = "application/x-www-form-urlencoded";
                request.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.9.0.1) Gecko/2008070208 Firefox/3.0.1";

                request.Headers.Add("Authorization", "Basic " + System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(SettingsNFE.GetSetting("NFE_LOGIN") + ":" + SettingsNFE.GetSetting("NFE_PASSWORD"))));


                try
                {
                    TangateLog.Save(100, "Início da requisição para a API");

                    //Get response
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    using (Stream stream = response.GetResponseStream())
                    {
                        returnValue = ConverteStreamToByteArray(stream);
                    }
                }
                catch (Exception exWeb)
                {
                    throw new Exception(exWeb.Message);
                }
            }
            catch (Exception ex)
            {
                pRejectCode = "EX_XXX";

                TangateLog.Save(100, $"Exception durante o registro");
                TangateLog.Save(100, ex.ToString());

                // pRejectCode is set to EX_XXX before the rethrow, but the caller sees an
                // exception, not a return value.
                throw new Exception(ex.Message);
            }
            finally
            {
                TangateLog.Save(100, "Fim da rotina de impressão de Nota Fiscal");
            }

            return returnValue;
        }
        /// <summary>
        /// Fetches the invoice XML for a handle. A missing setting, including NFE_XMLLINK (checked
        /// last), returns an empty string with no reason. A body containing EXCEPTION also yields
        /// an empty string, so empty means either not configured or rejected. Request errors are
        /// rethrown.
        /// </summary>
        public string GetInvoiceXML(string pHandleId, decimal pInvoiceId)
        {
            string returnValue = string.Empty;

            TangateLog.Save(pInvoiceId, "Início da rotina de impressão de Nota Fiscal");
            try
            {
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_LOGIN")))
                {
                    return returnValue;
                }
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_PASSWORD")))
                {
                    return returnValue;
                }
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_GROUP")))
                {
                    return returnValue;
                }
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_CNPJ")))
                {
                    return returnValue;
                }
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_TIMEOUT")))
                {
                    return returnValue;
                }
                if (string.IsNullOrEmpty(SettingsNFE.GetSetting("NFE_XMLLINK")))
                {
                    return returnValue;
                }

                string sParams = string.Format("?grupo={0}&cnpj={1}&NomeCidade={2}&Handle={3}", SettingsNFE.GetSetting("NFE_GROUP"), SettingsNFE.GetSetting("NFE_CNPJ"), "SAOJOSEDORIOPRETO", pHandleId);

                var request = (HttpWebRequest)WebRequest.Create(SettingsNFE.GetSetting("NFE_XMLLINK") + sParams);

                request.Timeout = int.Parse(SettingsNFE.GetSetting("NFE_TIMEOUT"));

                request.Method = "GET";
                request.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                request.ContentType = "application/x-www-form-urlencoded";
                request.UserAgent = "Mozilla/5.0 (Windows; U; Windows NT 5.1; en-US; rv:1.9.0.1) Gecko/2008070208 Firefox/3.0.1";

                request.Headers.Add("Authorization", "Basic " + System.Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(SettingsNFE.GetSetting("NFE_LOGIN") + ":" + SettingsNFE.GetSetting("NFE_PASSWORD"))));

                try
                {
                    TangateLog.Save(pInvoiceId, "Início da requisição para a API");

                    //Get response
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    string r;
                    using (Stream stream = response.GetResponseStream())
                    {
                        r = new StreamReader(stream).ReadToEnd();
                    }

                    if (!r.Contains("EXCEPTION"))
                    {
                        returnValue = r;
                    }
                }
                catch (Exception exWeb)
                {
                    throw new Exception(exWeb.Message);
                }
            }
            catch (Exception ex)
            {
                // Error and end logging here is keyed by the handle converted to decimal, not by
                // pInvoiceId, and is skipped when the handle is empty. For example, handle "4521"
                // logs under 4521, while the start entry used pInvoiceId.
                if (!string.IsNullOrEmpty(pHandleId))
                {
                    TangateLog.Save(Convert.ToDecimal(pHandleId), $"Exception durante o registro");
                    TangateLog.Save(Convert.ToDecimal(pHandleId), ex.ToString());
                }

                throw new Exception(ex.Message);
            }
            finally
            {
                if (!string.IsNullOrEmpty(pHandleId))
                    TangateLog.Save(Convert.ToDecimal(pHandleId), "Fim da rotina de impressão de Nota Fiscal");
            }

            return returnValue;
        }
        /// <summary>
        /// Reads a stream to its end into a new byte array. It does not close the stream, which
        /// stays owned by the caller.
        /// </summary>
        public static byte[] ConverteStreamToByteArray(Stream stream)
        {
            // 16 KB (16384-byte) buffer. A 40,000-byte body needs at least three reads, of up to
            // 16384, 16384 and 7232 bytes.
            var buffer = new byte[16 * 1024];
            using (var ms = new MemoryStream())
            {
                int read;
                // Read can return fewer bytes than requested before the end, so only the bytes
                // actually read are written. A return of 0 means the end of the stream.
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }
    }
}
