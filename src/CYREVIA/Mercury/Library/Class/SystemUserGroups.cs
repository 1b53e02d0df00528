/*
 * Maps rows of SYSTEMUSERGROUPS into objects and lists the groups linked to one system user. List
 * runs a parameterized select over the group and link tables. It then builds one SystemUserGroups
 * per result row through the constructor. The constructor converts each column into its typed
 * property and also hands the raw values to BuildRow for the base object's Row. Results come back
 * as an IObject array ordered by group description.
 */
using System;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// System user group, a row of SYSTEMUSERGROUPS as SystemUserGroupsCollection lists it.
    /// </summary>
    [Serializable]
    public sealed class SystemUserGroups : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// The column order of this select is the order List reads by index into the constructor,
        /// so adding or moving a column means changing both.
        /// </summary>
        private const string QUERYLISTBYUSER = @"SELECT SUG.SUG_ID, SUG.SUG_DESC, SUG.SUG_STATUS, SUG.SUG_REGDATE, SUG.SUG_REGUSER
                                                   FROM SYSTEMUSERGROUPS SUG
                                                   INNER JOIN SYSTEMUSERSXSYSUSERGROUPS SUSG ON SUSG.SUG_ID = SUG.SUG_ID
                                                  WHERE SUSG.SU_ID = >>SU_ID
                                                    AND SUSG.SUSUG_STATUS = 'A'
                                                  ORDER BY SUG.SUG_DESC";

        private decimal _SUG_ID;
        private string _SUG_DESC;
        private string _SUG_STATUS;
        private System.DateTime _SUG_REGDATE;
        private string _SUG_REGUSER;

        /// <summary>
        /// Values in the order of the collection's SELECT columns.
        /// </summary>
        public SystemUserGroups(object pSug_id, object pSug_desc, object pSug_status, object pSug_regdate, object pSug_reguser)
        {
            // A DBNull id or registration date makes Convert.ToDecimal or Convert.ToDateTime
            // throw, while the three string columns become empty strings.
            this.SUG_ID = Convert.ToDecimal(pSug_id);
            this.SUG_DESC = Convert.ToString(pSug_desc);
            this.SUG_STATUS = Convert.ToString(pSug_status);
            this.SUG_REGDATE = Convert.ToDateTime(pSug_regdate);
            this.SUG_REGUSER = Convert.ToString(pSug_reguser);

            // The raw column values go to BuildRow, not the converted properties, so Row keeps the
            // values exactly as the database returned them.
            this.BuildRow(this.Row, new object[] { pSug_id, pSug_desc, pSug_status, pSug_regdate, pSug_reguser });
        }

        /// <summary>
        /// The groups a system user belongs to: its active rows of SYSTEMUSERSXSYSUSERGROUPS
        /// (a group is taken from a user by setting SUSUG_STATUS, not by deleting the row).
        /// </summary>
        public static IObject[] List(decimal pSU_ID)
        {
            SelectCommand xSelectComm = new SelectCommand(QUERYLISTBYUSER);
            xSelectComm.Fields.Add("SU_ID", pSU_ID);

            // When the user has no active links the table is empty and List returns a zero-length
            // array rather than null.
            DataTable dt = xSelectComm.ReturnData(DataBase.Instance.CreateDatabase());

            IObject[] result = new IObject[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                object[] row = dt.Rows[i].ItemArray;
                // The indexes 0 to 4 are SUG_ID, SUG_DESC, SUG_STATUS, SUG_REGDATE and
                // SUG_REGUSER, in the query's column order.
                result[i] = new SystemUserGroups(row[0], row[1], row[2], row[3], row[4]);
            }
            return result;
        }

        public decimal SUG_ID
        {
            get { return this._SUG_ID; }
            set { this._SUG_ID = value; }
        }

        public string SUG_DESC
        {
            get { return this._SUG_DESC; }
            set { this._SUG_DESC = value; }
        }

        public string SUG_STATUS
        {
            get { return this._SUG_STATUS; }
            set { this._SUG_STATUS = value; }
        }

        public System.DateTime SUG_REGDATE
        {
            get { return this._SUG_REGDATE; }
            set { this._SUG_REGDATE = value; }
        }

        public string SUG_REGUSER
        {
            get { return this._SUG_REGUSER; }
            set { this._SUG_REGUSER = value; }
        }
    }
}
