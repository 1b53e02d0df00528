using System;
using System.Globalization;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Items (RECHARGEORDERDT) of one recharge order, built as OrderItem from the columns of its
    /// collection constructor. An order not yet saved gets an empty list that Add fills.
    /// </summary>
    [Serializable]
    public sealed class OrderItemCollection : CollectionBase
    {
        private const string QUERYITEMS = "SELECT PRV_ID, ROM_TRANID, ROM_SEQNBR, ROD_SEQNBR, RI_ID, ROD_AMOUNT, ROD_CREDITS, ROD_STATUS, RDT_ID FROM RECHARGEORDERDT WHERE PRV_ID = {0} AND ROM_TRANID = {1} AND ROM_SEQNBR = {2} ";
        private const string ORDERBY = " ORDER BY ROD_SEQNBR";

        private static string Items(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNBR)
        {
            return string.Format(CultureInfo.InvariantCulture, QUERYITEMS, pPRV_ID, pROM_TRANID, pROM_SEQNBR);
        }

        public OrderItemCollection(Order pOrder)
            : base(typeof(OrderItem), Items(pOrder.ProviderID, pOrder.TransactionID, pOrder.SequenceID), ORDERBY)
        { }

        public OrderItemCollection(CYREVIA.Framework.DataBase.Transaction pTransaction, Order pOrder)
            : base(pTransaction, typeof(OrderItem), Items(pOrder.ProviderID, pOrder.TransactionID, pOrder.SequenceID), ORDERBY)
        { }

        public OrderItemCollection(CYREVIA.Framework.DataBase.Transaction pTransaction, Order pOrder, string pFilter)
            : base(pTransaction, typeof(OrderItem), Items(pOrder.ProviderID, pOrder.TransactionID, pOrder.SequenceID), pFilter, ORDERBY)
        { }

        public OrderItemCollection(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNBR, int pPage, int pNumberOfRegs)
            : base(typeof(OrderItem), pNumberOfRegs, pPage, Items(pPRV_ID, pROM_TRANID, pROM_SEQNBR), ORDERBY)
        { }

        /// <summary>
        /// Leaves out the items whose ROD_STATUS is pExceptionStatus.
        /// </summary>
        public OrderItemCollection(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNBR, string pExceptionStatus, int pPage, int pNumberOfRegs)
            : base(typeof(OrderItem), pNumberOfRegs, pPage, Items(pPRV_ID, pROM_TRANID, pROM_SEQNBR), " AND ROD_STATUS <> '", pExceptionStatus.Replace("'", "''"), "'", ORDERBY)
        { }

        public OrderItemCollection(decimal pPRV_ID, decimal pROM_TRANID, decimal pROM_SEQNBR, int pPage, int pNumberOfRegs, string pFilter)
            : base(typeof(OrderItem), pNumberOfRegs, pPage, Items(pPRV_ID, pROM_TRANID, pROM_SEQNBR), pFilter, ORDERBY)
        { }
    }
}
