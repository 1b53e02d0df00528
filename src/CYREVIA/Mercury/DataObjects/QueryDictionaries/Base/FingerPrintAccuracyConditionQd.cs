namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    /// <summary>
    /// Classe para armazenar as querys referentes a biometria
    /// </summary>
    public static class FingerPrintAccuracyConditionQd
    {
        /// <summary>
        /// Query para trazer todas as condições de segurança da biometria
        /// </summary>
        public static string qList
        {
            get
            {
                // Returns every accuracy condition with its description and FPAC_BINID. "1 = 1"
                // lets callers append "AND ..." filters without extra checks.
                return @"
                        SELECT FPAC_ID,
                               FPAC_DESC,
                               FPAC_BINID
                          FROM FINGERPRINTACCURACYCONDITION
                         WHERE 1 = 1
                        ";
            }
        }
    }
}
