/*
 * Supplies SQL that reads every SCHEDULETYPE ID and description, unfiltered and unordered, for a
 * selection list.
 */
namespace CYREVIA.Mercury.DataObjects
{
    public static class ScheduleTypeQd
    {

        #region qListCombo

        public static string qListCombo
        {
            get
            {
                return @"
                        SELECT  SCHT_ID       ,
                                SCHT_DESC     
                        FROM    SCHEDULETYPE
						";
            }
        }

        #endregion

    }
}
