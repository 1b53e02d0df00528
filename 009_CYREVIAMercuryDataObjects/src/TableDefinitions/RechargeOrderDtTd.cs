using CYREVIA.Framework.DataBase;
using System;


namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
    /// <summary>
    /// Definition of the physical structure of the table "RECHARGEORDERDT".
    /// </summary>
    public static class RechargeOrderDtTd {

        #region Table Defines
        /// <summary>
        /// Name of the table.
        /// </summary>
        public static String TableName {
            // The detail table is keyed by PRV_ID, ROM_TRANID, ROM_SEQNBR and ROD_SEQNBR, and the
            // Update WHERE clause uses exactly these four.
            get { return "RECHARGEORDERDT"; }
        }
        #endregion

        #region Property definitions
        public static DataField _PRV_ID {
            get { return gPRV_ID; }
        }
        public static DataField _ROM_TRANID {
            get { return gROM_TRANID; }
        }
        public static DataField _ROM_SEQNBR {
            get { return gROM_SEQNBR; }
        }
        /// <summary>
        /// ROD_SEQNBR is generated as max + 1 within one order and is never supplied by the caller
        /// on insert.
        /// </summary>
        public static DataField _ROD_SEQNBR {
            get { return gROD_SEQNBR; }
        }
        public static DataField _ROD_PRODUCT {
            get { return gROD_PRODUCT; }
        }
        public static DataField _ROD_COMPONENTCODE {
            get { return gROD_COMPONENTCODE; }
        }
        public static DataField _ROD_PENALTYORCHARGE {
            get { return gROD_PENALTYORCHARGE; }
        }
        public static DataField _ROD_REGDATE {
            get { return gROD_REGDATE; }
        }

        #endregion

        #region Private Members
        /// <summary>
        /// The first three fields share their names with the header table, and that shared name is
        /// how a detail line points to its header.
        /// </summary>
        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Integer);
        private static DataField gROM_TRANID = new DataField("ROM_TRANID", DataFieldType.Integer);
        private static DataField gROM_SEQNBR = new DataField("ROM_SEQNBR", DataFieldType.Integer);
        /// <summary>
        /// The Integer DBType is cast to ItemType when values are bound, so changing a type here
        /// changes how the value is sent.
        /// </summary>
        private static DataField gROD_SEQNBR = new DataField("ROD_SEQNBR", DataFieldType.Integer);
        private static DataField gROD_PRODUCT = new DataField("ROD_PRODUCT", DataFieldType.String);
        private static DataField gROD_COMPONENTCODE = new DataField("ROD_COMPONENTCODE", DataFieldType.Integer);
        private static DataField gROD_PENALTYORCHARGE = new DataField("ROD_PENALTYORCHARGE", DataFieldType.String);
        private static DataField gROD_REGDATE = new DataField("ROD_REGDATE", DataFieldType.Date);

        #endregion
        
    }
}
