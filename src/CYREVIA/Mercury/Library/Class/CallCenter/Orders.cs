/*
 * Reads a user's recent recharge orders for the call center. LastOrders picks one of two fixed
 * queries depending on the HIDEDEFAULTPROVIDER system parameter. It binds the user id to the
 * USR_ID marker, runs the query on a newly created database and returns the whole result table.
 * The two queries differ only in one extra provider filter, so callers get the same columns either
 * way; only the providers that appear change.
 */
namespace CYREVIA.Mercury.Library.Class.CallCenter
{
    using DataBase;
    using Framework.DataBase;
    using System.Data;
    using DataBase = CYREVIA.Mercury.Library.DataBase;

    /// <summary>
    /// Classe da tabela RechargeOrderDt
    /// </summary>
    public class Orders
    {
        #region SQL Commands

        /// <summary>
        /// Each row joins a recharge order detail to its master on transaction id, sequence number
        /// and provider. Only masters with record status 'A' and order status Q, P or R are kept.
        /// CARDSXUSERS links the detail's card (issuer, card design, serial) to the user, and
        /// PROVIDERS adds the provider description. ROM_REGDATE is selected twice, as ROM_DATE and
        /// as ROM_MEMODATE, so both columns always hold the same value. Rows come out with the
        /// highest receipt number first.
        /// </summary>
        private const string QUERYRECHARGEORDERDT = @"SELECT   B.ROM_RECEIPTNBR,
                                                               D.PRV_ID,
                                                               D.PRV_DESC,
                                                               C.ISS_ID,
                                                               C.CD_ID,
                                                               C.CRD_SNR,
                                                               A.ROD_STATUS,
                                                               B.ROM_REGDATE AS ROM_DATE,
                                                               B.ROM_EXPDATE,
                                                               A.ROD_AMOUNT,
                                                               B.ROM_REGDATE AS ROM_MEMODATE
                                                        FROM   RECHARGEORDERDT A
                                                               JOIN RECHARGEORDERMT B
                                                                 ON A.ROM_TRANID = B.ROM_TRANID
                                                                    AND A.ROM_SEQNBR = B.ROM_SEQNBR
                                                                    AND A.PRV_ID = B.PRV_ID
                                                                    AND B.ROM_RECSTAT = 'A'
                                                                    AND B.ROM_STATUS IN ( 'Q', 'P', 'R' )
                                                               JOIN CARDSXUSERS C
                                                                 ON A.CD_ID = C.CD_ID
                                                                    AND A.ISS_ID = C.ISS_ID
                                                                    AND A.CRD_SNR = C.CRD_SNR
                                                               JOIN PROVIDERS D
                                                                 ON A.PRV_ID = D.PRV_ID
                                                        WHERE  C.USR_ID = >> USR_ID
                                                        ORDER  BY B.ROM_RECEIPTNBR DESC ";
        /// <summary>
        /// This is the same select as QUERYRECHARGEORDERDT plus one condition that drops rows whose
        /// provider id is 99999. Any change to the joins or columns must be made in both constants,
        /// or the two modes of LastOrders will return different shapes.
        /// </summary>
        private const string QUERYRECHARGEORDERDTWITHPARAM = @"SELECT  B.ROM_RECEIPTNBR,
                                                                       D.PRV_ID,
                                                                       D.PRV_DESC,
                                                                       C.ISS_ID,
                                                                       C.CD_ID,
                                                                       C.CRD_SNR,
                                                                       A.ROD_STATUS,
                                                                       B.ROM_REGDATE AS ROM_DATE,
                                                                       B.ROM_EXPDATE,
                                                                       A.ROD_AMOUNT,
                                                                       B.ROM_REGDATE AS ROM_MEMODATE
                                                                FROM   RECHARGEORDERDT A
                                                                       JOIN RECHARGEORDERMT B
                                                                         ON A.ROM_TRANID = B.ROM_TRANID
                                                                            AND A.ROM_SEQNBR = B.ROM_SEQNBR
                                                                            AND A.PRV_ID = B.PRV_ID
                                                                            AND B.ROM_RECSTAT = 'A'
                                                                            AND B.ROM_STATUS IN ( 'Q', 'P', 'R' )
                                                                       JOIN CARDSXUSERS C
                                                                         ON A.CD_ID = C.CD_ID
                                                                            AND A.ISS_ID = C.ISS_ID
                                                                            AND A.CRD_SNR = C.CRD_SNR
                                                                       JOIN PROVIDERS D
                                                                         ON A.PRV_ID = D.PRV_ID
                                                                WHERE  C.USR_ID = >> USR_ID
                                                                  AND D.PRV_ID != 99999  
                                                                ORDER  BY B.ROM_RECEIPTNBR DESC ";
        #endregion

        /// <summary>
        /// Busca os últimos pedidos de crédito do usuário
        /// </summary>
        /// <param name="pUSR_ID">Id do usuário</param>
        public static DataTable LastOrders(decimal pUSR_ID)
        {
            SelectCommand sel;

            // When the parameter is true, the query that leaves out provider 99999 is used;
            // otherwise orders from every matching provider are listed.
            if (SystemParameters.HIDEDEFAULTPROVIDER) 
                sel = new SelectCommand(QUERYRECHARGEORDERDTWITHPARAM);
            else
                sel = new SelectCommand(QUERYRECHARGEORDERDT);

            // Fills the USR_ID marker in the query text, binding the decimal id as an integer
            // item.
            sel.Fields.Add("USR_ID", pUSR_ID, ItemType.Integer);

            // No paging or row limit is applied, so every qualifying order of the user comes back
            // in one table.
            return sel.ReturnData(DataBase.Instance.CreateDatabase());
        }

    }  // End of class

}  // End of namespace
