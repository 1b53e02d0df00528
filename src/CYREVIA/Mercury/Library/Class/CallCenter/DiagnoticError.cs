/*
 * Returns, as a DataTable, the uses of one user's cards whose error code is zero but whose
 * internal error code is set and non-zero, each with its validator message text, newest first.
 */
using System;
using System.Linq;

using CYREVIA.Framework.DataBase;
using System.Data;

namespace CYREVIA.Mercury.Library.Class.CallCenter
{
    /// <summary>
    /// Classe DiagnoticError
    /// </summary>
    public class DiagnoticError
    {
        /// <summary>
        /// Cards are matched to the user on the three-column key iss_id, cd_id, crd_snr, and the
        /// inner join drops any use whose internal code has no validatormessages row.
        /// </summary>
        private const string QUERYDIAGNOSTICERROR = @"select cu.iss_id, cu.cd_id, cu.crd_snr ,cu.cu_datetime ,vm.msg_desc from cardusage cu
join cardsxusers ca
on cu.iss_id = ca.iss_id
and cu.cd_id = ca.cd_id
and cu.crd_snr = ca.crd_snr
join validatormessages vm on cu.cu_interrorcode = vm.msg_id
where ca.usr_id =  >>USR_ID
and cu.cu_errorcode = 0
and cu.cu_interrorcode is not null and cu.cu_interrorcode <> 0 order by cu.cu_datetime desc";

        /// <summary>
        /// Retorna os erros não diagnosticados referente as ultimas utilizações de um cliente
        /// </summary>
        public static DataTable GetDiagnoticError(Decimal pUSR_ID)
        {
            SelectCommand Cmd;
            Cmd = new SelectCommand(QUERYDIAGNOSTICERROR);
            Cmd.Fields.Add("USR_ID", pUSR_ID, ItemType.Number);

            return Cmd.ReturnData(DataBase.Instance.CreateDatabase());
        }
    }
}
