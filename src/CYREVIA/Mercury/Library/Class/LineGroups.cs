using System;
using System.Collections.Generic;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Light id and description pair of a line group (LINEGROUPS), as linked to a card
    /// application in CARDSXAPPSXLINEGROUPS. CardApplication loads them beside its LineMaster list.
    /// </summary>
    [Serializable()]
    public sealed class LineGroups : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _LG_ID;
        private string _LG_DESC;

        public LineGroups(decimal pLG_ID, string pLG_DESC)
        {
            this.LG_ID = pLG_ID;
            this.LG_DESC = pLG_DESC;
        }

        public decimal LG_ID
        {
            get { return this._LG_ID; }
            set { this._LG_ID = value; }
        }

        public string LG_DESC
        {
            get { return this._LG_DESC; }
            set { this._LG_DESC = value; }
        }

        /// <summary>
        /// Lists the line groups linked to one card application with link status 'A' or 'T',
        /// leaving out links whose update status is 'C' (the same rule as LineMaster.List).
        /// </summary>
        public static CYREVIA.Mercury.Library.Interface.IObject[] List(decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pAPP_ID)
        {
            CYREVIA.Framework.DataBase.SelectCommand lSqlComm = new CYREVIA.Framework.DataBase.SelectCommand(
                @"SELECT LINEGROUPS.LG_ID, LINEGROUPS.LG_DESC
                    FROM CARDSXAPPSXLINEGROUPS
                    JOIN LINEGROUPS ON CARDSXAPPSXLINEGROUPS.LG_ID = LINEGROUPS.LG_ID
                   WHERE CARDSXAPPSXLINEGROUPS.USR_ID = >>USR_ID
                     AND CARDSXAPPSXLINEGROUPS.ISS_ID = >>ISS_ID
                     AND CARDSXAPPSXLINEGROUPS.CD_ID = >>CD_ID
                     AND CARDSXAPPSXLINEGROUPS.CRD_SNR = >>CRD_SNR
                     AND CARDSXAPPSXLINEGROUPS.APP_ID = >>APP_ID
                     AND CARDSXAPPSXLINEGROUPS.CRDAPPLG_STATUS IN ('A', 'T')
                     AND COALESCE(CARDSXAPPSXLINEGROUPS.CRDAPPLG_UPDATESTATUS, '0') <> 'C'");
            lSqlComm.Fields.Add("USR_ID", pUSR_ID);
            lSqlComm.Fields.Add("ISS_ID", pISS_ID);
            lSqlComm.Fields.Add("CD_ID", pCD_ID);
            lSqlComm.Fields.Add("CRD_SNR", pCRD_SNR);
            lSqlComm.Fields.Add("APP_ID", pAPP_ID);

            List<CYREVIA.Mercury.Library.Interface.IObject> lList = new List<CYREVIA.Mercury.Library.Interface.IObject>();
            foreach (DataRow lRow in lSqlComm.ReturnData(Library.DataBase.Instance.CreateDatabase()).Rows)
            {
                lList.Add(new LineGroups(Convert.ToDecimal(lRow["LG_ID"]), Convert.ToString(lRow["LG_DESC"])));
            }
            return lList.ToArray();
        }

        /// <summary>
        /// The line group of one id, as set on a card template application (LG_ID).
        /// </summary>
        public static CYREVIA.Mercury.Library.Interface.IObject[] List(decimal pLG_ID)
        {
            CYREVIA.Framework.DataBase.SelectCommand lSqlComm = new CYREVIA.Framework.DataBase.SelectCommand(
                "SELECT LINEGROUPS.LG_ID, LINEGROUPS.LG_DESC FROM LINEGROUPS WHERE LINEGROUPS.LG_ID = >>LG_ID");
            lSqlComm.Fields.Add("LG_ID", pLG_ID);

            List<CYREVIA.Mercury.Library.Interface.IObject> lList = new List<CYREVIA.Mercury.Library.Interface.IObject>();
            foreach (DataRow lRow in lSqlComm.ReturnData(Library.DataBase.Instance.CreateDatabase()).Rows)
            {
                lList.Add(new LineGroups(Convert.ToDecimal(lRow["LG_ID"]), Convert.ToString(lRow["LG_DESC"])));
            }
            return lList.ToArray();
        }
    }
}
