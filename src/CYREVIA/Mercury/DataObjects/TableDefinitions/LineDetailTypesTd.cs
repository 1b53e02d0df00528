/*
 * Describes the LINEDETAILTYPES table. It holds the table name, the alias LDT, six DataField
 * objects, and a key list and a column list over them. The key column is LDT_CODE, a Number field,
 * rather than an _ID column. Every declared field appears in gTableFields in declaration order.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class LineDetailTypesTd
    {
        public static string TableName
        {
            get
            {
                return "LINEDETAILTYPES";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "LDT";
            }
        }

        public static DataField _LDT_CODE
        {
            get
            {
                return gLDT_CODE;
            }
        }

        public static DataField _LDT_DESC
        {
            get
            {
                return gLDT_DESC;
            }
        }

        public static DataField _LDT_BINVALUE
        {
            get
            {
                return gLDT_BINVALUE;
            }
        }

        public static DataField _LDT_STATUS
        {
            get
            {
                return gLDT_STATUS;
            }
        }

        public static DataField _LDT_REGDATE
        {
            get
            {
                return gLDT_REGDATE;
            }
        }

        public static DataField _LDT_REGUSER
        {
            get
            {
                return gLDT_REGUSER;
            }
        }

        /// <summary>
        /// LDT_CODE is both the first column and the only key column. Like the other fields, it
        /// must stay declared above the lists that reference it.
        /// </summary>
        private static DataField gLDT_CODE = new DataField("LDT_CODE", DataFieldType.Number); //Numeric
        private static DataField gLDT_DESC = new DataField("LDT_DESC", DataFieldType.String); //String
        private static DataField gLDT_BINVALUE = new DataField("LDT_BINVALUE", DataFieldType.Number); //Numeric
        private static DataField gLDT_STATUS = new DataField("LDT_STATUS", DataFieldType.String); //String
        private static DataField gLDT_REGDATE = new DataField("LDT_REGDATE", DataFieldType.Date); //Date
        private static DataField gLDT_REGUSER = new DataField("LDT_REGUSER", DataFieldType.String); //String

        /// <summary>
        /// The key is LDT_CODE only. It is built before gTableFields, which is fine because both
        /// lists follow the field initializers.
        /// </summary>
        private static readonly List<DataField> _PKFields
            = new List<DataField>() { gLDT_CODE };

        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }

        /// <summary>
        /// Holds all six fields in declaration order, starting with the key.
        /// </summary>
        private static List<DataField> gTableFields = 
            new List<DataField>() {
                gLDT_CODE
                ,gLDT_DESC
                ,gLDT_BINVALUE
                ,gLDT_STATUS
                ,gLDT_REGDATE
                ,gLDT_REGUSER
            };

        /// <summary>
        /// Returns the shared list itself, not a copy.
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
