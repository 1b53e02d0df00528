/*
 * Column metadata for WEEKDAYS. It holds six DataField definitions, a TableFields list, a
 * one-column key and the table name. It also supplies a table alias and a sequence name, which the
 * other definitions here do not. Unlike the mixed-case names of the other definitions here, the
 * table name is upper case. All members are read-only static properties backed by fields set once
 * at type load.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class WeekDaysTd
    {

        /// <summary>
        /// Every column name carries the WKD_ prefix, which is also the TableAlias value.
        /// </summary>
        private static DataField gWKD_ID              = new DataField("WKD_ID", DataFieldType.DecimalValue);
        private static DataField gWKD_NAME            = new DataField("WKD_NAME", DataFieldType.StringValue);
        private static DataField gWKD_ABBREVIATION    = new DataField("WKD_ABBREVIATION", DataFieldType.StringValue);
        private static DataField gWKD_STATUS          = new DataField("WKD_STATUS", DataFieldType.StringValue);
        private static DataField gWKD_REGDATE         = new DataField("WKD_REGDATE", DataFieldType.DateTimeValue);
        private static DataField gWKD_REGUSER         = new DataField("WKD_REGUSER", DataFieldType.StringValue);

        /// <summary>
        /// Holds all six columns in declaration order, built from the fields above.
        /// </summary>
        private static List<DataField> gTableFields =
            new List<DataField>()
            { gWKD_ID  ,
              gWKD_NAME,
              gWKD_ABBREVIATION,
              gWKD_STATUS,
              gWKD_REGDATE,
              gWKD_REGUSER };

        public static string TableName
        {
            get { return "WEEKDAYS"; }
        }

        /// <summary>
        /// A short alias for this table, for queries that qualify columns.
        /// </summary>
        public static string TableAlias
        {
            get { return "WKD"; }
        }

        /// <summary>
        /// Only the sequence's name is held here; this class generates no values from it.
        /// </summary>
        public static string SequenceName
        {
            get { return "SEQ_WEEKDAYS"; }
        }

        public static DataField _WKD_ID
        {
            get
            {
                return gWKD_ID;
            }
        }

        public static DataField _WKD_NAME
        {
            get
            {
                return gWKD_NAME;
            }
        }

        public static DataField _WKD_ABBREVIATION
        {
            get
            {
                return gWKD_ABBREVIATION;
            }
        }

        public static DataField _WKD_STATUS
        {
            get
            {
                return gWKD_STATUS;
            }
        }

        public static DataField _WKD_REGDATE
        {
            get
            {
                return gWKD_REGDATE;
            }
        }

        public static DataField _WKD_REGUSER
        {
            get
            {
                return gWKD_REGUSER;
            }
        }

        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        /// <summary>
        /// Chave
        /// </summary>
        private readonly static List<DataField> _PKFields =
            new List<DataField>() { gWKD_ID };
        /// <summary>
        /// The key list is declared below TableFields but still after gWKD_ID, so its single entry
        /// is set by the time the list is built.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

    }
}
