/*
 * Holds the two columns of the TpsAction table, a numeric TPSA_ID key and a TPSA_DESC text column,
 * with read-only properties for them, the table name and the key list.
 */
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Classe que representa os campos da tabela TpsAction.
    /// </summary>
    public static class TpsActionTd
    {
        #region Campos

        private static DataField gTPSA_ID = new DataField("TPSA_ID", DataFieldType.Number);
        private static DataField gTPSA_DESC = new DataField("TPSA_DESC", DataFieldType.Varchar);

        /// <summary>
        /// TPSA_ID is also one of the three key columns in ScheduledHoursxTpsActionTd.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() { gTPSA_ID };

        #endregion

        #region Propriedades


        public static string TableName { get { return "TpsAction"; } }

        //Public field names
        public static DataField _TPSA_ID { get { return gTPSA_ID; } }
        public static DataField _TPSA_DESC { get { return gTPSA_DESC; } }

        public static List<DataField> PKFields { get { return _PKFields; } }

        #endregion
    }
}
