/*
 * Loads the items of one recharge order from RECHARGEORDERDT, keyed by provider, transaction and
 * sequence number. Every constructor builds the same base query through Items and hands it to the
 * base collection, with any filter text after it and ORDERBY last, so each list comes sorted by
 * ROD_SEQNBR. The variants differ only in running inside a given transaction, paging, or
 * filtering.
 */
using System;
using System.Globalization;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Items (RECHARGEORDERDT) of one recharge order, built as OrderItem by its fullest row
    /// constructor: with the application and the card (CardCode, which Order.Update credits), the
    /// staff's name and document and the card's print date. An order not yet saved gets an empty
    /// list that Add fills.
    /// </summary>
    [Serializable]
    public sealed class OrderItemCollection : CollectionBase
    {
        /// <summary>
        /// The subquery takes the latest CRDUSR_DATEPRINT for the same card (ISS_ID, CD_ID,
        /// CRD_SNR), giving one value per item. The LEFT JOIN keeps items with no active staff row;
        /// RISTF_NAME and RISTF_DOCNBR are then null.
        /// </summary>
        private const string QUERYITEMS = @"SELECT ROD.PRV_ID, ROD.ROM_TRANID, ROD.ROM_SEQNBR, ROD.ROD_SEQNBR, ROD.RI_ID, ROD.ROD_AMOUNT, ROD.ROD_CREDITS, ROD.ROD_STATUS,
                   ROD.APP_ID, ROD.APP_ISS_ID, ROD.ISS_ID, ROD.CD_ID, ROD.CRD_SNR, RISTF.RISTF_NAME, RISTF.RISTF_DOCNBR,
                   (SELECT MAX(CRDUSR.CRDUSR_DATEPRINT) FROM CARDSXUSERS CRDUSR
                     WHERE CRDUSR.ISS_ID = ROD.ISS_ID AND CRDUSR.CD_ID = ROD.CD_ID AND CRDUSR.CRD_SNR = ROD.CRD_SNR) CRDUSR_DATEPRINT,
                   ROD.RDT_ID
              FROM RECHARGEORDERDT ROD
              LEFT JOIN RECHARGEINFOSTAFFS RISTF ON RISTF.RI_ID = ROD.RI_ID AND RISTF.RISTF_STATUS = 'A'
             WHERE ROD.PRV_ID = {0} AND ROD.ROM_TRANID = {1} AND ROD.ROM_SEQNBR = {2} ";
        /// <summary>
        /// Passed last by every constructor, so it follows any filter text.
        /// </summary>
        private const string ORDERBY = " ORDER BY ROD_SEQNBR";

        private static string Items(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNBR)
        {
            // The invariant culture keeps '.' as the decimal separator, so 12.5 is written as 12.5
            // and not 12,5 under a culture such as pt-BR.
            return string.Format(CultureInfo.InvariantCulture, QUERYITEMS, pPRV_ID, pROM_TRANID, pROM_SEQNBR);
        }

        public OrderItemCollection(Order pOrder)
            : base(typeof(OrderItem), Items(pOrder.ProviderID, pOrder.TransactionID, pOrder.SequenceID), ORDERBY)
        { }

        /// <summary>
        /// Same query as the order-only constructor, but run within pTransaction.
        /// </summary>
        public OrderItemCollection(CYREVIA.Framework.DataBase.Transaction pTransaction, Order pOrder)
            : base(pTransaction, typeof(OrderItem), Items(pOrder.ProviderID, pOrder.TransactionID, pOrder.SequenceID), ORDERBY)
        { }

        /// <summary>
        /// pFilter goes after the WHERE conditions and before ORDERBY, so it has to continue them,
        /// as " AND ..." does.
        /// </summary>
        public OrderItemCollection(CYREVIA.Framework.DataBase.Transaction pTransaction, Order pOrder, string pFilter)
            : base(pTransaction, typeof(OrderItem), Items(pOrder.ProviderID, pOrder.TransactionID, pOrder.SequenceID), pFilter, ORDERBY)
        { }

        /// <summary>
        /// Page and size are passed to the base in the order size, then page.
        /// </summary>
        public OrderItemCollection(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNBR, int pPage, int pNumberOfRegs)
            : base(typeof(OrderItem), pNumberOfRegs, pPage, Items(pPRV_ID, pROM_TRANID, pROM_SEQNBR), ORDERBY)
        { }

        /// <summary>
        /// Leaves out the items whose ROD_STATUS is pExceptionStatus.
        /// </summary>
        public OrderItemCollection(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNBR, string pExceptionStatus, int pPage, int pNumberOfRegs)
            : base(typeof(OrderItem), pNumberOfRegs, pPage, Items(pPRV_ID, pROM_TRANID, pROM_SEQNBR), " AND ROD_STATUS <> '", pExceptionStatus.Replace("'", "''"), "'", ORDERBY)
        { }

        /// <summary>
        /// Paged form of the filtered query; pFilter sits between the key conditions and ORDERBY.
        /// </summary>
        public OrderItemCollection(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNBR, int pPage, int pNumberOfRegs, string pFilter)
            : base(typeof(OrderItem), pNumberOfRegs, pPage, Items(pPRV_ID, pROM_TRANID, pROM_SEQNBR), pFilter, ORDERBY)
        { }
    }
}
