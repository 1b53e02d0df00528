namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    /// <summary>
    /// Classe para armazenar as querys de biometria
    /// </summary>
    public static class FingerPrintAccDtXConditionQd
    {
        /// <summary>
        /// Query para trazer as condições das segurança da biometria
        /// </summary>
        public static string qList
        {
            get
            {
                // Links accuracy details to conditions with the condition's description. The inner
                // join drops links whose condition is missing. FPAC_ID comes from the link table,
                // so it is the linked value. Callers append filters such as FPAD_ID or status
                // after "1 = 1".
                return @"
                        SELECT FPAFPAC_ID,
                               FPAD_ID,
                               FPAFPAC.FPAC_ID,
                               FPAFPAC_STATUS,
                               FPAFPAC_REGDATE,
                               FPAFPAC_REGUSER,
                               FPAC.FPAC_DESC
                          FROM FINGERPRINTACCDTXCONDITION FPAFPAC
                         INNER JOIN FINGERPRINTACCURACYCONDITION FPAC
                            ON FPAFPAC.FPAC_ID = FPAC.FPAC_ID
                         WHERE 1 = 1
                        ";
            }
        }
    }
}
