/*
 * Describes the TransportProviders table as shared static DataField objects, one per column,
 * together with its name, the query alias TP, a one-column key on TP_ID and a TableFields list.
 * Static initializers run in text order, so the two lists placed below every field capture
 * instances that are already filled. Thirteen columns have properties, but TableFields holds ten.
 * VST_ID, EPRF_ID and TP_ID_NAMEONCARD are reached only through their own properties.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Column layout of the TransportProviders table, aliased TP in queries.
    /// </summary>
    public static class TransportProvidersTd
    {

        public static string TableName
        {
            get { return "TransportProviders"; }
        }

        /// <summary>
        /// Only the alias string is returned. Pairing it with TableName in a query is left to the
        /// caller.
        /// </summary>
        public static string TableAlias
        {
            get { return "TP"; }
        }

        public static DataField _TP_ID { get { return gTP_ID; } }
        private static DataField gTP_ID = new DataField("TP_ID", DataFieldType.Int);

        public static DataField _TP_DESC { get { return gTP_DESC; } }
        private static DataField gTP_DESC = new DataField("TP_DESC", DataFieldType.String);

        public static DataField _TP_PERMIS { get { return gTP_PERMIS; } }
        private static DataField gTP_PERMIS = new DataField("TP_PERMIS", DataFieldType.Int);

        public static DataField _TP_ADDRESS { get { return gTP_ADDRESS; } }
        private static DataField gTP_ADDRESS = new DataField("TP_ADDRESS", DataFieldType.String);

        public static DataField _TP_NAMEONCARD { get { return gTP_NAMEONCARD; } }
        private static DataField gTP_NAMEONCARD = new DataField("TP_NAMEONCARD", DataFieldType.String);

        /// <summary>
        /// Held as a string, so any formatting and leading zeros are kept.
        /// </summary>
        public static DataField _TP_CNPJ { get { return gTP_CNPJ; } }
        private static DataField gTP_CNPJ = new DataField("TP_CNPJ", DataFieldType.String);

        public static DataField _TP_STATUS { get { return gTP_STATUS; } }
        private static DataField gTP_STATUS = new DataField("TP_STATUS", DataFieldType.String);

        public static DataField _VST_ID { get { return gVST_ID; } }
        /// <summary>
        /// VST_ID is declared between TP_STATUS and TP_REGDATE but is absent from TableFields, so
        /// that list goes from TP_STATUS straight to TP_REGDATE.
        /// </summary>
        private static DataField gVST_ID = new DataField("VST_ID", DataFieldType.Int);

        public static DataField _TP_REGDATE { get { return gTP_REGDATE; } }
        private static DataField gTP_REGDATE = new DataField("TP_REGDATE", DataFieldType.Date);

        public static DataField _TP_REGUSER { get { return gTP_REGUSER; } }
        private static DataField gTP_REGUSER = new DataField("TP_REGUSER", DataFieldType.String);

        public static DataField _PRV_ID { get { return gPRV_ID; } }
        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Int);

        public static DataField _EPRF_ID { get { return gEPRF_ID; } }
        private static DataField gEPRF_ID = new DataField("EPRF_ID", DataFieldType.Int);

        /// <summary>
        /// Integer column, separate from the TP_NAMEONCARD string.
        /// </summary>
        public static DataField _TP_ID_NAMEONCARD { get { return gTP_ID_NAMEONCARD; } }
        private static DataField gTP_ID_NAMEONCARD = new DataField("TP_ID_NAMEONCARD", DataFieldType.Int);
        
        /// <summary>
        /// This is a single-column key on TP_ID, which is also index 0 of TableFields.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
            {
                gTP_ID
            };

        /// <summary>
        /// Every call returns the same shared list, so an edit to it reaches all callers.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        /// <summary>
        /// Lists ten columns: TP_ID through PRV_ID as written. Code building statements from
        /// TableFields touches only these. It must stay below the field declarations.
        /// </summary>
        private static readonly List<DataField> gTableFields = new List<DataField>
            {
                gTP_ID,
                gTP_DESC,
                gTP_PERMIS,
                gTP_ADDRESS,
                gTP_NAMEONCARD,
                gTP_CNPJ,
                gTP_STATUS,
                gTP_REGDATE,
                gTP_REGUSER,
                gPRV_ID
            };

        /// <summary>
        /// Index 9, the last entry, is PRV_ID. To add a column to the list, declare its field above
        /// the list and append it after PRV_ID, so existing indexes stay the same.
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
    }
}
