/*
 * Describes the SCHEDULEDPROCESS table as a fixed set of static column descriptors. Each one is a
 * DataField that pairs an exact column name with a DataFieldType. Every descriptor is built once,
 * when the class is first touched, and is then handed out unchanged by a read-only property. The
 * one-column primary key list holds that same ID descriptor object, so a descriptor taken from the
 * property and one taken from the key list compare equal by reference.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Exposes the table name, fourteen column descriptors and a one-column key.
    /// </summary>
    public static class ScheduledProcessTd
    {
        #region Class vars
        /// <summary>
        /// The getter returns the same interned string literal on every read. It behaves like a
        /// constant but can't be used where C# needs a compile-time constant, such as an attribute
        /// argument or a switch label.
        /// </summary>
        public static string TableName { get { return "SCHEDULEDPROCESS"; } }

        /// <summary>
        /// The first argument is the column name and the second its type; only Number, String and
        /// Date appear in this class. Static initializers run in textual order, so these fields
        /// must stay above _PKFields, which reads gSCHPRC_ID.
        /// </summary>
        static DataField gSCHPRC_ID = new DataField("SCHPRC_ID", DataFieldType.Number);
        static DataField gSCHPRC_DESC = new DataField("SCHPRC_DESC", DataFieldType.String);
        static DataField gPRCT_ID = new DataField("PRCT_ID", DataFieldType.Number);
        static DataField gSCHPRC_FILENAME = new DataField("SCHPRC_FILENAME", DataFieldType.String);
        static DataField gSCHPRC_CLASSNAME = new DataField("SCHPRC_CLASSNAME", DataFieldType.String);
        static DataField gSCHPRC_HOSTNAME = new DataField("SCHPRC_HOSTNAME", DataFieldType.String);
        static DataField gSCHPRC_FULLPATH = new DataField("SCHPRC_FULLPATH", DataFieldType.String);
        static DataField gSCHPRC_USERNAME = new DataField("SCHPRC_USERNAME", DataFieldType.String);
        static DataField gSCHPRC_USERPASSWORD = new DataField("SCHPRC_USERPASSWORD", DataFieldType.String);
        static DataField gSCHPRC_STATUS = new DataField("SCHPRC_STATUS", DataFieldType.String);
        static DataField gSCHPRC_REGDATE = new DataField("SCHPRC_REGDATE", DataFieldType.Date);
        static DataField gSCHPRC_REGUSER = new DataField("SCHPRC_REGUSER", DataFieldType.String);
        static DataField gEPKG_ID = new DataField("EPKG_ID", DataFieldType.Number);
        static DataField gSCHPRC_STATUSFILEPATH = new DataField("SCHPRC_STATUSFILEPATH", DataFieldType.String);
        #endregion

        #region "Public Properties"

        /// <summary>
        /// Each property returns the stored instance rather than building a new DataField, so
        /// _SCHPRC_ID and PKFields[0] are the same object.
        /// </summary>
        public static DataField _SCHPRC_ID { get { return gSCHPRC_ID; } }
        public static DataField _SCHPRC_DESC { get { return gSCHPRC_DESC; } }
        public static DataField _PRCT_ID { get { return gPRCT_ID; } }
        public static DataField _SCHPRC_FILENAME { get { return gSCHPRC_FILENAME; } }
        public static DataField _SCHPRC_CLASSNAME { get { return gSCHPRC_CLASSNAME; } }
        public static DataField _SCHPRC_HOSTNAME { get { return gSCHPRC_HOSTNAME; } }
        public static DataField _SCHPRC_FULLPATH { get { return gSCHPRC_FULLPATH; } }
        public static DataField _SCHPRC_USERNAME { get { return gSCHPRC_USERNAME; } }
        public static DataField _SCHPRC_USERPASSWORD { get { return gSCHPRC_USERPASSWORD; } }
        public static DataField _SCHPRC_STATUS { get { return gSCHPRC_STATUS; } }
        public static DataField _SCHPRC_REGDATE { get { return gSCHPRC_REGDATE; } }
        public static DataField _SCHPRC_REGUSER { get { return gSCHPRC_REGUSER; } }
        public static DataField _EPKG_ID { get { return gEPKG_ID; } }
        public static DataField _SCHPRC_STATUSFILEPATH { get { return gSCHPRC_STATUSFILEPATH; } }
        #endregion

        #region "PK"

        /// <summary>
        /// Holds the single entry gSCHPRC_ID. If this declaration were moved above the fields, it
        /// would capture null, because the field would not yet be initialized.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gSCHPRC_ID
        };
        /// <summary>
        /// readonly stops the list from being replaced but not from being changed. This getter
        /// hands out the shared List, so an Add or Remove by any caller alters the key for every
        /// other caller.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }

        }
        #endregion
    }
}
