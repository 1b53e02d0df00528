/*
 * Describes the VALIDATORMESSAGES table, alias MSG, as nineteen static DataField columns. It also
 * builds a column list holding all of them and a key list holding only MSG_ID. The properties and
 * the lists refer to the same DataField objects, which the static initializers create once when
 * the class is first used. A new column needs three edits: a field, an entry in gTableFields
 * placed below it, and a property.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ValidatorMessagesTd
    {
        public static string TableName
        {
            get { return "VALIDATORMESSAGES"; }
        }

        public static string TableAlias
        {
            get { return "MSG"; }
        }

        /// <summary>
        /// Each DataField pairs a column name with a DataFieldType. The ID, beep, colour, blink,
        /// LED, kind and data-bind columns are Numeric. The description, comment, status and user
        /// columns are Varchar, and only MSG_REGDATE is Date.
        /// </summary>
        private static DataField gMSG_ID = new DataField("MSG_ID", DataFieldType.Numeric);
        private static DataField gMSG_LONGBEEP = new DataField("MSG_LONGBEEP", DataFieldType.Numeric);
        private static DataField gMSG_REGDATE = new DataField("MSG_REGDATE", DataFieldType.Date);
        private static DataField gMSG_YELLOW = new DataField("MSG_YELLOW", DataFieldType.Numeric);
        private static DataField gMSG_DATABIND = new DataField("MSG_DATABIND", DataFieldType.Numeric);
        private static DataField gMSG_DESC = new DataField("MSG_DESC", DataFieldType.Varchar);
        private static DataField gMSG_BLINKYELLOW = new DataField("MSG_BLINKYELLOW", DataFieldType.Numeric);
        private static DataField gMSG_BLINKGREEN = new DataField("MSG_BLINKGREEN", DataFieldType.Numeric);
        private static DataField gMSG_ORLEDS = new DataField("MSG_ORLEDS", DataFieldType.Numeric);
        private static DataField gMSG_REGUSER = new DataField("MSG_REGUSER", DataFieldType.Varchar);
        private static DataField gMSG_KIND = new DataField("MSG_KIND", DataFieldType.Numeric);
        private static DataField gMSG_BLINKRED = new DataField("MSG_BLINKRED", DataFieldType.Numeric);
        private static DataField gMSG_GREEN = new DataField("MSG_GREEN", DataFieldType.Numeric);
        private static DataField gMSG_SETLEDS = new DataField("MSG_SETLEDS", DataFieldType.Numeric);
        private static DataField gMSG_COLOR = new DataField("MSG_COLOR", DataFieldType.Numeric);
        private static DataField gMSG_COMMENT = new DataField("MSG_COMMENT", DataFieldType.Varchar);
        private static DataField gMSG_SHORTBEEP = new DataField("MSG_SHORTBEEP", DataFieldType.Numeric);
        private static DataField gMSG_RED = new DataField("MSG_RED", DataFieldType.Numeric);
        private static DataField gMSG_STATUS = new DataField("MSG_STATUS", DataFieldType.Varchar);

        /// <summary>
        /// Holds all nineteen fields in exactly the declaration order above, so iteration yields
        /// MSG_ID first and MSG_STATUS last. The list must stay below the fields: static
        /// initializers run in textual order, and a field declared after this list would still be
        /// null when the list is built.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField>
        {
            gMSG_ID,
            gMSG_LONGBEEP,
            gMSG_REGDATE,
            gMSG_YELLOW,
            gMSG_DATABIND,
            gMSG_DESC,
            gMSG_BLINKYELLOW,
            gMSG_BLINKGREEN,
            gMSG_ORLEDS,
            gMSG_REGUSER,
            gMSG_KIND,
            gMSG_BLINKRED,
            gMSG_GREEN,
            gMSG_SETLEDS,
            gMSG_COLOR,
            gMSG_COMMENT,
            gMSG_SHORTBEEP,
            gMSG_RED,
            gMSG_STATUS
        };

        /// <summary>
        /// MSG_ID is the only key column. The single entry here is the same DataField object that
        /// TableFields holds first, so the two lists can be matched by reference.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gMSG_ID
        };

        /// <summary>
        /// Each property returns the stored DataField itself, so repeated reads of, for example,
        /// _MSG_ID yield one shared instance rather than a fresh descriptor.
        /// </summary>
        public static DataField _MSG_ID
        {
            get { return gMSG_ID; }
        }
        public static DataField _MSG_LONGBEEP
        {
            get { return gMSG_LONGBEEP; }
        }
        public static DataField _MSG_REGDATE
        {
            get { return gMSG_REGDATE; }
        }
        public static DataField _MSG_YELLOW
        {
            get { return gMSG_YELLOW; }
        }
        public static DataField _MSG_DATABIND
        {
            get { return gMSG_DATABIND; }
        }
        public static DataField _MSG_DESC
        {
            get { return gMSG_DESC; }
        }
        public static DataField _MSG_BLINKYELLOW
        {
            get { return gMSG_BLINKYELLOW; }
        }
        public static DataField _MSG_BLINKGREEN
        {
            get { return gMSG_BLINKGREEN; }
        }
        public static DataField _MSG_ORLEDS
        {
            get { return gMSG_ORLEDS; }
        }
        public static DataField _MSG_REGUSER
        {
            get { return gMSG_REGUSER; }
        }
        public static DataField _MSG_KIND
        {
            get { return gMSG_KIND; }
        }
        public static DataField _MSG_BLINKRED
        {
            get { return gMSG_BLINKRED; }
        }
        public static DataField _MSG_GREEN
        {
            get { return gMSG_GREEN; }
        }
        public static DataField _MSG_SETLEDS
        {
            get { return gMSG_SETLEDS; }
        }
        public static DataField _MSG_COLOR
        {
            get { return gMSG_COLOR; }
        }
        public static DataField _MSG_COMMENT
        {
            get { return gMSG_COMMENT; }
        }
        public static DataField _MSG_SHORTBEEP
        {
            get { return gMSG_SHORTBEEP; }
        }
        public static DataField _MSG_RED
        {
            get { return gMSG_RED; }
        }
        public static DataField _MSG_STATUS
        {
            get { return gMSG_STATUS; }
        }

        /// <summary>
        /// Returns the shared list, not a copy; adding or removing entries through it changes the
        /// column set for every other user of ValidatorMessagesTd.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        /// <summary>
        /// readonly fixes only which list _PKFields points to; its contents can still be changed
        /// through this getter.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

    }
}
