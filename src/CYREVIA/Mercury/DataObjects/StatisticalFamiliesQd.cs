/*
 * Supplies SQL that reads statistical families with their SG_ID, descriptions and status for a
 * selection list. WHERE 1 = 1 lets AND filters be appended. Without such filters, inactive rows
 * are included too.
 */
namespace CYREVIA.Mercury.DataObjects
{
    public static class StatisticalFamiliesQd
    {

        #region qLoadCombo

        public static string qLoadCombo
        {
            get
            {
                return @"
                        SELECT  
                            SF_ID, SG_ID, SF_DESC, SF_SHORTDESC, SF_STATUS
                        FROM
                            STATISTICALFAMILIES  
                        WHERE
                            1 = 1
						";
            }
        }

        #endregion

    }
}
