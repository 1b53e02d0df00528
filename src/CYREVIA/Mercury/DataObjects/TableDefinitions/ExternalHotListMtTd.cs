/*
 * Describes the EXTERNALHOTLISTMT table's columns as shared DataField descriptors and carries two
 * fixed SQL texts for it. The descriptors are built once by static initializers and returned by
 * the getters. The query getters return constant strings with no parameters, so callers can run
 * them as they are.
 */
using System;
using CYREVIA.Framework.DataBase;

#region CYREVIA
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ExternalHotListMtTd
    {	
        public static string TableName { get { return "EXTERNALHOTLISTMT"; } }

        public static DataField _EHLMT_ID { get { return gEHLMT_ID; } }

        public static DataField _EHLMT_FILENAME { get { return gEHLMT_FILENAME; } }

        public static DataField _EHLMT_ORIGSEQNBR { get { return gEHLMT_ORIGSEQNBR; } }

        public static DataField _EHLMT_QTY { get { return gEHLMT_QTY; } }

        public static DataField _EHLMT_STATUS { get { return gEHLMT_STATUS; } }

        public static DataField _EHLMT_REGDATE { get { return gEHLMT_REGDATE; } }

        public static DataField _EHLMT_REGUSER { get { return gEHLMT_REGUSER; } }

        private static DataField gEHLMT_ID = new DataField("EHLMT_ID", DataFieldType.Integer);
        private static DataField gEHLMT_FILENAME = new DataField("EHLMT_FILENAME", DataFieldType.String);
        private static DataField gEHLMT_ORIGSEQNBR = new DataField("EHLMT_ORIGSEQNBR", DataFieldType.Integer);
        private static DataField gEHLMT_QTY = new DataField("EHLMT_QTY", DataFieldType.Integer);
        private static DataField gEHLMT_STATUS = new DataField("EHLMT_STATUS", DataFieldType.String);
        private static DataField gEHLMT_REGDATE = new DataField("EHLMT_REGDATE", DataFieldType.DateTime);
        private static DataField gEHLMT_REGUSER = new DataField("EHLMT_REGUSER", DataFieldType.String);
        /// <summary>
        /// Returns every column of every row. Because it uses SELECT *, the column set follows the
        /// table itself rather than the descriptors above.
        /// </summary>
        public static string qExternalHotlistMtList { get { return @" SELECT * FROM ExternalHotlistmt "; } }
        /// <summary>
        /// Returns one row whose only column is aliased EHLMT_ID and holds the highest id. On an
        /// empty table MAX yields NULL, so the caller gets one row with a null value rather than no
        /// row.
        /// </summary>
        public static string qExternalHotListMtMaxEhlmtId { get { return @" SELECT MAX(EHLMT_ID) EHLMT_ID FROM ExternalHotlistmt "; } }
    }
}
#endregion
