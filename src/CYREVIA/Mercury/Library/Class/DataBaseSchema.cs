using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Names of the tables (and of the CREDITTRANSFER columns) the credit transfer (CardTransfer)
    /// writes.
    /// </summary>
    public static class DataBaseSchema
    {
        public const string CardAccountTable = "CARDACCOUNT";
        public const string CardSxUsersXApplicationsTable = "CARDSXUSERSXAPPLICATIONS";
        public const string CreditSeriesTable = "CREDITSERIES";
        public const string CreditSeriesAccountMasterTable = "CREDITSERIESACCOUNTMT";
        public const string CreditSeriesAccountDetailTable = "CREDITSERIESACCOUNTDT";
        public const string RechargeOrderDetailTable = "RECHARGEORDERDT";

        /// <summary>
        /// CREDITTRANSFER: used as the table name and for its column names (Fields).
        /// </summary>
        public static readonly CreditTransferSchema CreditTransferTable = new CreditTransferSchema();

        public sealed class CreditTransferSchema
        {
            public readonly CreditTransferFields Fields = new CreditTransferFields();

            public static implicit operator string(CreditTransferSchema pTable)
            {
                return "CREDITTRANSFER";
            }
        }

        public sealed class CreditTransferFields
        {
            public readonly string CTS_Code = "CTS_CODE";
            public readonly string CT_EffectDate = "CT_EFFECTDATE";
            public readonly string CT_RegUser = "CT_REGUSER";
        }
    }
}
