/*
 * Describes the USERFINGERPRINTIMAGE table, alias UFPI, as static DataField descriptors, one of
 * which, UFPI_IMG, is typed Binary. This definition has no FL_UPDONLYSTATUS descriptor, so all
 * nine declared fields go into TableFields. UFPI_ID alone forms PKFields. Rows refer to a user
 * through the USR_ID column, which shares its name with the one in UserBlockedPayModesTd.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {    

    public static class UserFingerPrintImageTd {
        public static string TableName {
            get {
                return "USERFINGERPRINTIMAGE";
            }
        }

        public static string TableAlias {
            get {
                return "UFPI";
            }
        }

        private static DataField gUFPI_ID = new DataField("UFPI_ID", DataFieldType.Int);

        /// <summary>
        /// The only DataFieldType.Binary column in these definitions; every other column uses Int,
        /// String or Date.
        /// </summary>
        private static DataField gUFPI_IMG = new DataField("UFPI_IMG", DataFieldType.Binary);

        private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Int);

        private static DataField gUFPI_REGUSER = new DataField("UFPI_REGUSER", DataFieldType.String);

        /// <summary>
        /// Uses the USRFP prefix rather than UFPI, so a lookup by prefix will not group it with the
        /// other columns.
        /// </summary>
        private static DataField gUSRFP_SEQNBR = new DataField("USRFP_SEQNBR", DataFieldType.Int);

        private static DataField gUFPI_STATUS = new DataField("UFPI_STATUS", DataFieldType.String);

        private static DataField gUFPI_REGDATE = new DataField("UFPI_REGDATE", DataFieldType.Date);

        /// <summary>
        /// UFPI_NFIQ is stored as Int, while UFPI_COLLECTTYPE below is a String.
        /// </summary>
        private static DataField gUFPI_NFIQ = new DataField("UFPI_NFIQ", DataFieldType.Int);

        private static DataField gUFPI_COLLECTTYPE = new DataField("UFPI_COLLECTTYPE", DataFieldType.String);

        /// <summary>
        /// Nine entries in declaration order, with UFPI_ID at index 0 and UFPI_COLLECTTYPE at index
        /// 8. Each referenced field must be declared above because static initializers run in
        /// textual order.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
            gUFPI_ID,
            gUFPI_IMG,
            gUSR_ID,
            gUFPI_REGUSER,
            gUSRFP_SEQNBR,
            gUFPI_STATUS,
            gUFPI_REGDATE,
            gUFPI_NFIQ,
            gUFPI_COLLECTTYPE};

        public static DataField _UFPI_ID {
            get {
                return gUFPI_ID;
            }
        }

        public static DataField _UFPI_IMG {
            get {
                return gUFPI_IMG;
            }
        }

        public static DataField _USR_ID {
            get {
                return gUSR_ID;
            }
        }

        public static DataField _UFPI_REGUSER {
            get {
                return gUFPI_REGUSER;
            }
        }

        public static DataField _USRFP_SEQNBR {
            get {
                return gUSRFP_SEQNBR;
            }
        }

        public static DataField _UFPI_STATUS {
            get {
                return gUFPI_STATUS;
            }
        }

        public static DataField _UFPI_REGDATE {
            get {
                return gUFPI_REGDATE;
            }
        }

        public static DataField _UFPI_NFIQ {
            get {
                return gUFPI_NFIQ;
            }
        }

        public static DataField _UFPI_COLLECTTYPE {
            get {
                return gUFPI_COLLECTTYPE;
            }
        }

        public static List<DataField> TableFields {
            get {
                return gTableFields;
            }
        }
        /// <summary>
        /// The key list holds the same object _UFPI_ID returns. Because it is one shared list, a
        /// change made through PKFields is seen by all callers.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {            
            gUFPI_ID};
        public static List<DataField> PKFields {
            get {
                return _PKFields;
            }
        }
    }
}
