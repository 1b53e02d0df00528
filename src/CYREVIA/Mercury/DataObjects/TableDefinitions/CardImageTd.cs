using System;


namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
    /// <summary>
    /// Definition of the physical structure of the table "CardImages".
    /// Obtaining the file name of the images of the cards available in the database.
    /// </summary>
    public static class CardImageTd {

        #region Table Defines
        /// <summary>
        /// Name of the table.
        /// </summary>
        public static String TableName {
            // Mixed-case name, like AddressTypes.
            get { return "CardImages"; }
        }
        #endregion

        #region Property definitions
        //User ID
        public static DataField _USR_ID {
            get { return gUSR_ID; }
        }

        //To identify in the system
        public static DataField _CI_ID {
            get { return gCI_ID; }
        }

        //Client data ID
        public static DataField _CD_ID {
            get { return gCD_ID; }
        }

        //Client type ID
        public static DataField _CTY_ID {
            get { return gCTY_ID; }
        }

        //Configuration system ID
        public static DataField _CI_HLSID {
            get { return gCI_HLSID; }
        }

        //Status of the record
        public static DataField _CI_STATUS {
            get { return gCI_STATUS; }
        }

        //Registration date
        public static DataField _CI_REGDATE {
            get { return gCI_REGDATE; }
        }

        //Registration user
        public static DataField _CI_REGUSER {
            get { return gCI_REGUSER; }
        }

        /// <summary>
        /// Unlike the other fields, this one has no inline comment; it is stored as a String.
        /// </summary>
        public static DataField _CI_PROTOCOLNBR {
            get { return gCI_PROTOCOLNBR; }
        }
        #endregion

        #region Private Members
        /// <summary>
        /// These names are used as column names when commands are built, so they must match the
        /// table exactly.
        /// </summary>
        private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Integer);
        private static DataField gCI_ID = new DataField("CI_ID", DataFieldType.Integer);
        private static DataField gCD_ID = new DataField("CD_ID", DataFieldType.Integer);
        private static DataField gCTY_ID = new DataField("CTY_ID", DataFieldType.Integer);
        private static DataField gCI_HLSID = new DataField("CI_HLSID", DataFieldType.Integer);
        private static DataField gCI_STATUS = new DataField("CI_STATUS", DataFieldType.String);
        private static DataField gCI_REGDATE = new DataField("CI_REGDATE", DataFieldType.Date);
        private static DataField gCI_REGUSER = new DataField("CI_REGUSER", DataFieldType.String);
        /// <summary>
        /// The protocol number is stored as a String even though its name says number.
        /// </summary>
        private static DataField gCI_PROTOCOLNBR = new DataField("CI_PROTOCOLNBR", DataFieldType.String);
        #endregion

    }
}
