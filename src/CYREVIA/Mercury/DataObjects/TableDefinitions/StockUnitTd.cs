/*
 * Gives STOCKUNIT its table name, the alias STU and six DataField instances: three Int, two String
 * and one Date. All six appear in TableFields, and STU_ID is reused as the single PKFields entry.
 * Each getter returns the instance created once by the static initializers, so field objects match
 * by reference wherever they are taken from.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {    

    /// <summary>
    /// Static column map for STOCKUNIT.
    /// </summary>
    public static class StockUnitTd {
        public static string TableName {
            get {
                return "STOCKUNIT";
            }
        }

        /// <summary>
        /// STU is the prefix of STU_ID and STU_STORAGECODE only. The REGDATE, REGUSER and ID
        /// columns use STUS_ instead, and STK_ID uses neither.
        /// </summary>
        public static string TableAlias {
            get {
                return "STU";
            }
        }

        /// <summary>
        /// Index 0 of TableFields and the only key entry, and both lists point at this same
        /// instance.
        /// </summary>
        private static DataField gSTU_ID = new DataField("STU_ID", DataFieldType.Int);

        private static DataField gSTUS_REGDATE = new DataField("STUS_REGDATE", DataFieldType.Date);

        private static DataField gSTU_STORAGECODE = new DataField("STU_STORAGECODE", DataFieldType.String);

        private static DataField gSTUS_REGUSER = new DataField("STUS_REGUSER", DataFieldType.String);

        /// <summary>
        /// STUS_ID is an Int at index 4, separate from STU_ID at index 0. Only STU_ID is in
        /// PKFields.
        /// </summary>
        private static DataField gSTUS_ID = new DataField("STUS_ID", DataFieldType.Int);

        private static DataField gSTK_ID = new DataField("STK_ID", DataFieldType.Int);

        /// <summary>
        /// Order follows the declarations above, and those must precede this initializer or the
        /// entries would be null.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
            gSTU_ID,
            gSTUS_REGDATE,
            gSTU_STORAGECODE,
            gSTUS_REGUSER,
            gSTUS_ID,
            gSTK_ID};

        public static DataField _STU_ID {
            get {
                return gSTU_ID;
            }
        }

        public static DataField _STUS_REGDATE {
            get {
                return gSTUS_REGDATE;
            }
        }

        public static DataField _STU_STORAGECODE {
            get {
                return gSTU_STORAGECODE;
            }
        }

        public static DataField _STUS_REGUSER {
            get {
                return gSTUS_REGUSER;
            }
        }

        public static DataField _STUS_ID {
            get {
                return gSTUS_ID;
            }
        }

        public static DataField _STK_ID {
            get {
                return gSTK_ID;
            }
        }

        /// <summary>
        /// Shared mutable instance, so callers must not add or remove fields.
        /// </summary>
        public static List<DataField> TableFields {
            get {
                return gTableFields;
            }
        }
        /// <summary>
        /// The key is STU_ID only.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {            
            gSTU_ID};
        /// <summary>
        /// The readonly modifier keeps _PKFields on the same list, and this getter gives that list,
        /// not a copy, to every caller.
        /// </summary>
        public static List<DataField> PKFields {
            get {
                return _PKFields;
            }
        }
    }
}
