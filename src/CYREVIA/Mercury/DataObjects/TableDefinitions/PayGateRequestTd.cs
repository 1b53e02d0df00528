/*
 * Describes the PayGateRequest table. It holds the table name, four DataField objects, and a key
 * list and a column list over them. The table name is written in mixed case, unlike the upper-case
 * names in the other definitions. PKFields sits above the field it returns, which is harmless
 * because a property body runs only after the static initializers. The initializers themselves
 * still depend on textual order, so gPGR_ID must stay above _PKFields.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    using System.Collections.Generic;

    public static class PayGateRequestTd
    {
        public static string TableName
        {
            get
            {
                return "PayGateRequest";
            }
        }

        public static DataField _PGR_ID
        {
            get
            {
                return gPGR_ID;
            }
        }

        public static DataField _OD_ID
        {
            get
            {
                return gOD_ID;
            }
        }

        public static DataField _PGR_PAYGATEORDERID
        {
            get
            {
                return gPGR_PAYGATEORDERID;
            }
        }

        public static DataField _PGR_DATE
        {
            get
            {
                return gPGR_DATE;
            }
        }

        /// <summary>
        /// Returns the shared one-entry key list, not a copy.
        /// </summary>
        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }

        /// <summary>
        /// All four field initializers must precede _PKFields and gTableFields.
        /// </summary>
        private static DataField gPGR_ID = new DataField("PGR_ID", DataFieldType.Number); //Numeric
        private static DataField gOD_ID = new DataField("OD_ID", DataFieldType.Number); //Numeric
        private static DataField gPGR_PAYGATEORDERID = new DataField("PGR_PAYGATEORDERID", DataFieldType.Number); //Numeric
        private static DataField gPGR_DATE = new DataField("PGR_DATE", DataFieldType.Date); //Date

        /// <summary>
        /// The key is PGR_ID only, the same instance as the first entry of gTableFields.
        /// </summary>
        private static readonly List<DataField> _PKFields
            = new List<DataField>() { gPGR_ID };

        /// <summary>
        /// The four entries are in declaration order, starting with the key.
        /// </summary>
        private static List<DataField> gTableFields =
             new List<DataField>() {
                gPGR_ID
                ,gOD_ID
                ,gPGR_PAYGATEORDERID
                ,gPGR_DATE
             };

        /// <summary>
        /// Returns the shared list itself.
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
