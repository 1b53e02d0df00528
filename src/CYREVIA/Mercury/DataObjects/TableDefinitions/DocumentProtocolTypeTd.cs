/*
 * Describes the DOCUMENTPROTOCOLTYPE table for code that works from table metadata. It holds the
 * table name, the alias DOCPT, one DataField per column, and a column list and a key list built
 * from those same field objects. Each field object is created once by a static initializer, and
 * every public accessor returns that same instance. So a field taken from TableFields, from
 * PKFields or from its named property is the same object.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The table name and alias are fixed strings returned on every read.
    /// </summary>
    public static class DocumentProtocolTypeTd
    {
        public static string TableName
        {
            get
            {
                return "DOCUMENTPROTOCOLTYPE";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "DOCPT";
            }
        }

        public static DataField _DOCPT_ID
        {
            get
            {
                return gDOCPT_ID;
            }
        }

        public static DataField _DOCPT_REGUSER
        {
            get
            {
                return gDOCPT_REGUSER;
            }
        }

        public static DataField _DOCPT_DESC
        {
            get
            {
                return gDOCPT_DESC;
            }
        }

        public static DataField _DOCPT_REGDATE
        {
            get
            {
                return gDOCPT_REGDATE;
            }
        }

        public static DataField _DOCPT_STATUS
        {
            get
            {
                return gDOCPT_STATUS;
            }
        }

        /// <summary>
        /// These field initializers must stay above gTableFields and _PKFields. Static initializers
        /// run top to bottom, so a list built before a field exists would hold null in that slot.
        /// </summary>
        private static DataField gDOCPT_ID = new DataField("DOCPT_ID", DataFieldType.Number); //Numeric
        private static DataField gDOCPT_REGUSER = new DataField("DOCPT_REGUSER", DataFieldType.String); //String
        private static DataField gDOCPT_DESC = new DataField("DOCPT_DESC", DataFieldType.String); //String
        private static DataField gDOCPT_REGDATE = new DataField("DOCPT_REGDATE", DataFieldType.Date); //Date
        private static DataField gDOCPT_STATUS = new DataField("DOCPT_STATUS", DataFieldType.String); //String

        /// <summary>
        /// Holds all five declared fields in declaration order, starting with DOCPT_ID. Iterating
        /// TableFields yields this order.
        /// </summary>
        private static List<DataField> gTableFields = 
            new List<DataField>() {
                gDOCPT_ID
                ,gDOCPT_REGUSER
                ,gDOCPT_DESC
                ,gDOCPT_REGDATE
                ,gDOCPT_STATUS
            };

        /// <summary>
        /// Returns the shared list itself, not a copy. An entry a caller adds or removes stays
        /// changed for every later caller.
        /// </summary>
        public static List<DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// The key is DOCPT_ID alone, the same object that is the first entry of gTableFields.
        /// </summary>
        private static readonly List<DataField> _PKFields
            = new List<DataField>() { gDOCPT_ID };

        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
        
    }
}
