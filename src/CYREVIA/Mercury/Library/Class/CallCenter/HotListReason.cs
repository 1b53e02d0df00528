/*
 * Reads the hot-list history of every card linked to one user. Each row holds the reason
 * description, the card key, the hot-list, detection, reactivation and registration dates, and the
 * registering user, with the newest hot-list date first. The work is a single query, run through
 * the framework's SelectCommand against a database created from DataBase.Instance.
 */
using System;

using CYREVIA.Framework.DataBase;
using System.Data;

namespace CYREVIA.Mercury.Library.Class.CallCenter
{
    /// <summary>
    /// Classe HotListReason
    /// </summary>
    public class HotListReason
    {
        /// <summary>
        /// Because both joins are inner, history rows are left out when their card is not linked to
        /// this user in cardsxusers or their reason id has no hotlistreason row. A card linked to
        /// the user more than once would repeat its rows.
        /// </summary>
        private const string QUERYHOTLISTREASON = @" SELECT HLR.HLR_DESC AS HLR_DESC,
                                                            CRDUSR.ISS_ID,
                                                            CRDUSR.CD_ID,
                                                            CRDUSR.CRD_SNR,
                                                            HLSH.HLSH_DATE AS HLSH_DATE,
                                                            HLSH.HLSH_DETECTDATE AS HLSH_DETECTDATE, 
                                                            HLSH.HLSH_REACTIVATIONDATE AS HLSH_REACTIVATIONDATE,
                                                            HLSH.HLSH_REGDATE,
                                                            HLSH.HLSH_REGUSER 
                                                       FROM HOTLISTSINGLEHISTORY HLSH
                                                       JOIN CARDSXUSERS CRDUSR 
                                                         ON CRDUSR.ISS_ID = HLSH.ISS_ID 
                                                        AND CRDUSR.CD_ID = HLSH.CD_ID 
                                                        AND CRDUSR.CRD_SNR = HLSH.CRD_SNR
                                                       JOIN HOTLISTREASON HLR 
                                                         ON HLR.HLR_ID = HLSH.HLR_ID                                           
                                                      WHERE CRDUSR.USR_ID = >>USR_ID
                                                      ORDER BY HLSH.HLSH_DATE DESC"; 

        /// <summary>
        /// Retorna o histórico de bloqueios (lista negra) dos passes de um cliente
        /// </summary>
        public static DataTable GetHotListReason(Decimal pUSR_ID)
        {
            SelectCommand Cmd;
            Cmd = new SelectCommand(QUERYHOTLISTREASON);
            // The user id is registered as a number under the name USR_ID, matching the >>USR_ID
            // marker in the query text.
            Cmd.Fields.Add("USR_ID", pUSR_ID, ItemType.Number);

            return Cmd.ReturnData(DataBase.Instance.CreateDatabase());
        }
    }
}
