/*
 * Describes the RECHARGERESTRICTIONGROUPS table for query building: its name, its alias, one typed
 * DataField per column, the column list used for full-column queries, and the key columns. All
 * state is static, so every caller shares the same field objects and the same two lists, and
 * nothing needs to be initialised or called in any order.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Static definition of the RECHARGERESTRICTIONGROUPS table.
    /// </summary>
    public static class RechargeRestrictionGroupsTd
    {
        public static string TableName
        {
            get
            {
                return "RECHARGERESTRICTIONGROUPS";
            }
        }

        public static string TableAlias
        {
            get
            {
                // The alias matches the RRG_ prefix of the column names, but the two are separate
                // literals and nothing here ties them together.
                return "RRG";
            }
        }

        /// <summary>
        /// Exposed through its property but not listed in TableFields, so full-column selects and
        /// inserts leave it out.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.sftValue);
        /// <summary>
        /// RRG_ID is the numeric key column and RRG_REGDATE the only date-time column; description,
        /// status and user are strings, so values bound to them need the matching type.
        /// </summary>
        private static DataField gRRG_ID = new DataField("RRG_ID", DataFieldType.sftValue);
        private static DataField gRRG_REGDATE = new DataField("RRG_REGDATE", DataFieldType.sftDateTime);
        private static DataField gRRG_DESC = new DataField("RRG_DESC", DataFieldType.sftString);
        private static DataField gRRG_STATUS = new DataField("RRG_STATUS", DataFieldType.sftString);
        private static DataField gRRG_REGUSER = new DataField("RRG_REGUSER", DataFieldType.sftString);


        /// <summary>
        /// Each getter below returns the static field created above rather than building a new
        /// DataField.
        /// </summary>
        public static DataField _FL_UPDONLYSTATUS
        {
            get
            {
                return gFL_UPDONLYSTATUS;
            }
        }
        public static DataField _RRG_ID
        {
            get
            {
                return gRRG_ID;
            }
        }
        public static DataField _RRG_REGDATE
        {
            get
            {
                return gRRG_REGDATE;
            }
        }
        public static DataField _RRG_DESC
        {
            get
            {
                return gRRG_DESC;
            }
        }
        public static DataField _RRG_STATUS
        {
            get
            {
                return gRRG_STATUS;
            }
        }
        public static DataField _RRG_REGUSER
        {
            get
            {
                return gRRG_REGUSER;
            }
        }

        /// <summary>
        /// Five real columns; FL_UPDONLYSTATUS is not included.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
        {
            gRRG_ID,
            gRRG_REGDATE,
            gRRG_DESC,
            gRRG_STATUS,
            gRRG_REGUSER,
        };

        /// <summary>
        /// Single-column key on RRG_ID.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gRRG_ID,
        };

        /// <summary>
        /// Shared list instance returned without a copy.
        /// </summary>
        public static List <DataField> TableFields
        {
            get
            {
                // gTableFields is not readonly, so unlike _PKFields the field itself could also be
                // reassigned inside this class.
                return gTableFields;
            }
        }

        /// <summary>
        /// readonly on _PKFields only stops the field being reassigned; the returned list can still
        /// be changed by callers.
        /// </summary>
        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
    }
}
