/*
 * Lists card-multiple records page by page, joined to their card and to any active hotlist entry.
 * GetList turns each missing filter into -1, which the query treats as matching all values, and
 * runs the query on the database of the given transaction. Results and error messages come back on
 * an OperationResult rather than as exceptions.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    public class CardMultipleDo
    {
        #region SQL
        /// <summary>
        /// The inner join to CARDS keeps only card-multiple rows that have a matching card. The
        /// left join to HOTLISTSINGLE counts only status A entries, and NVL yields HLR_ID -1 when
        /// there is none. Each filter pair passes when the column equals the parameter or the
        /// parameter is -1.
        /// </summary>
        private const string qListCardMultiple = @"SELECT FORMATCARD( CM.ISS_ID, CM.CD_ID ,CM.CRD_SNR ) AS CARD , 
                                                          CM.ISS_ID            , 
                                                          CM.CD_ID             , 
                                                          CM.CRD_SNR           , 
                                                          CM.CRDM_STATUS       , 
                                                          CM.CRDM_REGDATE      ,
                                                          NVL(HLS.HLR_ID,-1)   HLR_ID    
                                                     FROM CARDS CRD  
                                                    INNER JOIN CARDMULTIPLE CM 
                                                       ON CM.ISS_ID =  CRD.ISS_ID
                                                      AND CM.CD_ID = CRD.CD_ID 
                                                      AND CM.CRD_SNR = CRD.CRD_SNR
                                                     LEFT JOIN HOTLISTSINGLE HLS
                                                       ON HLS.ISS_ID =  CM.ISS_ID 
                                                      AND HLS.CD_ID = CM.CD_ID 
                                                      AND HLS.CRD_SNR = CM.CRD_SNR
                                                      AND HLS.HLS_STATUS = 'A'
                                                    WHERE (( CM.ISS_ID  = >>ISS_ID  OR >>ISS_ID  = -1 ) 
                                                      AND  ( CM.CD_ID   = >>CD_ID   OR >>CD_ID   = -1 ) 
                                                      AND  ( CM.CRD_SNR = >>CRD_SNR OR >>CRD_SNR = -1 ))
                                                    ORDER BY CM.ISS_ID , CM.CD_ID  , CM.CRD_SNR";

        #endregion SQL

        public OperationResult GetList(object pIssID,
                                       object pCdID,
                                       object pCrdSnr,
                                       Transaction pTransaction,
                                       int pPage,
                                       int pNumberOfRegister)
        {
            OperationResult result = new OperationResult();
            Data lDados = null;
            try
            {
                var lCommand = new SelectCommand(qListCardMultiple);
                // Null filters become -1. For example, pIssID 3 with the other two filters null
                // returns every card of issuer 3, ordered by issuer, card and serial.
                lCommand.Fields.Add("ISS_ID", pIssID == null ? -1 : pIssID);
                lCommand.Fields.Add("CD_ID", pCdID == null ? -1 : pCdID);
                lCommand.Fields.Add("CRD_SNR", pCrdSnr == null ? -1 : pCrdSnr);
                // Only the transaction's DataBase is used, and pPage and pNumberOfRegister are
                // handed to ReturnData for paging. A null pTransaction fails here and is reported
                // through the catch block.
                lDados = lCommand.ReturnData(pTransaction.DataBase, pPage, pNumberOfRegister);
                // When no data comes back, ReturnObject stays unset, so callers should check it
                // before use.
                if (lDados != null)
                    result.ReturnObject = lDados;
            }
            catch (Exception ex)
            {
                // The message and stack trace are recorded on the result instead of being
                // rethrown.
                result.AddErrorMessage("Unexpected Error - CardMultiple GetList: {0} - {1}", ex.Message, ex.StackTrace);
            }

            return result;
        }
    }
}
