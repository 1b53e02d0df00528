namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Query texts for key types (KEYTYPES).
    /// </summary>
    public static class KeyTypesQd
    {

        #region qLoadCombo

        public static string qLoadCombo
        {
            get
            {
                // Returns every key type; callers append their filters after WHERE 1 = 1.
                return @"
                        SELECT
                            KT_CODE, KT_DESC, KT_EODCODE, KT_STATUS
                        FROM
                            KEYTYPES
                        WHERE
                            1 = 1
						";
            }
        }

        #endregion

        #region qKeyEodCodeByKtCode

        public static string qKeyEodCodeByKtCode
        {
            get
            {
                // The EOD code of one key type, found by its code.
                return @"
                        SELECT
                            KT_EODCODE
                        FROM
                            KEYTYPES
                        WHERE
                            KT_CODE = >>KT_CODE
						";
            }
        }

        #endregion

    }
}
