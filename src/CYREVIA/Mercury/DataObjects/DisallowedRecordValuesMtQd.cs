/*
 * Supplies the fixed SQL text that reads every column of DISALLOWEDRECORDVALUESMT.
 */
namespace CYREVIA.Mercury.DataObjects
{
    public static class DisallowedRecordValuesMtQd
    {

        #region qDisallowedRecordValuesMt

        public static string qDisallowedRecordValuesMt
        {
            get
            {
				// There is no WHERE or ORDER BY, so rows of any DRVM_STATUS come back in whatever
				// order the database returns them.
				return @"SELECT
                            DRVM_ID,
                            DRVM_CODE,
                            DRVM_DESC,
                            DRVM_STATUS,
                            DRVM_REGDATE,
                            DRVM_REGUSER
                        FROM
                            DISALLOWEDRECORDVALUESMT";
            }
        }

        #endregion
    }
}
