/*
 * Holds the names of two tables and of some of their columns as string constants, one static class
 * per table, giving each name a single definition. Each constant's value is its own name without
 * the leading underscore. Because these are const, the values are compiled into every assembly
 * that uses them, so changing one means rebuilding those assemblies.
 */
namespace CYREVIA.Mercury.Library.DataBase.TableDefinitions
{
    /// <summary>
    /// Column names of SCHEDULEDPAYMENTS as plain strings, for the Library's Insert/Update/Max
    /// calls (Order billets). DataObjects' ScheduledPaymentTd holds the DataField form.
    /// </summary>
    public static class ScheduledPaymentsTd
    {
        /// <summary>
        /// This is the table name, not a column; every other constant in this class names a column.
        /// </summary>
        public const string _ThisTableName = "SCHEDULEDPAYMENTS";
        public const string _SP_ID = "SP_ID";
        public const string _BK_ID = "BK_ID";
        public const string _CED_ID = "CED_ID";
        public const string _NN_ID = "NN_ID";
        public const string _PRV_ID = "PRV_ID";
        public const string _COM_ID = "COM_ID";
        public const string _SPT_ID = "SPT_ID";
        public const string _SPRC_ID = "SPRC_ID";
        public const string _SP_VALUE = "SP_VALUE";
        public const string _SP_DTVCTO = "SP_DTVCTO";
        public const string _SP_DTPROCESS = "SP_DTPROCESS";
        public const string _SP_STATUS = "SP_STATUS";
        public const string _SP_REGDATE = "SP_REGDATE";
        public const string _SP_REGUSER = "SP_REGUSER";
        public const string _SP_REGISTERLOG = "SP_REGISTERLOG";
        public const string _SP_TAXAADMINISTRATIVA = "SP_TAXAADMINISTRATIVA";
        public const string _SP_VALORBOLETO = "SP_VALORBOLETO";
        public const string _SP_SERVICEFEE = "SP_SERVICEFEE";
        public const string _SP_ROMTRANID = "SP_ROMTRANID";
        public const string _SP_TYPE = "SP_TYPE";
        public const string _SP_NN = "SP_NN";
        public const string _SP_FILEGENERATED = "SP_FILEGENERATED";
        public const string _SP_PART1VALUE = "SP_PART1VALUE";
        public const string _SP_PART2VALUE = "SP_PART2VALUE";
        public const string _SP_PART3VALUE = "SP_PART3VALUE";
        public const string _SP_PART4VALUE = "SP_PART4VALUE";
        public const string _SP_PENALTYTYPE = "SP_PENALTYTYPE";
        public const string _SP_PENALTYAMNT = "SP_PENALTYAMNT";
        public const string _SP_INTERESTTYPE = "SP_INTERESTTYPE";
        public const string _SP_INTERESTAMNT = "SP_INTERESTAMNT";
    }

    /// <summary>
    /// Column names of INVOICE as plain strings (Order.CancelInvoice).
    /// </summary>
    public static class InvoiceTd
    {
        /// <summary>
        /// Only five INVOICE columns are listed, and a column not named here has no constant.
        /// </summary>
        public const string _ThisTableName = "INVOICE";
        public const string _INV_ID = "INV_ID";
        public const string _INV_STATUS = "INV_STATUS";
        public const string _INV_INVOICESTATUS = "INV_INVOICESTATUS";
        public const string _INV_REGDATE = "INV_REGDATE";
        public const string _INV_REGUSER = "INV_REGUSER";
    }
}
