/*
 * Holds the column definitions of the ScheduleTimeLimits table: a numeric STL_ID key plus
 * description, status, registration date and registration user columns, each exposed through a
 * read-only property. Besides these per-column properties, it offers only the table name and the
 * key list.
 */
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que representa os campos da tabela ScheduleTimeLimits
    /// </summary>
    public static class ScheduleTimeLimitsTd
    {
        #region Campos

        /// <summary>
        /// TpsxScheduleTimeLimitsTd declares a Number column of this same name.
        /// </summary>
        private static DataField gSTL_ID = new DataField("STL_ID", DataFieldType.Number);
        private static DataField gSTL_DESC = new DataField("STL_DESC", DataFieldType.Varchar);
        private static DataField gSTL_STATUS = new DataField("STL_STATUS", DataFieldType.Varchar);
        private static DataField gSTL_REGDATE = new DataField("STL_REGDATE", DataFieldType.Date);
        private static DataField gSTL_REGUSER = new DataField("STL_REGUSER", DataFieldType.Varchar);

        /// <summary>
        /// Key of one column, STL_ID; PKFields returns this same list instance on every call.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() { gSTL_ID };

        #endregion

        #region Propriedades

        public static string TableName { get { return "ScheduleTimeLimits"; } }

        //Public field names
        public static DataField _STL_ID { get { return gSTL_ID; } }
        public static DataField _STL_DESC { get { return gSTL_DESC; } }
        public static DataField _STL_STATUS { get { return gSTL_STATUS; } }
        public static DataField _STL_REGDATE { get { return gSTL_REGDATE; } }
        public static DataField _STL_REGUSER { get { return gSTL_REGUSER; } }

        public static List<DataField> PKFields { get { return _PKFields; } }

        #endregion
    }
}
