/*
 * Describes the LINEDETAILFREQUENCYTYPES table. It holds the table name, the alias LDFT, five
 * DataField objects, and a column list and a key list over them. All five fields are in
 * gTableFields in declaration order, and the key is LDFT_ID alone. This class creates its own
 * LDFT_ID object, separate from the one in LineDetailFrequencyTd.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    using System.Collections.Generic;

    public static class LineDetailFrequencyTypesTd
    {
        public static string TableName
        {
            get
            {
                return "LINEDETAILFREQUENCYTYPES";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "LDFT";
            }
        }

        public static DataField _LDFT_ID
        {
            get
            {
                return gLDFT_ID;
            }
        }

        public static DataField _LDFT_DESC
        {
            get
            {
                return gLDFT_DESC;
            }
        }

        public static DataField _LDFT_STATUS
        {
            get
            {
                return gLDFT_STATUS;
            }
        }

        public static DataField _LDFT_REGUSER
        {
            get
            {
                return gLDFT_REGUSER;
            }
        }

        public static DataField _LDFT_REGDATE
        {
            get
            {
                return gLDFT_REGDATE;
            }
        }

        /// <summary>
        /// These initializers must stay above gTableFields and _PKFields, because static
        /// initializers run in textual order.
        /// </summary>
        private static DataField gLDFT_ID = new DataField("LDFT_ID", DataFieldType.Number); //Numeric
        private static DataField gLDFT_DESC = new DataField("LDFT_DESC", DataFieldType.String); //String
        private static DataField gLDFT_STATUS = new DataField("LDFT_STATUS", DataFieldType.String); //String
        private static DataField gLDFT_REGUSER = new DataField("LDFT_REGUSER", DataFieldType.String); //String
        private static DataField gLDFT_REGDATE = new DataField("LDFT_REGDATE", DataFieldType.Date); //Date

        /// <summary>
        /// Every property above has its field here, so TableFields covers the full declared column
        /// set.
        /// </summary>
        private static List<DataField> gTableFields = 
            new List<DataField>() { 
                gLDFT_ID
                ,gLDFT_DESC
                ,gLDFT_STATUS
                ,gLDFT_REGUSER
                ,gLDFT_REGDATE
            };

        /// <summary>
        /// Returns the shared list, not a copy, so a caller's changes affect every later reader.
        /// </summary>
        public static List<DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// The single-column key reuses the gLDFT_ID instance that heads gTableFields.
        /// </summary>
        private static readonly List<DataField> _PKFields
            = new List<DataField>() { gLDFT_ID };

        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
    }
}
