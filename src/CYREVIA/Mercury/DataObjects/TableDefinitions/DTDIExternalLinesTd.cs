/*
 * Describes the DTDIEXTERNALLINES table, alias DEL, as a fixed set of static DataField column
 * descriptors that other code reads through getters. Each column is created once as a private
 * static field. The table columns are gathered into TableFields, and DEL_ID alone forms PKFields.
 * FL_UPDONLYSTATUS has a getter like a column but is left out of both lists, so code that walks
 * TableFields never sees it.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {    

    public static class DTDIExternalLinesTd {
        public static string TableName {
            get {
                return "DTDIEXTERNALLINES";
            }
        }

        public static string TableAlias {
            get {
                return "DEL";
            }
        }

        /// <summary>
        /// Created like a column but reachable only through _FL_UPDONLYSTATUS, so a caller has to
        /// ask for it by name.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Int);

        private static DataField gDEL_ID = new DataField("DEL_ID", DataFieldType.Int);

        private static DataField gDEL_REGDATE = new DataField("DEL_REGDATE", DataFieldType.Date);

        private static DataField gDEL_STATUS = new DataField("DEL_STATUS", DataFieldType.String);

        private static DataField gDEL_REGUSER = new DataField("DEL_REGUSER", DataFieldType.String);

        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Int);

        private static DataField gDEL_DESCSHORT = new DataField("DEL_DESCSHORT", DataFieldType.String);

        private static DataField gDEL_LINEID = new DataField("DEL_LINEID", DataFieldType.Int);

        /// <summary>
        /// Static initializers run in textual order, so every field this list references must stay
        /// declared above it; moving one below would leave a null entry. The list is one shared
        /// instance, so a caller that edits it changes it for every later reader.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
            gDEL_ID,
            gDEL_REGDATE,
            gDEL_STATUS,
            gDEL_REGUSER,
            gISS_ID,
            gDEL_DESCSHORT,
            gDEL_LINEID};

        public static DataField _FL_UPDONLYSTATUS {
            get {
                return gFL_UPDONLYSTATUS;
            }
        }

        public static DataField _DEL_ID {
            get {
                return gDEL_ID;
            }
        }

        public static DataField _DEL_REGDATE {
            get {
                return gDEL_REGDATE;
            }
        }

        public static DataField _DEL_STATUS {
            get {
                return gDEL_STATUS;
            }
        }

        public static DataField _DEL_REGUSER {
            get {
                return gDEL_REGUSER;
            }
        }

        public static DataField _ISS_ID {
            get {
                return gISS_ID;
            }
        }

        public static DataField _DEL_DESCSHORT {
            get {
                return gDEL_DESCSHORT;
            }
        }

        public static DataField _DEL_LINEID {
            get {
                return gDEL_LINEID;
            }
        }

        public static List<DataField> TableFields {
            get {
                return gTableFields;
            }
        }
        /// <summary>
        /// The single key entry is the same object that _DEL_ID returns, not a separate descriptor.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {            
            gDEL_ID};
        public static List<DataField> PKFields {
            get {
                return _PKFields;
            }
        }
    }
}
