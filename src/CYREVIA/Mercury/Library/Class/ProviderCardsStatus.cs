/*
 * Produces a three-row status summary for one provider and one CD_ID value from a single Oracle
 * query. ReturnCardStatusFromProvider attaches both values under the names used by the query's
 * >>PRV_ID and >>CD_ID markers, runs the query and returns the result as a DataTable. Each row
 * holds a label in DESCR and a count in CONTADOR. The rows are joined with UNION and no ORDER BY,
 * so the label, not the row position, identifies each count.
 */
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{
    public static class ProviderCardsStatus
    {
        /// <summary>
        /// The first two branches count (ISS_ID, USR_ID) groups rather than cards. For example, a
        /// user with three matching cards under one ISS_ID adds 1, while the same cards spread over
        /// two ISS_IDs add 2. Both branches keep only users that have a RECHARGEINFO row for the
        /// provider with RI_STATUS 'A'. They differ only in the card filter: status 'A' with no
        /// CRDUSR_RECEIVERNAME, versus status 'T'. The third branch counts RECHARGEINFO rows, not
        /// distinct users, whose USR_ID is null or has no CARDSXUSERS row for the CD_ID. Each
        /// branch is an ungrouped COUNT, so it still yields a row with 0 when nothing matches. The
        /// distinct labels keep UNION from merging rows.
        /// </summary>
        private const string QUERY_RETURNSTATUSPROVIDER = @"SELECT 'CARTÕES PENDENTES PARA DESBLOQUEIO' AS DESCR, COUNT(1) AS CONTADOR 
                                                              FROM ( SELECT MAX(CI_ID) AS CI_ID, 
                                                                            ISS_ID AS ISS_ID   , 
                                                                            USR_ID AS USR_ID
                                                                       FROM CARDSXUSERS
                                                                      WHERE USR_ID IN (SELECT USR_ID 
                                                                                         FROM RECHARGEINFO 
                                                                                        WHERE PRV_ID = >>PRV_ID 
                                                                                          AND RI_STATUS = 'A' )
                                                                        AND CRDUSR_RECEIVERNAME IS NULL
                                                                        AND CRDUSR_STATUS = 'A'
                                                                        AND CD_ID = >>CD_ID
                                                                      GROUP BY ISS_ID,USR_ID
                                                                    ) CPD

                                                              UNION
                                                            
                                                            SELECT 'CARTÕES PENDENTES PARA IMPRESSÃO' AS DESCR, COUNT(1) AS CONTADOR 
                                                              FROM ( SELECT MAX(CI_ID) AS CI_ID, 
                                                                            ISS_ID AS ISS_ID   , 
                                                                            USR_ID AS USR_ID 
                                                                       FROM CARDSXUSERS
                                                                      WHERE USR_ID IN (SELECT USR_ID 
                                                                                         FROM RECHARGEINFO 
                                                                                        WHERE PRV_ID = >>PRV_ID 
                                                                                          AND RI_STATUS = 'A' )
                                                                        AND CRDUSR_STATUS = 'T'
                                                                        AND CD_ID = >>CD_ID
                                                                      GROUP BY ISS_ID,  USR_ID
                                                                    ) CPI

                                                              UNION
 
                                                            SELECT 'NOVOS FUNCIONÁRIOS CADASTRADOS' AS DESCR, COUNT(1) AS CONTADOR 
                                                              FROM RECHARGEINFO 
                                                             WHERE PRV_ID = >>PRV_ID 
                                                               AND ( USR_ID IS NULL OR(
                                                                                        (
                                                                                         SELECT COUNT(1) 
                                                                                           FROM CARDSXUSERS 
                                                                                          WHERE USR_ID = RECHARGEINFO.USR_ID 
                                                                                            AND CARDSXUSERS.CD_ID = >>CD_ID
                                                                                        ) 
                                                                                    = 0)
                                                                    )";
        /// <summary>
        /// The two arguments feed every marker in all three branches, and the returned table has
        /// one row per branch.
        /// </summary>
        public static DataTable ReturnCardStatusFromProvider(decimal pPRV_ID,decimal pCD_ID)
        {
            SelectCommand cmd = new SelectCommand(QUERY_RETURNSTATUSPROVIDER);
            // Each field name equals its marker text without the >> prefix. Each value is added
            // once, although both PRV_ID and CD_ID appear three times in the query.
            cmd.Fields.Add("PRV_ID", pPRV_ID);
            cmd.Fields.Add("CD_ID", pCD_ID);
            return cmd.ReturnData(DataBase.Instance.CreateDatabase());
        }
    }
}
