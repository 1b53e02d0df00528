using System.Linq;
using CYREVIA.Framework.DataBase;
using System.Data;

namespace CYREVIA.Mercury.Library.Class.CallCenter
{
    /// <summary>
    /// Descrição resumida de Pos
    /// </summary>
   public class Pos
    {
        /// <summary>
        /// Keeps sales whose transaction type is 1 or 2, or has no type, across all cards linked to
        /// the customer, newest first.
        /// </summary>
        private const string QUERYPOS = @"select a.iss_id, a.cd_id, a.crd_snr, a.ptd_amount, a.ptd_regdate, a.ptd_status, c.ptt_id from pos_trandt a 
join cardsxusers b 
on a.cd_id = b.cd_id
and a.iss_id = b.iss_id
and a.crd_snr = b.crd_snr
join pos_tranmt c on a.ptm_trannbr = c.ptm_trannbr
and a.pd_code = c.pd_code
and (c.ptt_id in (1,2) or c.ptt_id is null)
where b.usr_id = >>USR_ID
order by a.ptd_regdate desc";

        /// <summary>
        /// Retorna a última utilização do passe em vendas de postos
        /// </summary>
        /// <param name="pUSR_ID">USR_ID do cliente</param>
        /// <returns>Datatable com os dados</returns>     
        public static DataTable LastPosSales(decimal pUSR_ID)
        {
            SelectCommand Cmd;
            Cmd = new SelectCommand(QUERYPOS);
            Cmd.Fields.Add("USR_ID", pUSR_ID, ItemType.Number);

            return Cmd.ReturnData(DataBase.Instance.CreateDatabase());
        }

    }
}
