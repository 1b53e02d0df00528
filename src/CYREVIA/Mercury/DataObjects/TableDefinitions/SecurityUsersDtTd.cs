/*
 * Holds the SECURITYUSERSDT table description: the name, the alias SUD, six column DataFields, the
 * full column list and a two-column key of SU_ID and SO_OBJECTID. The key fields are declared
 * first, and both lists hold the same DataField instances, built once at static initialization.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class SecurityUsersDtTd
    {
        public static string TableName
        {
            get
            {
                return "SECURITYUSERSDT";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "SUD";
            }
        }

        private static DataField gSU_ID = new DataField("SU_ID", DataFieldType.sftValue);
        private static DataField gSO_OBJECTID = new DataField("SO_OBJECTID", DataFieldType.sftValue);
        private static DataField gSUD_REGUSER = new DataField("SUD_REGUSER", DataFieldType.sftString);
        private static DataField gSUD_STATUS = new DataField("SUD_STATUS", DataFieldType.sftString);
        private static DataField gSUD_REGDATE = new DataField("SUD_REGDATE", DataFieldType.sftDateTime);
        /// <summary>
        /// SUD_PERMISSION is tagged sftString, not sftValue.
        /// </summary>
        private static DataField gSUD_PERMISSION = new DataField("SUD_PERMISSION", DataFieldType.sftString);


        public static DataField _SU_ID
        {
            get
            {
                return gSU_ID;
            }
        }
        public static DataField _SO_OBJECTID
        {
            get
            {
                return gSO_OBJECTID;
            }
        }
        public static DataField _SUD_REGUSER
        {
            get
            {
                return gSUD_REGUSER;
            }
        }
        public static DataField _SUD_STATUS
        {
            get
            {
                return gSUD_STATUS;
            }
        }
        public static DataField _SUD_REGDATE
        {
            get
            {
                return gSUD_REGDATE;
            }
        }
        public static DataField _SUD_PERMISSION
        {
            get
            {
                return gSUD_PERMISSION;
            }
        }

        /// <summary>
        /// Six columns in declaration order, with the two key columns at the head.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
        {
            gSU_ID,
            gSO_OBJECTID,
            gSUD_REGUSER,
            gSUD_STATUS,
            gSUD_REGDATE,
            gSUD_PERMISSION,
        };

        /// <summary>
        /// Composite key in the order SU_ID, then SO_OBJECTID; a row is picked only by both. For
        /// example, SU_ID 4 with SO_OBJECTID 10 and SU_ID 4 with SO_OBJECTID 11 are different rows.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gSU_ID,
            gSO_OBJECTID,
        };

        /// <summary>
        /// Returns the stored list itself, not a copy.
        /// </summary>
        public static List <DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
    }
}
