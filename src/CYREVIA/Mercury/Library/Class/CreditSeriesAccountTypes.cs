using System;

namespace CYREVIA.Mercury.Library.Class
{
    #region AccountAttribute
    /// <summary>
    /// ATT_ID of a CARDACCOUNT movement (the values CardTransfer.ReleaseCredit and CreditTransferBr write
    /// for the same credit transfer).
    /// </summary>
    public enum AccountAttribute : int
    {
        /// <summary>
        /// Credit moved out of the origin card's purse (type "C").
        /// </summary>
        RechargePurse = 2,
        /// <summary>
        /// Credit received by the destination card's purse (type "D").
        /// </summary>
        PropertyRechargePurse = 6
    }
    #endregion

    #region CreditSeriesAccountTransactionType
    /// <summary>
    /// SAMTTP_ID (SAMTRANTYPES) of a CREDITSERIESACCOUNTDT line.
    /// </summary>
    public enum CreditSeriesAccountTransactionType : int
    {
        /// <summary>
        /// Card to card credit transfer (15, as CardTransfer.ReleaseCredit and CreditTransferBr write it).
        /// </summary>
        TransferCard = 15,
        /// <summary>
        /// Reversal of a transfer credit back to the provider account. The sources name no code
        /// for it; 16 is this project's choice and SAMTRANTYPES must hold it.
        /// </summary>
        Estorno = 16
    }
    #endregion

    #region CreditSeriesAccountCardType
    /// <summary>
    /// CSAD_CARDTYPE of a CREDITSERIESACCOUNTDT line: 1 keys a SAM, 2 a card (ISS_ID, CD_ID, CRD_SNR).
    /// </summary>
    public enum CreditSeriesAccountCardType : int
    {
        Full = 2
    }
    #endregion
}
