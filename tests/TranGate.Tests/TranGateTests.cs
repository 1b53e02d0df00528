/*
 * Exercises the TranGate bank-slip library end to end. Most tests need no network: they check
 * settings lookup, the log file, reply binding and the request each bank class builds from one
 * fixed slip. The registration tests send slips through BankBillet to the local hosts that
 * TranGateHostsFixture opens once for the class, then read the bank's reply back from the log file
 * the registration wrote. These tests share a static Random that gives each slip a fresh our
 * number. DataAccess.ConnectionString is static and shared: the audit test leaves it on an
 * unreachable server, so the Paygate test sets it again before use.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using CYREVIA.Mercury.TranGate;
using CYREVIA.TranGate.Models.Response;
using CYREVIA.TranGate.Paygate.Model;
using CYREVIA.TranGate.Paygate.Util;
using CYREVIA.TranGate.Payment.BankBillet;
using CYREVIA.TranGate.Util;
using Newtonsoft.Json;
using Xunit;

/// <summary>
/// Starts the stand-in hosts (stubs/TranGateHosts) on the settings' addresses, in this process, and puts the
/// client certificate the settings name into the user's store (certmgr), once for the class.
/// </summary>
public class TranGateHostsFixture : IDisposable
{
    private readonly HttpListener gHosts;

    public TranGateHostsFixture()
    {
        // The certificate is looked up by the thumbprint in the Bradesco section.
        // TranGateClient.pfx is added from the output folder only when that lookup finds nothing,
        // and WaitForExit makes the import finish before any registration can ask for the
        // certificate.
        if (Utilities.GetCertificate(SettingsBradesco.GetSetting("BANKBILLET_BRADESCO__CERTTHUMBONLREG")) == null)
            Process.Start(new ProcessStartInfo("certmgr", "-add -c -p \"\" My TranGateClient.pfx") { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardOutput = true }).WaitForExit();
        // The hosts read their addresses from the same Config/BanksResource.xml the settings
        // classes read, so the registration tests' requests reach this listener.
        gHosts = TranGateHosts.Program.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "BanksResource.xml"));
    }

    public void Dispose()
    {
        // Closing the listener releases the addresses it was bound to.
        gHosts.Close();
    }
}

public class TranGateTests : IClassFixture<TranGateHostsFixture>
{
    /// <summary>
    /// Every test of the class draws from this one instance, and each draw happens under a lock
    /// because System.Random is not meant for concurrent calls.
    /// </summary>
    private static readonly Random gRandom = new Random();

    /// <summary>A slip of pBank with a new our number.</summary>
    static BilletToRegister NewBillet(decimal pBank)
    {
        BilletToRegister lBillet = Billet(pBank);
        // An eight-digit number from 10000000 to 99999998 replaces Billet's fixed "1234", so a
        // slip does not repeat one a bank host has already registered. The Santander test shows
        // that a repeated slip is refused.
        lock (gRandom) lBillet.BilletNN = gRandom.Next(10000000, 99999999).ToString();
        return lBillet;
    }

    /// <summary>
    /// Registers the slip through BankBillet, which must accept it, and returns the TranGate log of the
    /// registration (TangateLog), which holds the bank's reply.
    /// </summary>
    static string Registered(BilletToRegister pBillet)
    {
        string reject, log;
        // The call must return true and the reject code must be "0". The log out value is then
        // replaced by the text of the log file.
        Assert.True(new BankBillet().Register(pBillet, out reject, out log));
        Assert.Equal("0", reject);
        // The file name joins bank code, cedente document, our number and today's date, as in
        // TranGate_237_12345678000195_<number>_<yyyy-MM-dd>.log. Deleting the file after reading
        // it keeps test entries out of the log folder.
        string file = Path.Combine(SettingsTrangateLog.GetSetting("TRANGATE_LOG_PATH"),
            $"TranGate_{pBillet.BankCode}_{pBillet.CedenteDocumentNumber}_{pBillet.BilletNN}_{DateTime.Now:yyyy-MM-dd}.log");
        log = File.ReadAllText(file);
        File.Delete(file);
        return log;
    }

    /// <summary>
    /// One fixed slip serves every request-building test. Its amounts are Value 100, tax 2.5 and
    /// BilletValue 1, which sum to 103.5: the total the request tests expect, as 103.5 where the
    /// amount is a decimal and as 10350 where it is written without a decimal point.
    /// </summary>
    static BilletToRegister Billet(decimal pBank) => new BilletToRegister
    {
        BilletId = 7, BankCode = pBank, BilletNN = "1234", RomReceiptNumber = 55, CodCedente = "12.345-6",
        CedenteDocumentNumber = "12345678000195", CedenteDocumentType = 8, CedenteAgency = "0057", CedenteCC = "12345-7",
        CedentePurse = "109", CedenteAceite = "N", PayerDescription = "José da Silva", PayerDocumentType = 6, PayerDocNumber = "123.456.789-01",
        PayerAddresses = new BilletPayerAddress { PayerAddressRoad = "Rua A", PayerAddressNumber = "10", PayerDistrict = "Centro", PayerCity = "Sao Paulo", PayerStateCode = "SP", PayerAddressZipCode = "01310-100" },
        BilletProcessDate = new DateTime(2026, 1, 2), BilletExpireDate = new DateTime(2026, 1, 20),
        Value = 100m, BilletAdministrativeTax = 2.5m, BilletValue = 1m, BilletPenaltyAmount = 2m, BilletPenaltyType = 1, BilletInterestAmount = 0.33m
    };

    [Fact]
    public void Settings_are_read_from_BanksResource_by_section_and_key()
    {
        // Each settings class reads keys of its own section only. A key from another bank's
        // section gives an empty string, with no exception and no null.
        Assert.Equal("30000", SettingsItau.GetSetting("BANKBILLET_ITAU__TIMEOUT"));
        Assert.Equal("0", SettingsBradesco.GetSetting("BANKBILLET_BRADESCO__SUCCESSRETURN"));
        Assert.Equal("", SettingsItau.GetSetting("BANKBILLET_BRADESCO__TIMEOUT"));
    }

    [Fact]
    public void TangateLog_appends_to_the_file_of_bank_cedente_and_number()
    {
        string nn = Guid.NewGuid().ToString("N");
        // A Guid number makes the file name unique to this run, so the file holds only this entry
        // and EndsWith checks the one line written.
        TangateLog.Save(341, "123", nn, "registro iniciado");
        string file = Path.Combine(SettingsTrangateLog.GetSetting("TRANGATE_LOG_PATH"), $"TranGate_341_123_{nn}_{DateTime.Now:yyyy-MM-dd}.log");
        Assert.EndsWith(" - registro iniciado" + Environment.NewLine, File.ReadAllText(file));
        File.Delete(file);
    }

    [Fact]
    public void Audit_failure_reaches_the_caller()
    {
        // Port 1 on the loopback address does not answer here, so opening the connection fails,
        // and InsertEvent must let the exception reach the caller. The static connection string
        // stays changed after this test.
        DataAccess.ConnectionString = "Data Source=127.0.0.1:1;User Id=none;Password=none";
        Assert.ThrowsAny<Exception>(() => Audit.InsertEvent("TRANGATE", "teste"));
    }

    [Fact]
    public void Sicoob_reply_binds_to_Boleto()
    {
        var reply = JsonConvert.DeserializeObject<BankBilletSicoobResponse>(
            "{\"Resultados\":[{\"status\":{\"codigo\":200},\"boleto\":{\"nossoNumero\":42,\"codigoBarras\":\"7569\",\"linhaDigitavel\":\"75691.1\",\"valor\":10.5}}]}");
        Assert.Equal(200, reply.Resultados[0].status.codigo);
        Assert.Equal(42, reply.Resultados[0].boleto.nossoNumero);
        Assert.Equal("75691.1", reply.Resultados[0].boleto.linhaDigitavel);
    }

    [Fact]
    public void Santander_ticket_and_title_replies_bind_from_xml()
    {
        var ticket = (GetTicket)new XmlSerializer(typeof(GetTicket)).Deserialize(new StringReader("<GetTicket><retCode>0</retCode><ticket>T1</ticket></GetTicket>"));
        var title = (GetTitle)new XmlSerializer(typeof(GetTitle)).Deserialize(new StringReader("<GetTitle><situacao>00</situacao><linDig>0339</linDig></GetTitle>"));
        Assert.Equal("T1", ticket.ticket);
        Assert.Equal("00", title.situacao);
        Assert.Equal("0339", title.linDig);
    }

    [Fact]
    public void Bradesco_request_splits_cnpj_and_sends_amount_in_cents()
    {
        var req = new BankBilletBradesco().BradescoBilletData(Billet(237));
        string json = new JavaScriptSerializer().Serialize(req);
        // CNPJ 12345678000195 splits 8-4-2: base 12345678, branch 0001, control digits 95.
        Assert.Equal(new[] { "12345678", "0001", "95" }, new[] { req.nuCPFCNPJ, req.filialCPFCNPJ, req.ctrlCPFCNPJ });
        // The negotiation number begins with agency 0057 and ends with account 12345 without its
        // check digit 7. Zeros fill the space between them to make 18 characters.
        Assert.Contains("\"nuNegociacao\":\"005700000000012345\"", json);
        Assert.Contains("\"vlNominalTitulo\":\"10350\"", json);
        // Zip code 01310-100 is sent as two fields: the five digits before the hyphen and the
        // three after it.
        Assert.Contains("\"cepPagador\":\"01310\",\"complementoCepPagador\":\"100\"", json);
        // Payer CPF 123.456.789-01 loses its punctuation and is left-padded with zeros to 14
        // digits.
        Assert.Equal("00012345678901", req.nuCpfcnpjPagador);
        // Penalty amount 2 becomes the eight-character string 00200000.
        Assert.Equal("00200000", req.percentualMulta);
    }

    [Fact]
    public void Itau_request_json_carries_check_digits_and_fitted_fields()
    {
        string reject;
        var req = new BankBilletItau().ItauBilletData(Billet(341), out reject);
        string json = new JavaScriptSerializer().Serialize(req);
        Assert.Equal("", reject);
        // Our number 1234 is zero-filled to eight digits and the total to seventeen. The account
        // check digit 7 comes from "12345-7", and the payer's name loses the accent of José.
        Assert.Contains("\"nosso_numero\":\"00001234\"", json);
        Assert.Contains("\"digito_verificador_nosso_numero\":\"2\"", json);
        Assert.Contains("\"valor_cobrado\":\"00000000000010350\"", json);
        Assert.Contains("\"digito_verificador_conta_beneficiario\":\"7\"", json);
        Assert.Contains("\"nome_pagador\":\"Jose da Silva\"", json);
        Assert.Contains("\"tipo_pagamento\":3", json);
    }

    [Fact]
    public void Sicoob_request_json_is_built_from_the_billet()
    {
        string reject;
        var req = new BankBilletSicoob().SicoobBilletData(Billet(756), out reject);
        string json = JsonConvert.SerializeObject(req);
        // The contract 123456 is CodCedente 12.345-6 and the account 123457 is CedenteCC 12345-7,
        // both stripped of punctuation. The total stays the decimal 103.5, the payer's document
        // keeps its digits only, and the address joins road and number with " - ".
        Assert.Contains("\"numeroContrato\":123456", json);
        Assert.Contains("\"numeroContaCorrente\":123457", json);
        Assert.Contains("\"valor\":103.5", json);
        Assert.Contains("\"numeroCpfCnpj\":\"12345678901\"", json);
        Assert.Contains("\"endereco\":\"Rua A - 10\"", json);
    }

    [Fact]
    public void Santander_request_xml_and_Caruana_request_are_built_from_the_billet()
    {
        var writer = new StringWriter();
        new XmlSerializer(typeof(BankBilletSantanderRequest)).Serialize(writer, new BankBilletSantander().BilletDataSantander(Billet(33)));
        string xml = writer.ToString();
        // This request pads the payer document to 15 digits, writes the expiry as ddMMyyyy and
        // writes the total in cents. The bank 130 request carries its bank code and the same
        // 10350.
        Assert.Contains("PAGADOR.NUM-DOC=\"000012345678901\"", xml);
        Assert.Contains("<dtVencto>20012026</dtVencto>", xml);
        Assert.Contains("<vlNominal>10350</vlNominal>", xml);
        var caruana = new BankBilletCaruana().CaruanaBilletData(Billet(130));
        Assert.Equal("130", caruana.cdBanco);
        Assert.Equal("10350", caruana.vlNominalTitulo);
    }

    [Fact]
    public void Register_rejects_unsupported_bank_without_a_call()
    {
        string reject, log;
        // Bank code 1 has no handler, so Register returns false with reject code TGATE00001.
        Assert.False(new BankBillet().Register(Billet(1), out reject, out log));
        Assert.Equal("TGATE00001", reject);
    }

    [Fact]
    public void Bradesco_registers_the_signed_slip_and_answers_its_bar_code()
    {
        // The bar code in the logged reply must be the four given digits followed by 40 more, 44
        // digits in all.
        Assert.Matches("\"cdBarras\":\"2379\\d{40}\"", Registered(NewBillet(237)));
    }

    [Fact]
    public void Itau_registers_the_slip_after_its_token()
    {
        Assert.Matches("\"codigo_barras\":\"3419\\d{40}\"", Registered(NewBillet(341)));
    }

    [Fact]
    public void Caruana_registers_the_slip_in_the_Bradesco_layout()
    {
        // Bank 130 answers in the same cdBarras field as bank 237.
        Assert.Matches("\"cdBarras\":\"1309\\d{40}\"", Registered(NewBillet(130)));
    }

    [Fact]
    public void Santander_registers_the_slip_of_its_ticket_once()
    {
        // The first registration must succeed. The same slip, sent again with its our number
        // unchanged, is refused with TGATE_33_01.
        BilletToRegister billet = NewBillet(33);
        Registered(billet);
        string reject, log;
        Assert.False(new BankBillet().Register(billet, out reject, out log));
        Assert.Equal("TGATE_33_01", reject);
    }

    [Fact]
    public void Sicoob_token_and_registration_give_the_banks_number_and_bar_code()
    {
        BankBilletSicoob sicoob = new BankBilletSicoob();
        string reject;
        // The token and the registration are called directly rather than through BankBillet, so
        // the raw reply body can be parsed. The reject outs are reused and never asserted.
        AuthResponse token = sicoob.GetToken(SettingsSicoob.GetSetting("BANKBILLET__SICOOB__TOKEN_BILLETONLINEREG"), "client", "secret", out reject);
        var reply = sicoob.RegisterBilletRequest(SettingsSicoob.GetSetting("BANKBILLET__SICOOB__BILLETONLINEREGURL"), token.access_token, "client",
                                                 sicoob.SicoobBilletData(Billet(756), out reject), out reject);
        Resultado result = JsonConvert.DeserializeObject<BankBilletSicoobResponse>(reply.Content).Resultados[0];
        Assert.Equal(200, result.status.codigo);
        Assert.True(result.boleto.nossoNumero > 0);
        Assert.Matches("^7569\\d{40}$", result.boleto.codigoBarras);
    }

    [Fact]
    public void Paygate_order_is_started_validated_confirmed_and_paid()
    {
        // The connection string is set again here because the audit test may have left it on an
        // unreachable server.
        DataAccess.ConnectionString = SettingsPaygate.GetSetting("database");
        Paygate paygate = new Paygate();
        int provider = 1003, recharge;
        // A random recharge id from 1 to int.MaxValue - 1 keeps this order apart from the rows of
        // earlier runs in the same database.
        lock (gRandom) recharge = gRandom.Next(1, int.MaxValue);

        // The steps run in this order: the order is started for 2500, validated twice, confirmed
        // with provider id "PP" + id and a receipt, marked integrated, and then read back by
        // provider and recharge id.
        PaygateResult order = paygate.Start_Order("SESSAO", provider, recharge, "Recarga", 2500);
        int id = Convert.ToInt32(order.ordernumber);
        Assert.Equal("SUCCESS", order.status);
        Assert.True(paygate.ValidateOrder(id));
        Assert.True(paygate.ValidateRechargeOrderPayment(id));
        paygate.UpdateConfirmation(id, "PP" + id, "<recibo/>");
        paygate.Set_Order_ConfirmIntegration(provider, recharge.ToString());
        // The stored receipt "<recibo/>" comes back with an XML declaration in front of it.
        Assert.Equal("<?xml version=\"1.0\" encoding=\"utf-8\"?><recibo/>", paygate.Get_Order_Receipt(provider, recharge));
        Assert.Equal("PP" + id, paygate.GetPaymentProviderOrderId(provider, recharge));
        // Once the status is set to 20, ValidateOrder refuses the order.
        paygate.UpdateCurrentStatus(id, 20);
        Assert.False(paygate.ValidateOrder(id));
    }
}
