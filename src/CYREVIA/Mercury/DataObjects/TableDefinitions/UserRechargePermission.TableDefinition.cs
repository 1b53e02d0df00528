/*
 * Defines the UserRechargePermission table: static DataField descriptors for its ten columns, a
 * Status enum of letter codes, the composite primary key USR_ID plus USRRP_SEQNBR, and TableFields
 * listing all ten columns in the order they are declared. Each row relates USR_ID to a second user
 * column, USR_ID_DEST, together with ISS_ID, APP_ID and a start and end date. All descriptors and
 * lists are created once by static initializers and shared by every caller.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class UserRechargePermissionTd
    {
        public static string TableName
        {
            get { return "UserRechargePermission"; }
        }   

        public static DataField _USR_ID { get { return gUSR_ID; } }
        private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Int);

        public static DataField _USRRP_SEQNBR { get { return gUSRRP_SEQNBR; } }
        private static DataField gUSRRP_SEQNBR = new DataField("USRRP_SEQNBR", DataFieldType.Int);

        public static DataField _USR_ID_DEST { get { return gUSR_ID_DEST; } }
        private static DataField gUSR_ID_DEST = new DataField("USR_ID_DEST", DataFieldType.Int);

        public static DataField _ISS_ID { get { return gISS_ID; } }
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Int);

        public static DataField _APP_ID { get { return gAPP_ID; } }
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Int);

        /// <summary>
        /// The start and end dates are both plain Date columns; no rule in this class ties one to
        /// the other.
        /// </summary>
        public static DataField _USRRP_STARTDATE { get { return gUSRRP_STARTDATE; } }
        private static DataField gUSRRP_STARTDATE = new DataField("USRRP_STARTDATE", DataFieldType.Date);

        public static DataField _USRRP_ENDDATE { get { return gUSRRP_ENDDATE; } }
        private static DataField gUSRRP_ENDDATE = new DataField("USRRP_ENDDATE", DataFieldType.Date);

        public static DataField _USRRP_STATUS { get { return gUSRRP_STATUS; } }
        private static DataField gUSRRP_STATUS = new DataField("USRRP_STATUS", DataFieldType.String);

        public static DataField _USRRP_REGDATE { get { return gUSRRP_REGDATE; } }
        private static DataField gUSRRP_REGDATE = new DataField("USRRP_REGDATE", DataFieldType.Date);

        public static DataField _USRRP_REGUSER { get { return gUSRRP_REGUSER; } }
        private static DataField gUSRRP_REGUSER = new DataField("USRRP_REGUSER", DataFieldType.String);

        /// <summary>
        /// Char-valued members: Waiting is 84 ('T'), Active is 65 ('A') and Inactive is 73 ('I').
        /// Cast to char to get the letter, since ToString() returns the member name.
        /// </summary>
        public enum Status
        {
            Waiting = 'T',
            Active = 'A',
            Inactive = 'I'
        }

        /// <summary>
        /// Like gTableFields below, this is initialized in text order and must stay after the
        /// descriptors it names. Both key parts are needed, because one USR_ID may own many
        /// permission rows, each with its own USRRP_SEQNBR.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
            {
                gUSR_ID,
                gUSRRP_SEQNBR
            };

        private static List<DataField> gTableFields = new List<DataField> {gUSR_ID,
                                                                           gUSRRP_SEQNBR,
                                                                           gUSR_ID_DEST,
                                                                           gISS_ID,
                                                                           gAPP_ID,
                                                                           gUSRRP_STARTDATE,
                                                                           gUSRRP_ENDDATE,
                                                                           gUSRRP_STATUS,
                                                                           gUSRRP_REGDATE,
                                                                           gUSRRP_REGUSER};

        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        /// <summary>
        /// Returns the shared list instance, so edits by a caller affect everyone.
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }


    }


}
