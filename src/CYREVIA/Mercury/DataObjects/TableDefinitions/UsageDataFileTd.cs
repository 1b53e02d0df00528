/*
 * Describes the USAGEDATAFILE table, under the alias UDF, as fifteen static DataField column
 * descriptors. Each descriptor is created once and returned unchanged by a matching property. Only
 * the table name, the alias and these fifteen descriptors are exposed. The date-typed columns come
 * in groups, such as the file date with separate start and end descriptors and the receive date
 * with its own start and end descriptors. Each of these is an independent column name with its own
 * property.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Holds no lists, so it has no dependence on the order of its static initializers.
    /// </summary>
    public static class UsageDataFileTd
    {
        #region "Class vars"

        /// <summary>
        /// Both getters return the same literal on every call.
        /// </summary>
        public static string TableName { get { return "USAGEDATAFILE"; } }
        public static string TableAlias { get { return "UDF"; } }


        /// <summary>
        /// The type argument fixes how each column is classified: five are Date, four are String
        /// and six are Number.
        /// </summary>
        static DataField gUDF_FILEDATE = new DataField("UDF_FILEDATE", DataFieldType.Date);
        static DataField gUDF_RECEIVEDATE = new DataField("UDF_RECEIVEDATE", DataFieldType.Date);
        /// <summary>
        /// UDF_FILEDATE_START and UDF_FILEDATE_END are distinct column names, each typed Date like
        /// UDF_FILEDATE. Changing one does not affect the others.
        /// </summary>
        static DataField gUDF_FILEDATE_START = new DataField("UDF_FILEDATE_START", DataFieldType.Date);
        static DataField gUDF_FILEDATE_END = new DataField("UDF_FILEDATE_END", DataFieldType.Date);
        static DataField gUDF_STATUS = new DataField("UDF_STATUS", DataFieldType.String);
        static DataField gUDF_FILENAME = new DataField("UDF_FILENAME", DataFieldType.String);
        static DataField gDV_ID = new DataField("DV_ID", DataFieldType.Number);
        static DataField gTP_ID = new DataField("TP_ID", DataFieldType.Number);
        static DataField gDP_ID = new DataField("DP_ID", DataFieldType.Number);
        static DataField gVEH_ID = new DataField("VEH_ID", DataFieldType.Number);
        /// <summary>
        /// UDF_FILESIZE is typed Number, not String.
        /// </summary>
        static DataField gUDF_FILESIZE = new DataField("UDF_FILESIZE", DataFieldType.Number);
        static DataField gDVT_ID = new DataField("DVT_ID", DataFieldType.Number);
        static DataField gUDF_ERRORTYPE = new DataField("UDF_ERRORTYPE", DataFieldType.String);
        /// <summary>
        /// The receive-date start and end columns repeat the same pattern as the file-date pair
        /// above.
        /// </summary>
        static DataField gUDF_RECEIVEDATE_START = new DataField("UDF_RECEIVEDATE_START", DataFieldType.Date);
        static DataField gUDF_RECEIVEDATE_END = new DataField("UDF_RECEIVEDATE_END", DataFieldType.Date);
        #endregion

        #region "Public Properties"

        /// <summary>
        /// Each property returns the one stored instance, so repeated reads compare equal by
        /// reference.
        /// </summary>
        public static DataField _UDF_FILEDATE { get { return gUDF_FILEDATE; } }
        public static DataField _UDF_RECEIVEDATE { get { return gUDF_RECEIVEDATE; } }
        public static DataField _UDF_FILEDATE_START { get { return gUDF_FILEDATE_START; } }
        public static DataField _UDF_FILEDATE_END { get { return gUDF_FILEDATE_END; } }
        public static DataField _UDF_STATUS { get { return gUDF_STATUS; } }
        public static DataField _UDF_FILENAME { get { return gUDF_FILENAME; } }
        public static DataField _DV_ID { get { return gDV_ID; } }
        public static DataField _TP_ID { get { return gTP_ID; } }
        public static DataField _DP_ID { get { return gDP_ID; } }
        public static DataField _VEH_ID { get { return gVEH_ID; } }
        public static DataField _UDF_FILESIZE { get { return gUDF_FILESIZE; } }
        public static DataField _DVT_ID { get { return gDVT_ID; } }
        public static DataField _UDF_ERRORTYPE { get { return gUDF_ERRORTYPE; } }
        public static DataField _UDF_RECEIVEDATE_START { get { return gUDF_RECEIVEDATE_START; } }
        public static DataField _UDF_RECEIVEDATE_END { get { return gUDF_RECEIVEDATE_END; } }
        #endregion
    }
}
