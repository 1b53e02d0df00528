using CYREVIA.Framework.DataBase;
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
    /// <summary>
    /// Definition of the physical structure of the table "RECHARGEORDERMT".
    /// </summary>
    public static class RechargeOrderMtTd {

        #region Table Defines
        /// <summary>
        /// Name of the table.
        /// </summary>
        public static String TableName {
            // The header is keyed by PRV_ID, ROM_TRANID and ROM_SEQNBR, which are the three
            // conditions that Cancel uses.
            get { return "RECHARGEORDERMT"; }
        }
        #endregion

        #region Property definitions
        public static DataField _PRV_ID {
            get { return gPRV_ID; }
        }
        /// <summary>
        /// ROM_TRANID is generated per provider as max + 1 on insert.
        /// </summary>
        public static DataField _ROM_TRANID {
            get { return gROM_TRANID; }
        }
        public static DataField _ROM_SEQNBR {
            get { return gROM_SEQNBR; }
        }
        public static DataField _ROM_DATE {
            get { return gROM_DATE; }
        }
        public static DataField _ROM_RECEIPTITENSTYPE {
            get { return gROM_RECEIPTITENSTYPE; }
        }
        /// <summary>
        /// ROM_RECEIPTNBR comes from a database sequence. Insert retries until the value is not
        /// already present in this table.
        /// </summary>
        public static DataField _ROM_RECEIPTNBR {
            get { return gROM_RECEIPTNBR; }
        }
        public static DataField _ROM_RECEIPTSTATUS {
            get { return gROM_RECEIPTSTATUS; }
        }
        public static DataField _ROM_RECEIPTVALUE {
            get { return gROM_RECEIPTVALUE; }
        }
        /// <summary>
        /// Required on insert; Cancel sets it to D.
        /// </summary>
        public static DataField _ROM_STATUS {
            get { return gROM_STATUS; }
        }
        public static DataField _ROM_LOGINNUMBER {
            get { return gROM_LOGINNUMBER; }
        }
        public static DataField _ROM_NTUSER {
            get { return gROM_NTUSER; }
        }
        public static DataField _ROM_REGDATE {
            get { return gROM_REGDATE; }
        }
        public static DataField _ROM_REGUSER {
            get { return gROM_REGUSER; }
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
        /// Insert binds each value with the cast of this DBType, so the types must match the
        /// columns.
        /// </summary>
        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Integer);
        private static DataField gROM_TRANID = new DataField("ROM_TRANID", DataFieldType.Integer);
        private static DataField gROM_SEQNBR = new DataField("ROM_SEQNBR", DataFieldType.Integer);
        private static DataField gROM_DATE = new DataField("ROM_DATE", DataFieldType.Date);
        private static DataField gROM_RECEIPTITENSTYPE = new DataField("ROM_RECEIPTITENSTYPE", DataFieldType.String);
        private static DataField gROM_RECEIPTNBR = new DataField("ROM_RECEIPTNBR", DataFieldType.Integer);
        private static DataField gROM_RECEIPTSTATUS = new DataField("ROM_RECEIPTSTATUS", DataFieldType.String);
        /// <summary>
        /// The receipt value is the only Currency field and is bound with that type.
        /// </summary>
        private static DataField gROM_RECEIPTVALUE = new DataField("ROM_RECEIPTVALUE", DataFieldType.Currency);
        private static DataField gROM_STATUS = new DataField("ROM_STATUS", DataFieldType.String);
        private static DataField gROM_LOGINNUMBER = new DataField("ROM_LOGINNUMBER", DataFieldType.String);
        private static DataField gROM_NTUSER = new DataField("ROM_NTUSER", DataFieldType.String);
        private static DataField gROM_REGDATE = new DataField("ROM_REGDATE", DataFieldType.Date);
        private static DataField gROM_REGUSER = new DataField("ROM_REGUSER", DataFieldType.String);
        private static DataField gFTY_ID = new DataField("FTY_ID", DataFieldType.Integer);
        private static DataField gCUR_ID = new DataField("CUR_ID", DataFieldType.String);

        #endregion
        
    }
}
