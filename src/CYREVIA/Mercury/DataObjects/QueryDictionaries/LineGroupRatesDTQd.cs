/*
 * Holds the SQL for LINEGROUPRATESDT rows, each tying a TP_ID and LM_ID pair to an LGRM_ID. qList
 * reads the raw rows and qListGridLine adds LM_DESC and LT_CODE from LINEMT. qListLoadComboLines
 * lists the active lines of >>TP_ID that have no active LINEGROUPRATESDT row yet.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    #region LineGroupRatesDT

    public static class LineGroupRatesDTQd
    {
        public static string qList
        {
            get
            {
                // There is no WHERE clause, so rows of every LGRD_STATUS come back.
                return @"SELECT
                            LGRM_ID                     ,
                            LGRD_ID                     ,
                            TP_ID                       ,
                            LM_ID                       ,
                            TPLM_SEQNBR                 ,
                            LGRD_STATUS                 ,
                            LGRD_REGDATE                ,
                            LGRD_REGUSER
                        FROM
                            LINEGROUPRATESDT            ";
            }
        }

        /// <summary>
        /// Consulta para retorno das linhas do grid de "Lines".
        /// </summary>
        public static string qListGridLine
        {
            get
            {
                // The inner join drops any LINEGROUPRATESDT row whose LM_ID has no match in
                // LINEMT.
                return @"   SELECT LGRD.LGRD_ID                    ,
                                   LGRD.LGRD_STATUS                ,
                                   LGRD.TPLM_SEQNBR                ,
                                   LM.LM_ID                        ,
                                   LM.LM_DESC                      ,
                                   LM.LT_CODE
                              FROM LINEGROUPRATESDT LGRD
                             INNER JOIN LINEMT LM
                                ON LGRD.LM_ID = LM.LM_ID          ";
            }
        }

        /// <summary>
        /// Consulta para retorno da combo de "Lines" no cadastro.
        /// </summary>
        public static string qListLoadComboLines
        {
            get
            {
                // A line is offered only when the correlated COUNT finds no active
                // LINEGROUPRATESDT row for the same TP_ID and LM_ID. For example, a line with one
                // active row counts 1 and is excluded, while a line whose rows all have another
                // status counts 0 and is listed. Both the LINEMT row and the
                // TRANSPORTPROVIDERSXLINEMT link must also be 'A'.
                return @"SELECT LM.LM_ID                        ,
                                LM.LT_CODE                      ,
                                LM.LM_DESC                      ,
                                TPLM.TP_ID                      ,
                                TPLM.TPLM_SEQNBR
                           FROM LINEMT LM
                          INNER JOIN TRANSPORTPROVIDERSXLINEMT TPLM
                             ON LM.LM_ID = TPLM.LM_ID
                          WHERE LM.LM_STATUS = 'A'
                            AND TPLM.TPLM_STATUS = 'A'   
                            AND TPLM.TP_ID = >>TP_ID
                            AND (SELECT COUNT(1)
                                   FROM LINEGROUPRATESDT LGRD
                                  WHERE LGRD.TP_ID = TPLM.TP_ID
                                    AND LGRD.LM_ID = TPLM.LM_ID
                                    AND LGRD.LGRD_STATUS = 'A') <= 0
                          ORDER BY LM.LM_DESC ASC";
            }
        }
    }
    #endregion
}
