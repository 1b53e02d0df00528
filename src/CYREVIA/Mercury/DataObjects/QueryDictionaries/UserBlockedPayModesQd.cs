namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    public static class UserBlockedPayModesQd
    {
        /// <summary>
        /// Number of active blocks of the payment mode PM_CODE for the user USR_ID.
        /// </summary>
        public static string qUsersBlockedPayModes
        {
            get
            {
                return @"SELECT COUNT(*) 
                           FROM USERBLOCKEDPAYMODES 
                          WHERE USR_ID = >>USR_ID 
                            AND PM_CODE = >>PM_CODE 
                            AND USRBPM_STATUS = 'A'";
            }
        }
    }
}
