/*
 * Holds the SECURITYGROUPSXUSERS table description: the name, the alias GXU and two DataFields,
 * GXU_SGID and GXU_USERID, which make up both the full column list and the key.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class SecurityGroupsXUsersTd
    {
        public static string TableName
        {
            get
            {
                return "SECURITYGROUPSXUSERS";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "GXU";
            }
        }

        private static DataField gGXU_SGID = new DataField("GXU_SGID", DataFieldType.sftValue);
        private static DataField gGXU_USERID = new DataField("GXU_USERID", DataFieldType.sftValue);


        public static DataField _GXU_SGID
        {
            get
            {
                return gGXU_SGID;
            }
        }
        public static DataField _GXU_USERID
        {
            get
            {
                return gGXU_USERID;
            }
        }

        /// <summary>
        /// Same two entries as _PKFields but a separate List, so changing one list leaves the other
        /// as it was.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
        {
            gGXU_SGID,
            gGXU_USERID,
        };

        /// <summary>
        /// Every column is a key column, so a row is identified only by the pair. For example,
        /// group 3 with user 7 is a different row from group 3 with user 8.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gGXU_SGID,
            gGXU_USERID,
        };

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
