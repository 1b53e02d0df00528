/*
 * Registers a bank billet with the Sicoob API and stores the bank's answer in the local SQL Server
 * database. Register drives the flow. It checks that the required settings are present, gets an
 * OAuth token from GetToken, and posts the request to RegisterBilletRequest, retrying when needed.
 * If the first result reports code 200, it runs UpdateBilletNN, UpdateNossoNumero and
 * UpdateBarCode, in that order, inside one Transaction. The Transaction is committed only when all
 * three succeed and is rolled back otherwise. SicoobBilletData builds the request body from a
 * BilletToRegister, and FormataNossoNumero computes a modulo-11 check digit from the agency,
 * covenant and title number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CYREVIA.TranGate.Payment.Models;
using System.IO;
using CYREVIA.Mercury.TranGate;
using CYREVIA.Framework.DataBase;
using System.Configuration;
using RestSharp;
using System.Security.Cryptography.X509Certificates;
using CYREVIA.TranGate.Models.Request;
using Newtonsoft.Json;
using CYREVIA.TranGate.Util;
using System.Net;
using CYREVIA.TranGate.Models.Response;
using System.Web.Script.Serialization;

namespace CYREVIA.TranGate.Payment.BankBillet
{
    /// <summary>
    /// Holds no shared state between calls apart from an unused token field, so each Register call
    /// builds its own database, transaction and HTTP clients.
    /// </summary>
    public class BankBilletSicoob
    {
        private string gToken;

        /// <summary>
        /// Writes the nossoNumero returned by the bank into SCHEDULEDPAYMENTS.SP_NN for the row
        /// whose SP_ID equals BilletId. It uses the caller's transaction, so nothing is persisted
        /// until Register commits. It returns false instead of throwing when the update fails, and
        /// the caller uses that to stop the chain.
        /// </summary>
        public bool UpdateBilletNN(CYREVIA.Framework.DataBase.Transaction pTransaction, BilletToRegister pBilletSicoob, Boleto pBilletReturn)
        {
            try
            {
                var mUpdate = new CYREVIA.Framework.DataBase.UpdateCommand("SCHEDULEDPAYMENTS");

                mUpdate.Fields.Add("SP_NN", pBilletReturn.nossoNumero);
                // The <<SP_ID token in the condition is bound by the Conditions entry added on the
                // next line, so the name in both places must match.
                mUpdate.Condition = "WHERE SP_ID = <<SP_ID";
                mUpdate.Conditions.Add("SP_ID", pBilletSicoob.BilletId);
                mUpdate.Execute(pTransaction);

                return true;
            }
            catch (Exception ex)
            {
                TangateLog.Save(pBilletSicoob.BankCode, pBilletSicoob.CedenteDocumentNumber, pBilletSicoob.BilletNN, "Erro ao alterar ScheduledPayments.[SP_ID:" + pBilletSicoob.BilletId + "]  - [SP_NN: " + pBilletReturn.nossoNumero + "]");
                return false;
            }
            finally
            {
                TangateLog.Save(pBilletSicoob.BankCode, pBilletSicoob.CedenteDocumentNumber, pBilletSicoob.BilletNN, "ScheduledPayments alterado.[SP_ID:" + pBilletSicoob.BilletId + "]  - [SP_NN: " + pBilletReturn.nossoNumero + "]");
            }
        }

        /// <summary>
        /// Stores the returned nossoNumero as NN_SEQVALUE in NOSSONUMERO. Every row for this
        /// BankCode whose NN_STATUS is 'A' is updated, not a single row, and the work stays inside
        /// the caller's transaction.
        /// </summary>
        public bool UpdateNossoNumero(CYREVIA.Framework.DataBase.Transaction pTransaction, BilletToRegister pBilletSicoob, Boleto pBilletReturn)
        {
            try
            {
                var mUpdate = new CYREVIA.Framework.DataBase.UpdateCommand("NOSSONUMERO");

                mUpdate.Fields.Add("NN_SEQVALUE", pBilletReturn.nossoNumero);
                mUpdate.Condition = "WHERE BK_ID = <<BK_ID AND NN_STATUS = 'A'";
                mUpdate.Conditions.Add("BK_ID", pBilletSicoob.BankCode);
                mUpdate.Execute(pTransaction);

                return true;
            }
            catch (Exception ex)
            {
                TangateLog.Save(pBilletSicoob.BankCode, pBilletSicoob.CedenteDocumentNumber, pBilletSicoob.BilletNN, "Erro ao alterar ScheduledPayments[SP_ID:" + pBilletSicoob.BilletId + "]  - [SP_NN: " + pBilletReturn.nossoNumero + "]");
                return false;
            }
            finally
            {
                TangateLog.Save(pBilletSicoob.BankCode, pBilletSicoob.CedenteDocumentNumber, pBilletSicoob.BilletNN, "NossoNumero alterado.[SP_ID:" + pBilletSicoob.BilletId + "]  - [SP_NN: " + pBilletReturn.nossoNumero + "]");
            }

        }


        /// <summary>
        /// Copies the bar code into SP_BARCODE and the typeable line (linhaDigitavel) into
        /// SP_BARCODENUMBER on the same SCHEDULEDPAYMENTS row as UpdateBilletNN. It runs last in
        /// Register's chain, and only after both earlier updates returned true.
        /// </summary>
        public bool UpdateBarCode(CYREVIA.Framework.DataBase.Transaction pTransaction, BilletToRegister pBilletSicoob, Boleto pBilletReturn)
        {
            try
            {
                var mUpdate = new CYREVIA.Framework.DataBase.UpdateCommand("SCHEDULEDPAYMENTS");

                mUpdate.Fields.Add("SP_BARCODE", pBilletReturn.codigoBarras);
                mUpdate.Fields.Add("SP_BARCODENUMBER", pBilletReturn.linhaDigitavel);
                mUpdate.Condition = "WHERE SP_ID = <<SP_ID";
                mUpdate.Conditions.Add("SP_ID", pBilletSicoob.BilletId);
                mUpdate.Execute(pTransaction);

                return true;
            }
            catch (Exception ex)
            {
                TangateLog.Save(pBilletSicoob.BankCode, pBilletSicoob.CedenteDocumentNumber, pBilletSicoob.BilletNN, "Erro ao atualizar ScheduledPayments com codigo de barras [SP_ID:" + pBilletSicoob.BilletId + "]  - [SP_NN: " + pBilletReturn.nossoNumero + "]");
                return false;
            }
            finally
            {
                TangateLog.Save(pBilletSicoob.BankCode, pBilletSicoob.CedenteDocumentNumber, pBilletSicoob.BilletNN, "Codigo de barras atualizado [SP_ID:" + pBilletSicoob.BilletId + "]  - [SP_NN: " + pBilletReturn.nossoNumero + "]");
            }

        }

        /// <summary>
        /// Creates a new SQL Server DataBase from the "WebApi" connection string in the application
        /// configuration. Register calls it once per registration to back its Transaction.
        /// </summary>
        public static CYREVIA.Framework.DataBase.DataBase CreateDatabase()
        {
            string strPath = Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory) + "\\Web.config";
            // ConnectionStrings returns null for an unknown name, so a missing "WebApi" entry
            // surfaces here as a NullReferenceException.
            return new CYREVIA.Framework.DataBase.DataBase(CYREVIA.Framework.DataBase.DataBaseType.SqlServer, ConfigurationManager.ConnectionStrings["WebApi"].ConnectionString);
        }

        /// <summary>
        /// Returns only the check digit as a string, not the full number. The 21-digit input is the
        /// agency (4 digits), then the cleaned CodCedente (10 digits), then BilletNN (7 digits),
        /// each left-padded with zeros.
        /// </summary>
        public string FormataNossoNumero(BilletToRegister pBilletSicoob)
        {
            int mSoma = 0;
            string mStrCalc = "319731973197319731973";

            // Keeps the text before the first hyphen, so an agency of "3069-1" yields "3069".
            string mConta = pBilletSicoob.CedenteAgency.Split('-')[0];
            string mCovenio = pBilletSicoob.CodCedente.ClearString();
            string mNumTitulo = pBilletSicoob.BilletNN;
            StringBuilder s = new StringBuilder();

            s.Append(mConta.PadLeft(4, '0').ToString());
            s.Append(mCovenio.PadLeft(10, '0').ToString());
            s.Append(mNumTitulo.PadLeft(7, '0').ToString());

            // Multiplies each of the first 21 characters of the padded string by the digit at the
            // same position of mStrCalc and adds the products. A non-digit character makes
            // Convert.ToInt16 throw FormatException. A string shorter than 21 characters makes
            // Substring throw.
            for (int i = 0; i < Convert.ToInt16(mStrCalc.Length); i++)
                mSoma += Convert.ToInt16(s.ToString().Substring(i, 1)) * Convert.ToInt16(mStrCalc.Substring(i, 1));

            // Example: a sum of 100 leaves 100 % 11 = 1, so the digit is 0. A sum of 105 leaves 6,
            // so the digit is 11 - 6 = 5. Remainders 0 and 1 both map to 0, which keeps the result
            // a single digit.
            int mResto = mSoma % 11;
            int mDigito;
            switch (mResto)
            {
                case 0:
                case 1:
                    mDigito = 0;
                    break;
                default:
                    mDigito = 11 - mResto;
                    break;
            }

            return mDigito.ToString();

        }

        /// <summary>
        /// Registers one billet and returns true only when the API accepted it, its first result
        /// reported code 200, and all three database updates were committed. pRejectCode tells the
        /// caller why it failed, and pRegisterLog is filled only on a WebException.
        /// </summary>
        public bool Register(BankBilletSicoobRequest pSicoobRequest, BilletToRegister pBilletToRegister, out string pRejectCode, out string pRegisterLog)
        {
            TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Início do registro Sicoob");

            // The "0" default does not last on the normal path: GetToken and RegisterBilletRequest
            // both write an empty string to pRejectCode before returning.
            pRejectCode = "0";
            pRegisterLog = string.Empty;
            bool mResult = false;
            // One Transaction is shared by the three update methods, so either all of SP_NN,
            // NN_SEQVALUE and the bar code fields are committed, or the finally block rolls all of
            // them back.
            Transaction mTransaction = new CYREVIA.Framework.DataBase.Transaction(CreateDatabase());
            int mRetry = 0;
            IRestResponse mResponse = new RestResponse();
            const int mMultiStatus = 207;

            try
            {
                #region [ Parâmetros ]
                //Obtenção das configurações do Sicoob

                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Executação do Get Settings para verificar se parâmetros existem");

                // The settings are checked in this order and the first empty one decides the
                // reject code. The early return still passes through the finally block, which
                // rolls back the unused transaction because mResult is false.
                if (string.IsNullOrEmpty(SettingsSicoob.GetSetting("BANKBILLET__SICOOB__TOKEN_BILLETONLINEREG")))
                {
                    pRejectCode = BankBilletSicoobMessages.ERROR__INVALID_SETTING_BILLETONLINETOKENURLK;
                    return false;
                }

                if (string.IsNullOrEmpty(SettingsSicoob.GetSetting("BANKBILLET__SICOOB__BILLETONLINEREGURL")))
                {
                    pRejectCode = BankBilletSicoobMessages.ERROR__INVALID_SETTING_BILLETONLINEREGURL;
                    return false;
                }

                if (string.IsNullOrEmpty(SettingsSicoob.GetSetting("BANKBILLET__SICOOB__ACCESSTOKEN_CHAVE")))
                {
                    pRejectCode = BankBilletSicoobMessages.ERROR__INVALID_SETTING_ACCESSTOKEN;
                    return false;
                }

                if (string.IsNullOrEmpty(SettingsSicoob.GetSetting("BANKBILLET__SICOOB__CLIENT_ID")))
                {
                    pRejectCode = BankBilletSicoobMessages.ERROR__INVALID_SETTING_CLIENT_ID;
                    return false;
                }

                if (string.IsNullOrEmpty(SettingsSicoob.GetSetting("BANKBILLET__SICOOB__CLIENT_SECRET")))
                {
                    pRejectCode = BankBilletSicoobMessages.ERROR__INVALID_SETTING_CLIENT_SECRET;
                    return false;
                }

                if (string.IsNullOrEmpty(SettingsSicoob.GetSetting("BANKBILLET__SICOOB__TIMEOUT")))
                {
                    pRejectCode = BankBilletSicoobMessages.ERROR__INVALID_SETTING_TIMEOUT;
                    return false;
                }
                #endregion


                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "URL do token: " + SettingsSicoob.GetSetting("BANKBILLET__SICOOB__TOKEN_BILLETONLINEREG"));
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "URL de registro: " + SettingsSicoob.GetSetting("BANKBILLET__SICOOB__BILLETONLINETOKENENDPOINT"));
                string mUrlToken = SettingsSicoob.GetSetting("BANKBILLET__SICOOB__TOKEN_BILLETONLINEREG");
                string mTokenUrl = SettingsSicoob.GetSetting("BANKBILLET__SICOOB__BILLETONLINETOKENENDPOINT");
                string mUrl = SettingsSicoob.GetSetting("BANKBILLET__SICOOB__BILLETONLINEREGURL");

                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "ClientId: " + SettingsSicoob.GetSetting("BANKBILLET__SICOOB__CLIENT_ID"));
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "ClientSecret: ********");
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "AcessToken Sicoob: ********");
                string mKeys = SettingsSicoob.GetSetting("BANKBILLET__SICOOB__CLIENT_ID");
                string mClientSecret = SettingsSicoob.GetSetting("BANKBILLET__SICOOB__CLIENT_SECRET");
                string mAccessToken = SettingsSicoob.GetSetting("BANKBILLET__SICOOB__ACCESSTOKEN_CHAVE");

                JavaScriptSerializer json_serializer = new JavaScriptSerializer();
                // GetToken returns null when no certificate is found or the token call did not
                // answer 200 or 202. Either way the else branch then sets TGATE00003, replacing
                // GetToken's own TGATE00002. Exceptions rethrown by GetToken reach the outer catch
                // and become TGATE00999.
                AuthResponse mAuthResponse = GetToken(mUrlToken, mKeys, mClientSecret,  out pRejectCode);
                if (mAuthResponse != null)
                {
                    try
                    {
                        // The loop stops on HTTP 200 or 207. Otherwise it keeps going while mRetry
                        // is at most 3 after the increment, which allows at most four attempts:
                        // the first runs with mRetry = 1 and the fourth with mRetry = 4, after
                        // which the condition fails.
                        do
                        {
                            mRetry++;

                            TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Início da requisição para a API - Tentativa: " + mRetry.ToString());
                            mResponse = RegisterBilletRequest(mUrl, mAuthResponse.access_token, mKeys, pSicoobRequest, out pRejectCode);
                        } while (mRetry <= 3 && mResponse.StatusCode != HttpStatusCode.OK && (int)mResponse.StatusCode != mMultiStatus);

                        // Status 207 is compared as a plain int and, like 200, counts as a
                        // transport-level success. The per-billet outcome is then read from the
                        // body.
                        if (mResponse.StatusCode == HttpStatusCode.OK || (int)mResponse.StatusCode == mMultiStatus)
                        {
                            TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Retornou OK da API");

                            BankBilletSicoobResponse mSicoobResponse =
                                 JsonConvert.DeserializeObject<BankBilletSicoobResponse>(mResponse.Content);
                            TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Retorno da API Sicoob: --- " + mResponse.Content);

                            // The request body holds a single billet, so only the first entry of
                            // Resultados is inspected. An empty list makes First() throw, which
                            // ends in the outer catch with TGATE00999.
                            if (mSicoobResponse.Resultados.First().status.codigo == 200)
                            {
                                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Status de retorno = codigo 200");
                                // Each update runs only when the previous one returned true. If
                                // UpdateNossoNumero fails, for example, UpdateBarCode is skipped,
                                // no commit happens, and the finally block rolls back the SP_NN
                                // change already made.
                                mResult = UpdateBilletNN(mTransaction, pBilletToRegister, mSicoobResponse.Resultados[0].boleto);
                                if (mResult)
                                    mResult = UpdateNossoNumero(mTransaction, pBilletToRegister, mSicoobResponse.Resultados[0].boleto);
                                if (mResult)
                                    mResult = UpdateBarCode(mTransaction, pBilletToRegister, mSicoobResponse.Resultados[0].boleto);
                                if (mResult)
                                    mTransaction.Commit();
                                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Request para a API finalizado");
                            }
                            else
                            {
                                mResult = false;

                                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "RejectCode: " + mResult.ToString());
                                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Resultado: " + mResult.ToString());
                            }
                        }
                    }
                    catch (WebException ex)
                    {
                        // Only a WebException from the retry loop or the response handling is
                        // caught here. Any other exception type falls through to the outer catch.
                        pRejectCode = "TGATE00004";
                        pRegisterLog = "INVALID REQUEST";
                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Erro durante o request para a API");
                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, pRegisterLog);
                    }



                }
                else
                {
                    // This is reached when no token was obtained, so no registration request was
                    // sent.
                    pRejectCode = "TGATE00003";
                    //Erro ao conectar com a API Sicoob
                }
            }
            catch (Exception ex)
            {
                // This catch handles every exception not handled above, including failures from
                // First(), deserialization and GetToken. The full exception text is logged for
                // diagnosis.
                pRejectCode = "TGATE00999";

                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Erro durante registro Sicoob");

                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, ex.ToString());
            }
            finally
            {
                // The transaction is rolled back on every path where mResult is false. That covers
                // early returns, rejected results, failed updates and exceptions. A committed
                // transaction is never rolled back here.
                if (!mResult)
                    mTransaction.Rollback();
            }

            TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Fim do registro Sicoob");

            return mResult;
        }

        /// <summary>
        /// Requests an OAuth access token using the client_credentials grant over a
        /// client-certificate connection. It returns the deserialized AuthResponse on HTTP 200 or
        /// 202, and null on any other status or when no certificate is found.
        /// </summary>
        public AuthResponse GetToken(string pUrlToken, string pClientId, string pClientSecret, out string pRejectCode)
        {
            pRejectCode = string.Empty;
            
            var mClient = new RestClient(pUrlToken);
            // The same certificate lookup is repeated in RegisterBilletRequest, so both calls
            // authenticate with the same client certificate.
            X509Certificate2 mCertificate = Utilities.GetCertificate(SettingsSicoob.GetSetting("BANKBILLET__SICOOB__CERTTHUMBONLREG"));
            if (mCertificate == null)
            {
                pRejectCode = "TGATE00002";
                return null;
            }
            // Reads the BANKBILLET_SICOOB__TIMEOUT key and falls back to 60000 when it is empty. A
            // non-numeric value makes int.Parse throw.
            mClient.Timeout = int.Parse(!string.IsNullOrEmpty(SettingsSicoob.GetSetting("BANKBILLET_SICOOB__TIMEOUT")) ? SettingsSicoob.GetSetting("BANKBILLET_SICOOB__TIMEOUT") : "60000");

            mClient.ClientCertificates = new X509CertificateCollection() { mCertificate };
            var mRequest = new RestRequest(Method.POST);

            mRequest.AddHeader("Content-Type", "application/x-www-form-urlencoded");
            // The form parameters go into the url-encoded POST body. The scope string requests
            // both consult and include permissions for billets.
            mRequest.AddParameter("grant_type", "client_credentials");
            mRequest.AddParameter("client_id", pClientId);
            mRequest.AddParameter("scope", "cobranca_boletos_consultar cobranca_boletos_incluir");

            // This sets the TLS version process-wide before Execute, so the handshake for this and
            // any later ServicePointManager-based connection uses TLS 1.2.
            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            try
            {
                IRestResponse Response = mClient.Execute(mRequest);
                if (Response.StatusCode == HttpStatusCode.Accepted || Response.StatusCode == HttpStatusCode.OK)
                {
                    return JsonConvert.DeserializeObject<AuthResponse>(Response.Content);
                }                
            }
            catch (Exception ex)
            {
                // Rethrowing passes the exception on to Register's outer catch instead of
                // returning null.
                throw ex;
            }
            return null;
        }

        /// <summary>
        /// Posts the billet to the registration URL with the bearer token and client_id headers and
        /// returns the raw response for Register to inspect. It returns null without sending
        /// anything when the certificate lookup fails.
        /// </summary>
        public IRestResponse RegisterBilletRequest(string pUrl, string pToken, string pClientId, BankBilletSicoobRequest pRequest, out string pRejectCode)
        {
            pRejectCode = string.Empty;
            var mClient = new RestClient(pUrl);
            X509Certificate2 mCertificate = Utilities.GetCertificate(SettingsSicoob.GetSetting("BANKBILLET__SICOOB__CERTTHUMBONLREG"));
            if (mCertificate == null)
            {
                pRejectCode = "TGATE00002";
                return null;
            }

            mClient.ClientCertificates = new X509CertificateCollection() { mCertificate };

            // The timeout setting is parsed without a fallback. Register has already checked that
            // it is not empty, but a non-numeric value still throws FormatException.
            mClient.Timeout = int.Parse(SettingsSicoob.GetSetting("BANKBILLET__SICOOB__TIMEOUT"));

            var mRequest = new RestRequest(Method.POST);
            mRequest.AddHeader("Content-Type", "application/json");
            mRequest.AddHeader("Authorization", FormatBearer(pToken));
            mRequest.AddHeader("client_id", pClientId);
            const string mContentType = "application/json; charset=utf-8";
            // The single request is wrapped in a one-element list, so the JSON body is an array.
            // This matches Register reading the answer from Resultados[0].
            mRequest.AddParameter(mContentType, Newtonsoft.Json.JsonConvert.SerializeObject(new List<BankBilletSicoobRequest> { pRequest }), ParameterType.RequestBody);
            ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
            return mClient.Execute(mRequest);
        }

        private string FormatBearer(string pToken)
        {
            return string.Format("Bearer {0}", pToken);
        }

        /// <summary>
        /// Maps a BilletToRegister to the Sicoob request model with fixed values for modality,
        /// document kind, emission and distribution, fine and interest type, and installment. It
        /// returns null with TGATE02007 when the TIPO_AMBIENTE setting is empty.
        /// </summary>
        public BankBilletSicoobRequest SicoobBilletData(BilletToRegister pBilletToRegister, out string pRejectCode)
        {
            System.Globalization.CultureInfo ptBrasil = new System.Globalization.CultureInfo("pt-BR");
            pRejectCode = "";
            BankBilletSicoobRequest mBilletRequest = new BankBilletSicoobRequest();
            pRejectCode = string.Empty;

            if (string.IsNullOrEmpty(SettingsSicoob.GetSetting("BANKBILLET__SICOOB__TIPO_AMBIENTE")))
            {
                pRejectCode = "TGATE02007";
                return null;
            }
            else
            {
                // CodCedente is passed through ClearString before parsing. Anything that still is
                // not a valid int makes int.Parse throw to the caller.
                mBilletRequest.numeroContrato = int.Parse(pBilletToRegister.CodCedente.ClearString());
                mBilletRequest.modalidade = 1;
                // Only hyphens are removed before parsing, so "12345-6" becomes 123456, while a
                // dot or space in the account would make int.Parse throw.
                mBilletRequest.numeroContaCorrente = int.Parse(pBilletToRegister.CedenteCC.Replace("-",""));
                mBilletRequest.especieDocumento = "DM";
                mBilletRequest.dataEmissao = pBilletToRegister.BilletProcessDate;
                mBilletRequest.seuNumero = pBilletToRegister.RomReceiptNumber.ToString();
                mBilletRequest.identificacaoEmissaoBoleto = 2;
                mBilletRequest.identificacaoDistribuicaoBoleto = 2;

                string mAvoidExtraValues = string.Empty;
                // A null AvoidExtraValues is normalised to an empty string so that the Equals call
                // below cannot throw.
                if (!string.IsNullOrEmpty(pBilletToRegister.AvoidExtraValues))
                    mAvoidExtraValues = pBilletToRegister.AvoidExtraValues;

                // Unless the flag is exactly "1", the administrative tax and billet value are
                // added. For example, 100 + 2.50 + 3.00 gives 105.50, while a flag of "1" sends
                // 100.
                decimal mBilletValue = !mAvoidExtraValues.Equals("1") ? pBilletToRegister.Value + pBilletToRegister.BilletAdministrativeTax + pBilletToRegister.BilletValue 
                                                                       : pBilletToRegister.Value;

                // The decimal total is converted to double because valor is declared that way in
                // the request model.
                mBilletRequest.valor = (double)mBilletValue;
                mBilletRequest.dataVencimento = pBilletToRegister.BilletExpireDate;
                mBilletRequest.tipoMulta = 0;
                mBilletRequest.tipoJurosMora = 3;
                mBilletRequest.numeroParcela = 1;

                mBilletRequest.pagador = new Pagador();
                // Type 6 sends the cleaned document number with a limit of 11 characters, and type
                // 8 with a limit of 14. Any other type leaves numeroCpfCnpj unset.
                if (pBilletToRegister.PayerDocumentType == 6)
                    mBilletRequest.pagador.numeroCpfCnpj = Utilities.GetSizeLimitedString(pBilletToRegister.PayerDocNumber.ClearDocNumber(), 11);
                else if (pBilletToRegister.PayerDocumentType == 8)
                    mBilletRequest.pagador.numeroCpfCnpj = Utilities.GetSizeLimitedString(pBilletToRegister.PayerDocNumber.ClearDocNumber(), 14);

                mBilletRequest.pagador.nome = Utilities.GetSizeLimitedString(pBilletToRegister.PayerDescription, 50);

                // The road (limit 31) and the number (limit 6) are joined with " - ", so the
                // address is at most 31 + 3 + 6 = 40 characters.
                mBilletRequest.pagador.endereco = Utilities.GetSizeLimitedString(pBilletToRegister.PayerAddresses.PayerAddressRoad, 31) + " - " +
                                                             Utilities.GetSizeLimitedString(pBilletToRegister.PayerAddresses.PayerAddressNumber, 6);
                mBilletRequest.pagador.bairro = Utilities.GetSizeLimitedString(pBilletToRegister.PayerAddresses.PayerDistrict, 30);
                mBilletRequest.pagador.cidade = Utilities.GetSizeLimitedString(pBilletToRegister.PayerAddresses.PayerCity, 40);
                mBilletRequest.pagador.cep = Utilities.GetSizeLimitedString(pBilletToRegister.PayerAddresses.PayerAddressZipCode.ClearString(), 8);
                mBilletRequest.pagador.uf = Utilities.GetSizeLimitedString(pBilletToRegister.PayerAddresses.PayerStateCode, 2);
                return mBilletRequest;
            }
        }

        /// <summary>
        /// Reject codes that Register returns in pRejectCode when a required setting is empty.
        /// SicoobBilletData returns the same literal as ERROR__INVALID_SETTING_TIPO_AMBIENTE.
        /// </summary>
        public static class BankBilletSicoobMessages
        {

            public const string ERROR__INVALID_SETTING_BILLETONLINETOKENURLK = "TGATE02001";
            public const string ERROR__INVALID_SETTING_BILLETONLINETOKENENDPOINT = "TGATE02002";
            public const string ERROR__INVALID_SETTING_BILLETONLINEREGURL = "TGATE02008";
            public const string ERROR__INVALID_SETTING_ACCESSTOKEN = "TGATE02009";
            public const string ERROR__INVALID_SETTING_CLIENT_ID = "TGATE02003";
            public const string ERROR__INVALID_SETTING_CLIENT_SECRET = "TGATE02004";
            public const string ERROR__INVALID_SETTING_ITAU_CHAVE = "TGATE02005";
            public const string ERROR__INVALID_SETTING_TIMEOUT = "TGATE02006";
            public const string ERROR__INVALID_SETTING_TIPO_AMBIENTE = "TGATE02007";
        }
    }
}
