namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    /// <summary>
    /// Classe de querys para a segurança da biometria
    /// </summary>
    public static class FingerPrintAccuracyDtQd
    {
        /// <summary>
        /// Query para trazer a segurança da da biometria
        /// </summary>
        public static string qList
        {
            get
            {
                // Returns accuracy detail rows: register and request accuracy, priority and
                // status. No ordering is applied, so callers needing priority order must append it
                // after their filters.
                return @"
                        SELECT FPAD_ID,
                               FPAM_ID,
                               FPAD_REGISTERACCURACY,
                               FPAD_REQUESTACCURACY,
                               FPAD_PRIORITY,
                               FPAD_STATUS,
                               FPAD_REGDATE,
                               FPAD_REGUSER
                          FROM FINGERPRINTACCURACYDT
                         WHERE 1 = 1
                        ";
            }
        }
    }
}
