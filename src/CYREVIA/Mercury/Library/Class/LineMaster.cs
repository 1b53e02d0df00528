/*
 * Returns lists of LINEMT lines as LineMaster objects that hold only LM_ID and LM_DESCSHORT, built
 * by the base Object.List helper. The overloads differ in how lines are chosen: all active lines,
 * or those tied to a card application, a student, one id or a card template application. The SQL
 * is built as text, with the argument values written straight into it.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    public sealed class LineMaster : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _LM_ID;
        private string _LM_DESCSHORT;

        public LineMaster(decimal pLM_ID, string pLM_DESCSHORT)
        {
            this.LM_ID = pLM_ID;
            this.LM_DESCSHORT = pLM_DESCSHORT;
        }

        public decimal LM_ID
        {
            get { return this._LM_ID; }
            set { this._LM_ID = value; }
        }

        public string LM_DESCSHORT
        {
            get { return this._LM_DESCSHORT; }
            set { this._LM_DESCSHORT = value; }
        }

        /// <summary>
        /// Returns only active lines, sorted by short description.
        /// </summary>
        public static CYREVIA.Mercury.Library.Interface.IObject[] List()
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(LineMaster), "SELECT LM_ID,LM_DESCSHORT FROM LINEMT WHERE LM_STATUS = 'A' ORDER BY LM_DESCSHORT");
        }

        /// <summary>
        /// Returns the lines attached to one card application for a user. The link status must be
        /// 'A' or 'T', and the update status must be something other than 'C'.
        /// </summary>
        public static CYREVIA.Mercury.Library.Interface.IObject[] List(decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pAPP_ID)
        {

            String lSQL = @"
                            SELECT LINEMT.LM_ID,LINEMT.LM_DESCSHORT
                            FROM CARDSXAPPSXLINEMT
                                 JOIN LINEMT ON CARDSXAPPSXLINEMT.LM_ID = LINEMT.LM_ID
                            WHERE USR_ID = {0}
                            AND CARDSXAPPSXLINEMT.ISS_ID = {1}
                            AND CARDSXAPPSXLINEMT.CD_ID = {2}
                            AND CARDSXAPPSXLINEMT.CRD_SNR = {3}
                            AND CARDSXAPPSXLINEMT.APP_ID = {4}
                            AND CARDSXAPPSXLINEMT.CRDAPPLM_STATUS IN ('A', 'T')";

            // A null update status becomes 0 before the comparison, so links with no update status
            // stay in the list. NVL and ISNULL are the Oracle and SQL Server spellings of that
            // check.
            if (DataBase.Instance.CreateDatabase().DataBaseType == CYREVIA.Framework.DataBase.DataBaseType.Oracle)
            {
                lSQL += " AND NVL(CARDSXAPPSXLINEMT.CRDAPPLM_UPDATESTATUS, 0) <> 'C'";
            }
            else
            {
                 lSQL += " AND ISNULL(CARDSXAPPSXLINEMT.CRDAPPLM_UPDATESTATUS, 0) <> 'C'";
            }

            // Formatting runs after the clause is appended, filling {0} to {4} with the five ids
            // in parameter order.
            lSQL = string.Format(lSQL, pUSR_ID, pISS_ID, pCD_ID, pCRD_SNR, pAPP_ID);

            
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(LineMaster), lSQL);
        }

        public static CYREVIA.Mercury.Library.Interface.IObject[] List(decimal pSTU_ID)
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(LineMaster), "SELECT LINEMT.LM_ID, LINEMT.LM_DESCSHORT ", "FROM STUDENTSXLINEMT JOIN LINEMT ON STUDENTSXLINEMT.LM_ID = LINEMT.LM_ID ", "AND STULM_STATUS = 'A' ", "AND STU_ID = ", pSTU_ID);
        }

        /// <summary>
        /// Returns the LINEMT row with this id, whatever its LM_STATUS.
        /// </summary>
        public static CYREVIA.Mercury.Library.Interface.IObject[] List(decimal pLM_ID, bool pValid)
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(LineMaster), "SELECT LINEMT.LM_ID, LINEMT.LM_DESCSHORT ", "FROM LINEMT WHERE LM_ID = " + pLM_ID);
        }

        /// <summary>
        /// Returns the lines tied to a card template application, matched on the cte_id, iss_id and
        /// app_id columns.
        /// </summary>
        public static CYREVIA.Mercury.Library.Interface.IObject[] List(decimal pCTE_ID, decimal pISS_ID, decimal pAPP_ID)
        {
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(LineMaster), "SELECT LINEMT.LM_ID, LINEMT.LM_DESCSHORT FROM LINEMT INNER JOIN CARDTEMPLATESXAPPLICATIONS ON CARDTEMPLATESXAPPLICATIONS.LM_ID = LINEMT.LM_ID ", "WHERE CARDTEMPLATESXAPPLICATIONS.cte_id = " + pCTE_ID + " and CARDTEMPLATESXAPPLICATIONS.iss_id = " + pISS_ID + " and CARDTEMPLATESXAPPLICATIONS.app_id = " + pAPP_ID);
        }
    }
}
