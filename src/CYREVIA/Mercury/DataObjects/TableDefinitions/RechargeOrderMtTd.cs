/*
 * Adds seven more column definitions to the static partial class RechargeOrderMtTd, next to those
 * in RechargeOrderMtTd.Columns.cs. Each property returns a static DataField created once by a
 * field initializer below, so every caller shares the same instance. None of these columns is in
 * that part's PKFields list.
 */
using CYREVIA.Framework.DataBase;
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
    /// <summary>
    /// Definition of the physical structure of the table "RECHARGEORDERMT".
    /// </summary>
    public static partial class RechargeOrderMtTd {

        #region Table Defines
        #endregion

        #region Property definitions
        public static DataField _ROM_RECEIPTITENSTYPE {
            get { return gROM_RECEIPTITENSTYPE; }
        }
        public static DataField _ROM_RECEIPTSTATUS {
            get { return gROM_RECEIPTSTATUS; }
        }
        public static DataField _ROM_RECEIPTVALUE {
            get { return gROM_RECEIPTVALUE; }
        }
        public static DataField _ROM_LOGINNUMBER {
            get { return gROM_LOGINNUMBER; }
        }
        public static DataField _ROM_NTUSER {
            get { return gROM_NTUSER; }
        }
        public static DataField _FTY_ID {
            get { return gFTY_ID; }
        }
        public static DataField _CUR_ID {
            get { return gCUR_ID; }
        }

        #endregion

        #region Private Members
        /// <summary>
        /// Receipt type and receipt status are both String columns, kept apart from the Numeric
        /// ROM_RECEIPTNBR in the other part.
        /// </summary>
        private static DataField gROM_RECEIPTITENSTYPE = new DataField("ROM_RECEIPTITENSTYPE", DataFieldType.String);
        private static DataField gROM_RECEIPTSTATUS = new DataField("ROM_RECEIPTSTATUS", DataFieldType.String);
        /// <summary>
        /// The receipt value is the only Currency field and is bound with that type.
        /// </summary>
        private static DataField gROM_RECEIPTVALUE = new DataField("ROM_RECEIPTVALUE", DataFieldType.Currency);
        private static DataField gROM_LOGINNUMBER = new DataField("ROM_LOGINNUMBER", DataFieldType.String);
        private static DataField gROM_NTUSER = new DataField("ROM_NTUSER", DataFieldType.String);
        /// <summary>
        /// FTY_ID is bound as Integer, while the ids in the other part of this class use Numeric.
        /// CUR_ID is a String, so currency ids are bound as text.
        /// </summary>
        private static DataField gFTY_ID = new DataField("FTY_ID", DataFieldType.Integer);
        private static DataField gCUR_ID = new DataField("CUR_ID", DataFieldType.String);

        #endregion
        
    }
}
