namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Kinds of item of an order (ORDERDETAIL.ODT_ID), as OrderMt reads them: the same codes as
    /// OrderDetailTypeEnum (1 recharge order, 2 card order), and 4 for a product order.
    /// </summary>
    public enum DataBaseSequenceEnum : int
    {
        RechargeOrder = 1,
        CardOrder = 2,
        ProductOrder = 4
    }

    /// <summary>
    /// SCHEDULEDPAYMENTS.SP_FILEGENERATED of a billet: 2 marks an inactive billet to be sent as a
    /// cancellation in the next remittance file (the file query picks status I with 2).
    /// </summary>
    public enum OrderFileGeneratedEnum : int
    {
        ToBeCanceled = 2
    }
}
