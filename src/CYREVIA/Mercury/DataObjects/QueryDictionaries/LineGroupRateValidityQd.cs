/*
 * Holds the SQL for reading LINEGROUPRATEVALIDITY rows, each giving LGRV_RATEPERCENT for a start
 * and end date under an LGRM_ID. Neither query filters anything, so every row is returned.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    #region LineGroupRateValidity

    public static class LineGroupRateValidityQd
    {
        public static string qList
        {
            get
            {
                // Reads the full row, including LGRM_ID and the LGRV_REGDATE and LGRV_REGUSER
                // registration columns.
                return @"SELECT
                            LGRV_ID                     ,
                            LGRM_ID                     ,
                            LGRV_STARTDATE              ,
                            LGRV_ENDDATE                ,
                            LGRV_RATEPERCENT            ,
                            LGRV_STATUS                 ,
                            LGRV_REGDATE                ,
                            LGRV_REGUSER
                        FROM
                            LINEGROUPRATEVALIDITY       ";
            }
        }

        /// <summary>
        /// Consulta para retorno das linhas do grid de "Different validities".
        /// </summary>
        public static string qListGridValidity
        {
            get
            {
                // LGRM_ID and the registration columns are left out. Because of the LGRV alias, a
                // condition added after this text can still use LGRV.LGRM_ID even though that
                // column is not selected.
                return @"   SELECT LGRV.LGRV_ID                    ,
                                   LGRV.LGRV_RATEPERCENT           ,
                                   LGRV.LGRV_STARTDATE             ,
                                   LGRV.LGRV_ENDDATE               ,
                                   LGRV.LGRV_STATUS
                              FROM LINEGROUPRATEVALIDITY LGRV    ";
            }
        }
    }

    #endregion
}
