/*
 * Describes the DTDIEXTERNALAPPLICATIONS table as static metadata: a fixed name, the alias DEA and
 * one DataField per column, each typed Int, String or Date. Every getter returns the same static
 * instance on every call, so a field taken from _DEA_ID and the one found in TableFields or
 * PKFields are one object. All of it is built once, when the class is first touched.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {    

    /// <summary>
    /// Static column map for DTDIEXTERNALAPPLICATIONS, with origin and destination pairs of APP_ID
    /// and ISS_ID.
    /// </summary>
    public static class DTDIExternalApplicationsTd {
        public static string TableName {
            get {
                return "DTDIEXTERNALAPPLICATIONS";
            }
        }

        /// <summary>
        /// The alias DEA matches the prefix of the four DEA_ columns, while the APP_ID and ISS_ID
        /// columns carry no such prefix.
        /// </summary>
        public static string TableAlias {
            get {
                return "DEA";
            }
        }

        /// <summary>
        /// Excluded from TableFields, so it is reachable only through _FL_UPDONLYSTATUS.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Int);

        /// <summary>
        /// Index 0 of TableFields and the only entry of PKFields, and both lists hold this same
        /// instance.
        /// </summary>
        private static DataField gDEA_ID = new DataField("DEA_ID", DataFieldType.Int);

        private static DataField gDEA_ITGQTY = new DataField("DEA_ITGQTY", DataFieldType.Int);

        private static DataField gISS_ID_DEST = new DataField("ISS_ID_DEST", DataFieldType.Int);

        private static DataField gDEA_STATUS = new DataField("DEA_STATUS", DataFieldType.String);

        /// <summary>
        /// The only Date column in TableFields. DEA_STATUS and DEA_REGUSER are the only String
        /// ones, and the remaining six listed columns are Int.
        /// </summary>
        private static DataField gDEA_REGDATE = new DataField("DEA_REGDATE", DataFieldType.Date);

        private static DataField gDEA_REGUSER = new DataField("DEA_REGUSER", DataFieldType.String);

        private static DataField gAPP_ID_ORIG = new DataField("APP_ID_ORIG", DataFieldType.Int);

        private static DataField gAPP_ID_DEST = new DataField("APP_ID_DEST", DataFieldType.Int);

        /// <summary>
        /// TableFields keeps the declaration order, so ISS_ID_ORIG ends up at index 8, six places
        /// after its partner ISS_ID_DEST at index 2. APP_ID_ORIG and APP_ID_DEST sit side by side
        /// at 6 and 7.
        /// </summary>
        private static DataField gISS_ID_ORIG = new DataField("ISS_ID_ORIG", DataFieldType.Int);

        /// <summary>
        /// Must come after the field declarations. Column order here follows neither the
        /// declaration order nor the ORIG/DEST pairing.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
            gDEA_ID,
            gDEA_ITGQTY,
            gISS_ID_DEST,
            gDEA_STATUS,
            gDEA_REGDATE,
            gDEA_REGUSER,
            gAPP_ID_ORIG,
            gAPP_ID_DEST,
            gISS_ID_ORIG};

        /// <summary>
        /// A caller that needs this flag along with the listed columns has to add it itself, in its
        /// own list rather than in the shared TableFields.
        /// </summary>
        public static DataField _FL_UPDONLYSTATUS {
            get {
                return gFL_UPDONLYSTATUS;
            }
        }

        public static DataField _DEA_ID {
            get {
                return gDEA_ID;
            }
        }

        public static DataField _DEA_ITGQTY {
            get {
                return gDEA_ITGQTY;
            }
        }

        public static DataField _ISS_ID_DEST {
            get {
                return gISS_ID_DEST;
            }
        }

        public static DataField _DEA_STATUS {
            get {
                return gDEA_STATUS;
            }
        }

        public static DataField _DEA_REGDATE {
            get {
                return gDEA_REGDATE;
            }
        }

        public static DataField _DEA_REGUSER {
            get {
                return gDEA_REGUSER;
            }
        }

        public static DataField _APP_ID_ORIG {
            get {
                return gAPP_ID_ORIG;
            }
        }

        public static DataField _APP_ID_DEST {
            get {
                return gAPP_ID_DEST;
            }
        }

        public static DataField _ISS_ID_ORIG {
            get {
                return gISS_ID_ORIG;
            }
        }

        /// <summary>
        /// One shared mutable list is returned to all callers.
        /// </summary>
        public static List<DataField> TableFields {
            get {
                return gTableFields;
            }
        }
        /// <summary>
        /// The key is DEA_ID alone.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {            
            gDEA_ID};
        /// <summary>
        /// readonly only fixes which list _PKFields refers to. The getter still hands that one list
        /// to every caller.
        /// </summary>
        public static List<DataField> PKFields {
            get {
                return _PKFields;
            }
        }
    }
}
