/*
 * Describes the SecurityUsersGroups table as a static set of DataField descriptors, each built
 * once from a column name and a DataFieldType when the class is first used. Each descriptor sits
 * in a private static field, and a matching read-only property hands it out unchanged, so all
 * callers share the same instances. TableFields gathers six of the ten descriptors and leaves the
 * four SO_ and SGD_ ones out. No alias or primary-key list is declared here.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.DataObjectsTd
{
    public static class UserGroupTd
    {
        public static String TableName
        {
            get
            {
                return "SecurityUsersGroups";
            }
        }

        /// <summary>
        /// Static initializers run in textual order, so this descriptor and the others below are
        /// assigned before gTableFields further down is built from them.
        /// </summary>
        private static DataField gSG_GROUPID = new DataField("SG_GROUPID", DataFieldType.Number);
        public static DataField _SG_GROUPID
        {
            get
            {
                return gSG_GROUPID;
            }
        }

        private static DataField gSG_DESC = new DataField("SG_DESC", DataFieldType.String);
        public static DataField _SG_DESC
        {
            get
            {
                return gSG_DESC;
            }
        }

        private static DataField gSG_STATUS = new DataField("SG_STATUS", DataFieldType.String);
        public static DataField _SG_STATUS
        {
            get
            {
                return gSG_STATUS;
            }
        }

        private static DataField gSG_REGDATE = new DataField("SG_REGDATE", DataFieldType.Date);
        public static DataField _SG_REGDATE
        {
            get
            {
                return gSG_REGDATE;
            }
        }

        private static DataField gSG_REGUSER = new DataField("SG_REGUSER", DataFieldType.String);
        public static DataField _SG_REGUSER
        {
            get
            {
                return gSG_REGUSER;
            }
        }

        private static DataField gSO_CLASS = new DataField("SO_CLASS", DataFieldType.String);
        public static DataField _SO_CLASS
        {
            get
            {
                return gSO_CLASS;
            }
        }

        /// <summary>
        /// Its name lacks the SG_ prefix, yet it is the sixth entry in TableFields. The SO_ and
        /// SGD_ descriptors around it are not in that list.
        /// </summary>
        private static DataField gP_TOTAL_COUNT = new DataField("P_TOTAL_COUNT", DataFieldType.Number);
        public static DataField _P_TOTAL_COUNT
        {
            get
            {
                return gP_TOTAL_COUNT;
            }
        }

        /// <summary>
        /// Reachable only through _SGD_PERMISSION, because it is not placed in TableFields. The
        /// same holds for SO_CLASS, SO_OBJECTID and SO_PARENT.
        /// </summary>
        private static DataField gSGD_PERMISSION = new DataField("SGD_PERMISSION", DataFieldType.String);
        public static DataField _SGD_PERMISSION
        {
            get
            {
                return gSGD_PERMISSION;
            }
        }

        private static DataField gSO_OBJECTID = new DataField("SO_OBJECTID", DataFieldType.Number);
        public static DataField _SO_OBJECTID
        {
            get
            {
                return gSO_OBJECTID;
            }
        }

        private static DataField gSO_PARENT = new DataField("SO_PARENT", DataFieldType.Number);
        public static DataField _SO_PARENT
        {
            get
            {
                return gSO_PARENT;
            }
        }



        /// <summary>
        /// Must stay below every field it names. If it were moved above them, its initializer would
        /// read those fields while they were still null, and the list would hold null entries.
        /// Order is group id, description, status, registration date, registration user, total
        /// count.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
            gSG_GROUPID, gSG_DESC, gSG_STATUS, gSG_REGDATE, gSG_REGUSER, gP_TOTAL_COUNT };
        /// <summary>
        /// Returns the shared list itself rather than a copy, so an Add or Remove made through it
        /// by any caller is seen by every later caller.
        /// </summary>
        public static List<DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }
    }
}
