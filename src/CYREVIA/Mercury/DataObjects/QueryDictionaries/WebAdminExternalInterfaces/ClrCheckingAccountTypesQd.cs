/*
 * Holds SQL over CLRCHECKINGACCOUNTTYPES: the full list, the row of one id, and the id and
 * description of active types for a combo.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class ClrCheckingAccountTypesQd
    {
        #region Queries

        public static string qList
        {
            get
            {
                // WHERE 1 = 1 keeps every type, inactive ones included, and accepts appended AND
                // conditions.
                return @"
                        SELECT  
                            CLRCAT_ID, CLRCAT_DESC, CLRCAT_DEBITCREDIT, CLRCAT_STATUS, CLRCAT_REGDATE, CLRCAT_REGUSER
                        FROM
                            CLRCHECKINGACCOUNTTYPES  
                        WHERE
                            1 = 1
						";
            }
        }

        public static string qGetRow
        {
            get
            {
                // Returns the rows whose CLRCAT_ID matches >>CLRCAT_ID, and none when the id is
                // unknown.
                return @"
                        SELECT  
                            CLRCAT_ID, CLRCAT_DESC, CLRCAT_DEBITCREDIT, CLRCAT_STATUS, CLRCAT_REGDATE, CLRCAT_REGUSER
                        FROM
                            CLRCHECKINGACCOUNTTYPES  
                        WHERE
                            CLRCAT_ID = >>CLRCAT_ID
						";
            }
        }

        public static string qLoadCombo
        {
            get
            {
                // Only status 'A' types are offered, unlike qList.
                return @"
                        SELECT  
                            CLRCAT_ID, CLRCAT_DESC
                        FROM
                            CLRCHECKINGACCOUNTTYPES  
                        WHERE
                            CLRCAT_STATUS = 'A'
						";
            }
        }

        #endregion
    }
}
