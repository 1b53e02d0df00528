/*
 * Supplies SQL that reads the IDs, credit types and descriptions of SAMAPPGROUPS for a selection
 * list.
 */
namespace CYREVIA.Mercury.DataObjects
{
    public static class SamAppGroupsQd
    {

        #region qLoadCombo

        public static string qLoadCombo
        {
            get
            {
                // WHERE 1 = 1 lets AND conditions be appended without checking whether a WHERE
                // clause already exists.
                return @"
                        SELECT  
                            SAG_ID, SAG_CREDITTYPE, SAG_DESC
                        FROM
                            SAMAPPGROUPS  
                        WHERE
                            1 = 1
						";
            }
        }

        #endregion

    }
}
