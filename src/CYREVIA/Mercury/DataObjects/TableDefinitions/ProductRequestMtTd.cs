/*
 * Describes the PRODUCTREQUESTMT table, alias PRMT, as static DataField descriptors that callers
 * fetch through getters. Ten columns form TableFields and PRMT_ID alone forms PKFields.
 * ProductRequestDtTd declares the same PRMT_ID column name, which ties the two definitions
 * together by name. FL_UPDONLYSTATUS follows the pattern of the sibling definitions: it has a
 * getter but is left out of both lists.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {    

    public static class ProductRequestMtTd {
        public static string TableName {
            get {
                return "PRODUCTREQUESTMT";
            }
        }

        public static string TableAlias {
            get {
                return "PRMT";
            }
        }

        /// <summary>
        /// Declared before gTableFields like the real columns, but not listed in it; reach it
        /// through _FL_UPDONLYSTATUS.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Int);

        private static DataField gPRMT_ID = new DataField("PRMT_ID", DataFieldType.Int);

        private static DataField gSTMT_ID_DISPATCH = new DataField("STMT_ID_DISPATCH", DataFieldType.Int);

        private static DataField gSTMT_ID_RECEIPT = new DataField("STMT_ID_RECEIPT", DataFieldType.Int);

        /// <summary>
        /// CC_ID_ORIG and CC_ID_DEST are both Int and differ only in suffix, so swapping the
        /// getters _CC_ID_ORIG and _CC_ID_DEST would compile without complaint.
        /// </summary>
        private static DataField gCC_ID_ORIG = new DataField("CC_ID_ORIG", DataFieldType.Int);

        private static DataField gCC_ID_DEST = new DataField("CC_ID_DEST", DataFieldType.Int);

        /// <summary>
        /// PRMT_DESC and PRMT_OBS are free-text String columns. PRMT_STATUS below is also a String,
        /// not an Int.
        /// </summary>
        private static DataField gPRMT_DESC = new DataField("PRMT_DESC", DataFieldType.String);

        private static DataField gPRMT_OBS = new DataField("PRMT_OBS", DataFieldType.String);

        private static DataField gPRMT_STATUS = new DataField("PRMT_STATUS", DataFieldType.String);

        private static DataField gPRMT_REGDATE = new DataField("PRMT_REGDATE", DataFieldType.Date);

        private static DataField gPRMT_REGUSER = new DataField("PRMT_REGUSER", DataFieldType.String);

        /// <summary>
        /// Order follows the field declarations, from PRMT_ID at index 0 to PRMT_REGUSER at index
        /// 9. Every entry must be declared above, since static initializers run in textual order
        /// and a later field would still be null here.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
            gPRMT_ID,
            gSTMT_ID_DISPATCH,
            gSTMT_ID_RECEIPT,
            gCC_ID_ORIG,
            gCC_ID_DEST,
            gPRMT_DESC,
            gPRMT_OBS,
            gPRMT_STATUS,
            gPRMT_REGDATE,
            gPRMT_REGUSER};

        public static DataField _FL_UPDONLYSTATUS {
            get {
                return gFL_UPDONLYSTATUS;
            }
        }

        public static DataField _PRMT_ID {
            get {
                return gPRMT_ID;
            }
        }

        public static DataField _STMT_ID_DISPATCH {
            get {
                return gSTMT_ID_DISPATCH;
            }
        }

        public static DataField _STMT_ID_RECEIPT {
            get {
                return gSTMT_ID_RECEIPT;
            }
        }

        public static DataField _CC_ID_ORIG {
            get {
                return gCC_ID_ORIG;
            }
        }

        public static DataField _CC_ID_DEST {
            get {
                return gCC_ID_DEST;
            }
        }

        public static DataField _PRMT_DESC {
            get {
                return gPRMT_DESC;
            }
        }

        public static DataField _PRMT_OBS {
            get {
                return gPRMT_OBS;
            }
        }

        public static DataField _PRMT_STATUS {
            get {
                return gPRMT_STATUS;
            }
        }

        public static DataField _PRMT_REGDATE {
            get {
                return gPRMT_REGDATE;
            }
        }

        public static DataField _PRMT_REGUSER {
            get {
                return gPRMT_REGUSER;
            }
        }

        public static List<DataField> TableFields {
            get {
                return gTableFields;
            }
        }
        /// <summary>
        /// readonly only stops the field from being reassigned; any caller of PKFields can still
        /// change the list contents.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {            
            gPRMT_ID};
        public static List<DataField> PKFields {
            get {
                return _PKFields;
            }
        }
    }
}
