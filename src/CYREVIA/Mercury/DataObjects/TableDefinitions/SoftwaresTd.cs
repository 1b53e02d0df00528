/*
 * Describes the Softwares table as eight static DataField objects, returned through read-only
 * properties together with the table name and a name matching the SF_ID key column. Its full
 * column set comes from a method rather than a cached list.
 */
using CYREVIA.Framework.DataBase;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class SoftwaresTd
    {
        #region Private Members

        //Campos da tabela.
        private static DataField gSF_ID = new DataField("SF_ID", DataFieldType.Number);
        private static DataField gSFT_ID = new DataField("SFT_ID", DataFieldType.Number);
        private static DataField gSF_COD = new DataField("SF_COD", DataFieldType.Varchar);
        private static DataField gSF_DESC = new DataField("SF_DESC", DataFieldType.Varchar);
        private static DataField gSF_PATH = new DataField("SF_PATH", DataFieldType.Varchar);
        private static DataField gSF_STATUS = new DataField("SF_STATUS", DataFieldType.Varchar);
        private static DataField gSF_REGDATE = new DataField("SF_REGDATE", DataFieldType.Date);
        private static DataField gSF_REGUSER = new DataField("SF_REGUSER", DataFieldType.Varchar);

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns "SF_ID", the same text as the key column name.
        /// </summary>
        public static string SequenceName { get { return "SF_ID"; } }
        public static string TableName { get { return "Softwares"; } }

        //Public field names
        public static DataField _SF_ID { get { return gSF_ID; } }
        public static DataField _SFT_ID { get { return gSFT_ID; } }
        public static DataField _SF_COD { get { return gSF_COD; } }
        public static DataField _SF_DESC { get { return gSF_DESC; } }
        public static DataField _SF_PATH { get { return gSF_PATH; } }
        public static DataField _SF_STATUS { get { return gSF_STATUS; } }
        public static DataField _SF_REGDATE { get { return gSF_REGDATE; } }
        public static DataField _SF_REGUSER { get { return gSF_REGUSER; } }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds a fresh list on each call, so callers may add to or reorder their copy without
        /// affecting others; the list is new, but its DataField entries are the shared static
        /// objects. Order follows the declarations: index 0 is SF_ID and index 7 is SF_REGUSER.
        /// </summary>
        public static List<DataField> ReturnTableFieldCollection()
        {
            return new List<DataField>() { gSF_ID, gSFT_ID, gSF_COD, gSF_DESC, gSF_PATH, gSF_STATUS, gSF_REGDATE, gSF_REGUSER };
        }

        #endregion
    }
}
