/*
 * Describes the UserExportBatch table: its name, the USREB_ID sequence, and four columns exposed
 * as shared DataField objects through read-only properties.
 */
using System;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class UserExportBatchTd
    {
        #region Table Info
        public static string TableName { get { return "UserExportBatch"; } }
        public static string SequenceName { get { return "USREB_ID"; } }
        #endregion

        #region UserExport fields

        /// <summary>
        /// USREB_ID is also declared in UserExportTd, as a separate object.
        /// </summary>
        private static readonly DataField gUSREB_ID = new DataField("USREB_ID");
        private static readonly DataField gUSREB_DATE = new DataField("USREB_DATE", DataFieldType.DateTime);
        /// <summary>
        /// Only USREB_DATE gets an explicit DataFieldType; USREB_REGQTY and USREB_FILENAME, like
        /// the key, use the one-argument constructor's default.
        /// </summary>
        private static readonly DataField gUSREB_REGQTY = new DataField("USREB_REGQTY"); 
        private static readonly DataField gUSREB_FILENAME = new DataField("USREB_FILENAME");

        #endregion

        #region TablesProperties

        public static DataField _USREB_ID { get { return UserExportBatchTd.gUSREB_ID; } }
        public static DataField _USREB_DATE{ get { return UserExportBatchTd.gUSREB_DATE; } }
        public static DataField _USREB_REGQTY { get { return UserExportBatchTd.gUSREB_REGQTY; } }
        public static DataField _USREB_FILENAME{ get { return UserExportBatchTd.gUSREB_FILENAME; } } 

        #endregion
    }
}
