/*
 * Builds and sends an online billet registration for bank code 341 over HTTP. ItauBilletData turns
 * a BilletToRegister into a request object, computing check digits, the charged amount, the payer
 * and beneficiary blocks and the fine and interest rules. Register then checks six settings, calls
 * GetTokenOnlineReg to obtain an access token by a client-credentials POST, and posts the
 * serialized request as JSON with that token. The token passes between the two methods through the
 * gToken field, so GetTokenOnlineReg must succeed before the registration request is built.
 * Outcomes are reported as a boolean plus a reject code, and error texts from the bank's reply are
 * gathered into a log string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using CYREVIA.TranGate.Util;

using CYREVIA.Mercury.TranGate;

namespace CYREVIA.TranGate.Payment.BankBillet
{
    /// <summary>
    /// Holds token state per instance; the dispatcher creates a new instance for each registration.
    /// </summary>
    public class BankBilletItau
    {
        /// <summary>
        /// Set by GetTokenOnlineReg from the token endpoint's JSON and read by Register for the
        /// access_token header; it stays null until a token call has returned.
        /// </summary>
        private TokenAcess gToken;

        /// <summary>
        /// Returns true only when the registration response parses and its codigo is empty.
        /// pRejectCode starts as "0" and keeps that value on success. Otherwise it holds a setting
        /// code from the message constants below, the bank's codigo, TGATE00003, TGATE00004 or
        /// TGATE00999.
        /// </summary>
        public bool Register(BankBilletItauRequest pItauRequest, BilletToRegister pBilletToRegister, out string pRejectCode, out string pRegisterLog)
        {
            TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Início do registro itaú");

            pRejectCode = "0";
            pRegisterLog = string.Empty;

            bool _Result = false;

            // The early returns for missing settings skip the closing "Fim do registro" log below,
            // since there is no finally block.
            try
            {
                #region Validação das configurações para o provedor

                // RETORNAR OS ERROS DE CONFIGURAÇÃO
                if (string.IsNullOrEmpty(SettingsItau.GetSetting("BANKBILLET_ITAU__TOKEN_BILLETONLINEREG")))
                {
                    // Settings are checked in a fixed order and the first empty one decides the
                    // reject code; a missing token URL returns TGATE02002 even when the other five
                    // are also missing.
                    pRejectCode = BankBilletItau.BankBilletItauMessages.ERROR__INVALID_SETTING_TOKEN_BILLETONLINEREG;
                    return false;
                }

                if (string.IsNullOrEmpty(SettingsItau.GetSetting("BANKBILLET_ITAU__BILLETONLINEREGLINK")))
                {
                    pRejectCode = BankBilletItau.BankBilletItauMessages.ERROR__INVALID_SETTING_BILLETONLINEREGLINK;
                    return false;
                }

                if (string.IsNullOrEmpty(SettingsItau.GetSetting("BANKBILLET_ITAU__CLIENT_ID")))
                {
                    pRejectCode = BankBilletItau.BankBilletItauMessages.ERROR__INVALID_SETTING_CLIENT_ID;
                    return false;
                }

                if (string.IsNullOrEmpty(SettingsItau.GetSetting("BANKBILLET_ITAU__CLIENT_SECRET")))
                {
                    pRejectCode = BankBilletItau.BankBilletItauMessages.ERROR__INVALID_SETTING_CLIENT_SECRET;
                    return false;
                }

                if (string.IsNullOrEmpty(SettingsItau.GetSetting("BANKBILLET_ITAU__ITAU_CHAVE")))
                {
                    pRejectCode = BankBilletItau.BankBilletItauMessages.ERROR__INVALID_SETTING_ITAU_CHAVE;
                    return false;
                }

                if (string.IsNullOrEmpty(SettingsItau.GetSetting("BANKBILLET_ITAU__TIMEOUT")))
                {
                    // Only presence is checked here; a non-numeric timeout first fails at
                    // int.Parse when the token request is built, and that ends in TGATE00999.
                    pRejectCode = BankBilletItau.BankBilletItauMessages.ERROR__INVALID_SETTING_TIMEOUT;
                    return false;
                }

                #endregion

                // CHAMA O ENDEREÇO DO TOKEN
                string _UrlToken = SettingsItau.GetSetting("BANKBILLET_ITAU__TOKEN_BILLETONLINEREG");

                // GUARDA O ENDEREÇO PARA REGISTRAR O TITULO
                string _UrlRegistro = SettingsItau.GetSetting("BANKBILLET_ITAU__BILLETONLINEREGLINK");

                JavaScriptSerializer _JsonSerialize = new JavaScriptSerializer();

                string _ClientId = SettingsItau.GetSetting("BANKBILLET_ITAU__CLIENT_ID");
                string _ClientSecret = SettingsItau.GetSetting("BANKBILLET_ITAU__CLIENT_SECRET");
                string _ItauChave = SettingsItau.GetSetting("BANKBILLET_ITAU__ITAU_CHAVE");

                System.Text.Encoding _UTF8Encoding = System.Text.Encoding.UTF8;
                // Basic credentials are "clientId:clientSecret" encoded as UTF-8 bytes and then as
                // Base64; with id "a" and secret "b", the string "a:b" becomes "YTpi".
                string _StrToEncode = string.Format("{0}:{1}", _ClientId, _ClientSecret);
                string _Header = Convert.ToBase64String(_UTF8Encoding.GetBytes(_StrToEncode));

                // This call sits outside the inner try, so an HTTP error or timeout from the token
                // endpoint surfaces as an exception and ends in TGATE00999; TGATE00003 is set only
                // when the call returns false.
                if (GetTokenOnlineReg(_UrlToken, _ClientId, _ClientSecret, _Header))
                {
                    String _JsonPost = _JsonSerialize.Serialize(pItauRequest);

                    HttpWebRequest _HttpWebRequest;
                    _HttpWebRequest = (HttpWebRequest)WebRequest.Create(_UrlRegistro);

                    // HttpWebRequest.Timeout is in milliseconds, so the setting is read as a
                    // millisecond count; the same setting also limits the token request.
                    _HttpWebRequest.Timeout = int.Parse(SettingsItau.GetSetting("BANKBILLET_ITAU__TIMEOUT"));

                    _HttpWebRequest.Credentials = CredentialCache.DefaultNetworkCredentials;
                    _HttpWebRequest.Method = "POST";
                    _HttpWebRequest.Accept = "application/vnd.itau";
                    // Relies on GetTokenOnlineReg having filled gToken in the condition above.
                    _HttpWebRequest.Headers.Add("access_token", gToken.access_token);
                    _HttpWebRequest.Headers.Add("itau-chave", _ItauChave);
                    // The header value is the assignor document number passed through
                    // FitStringLengthV2 with length 14 and fill '0', the same call used for a
                    // 14-character CNPJ in ItauBilletData.
                    _HttpWebRequest.Headers.Add("identificador", Utilities.FitStringLengthV2(pBilletToRegister.CedenteDocumentNumber, 14, 14, '0', 0, true, true, true, false));
                    _HttpWebRequest.ContentType = "application/json";

                    // ContentLength must be the byte count of the UTF-8 body, not the string
                    // length, because non-ASCII characters in names take more than one byte.
                    byte[] paramText = UTF8Encoding.UTF8.GetBytes(_JsonPost);
                    _HttpWebRequest.ContentLength = paramText.Length;

                    // Writing the body opens the connection; failures here are also outside the
                    // inner try and end in TGATE00999.
                    using (Stream stWrite = _HttpWebRequest.GetRequestStream())
                    {
                        stWrite.Write(paramText, 0, paramText.Length);
                    }

                    try
                    {
                        // PERFORMACE
                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Início da requisição para a API");
                        // GetResponse throws WebException for error HTTP status codes, so
                        // rejections that carry a body are handled in the catch below rather than
                        // here.
                        HttpWebResponse _HttpWebResponse = (HttpWebResponse)_HttpWebRequest.GetResponse();

                        string _Result_String;
                        using (Stream _Stream = _HttpWebResponse.GetResponseStream())
                        {
                            _Result_String = new StreamReader(_Stream).ReadToEnd();
                        }

                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Request para a API finalizado");
                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, _Result_String);

                        ItauReturn _ItauReturn = _JsonSerialize.Deserialize<ItauReturn>(_Result_String);

                        // A successful HTTP response can still carry a codigo; any non-empty one
                        // becomes the reject code and the result stays false.
                        if (!string.IsNullOrEmpty(_ItauReturn.codigo))
                            pRejectCode = _ItauReturn.codigo;
                        else
                            _Result = true;

                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "RejectCode: " + pRejectCode);
                        TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Resultado: " + _Result.ToString());
                    }
                    catch (WebException _WebException)
                    {
                        using (Stream _BugStream = _WebException.Response.GetResponseStream())
                        {
                            using (StreamReader _StreamReader = new StreamReader(_BugStream))
                            {
                                string _ErrorString = _StreamReader.ReadToEnd();
                                string _ErrorMsg = "";
                                // The error body is parsed with the same reply type. Field-level
                                // messages in campos take precedence over the top-level mensagem,
                                // and each is prefixed with an HTML line break, so two fields "A"
                                // and "B" give "</br>A</br>B".
                                ItauReturn _ItauReturn = _JsonSerialize.Deserialize<ItauReturn>(_ErrorString);

                                if (_ItauReturn != null)
                                {
                                    if (_ItauReturn.campos != null)
                                    {
                                        foreach (campos _Campo in _ItauReturn.campos)
                                        {
                                            _ErrorMsg += "</br>" + _Campo.mensagem;
                                        }
                                    }
                                    else
                                    {
                                        if (_ItauReturn.mensagem != null)
                                            _ErrorMsg = "</br>" + _ItauReturn.mensagem;
                                    }
                                }

                                // Every HTTP error response maps to TGATE00004 whatever its
                                // content; the details go only to pRegisterLog and the log, and
                                // pRegisterLog stays empty when the body has neither campos nor
                                // mensagem.
                                pRejectCode = "TGATE00004";
                                pRegisterLog = _ErrorMsg;

                                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Erro durante o request para a API");
                                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, _ErrorMsg);
                            }
                        }
                    }
                }
                else
                {
                    // Reached only when the token reply deserialized to null.
                    pRejectCode = "TGATE00003";
                }
            }
            catch (Exception _Ex)
            {
                // Catches configuration parse errors, token endpoint failures and anything thrown
                // while reading or parsing responses, and overwrites any code set earlier.
                pRejectCode = "TGATE00999";

                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Erro durante registro Itaú");
                TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, _Ex.ToString());
            }

            TangateLog.Save(pBilletToRegister.BankCode, pBilletToRegister.CedenteDocumentNumber, pBilletToRegister.BilletNN, "Fim do registro Itaú");

            // _Result is set to true in only one place, after a response without codigo.
            return _Result;
        }

        /// <summary>
        /// Sends a client-credentials token request and stores the parsed reply in gToken for
        /// Register to use. Returns false only when the reply deserializes to null; HTTP failures
        /// and timeouts throw to the caller instead.
        /// </summary>
        public bool GetTokenOnlineReg(string pUrlToken, string pClient_id, string pClient_secret, string pHeader)
        {
            bool _Result = false;

            // The credentials go both into the form body and into the Basic Authorization header
            // built from pHeader; the values are appended as they are.
            string pParams = "scope=readonly&grant_type=client_credentials&client_id=" + pClient_id + "&client_secret=" + pClient_secret;

            ASCIIEncoding _Encoding = new ASCIIEncoding();
            byte[] _EncodedData = _Encoding.GetBytes(pParams);

            var _WebRequest = (HttpWebRequest)WebRequest.Create(pUrlToken);

            // Same millisecond timeout setting as the registration request, so a non-numeric value
            // fails here first.
            _WebRequest.Timeout = int.Parse(SettingsItau.GetSetting("BANKBILLET_ITAU__TIMEOUT"));

            _WebRequest.Headers.Add("Authorization", "Basic " + pHeader);
            _WebRequest.Method = "POST";
            _WebRequest.ContentType = "application/x-www-form-urlencoded";
            _WebRequest.ContentLength = _EncodedData.Length;

            using (var stream = _WebRequest.GetRequestStream())
            {
                stream.Write(_EncodedData, 0, _EncodedData.Length);
            }

            var response = (HttpWebResponse)_WebRequest.GetResponse();

            string _ResultString = "";

            using (var stream = response.GetResponseStream())
            {
                _ResultString = new StreamReader(stream).ReadToEnd();
                // gToken is reassigned on every call; a reply whose JSON is null sets it to null,
                // which makes this method return false.
                gToken = new JavaScriptSerializer().Deserialize<TokenAcess>(_ResultString);
            }


            if (gToken != null) _Result = true;

            return _Result;
        }

        /// <summary>
        /// Obtém o objeto que será usado no POST
        /// </summary>
        /// <param name="pBilletToRegister">Objeto que contém as informações do boleto</param>
        /// <param name="pRejectCode">Código de erro</param>
        /// <returns>Objeto modelado, pronto para ser usado no POST</returns>
        public BankBilletItauRequest ItauBilletData(BilletToRegister pBilletToRegister, out string pRejectCode)
        {
            pRejectCode = string.Empty;

            if (string.IsNullOrEmpty(SettingsItau.GetSetting("BANKBILLET_ITAU__TIPO_AMBIENTE")))
            {
                pRejectCode = BankBilletItau.BankBilletItauMessages.ERROR__INVALID_SETTING_TIPO_AMBIENTE;
                return null;
            }

            #region Preenche a classe

            BankBilletItauRequest _RequestData = new BankBilletItauRequest();

            if (pBilletToRegister != null)
            {
                // int.Parse throws on a non-numeric value, and the dispatcher's catch turns that
                // into TGATE00999.
                _RequestData.tipo_ambiente = int.Parse(SettingsItau.GetSetting("BANKBILLET_ITAU__TIPO_AMBIENTE"));
                _RequestData.tipo_registro = 1;                                    // ITAU MANDA 1, BAIXA ONLINE MANDA 2
                _RequestData.tipo_cobranca = 1;                                    //SOMENTE NO LAYOUT 1 - ATRAVÉS DO NOME PODE SER 04 ou 05
                _RequestData.tipo_produto = "00006";                               // ITAU MANDA 00006, BAIXA ONLINE MANDA 00013
                _RequestData.subproduto = "00008";                                 // ITAU MANDA 00008, BAIXA ONLINE MANDA 00012
                _RequestData.titulo_aceite = pBilletToRegister.CedenteAceite.ToString();  //Definido no portal. "S" ou "N"
                _RequestData.tipo_carteira_titulo = pBilletToRegister.CedentePurse;            //SOMENTE NO LAYOUT 1 - 106 OU 170

                moeda _Moeda = new moeda();
                _Moeda.codigo_moeda_cnab = "09";
                _RequestData.moeda = _Moeda;

                // The billet number is fitted to 8 characters with '0' fill; the same expression
                // feeds the check-digit inputs below, so both use the same digits.
                _RequestData.nosso_numero = Utilities.FitStringLengthV2(pBilletToRegister.BilletNN, 8, 8, '0', 0, true, true, true, false);

                string _CedenteAgencia = pBilletToRegister.CedenteAgency;
                string _CedenteConta = pBilletToRegister.CedenteCC;



                // CALCULOS
                
                string _AgenciaContaCarteiraBeneficiario;
                // The account digit is computed, not taken from the input: Mod10 runs over the
                // agency followed by the part of the account before the first '-'. For agency
                // "1234" and account "56789-0" the input is "123456789"; an account without '-' is
                // used whole.
                string _DvAgenciaContaCarteiraBeneficiario = Utilities.Mod10(_CedenteAgencia + Utilities.FitStringLengthV2(_CedenteConta.Split('-')[0], 5, 5, '0', 0, true, true, true, true)).ToString();

                // Itaú if - 112
                if (pBilletToRegister.CedentePurse == "112")
                    _AgenciaContaCarteiraBeneficiario = Utilities.FitStringLengthV2(pBilletToRegister.CedenteAgency, 4, 4, '0', 0, true, true, true, false)
                                                        + Utilities.FitStringLengthV2(_CedenteConta.Split('-')[0], 5, 5, '0', 0, true, true, true, false)
                                                        + _DvAgenciaContaCarteiraBeneficiario
                                                        + Utilities.FitStringLengthV2(pBilletToRegister.CedentePurse, 3, 3, '0', 0, true, true, true, false)
                                                        + Utilities.FitStringLengthV2(pBilletToRegister.BilletNN, 8, 8, '0', 0, true, true, true, false);
                else
                    if (pBilletToRegister.CedentePurse != "126" && pBilletToRegister.CedentePurse != "131" && pBilletToRegister.CedentePurse != "146" && pBilletToRegister.CedentePurse != "150" && pBilletToRegister.CedentePurse != "168")
                        _AgenciaContaCarteiraBeneficiario = Utilities.FitStringLengthV2(pBilletToRegister.CedenteAgency, 4, 4, '0', 0, true, true, true, false) + Utilities.FitStringLengthV2(_CedenteConta.Split('-')[0], 5, 5, '0', 0, true, true, true, true) + Utilities.FitStringLengthV2(pBilletToRegister.CedentePurse, 3, 3, '0', 0, true, true, true, false) + Utilities.FitStringLengthV2(pBilletToRegister.BilletNN, 8, 8, '0', 0, true, true, true, false);
                    else                                
                        _AgenciaContaCarteiraBeneficiario = Utilities.FitStringLengthV2(pBilletToRegister.CedentePurse, 3, 3, '0', 0, true, true, true, false)
                                                            + Utilities.FitStringLengthV2(pBilletToRegister.BilletNN, 8, 8, '0', 0, true, true, true, false); ;

                // The Mod10 input depends on CedentePurse. For "112" it is agency(4) + account(5)
                // + the digit above + purse(3) + billet number(8). For 126, 131, 146, 150 and 168
                // it is only purse(3) + number(8). For any other purse it is agency(4) +
                // account(5) + purse(3) + number(8). With purse "109", agency "1234", account
                // "56789-0" and number "12345678" the input is "12345678910912345678".
                _RequestData.digito_verificador_nosso_numero = Utilities.Mod10(_AgenciaContaCarteiraBeneficiario).ToString();

                decimal _ValorACobrar = new decimal(0);

                // With BilletAvoidExtras set, only Value is charged; otherwise the administrative
                // tax and BilletValue are added, so 100.00 + 2.50 + 0.00 gives 102.50. ClearNumber
                // with 2 decimals then turns that into text fitted to 17 characters with '0'.
                if (pBilletToRegister.BilletAvoidExtras)
                    _ValorACobrar = pBilletToRegister.Value;
                else
                    _ValorACobrar = pBilletToRegister.Value + pBilletToRegister.BilletAdministrativeTax + pBilletToRegister.BilletValue;

                _RequestData.valor_cobrado = Utilities.FitStringLengthV2(Utilities.ClearNumber(_ValorACobrar,2), 17, 17, '0', 0, true, true, true, false);
                _RequestData.especie = "01";
                _RequestData.data_emissao = pBilletToRegister.BilletProcessDate.ToString("yyyy-MM-dd");                 //SOMENTE NO LAYOUT 1 apenas no formato ano mês e dia -> yyyy-mm-dd

                if (pBilletToRegister.BilletExpireDate.ToString("yyyy-MM-dd") != null && pBilletToRegister.BilletExpireDate != null)
                    _RequestData.tipo_pagamento = 3;
                else
                    _RequestData.tipo_pagamento = 1;

                // data_vencimento is written only when tipo_pagamento is not 1, and then in
                // yyyy-MM-dd form.
                if (_RequestData.tipo_pagamento != 1)
                    _RequestData.data_vencimento = pBilletToRegister.BilletExpireDate.ToString("yyyy-MM-dd");

                _RequestData.indicador_pagamento_parcial = false;

                beneficiario _Beneficiario = new beneficiario();

                // Document type 6 is fitted to 11 characters and type 8 to 14; any other type
                // leaves cpf_cnpj_beneficiario unset. The beneficiary number is used without
                // ClearDocNumber, unlike the payer's.
                if (pBilletToRegister.CedenteDocumentType == 6)
                    _Beneficiario.cpf_cnpj_beneficiario = Utilities.FitStringLengthV2(pBilletToRegister.CedenteDocumentNumber, 11, 11, '0', 0, true, true, true, false); //CPF FORMATADO NÃO PODE TER PONTOS OU TRAÇOS
                else if (pBilletToRegister.CedenteDocumentType == 8)
                    _Beneficiario.cpf_cnpj_beneficiario = Utilities.FitStringLengthV2(pBilletToRegister.CedenteDocumentNumber, 14, 14, '0', 0, true, true, true, false); //CNPJ FORMATADO NÃO PODE TER PONTOS OU TRAÇOS

                _Beneficiario.agencia_beneficiario = Utilities.FitStringLengthV2(pBilletToRegister.CedenteAgency, 4, 4, '0', 0, true, true, true, false).ToString();    //Somente formato de NUMERO

                // Here the account part before '-' is fitted to 7 characters, while the
                // check-digit inputs above fit it to 5.
                _Beneficiario.conta_beneficiario = Utilities.FitStringLengthV2(_CedenteConta.Split('-')[0], 7, 7, '0', 0, true, true, true, false).ToString();
                // The account check digit sent is the Mod10 result computed above, not any digit
                // after '-' in CedenteCC.
                _Beneficiario.digito_verificador_conta_beneficiario = Utilities.FitStringLengthV2(_DvAgenciaContaCarteiraBeneficiario, 1, 1, '0', 0, true, true, true, false).ToString();

                _RequestData.beneficiario = _Beneficiario;

                pagador _Pagador = new pagador();

                // Same 6/8 rule as for the beneficiary, but the number first goes through
                // ClearDocNumber.
                if (pBilletToRegister.PayerDocumentType == 6)
                    _Pagador.cpf_cnpj_pagador = Utilities.FitStringLengthV2(pBilletToRegister.PayerDocNumber.ClearDocNumber(), 11, 11, '0', 0, true, true, true, false); //CPF FORMATADO NÃO PODE TER PONTOS OU TRAÇOS
                else if (pBilletToRegister.PayerDocumentType == 8)
                    _Pagador.cpf_cnpj_pagador = Utilities.FitStringLengthV2(pBilletToRegister.PayerDocNumber.ClearDocNumber(), 14, 14, '0', 0, true, true, true, false);//CNPJ FORMATADO NÃO PODE TER PONTOS OU TRAÇOS

                // The cleaned description is written back into pBilletToRegister, so the caller's
                // object changes as a side effect.
                pBilletToRegister.PayerDescription = Utilities.CleanInput(pBilletToRegister.PayerDescription);

                // Names longer than 30 characters are cut to the first 30; shorter ones are sent
                // as they are.
                if (pBilletToRegister.PayerDescription.Length > 30)
                    _Pagador.nome_pagador = pBilletToRegister.PayerDescription.Substring(0, 30); //Até 30 caracteres
                else
                    _Pagador.nome_pagador = pBilletToRegister.PayerDescription;

                // Without an address object, all payer address fields stay unset.
                if (pBilletToRegister.PayerAddresses != null)
                {
                    // Text fields use ' ' fill with lengths 40, 15 and 20, while the zip code
                    // below uses '0' fill and length 8.
                    _Pagador.logradouro_pagador = Utilities.FitStringLengthV2(pBilletToRegister.PayerAddresses.PayerAddressRoad, 40, 40, ' ', 0, true, true, false, false).ToString();
                    _Pagador.bairro_pagador = Utilities.FitStringLengthV2(pBilletToRegister.PayerAddresses.PayerDistrict, 15, 15, ' ', 0, true, true, false, false).ToString();
                    _Pagador.cidade_pagador = Utilities.FitStringLengthV2(pBilletToRegister.PayerAddresses.PayerCity, 20, 20, ' ', 0, true, true, false, false).ToString();

                    // State codes longer than 2 characters keep only their first 2.
                    if (pBilletToRegister.PayerAddresses.PayerStateCode.Length > 2)
                        _Pagador.uf_pagador = pBilletToRegister.PayerAddresses.PayerStateCode.Substring(0, 2); //2 caracteres somente!
                    else
                        _Pagador.uf_pagador = pBilletToRegister.PayerAddresses.PayerStateCode;

                    _Pagador.cep_pagador = Utilities.FitStringLengthV2(pBilletToRegister.PayerAddresses.PayerAddressZipCode, 8, 8, '0', 0, true, true, false, false).ToString();
                }

                _RequestData.pagador = _Pagador;

                juros _Juros = new juros();
                multa _Multa = new multa();

                // Fine and interest are derived from the billet only when
                // CedenteHasParticularContract is 0; any other value forces tipo_juros 5 and
                // tipo_multa 3 and ignores the amounts.
                if (pBilletToRegister.CedenteHasParticularContract == 0)
                {
                    // Multa
                    if (pBilletToRegister.BilletPenaltyAmount > 0)
                    {
                        // Penalty type "0" sends a fixed amount (tipo_multa 1, 17 characters via
                        // ApenasNumeros); any other type sends a percentage (tipo_multa 2,
                        // ClearNumber with 5 decimals fitted to 12). A zero or negative amount
                        // gives tipo_multa 3 with no value.
                        if (pBilletToRegister.BilletPenaltyType.ToString().Equals("0"))
                        {
                            _Multa.tipo_multa = 1;
                            _Multa.valor_multa = Utilities.FitStringLengthV2(Utilities.ApenasNumeros(pBilletToRegister.BilletPenaltyAmount), 17, 17, '0', 0, true, true, true, false);
                        }
                        else
                        {
                            _Multa.tipo_multa = 2;
                            _Multa.percentual_multa = Utilities.FitStringLengthV2(Utilities.ClearNumber(pBilletToRegister.BilletPenaltyAmount, 5), 12, 12, '0', 0, true, true, true, false);
                        }
                    }
                    else
                    {
                        _Multa.tipo_multa = 3;
                    }


                    // Juros
                    if (pBilletToRegister.BilletInterestAmount > 0)
                    {
                        // Interest follows the same split with different codes: type "0" gives
                        // tipo_juros 1 with a fixed value, any other type gives 3 with a
                        // percentage, and a zero or negative amount gives 5.
                        if (pBilletToRegister.BilletInterestType.ToString().Equals("0"))
                        {
                            _Juros.tipo_juros = 1;
                            _Juros.valor_juros = Utilities.FitStringLengthV2(Utilities.ApenasNumeros(pBilletToRegister.BilletInterestAmount), 17, 17, '0', 0, true, true, true, false);
                        }
                        else
                        {
                            _Juros.tipo_juros = 3;
                            _Juros.percentual_juros = Utilities.FitStringLengthV2(Utilities.ClearNumber(pBilletToRegister.BilletInterestAmount, 5), 12, 12, '0', 0, true, true, true, false);
                        }
                    }
                    else
                    {
                        _Juros.tipo_juros = 5;
                    }

                }
                else
                {
                    _Juros.tipo_juros = 5;
                    _Multa.tipo_multa = 3;
                }

                // A single discount group with tipo_desconto "0" is always sent; no discount
                // values are read from the billet.
                List<grupo_desconto> _GrupoDesconto = new List<grupo_desconto>();
                grupo_desconto _grupoDesconto1 = new grupo_desconto();
                _grupoDesconto1.tipo_desconto = "0";

                _GrupoDesconto.Add(_grupoDesconto1);

                recebimento_divergente _RecebimentoDivergente = new recebimento_divergente();
                _RecebimentoDivergente.tipo_autorizacao_recebimento = "3"; //Aceitar somente valor total

                _RequestData.juros = _Juros;
                _RequestData.multa = _Multa;
                _RequestData.grupo_desconto = _GrupoDesconto;
                _RequestData.recebimento_divergente = _RecebimentoDivergente;
            }
            #endregion

            // When pBilletToRegister is null, this returns the empty object created above rather
            // than null, so the dispatcher's null check does not catch it.
            return _RequestData;
        }

        /// <summary>
        /// CLASSE COM AS MENSAGENS DE ERRO E SUAS RESPECTIVAS CHAVES
        /// </summary>
        public static class BankBilletItauMessages
        {
            /// <summary>
            /// Register and ItauBilletData return these codes from their settings checks, one per
            /// setting, in a TGATE02xxx range separate from the TGATE0000x codes set inline.
            /// </summary>
            public const string ERROR__INVALID_SETTING_BILLETONLINEREGLINK = "TGATE02001";
            public const string ERROR__INVALID_SETTING_TOKEN_BILLETONLINEREG = "TGATE02002";
            public const string ERROR__INVALID_SETTING_CLIENT_ID = "TGATE02003";
            public const string ERROR__INVALID_SETTING_CLIENT_SECRET = "TGATE02004";
            public const string ERROR__INVALID_SETTING_ITAU_CHAVE = "TGATE02005";
            public const string ERROR__INVALID_SETTING_TIMEOUT = "TGATE02006";
            public const string ERROR__INVALID_SETTING_TIPO_AMBIENTE = "TGATE02007";
        }

    }
}
