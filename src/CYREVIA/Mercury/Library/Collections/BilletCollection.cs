/*
 * Builds the SQL text for scheduled payments and passes it to the base constructor along with the
 * Billet type, the Page argument and the count argument. The count goes ahead of Page, the reverse
 * of the constructor's own parameter order. The filtered overload LEFT JOINs each payment to its
 * recharge order, so payments without an order still appear with empty order columns. Its GROUP BY
 * with max(ROM_SEQNBR) folds several sequence numbers of one order into a single row. Filter sits
 * right after WHERE 1=1 and must be empty or start with AND. Both queries list the highest SP_NN
 * first.
 */
using System;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// 
    /// Classe que representa a lista de boletos
    /// 
    /// </summary>
    /// <history>
    /// criado em: 08/12/2006 16:44:24
    /// </history>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class BilletCollection : CollectionBase
    {
        /// <summary>
        /// Cosntrutor da Classe
        /// </summary>
        /// <param name="Page">Página</param>
        /// <param name="NumberofPages">Número de páginas</param>
        /// <param name="Filter">Filtros passados em string</param>
        /// <history>
        /// criado em: 09/09/2008
        /// </history>
        public BilletCollection(int Page, int NumberofPages, string Filter)
            : base(typeof(CYREVIA.Mercury.Library.Class.Billet), NumberofPages, Page, "SELECT distinct BK_ID,\r\n       CED_ID,\r\n       RECHARGEORDERMT.PRV_ID,\r\n       RECHARGEORDERMT.ROM_TRANID,\r\n       SP_DTVCTO,\r\n       SP_DTPROCESS,\r\n       SP_NN,\r\n       SP_VALUE,\r\n       SP_DTPAYMENT,\r\n       max(RECHARGEORDERMT.ROM_SEQNBR) ROM_SEQNBR, \r\n       SP_VALORBOLETO,  \r\n       RECHARGEORDERMT.ROM_RECEIPTNBR\r\n\t\t\t  FROM SCHEDULEDPAYMENTS\r\n              LEFT JOIN RECHARGEORDERMT ON SCHEDULEDPAYMENTS.SP_ROMTRANID = RECHARGEORDERMT.ROM_TRANID \r\n              AND SCHEDULEDPAYMENTS.PRV_ID = RECHARGEORDERMT.PRV_ID \r\n              \r\n              WHERE 1=1 \r\n              " + Filter + "\r\n              group by BK_ID,\r\n       CED_ID,\r\n       RECHARGEORDERMT.PRV_ID,\r\n       RECHARGEORDERMT.ROM_TRANID,\r\n       SP_DTVCTO,\r\n       SP_DTPROCESS,\r\n       SP_NN,\r\n       SP_VALUE,\r\n       SP_DTPAYMENT,\r\n       SP_VALORBOLETO,  \r\n       RECHARGEORDERMT.ROM_RECEIPTNBR  ORDER BY SP_NN DESC"
              )
        { }

        /// <summary>
        /// The decimals enter the text through string concatenation; for example, prv_id 7 and
        /// sp_type 2 give WHERE PRV_ID = 7 AND SP_TYPE = 2. Unlike the filtered overload, this one
        /// also selects SP_ID and reads no recharge order columns.
        /// </summary>
        public BilletCollection(int Page, int NumberofPages, decimal prv_id, decimal sp_type)
            : base(typeof(CYREVIA.Mercury.Library.Class.Billet), NumberofPages, Page, "SELECT SP_ID,BK_ID,CED_ID,PRV_ID,SP_DTVCTO,SP_DTPROCESS,SP_NN,SP_VALUE,SP_DTPAYMENT, SP_VALORBOLETO" +
                "\r\n              FROM SCHEDULEDPAYMENTS WHERE PRV_ID = " + prv_id + " AND SP_TYPE = " + sp_type + " ORDER BY SP_NN DESC"
                )
        { }
    }
}
