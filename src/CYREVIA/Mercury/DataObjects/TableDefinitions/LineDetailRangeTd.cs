/*
 * Describes the LINEDETAILRANGE table. It holds the table name, the alias LDRNG, six DataField
 * objects, and a key list and a column list. The column list holds five of the six fields;
 * FL_UPDONLYSTATUS is exposed as a property but not listed. The key list is LDRNG_ID alone and is
 * declared ahead of the column list, and both come after the field initializers they read.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class LineDetailRangeTd
    {
        public static string TableName
        {
            get
            {
                return "LINEDETAILRANGE";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "LDRNG";
            }
        }
        public static DataField _LDRNG_ID
        {
            get
            {
                return gLDRNG_ID;
            }
        }

        public static DataField _LDRNG_DESC
        {
            get
            {
                return gLDRNG_DESC;
            }
        }

        public static DataField _LDRNG_STATUS
        {
            get
            {
                return gLDRNG_STATUS;
            }
        }

        public static DataField _LDRNG_REGDATE
        {
            get
            {
                return gLDRNG_REGDATE;
            }
        }

        public static DataField _LDRNG_REGUSER
        {
            get
            {
                return gLDRNG_REGUSER;
            }
        }

        /// <summary>
        /// FL_UPDONLYSTATUS has its own DataField here, separate from the same-named fields in the
        /// other definitions, and it is not in gTableFields.
        /// </summary>
        public static DataField _FL_UPDONLYSTATUS
        {
            get
            {
                return gFL_UPDONLYSTATUS;
            }
        }

        private static DataField gLDRNG_ID = new DataField("LDRNG_ID", DataFieldType.Number); //Numeric
        private static DataField gLDRNG_DESC = new DataField("LDRNG_DESC", DataFieldType.String); //String
        private static DataField gLDRNG_STATUS = new DataField("LDRNG_STATUS", DataFieldType.String); //String
        private static DataField gLDRNG_REGDATE = new DataField("LDRNG_REGDATE", DataFieldType.Date); //Date
        private static DataField gLDRNG_REGUSER = new DataField("LDRNG_REGUSER", DataFieldType.String); //String
        /// <summary>
        /// The field initializers must come before _PKFields and gTableFields. A list initialised
        /// earlier would hold null for any field not yet created.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number); //Number

        private static readonly List<DataField> _PKFields
            = new List<DataField>() { gLDRNG_ID };

        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }

        /// <summary>
        /// This order is the order seen when iterating TableFields, with LDRNG_REGDATE before
        /// LDRNG_REGUSER.
        /// </summary>
        private static List<DataField> gTableFields = 
            new List<DataField>() {
                gLDRNG_ID,
                gLDRNG_DESC,
                gLDRNG_STATUS,
                gLDRNG_REGDATE,
                gLDRNG_REGUSER
            };

        /// <summary>
        /// Returns the same shared instance on every read; no copy is made.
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
