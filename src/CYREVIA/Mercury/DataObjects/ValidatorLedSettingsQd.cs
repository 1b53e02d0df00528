/*
 * Supplies SQL for validator LED settings. One query reads the setting headers. The other reads
 * the detail rows that tie each header to a display event, with a counter and on and off times.
 * Both end in WHERE 1 = 1, so AND filters, such as one on VLS_ID for the details, can be appended.
 */
namespace CYREVIA.Mercury.DataObjects
{
    public static class ValidatorLedSettingsQd
    {

        #region QueryDictionary

        #region qValidatorLedSettings

        public static string qValidatorLedSettings
        {
            get
            {
                return @"SELECT VLS_ID             ,
                                VLS_DESC           ,
                                VLS_STATUS         ,
                                VLS_REGDATE        ,
                                VLS_REGUSER
                           FROM VALIDATORLEDSETTINGS
                          WHERE 1 = 1              ";
            }
        }
        #endregion

        #region qValidatorLedSettingsDt

        public static string qValidatorLedSettingsDt
        {
            get
            {
                // The inner join with VALIDATORDISPLAYEVENTS drops detail rows whose VDE_ID has no
                // event. VLS_ID links each detail back to a qValidatorLedSettings row.
                return @"SELECT VLSD.VLSD_ID           ,
                                VLSD.VLS_ID            ,
                                VLSD.VLSD_COUNTER      ,
                                VLSD.VLSD_TIMEON       ,
                                VLSD.VLSD_TIMEOFF      ,
                                VLSD.VLSD_STATUS       ,
                                VLSD.VLSD_REGDATE      ,
                                VLSD.VLSD_REGUSER      ,
                                VDE.VDE_ID             ,
                                VDE.VDE_DESC
                           FROM VALIDATORLEDSETTINGSDT VLSD
                          INNER JOIN VALIDATORDISPLAYEVENTS VDE
                             ON VLSD.VDE_ID = VDE.VDE_ID
                          WHERE 1 = 1                  ";
            }
        }
        #endregion

        #endregion

    }
}
