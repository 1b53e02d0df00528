/*
 * Lists the active lines linked to a student user, with the latest price entry of each line
 * detail. It also adds the reload quota of the period that falls a given number of months from
 * today.
 */
namespace CYREVIA.Mercury.Library.Class.CallCenter
{
    using DataBase;
    using Framework.DataBase;
    using System.Data;
    using DataBase = CYREVIA.Mercury.Library.DataBase;

    public class StudentLine
    {
        #region SQL Commands
        /// <summary>
        /// quota_mult is a scalar subquery. It picks the reload period whose start–end range
        /// contains today shifted by MONTH months, for the price's application, and yields null
        /// when no period matches. For example, MONTH 0 uses today and MONTH 1 uses the same day
        /// next month. The lp_date subquery keeps only the most recent price per sequence number
        /// and line detail.
        /// </summary>
        private const string QUERYSTUDENTLINE = @"select c.lm_descshort, c.lm_desc, e.lp_sct1_ida,
            (
            select rpd.rpd_maxamount from reloadperiodmt rpm
            join reloadperioddt rpd on rpd.rpm_year = rpm.rpm_year and rpd.rpm_period = rpm.rpm_period
            where add_months(current_date,>>MONTH)  between rpm.rpm_start and rpm.rpm_end
            and rpd.app_id = e.app_id
            ) as quota_mult
             from studentsxlinemt a join students b on a.stu_id = b.stu_id
            join linemt c on a.lm_id = c.lm_id
            join linedetails d on c.lm_id = d.lm_id
            join lineprices e on d.ld_id = e.ld_id
            and e.lp_date = (select max(lp_date) from lineprices where lineprices.lp_seqnbr = e.lp_seqnbr and lineprices.ld_id = e.ld_id)
            where b.usr_id = >>USR_ID
            and e.app_id = (select  f.app_id from studenttypes f where f.stutp_id = b.stutp_id)
            and c.lm_status = 'A'
            and d.ld_status = 'A'
            and e.lp_status = 'A'
            and a.stulm_status = 'A'";
        #endregion

        public static DataTable GetStudentLines(decimal pUSR_ID, int pMonth)
        {
            SelectCommand sel = new SelectCommand(QUERYSTUDENTLINE);
            sel.Fields.Add("USR_ID", pUSR_ID, ItemType.Integer);
            sel.Fields.Add("MONTH", pMonth, ItemType.Integer);
            return sel.ReturnData(DataBase.Instance.CreateDatabase());
        }
    }
}
