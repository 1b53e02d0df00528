/*
 * Declares four non-key columns of RECHARGEORDERDT, each held in a static field and exposed by a
 * read-only property returning that same instance. Used as keys in the value collection, Insert
 * writes them as columns and Update sets them rather than matching on them.
 */
using CYREVIA.Framework.DataBase;
using System;


namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
    /// <summary>
    /// Definition of the physical structure of the table "RECHARGEORDERDT".
    /// </summary>
    public static partial class RechargeOrderDtTd {

        #region Table Defines
        #endregion

        #region Property definitions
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
        /// The type given here becomes the DBType that Insert and Update cast to ItemType for each
        /// column.
        /// </summary>
        private static DataField gROD_PRODUCT = new DataField("ROD_PRODUCT", DataFieldType.String);
        private static DataField gROD_COMPONENTCODE = new DataField("ROD_COMPONENTCODE", DataFieldType.Integer);
        private static DataField gROD_PENALTYORCHARGE = new DataField("ROD_PENALTYORCHARGE", DataFieldType.String);
        private static DataField gROD_REGDATE = new DataField("ROD_REGDATE", DataFieldType.Date);

        #endregion
        
    }
}
