namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    /// <summary>
    /// Classe de querys para trazer as segurança da biometria
    /// </summary>
    public static class FingerPrintAccuracyDtXUserTypeQd
    {
        /// <summary>
        /// Query para trazer a segurança da biometria
        /// </summary>
        public static string qList
        {
            get
            {
                // Links accuracy details to user types with the type's description. The inner join
                // drops links to missing user types. UT_ID comes from the link table. Callers
                // append filters such as FPAD_ID or status after "1 = 1".
                return @"
                        SELECT  FPADUT_ID,
                                FPAD_ID,
                                FPADUT.UT_ID,
                                FPADUT_STATUS,
                                FPADUT_REGDATE,
                                FPADUT_REGUSER,
                                UT.UT_DESC
                          FROM  FINGERPRINTACCURACYDTXUSERTYPE FPADUT
                         INNER  JOIN USERTYPES UT 
                            ON  FPADUT.UT_ID = UT.UT_ID
                         WHERE  1 = 1
                        ";
            }
        }
    }
}
