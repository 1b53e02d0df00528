/*
 * Supplies SQL that reads every validator display record, including its LED settings ID and type,
 * for a selection list.
 */
namespace CYREVIA.Mercury.DataObjects
{
    public static class ValidatorDisplaysMTQd
    {

        #region qLoadCombo

        public static string qLoadCombo
        {
            get
            {
                // WHERE 1 = 1 lets AND filters be appended. Without such filters, rows of every
                // VDM_STATUS are returned.
                return @"
                        SELECT  
                            VDM_CODE, VDM_DESC, VDM_LEDSETTINGS, VDM_OPTIONS, VDM_STATUS, VDM_REGDATE, VDM_REGUSER, VLS_ID, VDM_TYPE
                        FROM
                            VALIDATORDISPLAYSMT  
                        WHERE
                            1 = 1
						";
            }
        }

        #endregion

    }
}
