/*
 * Describes the VALIDATORSYS table, alias VST, as static DataField columns plus a column list and
 * a key list built from them. One extra field, FL_UPDONLYSTATUS, is declared and exposed like a
 * column but left out of both lists. Code that walks TableFields therefore never meets it and must
 * ask for it by name. All objects are created once by static initializers and shared.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ValidatorSysTd
    {
        public static string TableName
        {
            get { return "VALIDATORSYS"; }
        }

        public static string TableAlias
        {
            get { return "VST"; }
        }

        /// <summary>
        /// Exposed only through _FL_UPDONLYSTATUS; it appears in neither TableFields nor PKFields.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Numeric);
        private static DataField gVST_ID = new DataField("VST_ID", DataFieldType.Numeric);
        private static DataField gVST_REGDATE = new DataField("VST_REGDATE", DataFieldType.Date);
        private static DataField gVST_SECTOR = new DataField("VST_SECTOR", DataFieldType.Numeric);
        private static DataField gVST_MOREINF = new DataField("VST_MOREINF", DataFieldType.Varchar);
        private static DataField gVST_SLOT = new DataField("VST_SLOT", DataFieldType.Numeric);
        private static DataField gVST_STATUS = new DataField("VST_STATUS", DataFieldType.Varchar);
        private static DataField gVST_REGUSER = new DataField("VST_REGUSER", DataFieldType.Varchar);
        private static DataField gVST_SECTYPE = new DataField("VST_SECTYPE", DataFieldType.Numeric);
        /// <summary>
        /// ISS_ID is Numeric and KT_CODE is Varchar; both are ordinary entries in TableFields, not
        /// key columns.
        /// </summary>
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Numeric);
        private static DataField gKT_CODE = new DataField("KT_CODE", DataFieldType.Varchar);
        private static DataField gVST_PRIORITY = new DataField("VST_PRIORITY", DataFieldType.Numeric);
        private static DataField gVST_DESC = new DataField("VST_DESC", DataFieldType.Varchar);

        /// <summary>
        /// Holds twelve entries, which is the thirteen declared fields minus FL_UPDONLYSTATUS, in
        /// declaration order. Static initializers run top to bottom, so this list must stay below
        /// every field it names or it would pick up nulls.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
        {
            gVST_ID,
            gVST_REGDATE,
            gVST_SECTOR,
            gVST_MOREINF,
            gVST_SLOT,
            gVST_STATUS,
            gVST_REGUSER,
            gVST_SECTYPE,
            gISS_ID,
            gKT_CODE,
            gVST_PRIORITY,
            gVST_DESC
        };

        /// <summary>
        /// VST_ID is the single key column, and it is the same object as the first TableFields
        /// entry.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gVST_ID
        };

        /// <summary>
        /// The only accessor for this field, since neither list carries it.
        /// </summary>
        public static DataField _FL_UPDONLYSTATUS
        {
            get { return gFL_UPDONLYSTATUS; }
        }
        public static DataField _VST_ID
        {
            get { return gVST_ID; }
        }
        public static DataField _VST_REGDATE
        {
            get { return gVST_REGDATE; }
        }
        public static DataField _VST_SECTOR
        {
            get { return gVST_SECTOR; }
        }
        public static DataField _VST_MOREINF
        {
            get { return gVST_MOREINF; }
        }
        public static DataField _VST_SLOT
        {
            get { return gVST_SLOT; }
        }
        public static DataField _VST_STATUS
        {
            get { return gVST_STATUS; }
        }
        public static DataField _VST_REGUSER
        {
            get { return gVST_REGUSER; }
        }
        public static DataField _VST_SECTYPE
        {
            get { return gVST_SECTYPE; }
        }
        public static DataField _ISS_ID
        {
            get { return gISS_ID; }
        }
        public static DataField _KT_CODE
        {
            get { return gKT_CODE; }
        }
        public static DataField _VST_PRIORITY
        {
            get { return gVST_PRIORITY; }
        }
        public static DataField _VST_DESC
        {
            get { return gVST_DESC; }
        }

        /// <summary>
        /// Returns the shared list instance; any change a caller makes to it is seen by all other
        /// callers.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

    }
}
