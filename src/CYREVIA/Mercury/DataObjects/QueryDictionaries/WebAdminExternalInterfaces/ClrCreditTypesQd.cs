/*
 * Holds SQL over CLRCREDITTYPES: the full list, the row of one id, and a combo of active types.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class ClrCreditTypesQd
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
                            CLRCT_ID, CLRCG_ID, ISS_ID, APP_ID, CLRCT_DESC, CLRCT_STATUS, CLRCT_REGDATE, CLRCT_REGUSER
                        FROM
                            CLRCREDITTYPES  
                        WHERE
                            1 = 1
						";
            }
        }

        public static string qGetRow
        {
            get
            {
                return @"
                        SELECT  
                            CLRCT_ID, CLRCG_ID, ISS_ID, APP_ID, CLRCT_DESC, CLRCT_STATUS, CLRCT_REGDATE, CLRCT_REGUSER
                        FROM
                            CLRCREDITTYPES  
                        WHERE
                            CLRCT_ID = >>CLRCT_ID
						";
            }
        }

        public static string qLoadCombo
        {
            get
            {
                // The combo keeps only active types whose ISS_ID and APP_ID are both null, so a
                // type tied to an issuer or an application never appears.
                return @"
                        SELECT CLRCT_ID, 
                               CLRCT_DESC
                          FROM CLRCREDITTYPES  
                         WHERE CLRCT_STATUS = 'A'
                           AND ISS_ID IS NULL 
                           AND APP_ID IS NULL
						";
            }
        }  

        #endregion
    }
}
