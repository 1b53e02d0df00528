/*
 * Defines the columns of the ScheduledHoursxTpsAction table, which pairs SHO_ID with TPSA_ID, as
 * static DataField objects exposed through read-only properties. Its primary-key list is
 * composite, so any caller reading PKFields gets three columns rather than one.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ScheduledHoursxTpsActionTd
    {
        #region Private Variables

        private static DataField gSHO_ID = new DataField("SHO_ID", DataFieldType.Number);
        private static DataField gTPSA_ID = new DataField("TPSA_ID", DataFieldType.Number);
        /// <summary>
        /// The sequence column carries the TPSASHO_ prefix, while the other non-key columns use
        /// TPSSHO_. Each name is passed verbatim to DataField.
        /// </summary>
        private static DataField gTPSASHO_SEQNBR = new DataField("TPSASHO_SEQNBR", DataFieldType.Number);
        private static DataField gTPSSHO_QTYMAX = new DataField("TPSSHO_QTYMAX", DataFieldType.Number);
        private static DataField gTPSSHO_STATUS = new DataField("TPSSHO_STATUS", DataFieldType.Varchar);
        private static DataField gTPSSHO_REGDATE = new DataField("TPSSHO_REGDATE", DataFieldType.Date);
        private static DataField gTPSSHO_REGUSER = new DataField("TPSSHO_REGUSER", DataFieldType.Varchar);

        /// <summary>
        /// Key order is SHO_ID, TPSA_ID, TPSASHO_SEQNBR. As listed, a row is identified by all
        /// three values together; for example, SHO_ID 5 with TPSA_ID 2 may appear once for each
        /// TPSASHO_SEQNBR.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() { gSHO_ID, gTPSA_ID, gTPSASHO_SEQNBR };

        #endregion

        #region Public Properties

        public static string TableName { get { return "ScheduledHoursxTpsAction"; } }

        //Public field names
        public static DataField _SHO_ID { get { return gSHO_ID; } }
        public static DataField _TPSA_ID { get { return gTPSA_ID; } }
        public static DataField _TPSASHO_SEQNBR { get { return gTPSASHO_SEQNBR; } }
        public static DataField _TPSSHO_QTYMAX { get { return gTPSSHO_QTYMAX; } }
        public static DataField _TPSSHO_STATUS { get { return gTPSSHO_STATUS; } }
        public static DataField _TPSSHO_REGDATE { get { return gTPSSHO_REGDATE; } }
        public static DataField _TPSSHO_REGUSER { get { return gTPSSHO_REGUSER; } }

        public static List<DataField> PKFields { get { return _PKFields; } }

        #endregion
    }
}
