/*
 * Describes the USERBLOCKEDPAYMODES table as static DataField descriptors read through getters.
 * Unlike the other definitions in this folder it has no TableAlias property, so a caller cannot
 * read an alias from this class. Ten columns form TableFields, USRBPM_ID alone forms PKFields, and
 * FL_UPDONLYSTATUS is declared last and kept out of both lists. Each row carries a USR_ID and a
 * PM_CODE, plus paired included and excluded date and operator columns.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {    

    public static class UserBlockedPayModesTd {
        public static string TableName {
            get {
                return "USERBLOCKEDPAYMODES";
            }
        }

        private static DataField gUSRBPM_ID = new DataField("USRBPM_ID", DataFieldType.Int);

        private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Int);

        /// <summary>
        /// PM_CODE is declared as an Int column, not a String.
        /// </summary>
        private static DataField gPM_CODE = new DataField("PM_CODE", DataFieldType.Int);

        /// <summary>
        /// The INCLUDED pair and the EXCLUDED pair each hold a Date column and a String operator
        /// column. They are separate from REGDATE and REGUSER, which are declared further down.
        /// </summary>
        private static DataField gUSRBPM_INCLUDEDDATE = new DataField("USRBPM_INCLUDEDDATE", DataFieldType.Date);

        private static DataField gUSRBPM_INCLUDEDOPERATOR = new DataField("USRBPM_INCLUDEDOPERATOR", DataFieldType.String);

        private static DataField gUSRBPM_EXCLUDEDDATE = new DataField("USRBPM_EXCLUDEDDATE", DataFieldType.Date);

        private static DataField gUSRBPM_EXCLUDEDOPERATOR = new DataField("USRBPM_EXCLUDEDOPERATOR", DataFieldType.String);

        private static DataField gUSRBPM_STATUS = new DataField("USRBPM_STATUS", DataFieldType.String);

        private static DataField gUSRBPM_REGDATE = new DataField("USRBPM_REGDATE", DataFieldType.Date);

        private static DataField gUSRBPM_REGUSER = new DataField("USRBPM_REGUSER", DataFieldType.String);

        /// <summary>
        /// Declared after the table columns here, but as in the sibling definitions it is not part
        /// of gTableFields.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Int);

        /// <summary>
        /// The trailing comma after gUSRBPM_REGUSER is legal C# and adds no element, so the list
        /// holds exactly ten entries, from USRBPM_ID at index 0 to USRBPM_REGUSER at index 9.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>() {
            gUSRBPM_ID,
            gUSR_ID,
            gPM_CODE,
            gUSRBPM_INCLUDEDDATE,
            gUSRBPM_INCLUDEDOPERATOR,
            gUSRBPM_EXCLUDEDDATE,
            gUSRBPM_EXCLUDEDOPERATOR,
            gUSRBPM_STATUS,
            gUSRBPM_REGDATE,
            gUSRBPM_REGUSER,};

        public static DataField _USRBPM_ID {
            get {
                return gUSRBPM_ID;
            }
        }

        public static DataField _USR_ID {
            get {
                return gUSR_ID;
            }
        }

        public static DataField _PM_CODE {
            get {
                return gPM_CODE;
            }
        }

        public static DataField _USRBPM_INCLUDEDDATE {
            get {
                return gUSRBPM_INCLUDEDDATE;
            }
        }

        public static DataField _USRBPM_INCLUDEDOPERATOR {
            get {
                return gUSRBPM_INCLUDEDOPERATOR;
            }
        }

        public static DataField _USRBPM_EXCLUDEDDATE {
            get {
                return gUSRBPM_EXCLUDEDDATE;
            }
        }

        public static DataField _USRBPM_EXCLUDEDOPERATOR {
            get {
                return gUSRBPM_EXCLUDEDOPERATOR;
            }
        }

        public static DataField _USRBPM_STATUS {
            get {
                return gUSRBPM_STATUS;
            }
        }

        public static DataField _USRBPM_REGDATE {
            get {
                return gUSRBPM_REGDATE;
            }
        }

        public static DataField _USRBPM_REGUSER {
            get {
                return gUSRBPM_REGUSER;
            }
        }

        public static DataField _FL_UPDONLYSTATUS {
            get {
                return gFL_UPDONLYSTATUS;
            }
        }

        public static List<DataField> TableFields {
            get {
                return gTableFields;
            }
        }
        /// <summary>
        /// readonly stops the field from being reassigned but not the list from being changed; an
        /// edit through PKFields alters the key for every caller.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() {            
            gUSRBPM_ID};
        public static List<DataField> PKFields {
            get {
                return _PKFields;
            }
        }
    }
}
