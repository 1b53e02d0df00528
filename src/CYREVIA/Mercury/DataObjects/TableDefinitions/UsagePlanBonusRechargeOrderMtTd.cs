/*
 * Describes one database table as static metadata: its name, its sequence name, five integer
 * columns held as shared DataField instances, the ordered column list and the primary-key list.
 * Callers read these properties to build queries, and each property returns the same static
 * object, so changes made to a returned list are seen by every caller.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class UsagePlanBonusRechargeOrderMtTd
    {
        #region Table Definition

        #region Table Name
        public static string TableName
        {
            get { return "UsagePlanBonusRechOrderMt"; }
        }
        #endregion

        #region Table Sequence
        public static string SequenceName
        {
            // The sequence name is the same as the primary-key column name, UPCROM_ID.
            get { return "UPCROM_ID"; }
        }
        #endregion

        #region Table Fields
        /// <summary>
        /// All five columns are integer-typed, with the type passed as a byte-cast DataFieldType.
        /// </summary>
        private static DataField gUPCROM_ID = new DataField("UPCROM_ID", (byte) DataFieldType.Integer);
        private static DataField gUPCMT_ID = new DataField("UPCMT_ID", (byte) DataFieldType.Integer);
        private static DataField gROM_TRANID = new DataField("ROM_TRANID", (byte) DataFieldType.Integer);
        private static DataField gPRV_ID = new DataField("PRV_ID", (byte) DataFieldType.Integer);
        private static DataField gROM_SEQNBR = new DataField("ROM_SEQNBR", (byte) DataFieldType.Integer);

        public static DataField _UPCROM_ID
        {
            get { return gUPCROM_ID; }
        }

        public static DataField _UPCMT_ID
        {
            get { return gUPCMT_ID; }
        }

        public static DataField _ROM_TRANID
        {
            get { return gROM_TRANID; }
        }

        public static DataField _PRV_ID
        {
            get { return gPRV_ID; }
        }

        public static DataField _ROM_SEQNBR
        {
            get { return gROM_SEQNBR; }
        }

        #endregion

        #region Table Field List
        /// <summary>
        /// Static initializers run in text order, so this list must stay below the field
        /// declarations; if it were moved above them, it would hold nulls. The order here is the
        /// column order callers see.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
                                                     { gUPCROM_ID,
                                                       gUPCMT_ID,
                                                       gROM_TRANID,
                                                       gPRV_ID,
                                                       gROM_SEQNBR
                                                     };
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }
        #endregion

        #region Table PK Field List
        /// <summary>
        /// The key is a single column, so rows are identified by UPCROM_ID alone.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
                                                    { gUPCROM_ID
                                                    };
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
        #endregion
        #endregion

        /// <summary>
        /// The values are the character codes of 'A' and 'I', so casting a stored char to Status
        /// maps it directly.
        /// </summary>
        public enum Status
        {
            Active = 'A',
            Inactive = 'I'
        }
    }
}
