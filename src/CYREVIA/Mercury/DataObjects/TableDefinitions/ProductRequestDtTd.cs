/*
 * Describes the PRODUCTREQUESTDT table, alias PRDT, as static DataField descriptors that callers
 * fetch through getters. Eleven of them make up TableFields in declaration order, and PRDT_ID
 * alone forms PKFields. PRMT_ID here carries the same column name as the only key column of
 * ProductRequestMtTd. FL_UPDONLYSTATUS and PRMT_IDS have getters but stay out of TableFields.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {    

    public static class ProductRequestDtTd {
        public static string TableName {
            get {
                return "PRODUCTREQUESTDT";
            }
        }

        public static string TableAlias {
            get {
                return "PRDT";
            }
        }

        /// <summary>
        /// Kept out of TableFields and PKFields, so code that builds column lists from TableFields
        /// skips it; it is reached only through _FL_UPDONLYSTATUS.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Int);

        private static DataField gPRDT_ID = new DataField("PRDT_ID", DataFieldType.Int);

        private static DataField gPRMT_ID = new DataField("PRMT_ID", DataFieldType.Int);

        private static DataField gPRDT_REGDATE = new DataField("PRDT_REGDATE", DataFieldType.Date);

        private static DataField gSTDT_ID_DISPATCH = new DataField("STDT_ID_DISPATCH", DataFieldType.Int);

        private static DataField gSTDT_ID_RECEIPT = new DataField("STDT_ID_RECEIPT", DataFieldType.Int);

        private static DataField gPRDT_QTY = new DataField("PRDT_QTY", DataFieldType.Int);

        private static DataField gPRDT_REGUSER = new DataField("PRDT_REGUSER", DataFieldType.String);

        private static DataField gPRD_ID = new DataField("PRD_ID", DataFieldType.Int);

        private static DataField gPRDT_STATUS = new DataField("PRDT_STATUS", DataFieldType.String);

        /// <summary>
        /// Differs from PRMT_ID by one trailing letter and, unlike PRMT_ID, is not in TableFields.
        /// _PRMT_ID and _PRMT_IDS return different descriptors, so a mix-up between them still
        /// compiles.
        /// </summary>
        private static DataField gPRMT_IDS = new DataField("PRMT_IDS", DataFieldType.Int);

        private static DataField gSL_ID_ORIG = new DataField("SL_ID_ORIG", DataFieldType.Int);

        private static DataField gSL_ID_DEST = new DataField("SL_ID_DEST", DataFieldType.Int);

        /// <summary>
        /// Entries follow the order of the field declarations, not alphabetical order, so any
        /// position-based use sees PRDT_ID at index 0 and SL_ID_DEST at index 10. Each referenced
        /// field must be declared above this line because static initializers run top to bottom.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
            gPRDT_ID,
            gPRMT_ID,
            gPRDT_REGDATE,
            gSTDT_ID_DISPATCH,
            gSTDT_ID_RECEIPT,
            gPRDT_QTY,
            gPRDT_REGUSER,
            gPRD_ID,
            gPRDT_STATUS,
            gSL_ID_ORIG,
            gSL_ID_DEST};

        public static DataField _FL_UPDONLYSTATUS {
            get {
                return gFL_UPDONLYSTATUS;
            }
        }

        public static DataField _PRDT_ID {
            get {
                return gPRDT_ID;
            }
        }

        public static DataField _PRMT_ID {
            get {
                return gPRMT_ID;
            }
        }

        public static DataField _PRDT_REGDATE {
            get {
                return gPRDT_REGDATE;
            }
        }

        public static DataField _STDT_ID_DISPATCH {
            get {
                return gSTDT_ID_DISPATCH;
            }
        }

        public static DataField _STDT_ID_RECEIPT {
            get {
                return gSTDT_ID_RECEIPT;
            }
        }

        public static DataField _PRDT_QTY {
            get {
                return gPRDT_QTY;
            }
        }

        public static DataField _PRDT_REGUSER {
            get {
                return gPRDT_REGUSER;
            }
        }

        public static DataField _PRD_ID {
            get {
                return gPRD_ID;
            }
        }

        public static DataField _PRDT_STATUS {
            get {
                return gPRDT_STATUS;
            }
        }

        public static DataField _PRMT_IDS {
            get {
                return gPRMT_IDS;
            }
        }

        public static DataField _SL_ID_ORIG {
            get {
                return gSL_ID_ORIG;
            }
        }

        public static DataField _SL_ID_DEST {
            get {
                return gSL_ID_DEST;
            }
        }

        public static List<DataField> TableFields {
            get {
                return gTableFields;
            }
        }
        /// <summary>
        /// One-column key holding the same object _PRDT_ID returns. The list is shared, so adding
        /// to it would change the key for every caller.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {            
            gPRDT_ID};
        public static List<DataField> PKFields {
            get {
                return _PKFields;
            }
        }
    }
}
