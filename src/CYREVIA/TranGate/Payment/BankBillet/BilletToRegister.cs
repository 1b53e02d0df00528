/*
 * Holds the data for registering one bank slip: identifiers, issuer account details, the payer
 * with a nested address, and the slip's dates, amounts and penalty and interest settings. Both
 * classes have only auto-properties, with no defaults, checks or derived values, so callers must
 * fill in every value they need.
 */
using System;

namespace CYREVIA.TranGate.Payment.BankBillet
{
    /// <summary>
    /// One slip to be registered with its bank: issuer (cedente), payer and slip data, as the bank
    /// handlers read them.
    /// </summary>
    public class BilletToRegister
    {
        public decimal BilletId { get; set; }
        public decimal BankCode { get; set; }
        public string BilletNN { get; set; }
        public decimal RomReceiptNumber { get; set; }

        public string CodCedente { get; set; }
        public string CedenteDocumentNumber { get; set; }
        public int CedenteDocumentType { get; set; }
        public string CedenteAgency { get; set; }
        public string CedenteCC { get; set; }
        public string CedentePurse { get; set; }
        public string CedenteAceite { get; set; }
        public int CedenteHasParticularContract { get; set; }

        public string PayerDescription { get; set; }
        public int PayerDocumentType { get; set; }
        public string PayerDocNumber { get; set; }
        /// <summary>
        /// This property has no initializer, so it stays null until assigned.
        /// </summary>
        public BilletPayerAddress PayerAddresses { get; set; }

        /// <summary>
        /// An unset date reads as DateTime.MinValue.
        /// </summary>
        public DateTime BilletProcessDate { get; set; }
        public DateTime BilletExpireDate { get; set; }
        /// <summary>
        /// These three amounts are set separately, and none is computed from the others here.
        /// </summary>
        public decimal Value { get; set; }
        public decimal BilletAdministrativeTax { get; set; }
        public decimal BilletValue { get; set; }
        /// <summary>
        /// This text and the flag below are separate properties, and setting one does not change
        /// the other.
        /// </summary>
        public string AvoidExtraValues { get; set; }
        public bool BilletAvoidExtras { get; set; }
        public int BilletPenaltyType { get; set; }
        public decimal BilletPenaltyAmount { get; set; }
        public int BilletInterestType { get; set; }
        public decimal BilletInterestAmount { get; set; }
    }

    /// <summary>
    /// Payer address of a slip to register.
    /// </summary>
    public class BilletPayerAddress
    {
        /// <summary>
        /// Every address part is a string, including the number and zip code, so leading zeros or
        /// letters are kept as given.
        /// </summary>
        public string PayerAddressRoad { get; set; }
        public string PayerAddressNumber { get; set; }
        public string PayerComplement { get; set; }
        public string PayerDistrict { get; set; }
        public string PayerCity { get; set; }
        public string PayerStateCode { get; set; }
        public string PayerAddressZipCode { get; set; }
    }
}
