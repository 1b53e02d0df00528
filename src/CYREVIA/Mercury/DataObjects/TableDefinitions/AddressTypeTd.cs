/*
 * Describes the AddressTypes table for query building: the table name and three column
 * descriptors, an integer AT_ID and string short and long descriptions, exposed as static
 * read-only properties over static fields created once.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions {
    /// <summary>
    /// Definition of the physical structure of the table "AddressType".
    /// </summary>
    public static class AddressTypeTd {

        #region Table Defines
        /// <summary>
        /// Name of the table.
        /// </summary>
        public static String TableName {
            // Queries built from this class refer to the table by this name.
            get { return "AddressTypes"; }
        }
        #endregion

        #region Property definitions
        public static DataField _AT_ID {
            get { return gAT_ID; }
        }

        public static DataField _AT_SHORTDESC {
            get { return gAT_SHORTDESC; }
        }

        public static DataField _AT_LONGDESC {
            get { return gAT_LONGDESC; }
        }

        #endregion

        #region Private Members
        /// <summary>
        /// Each descriptor pairs the column name with its field type; the properties return these
        /// same instances on every call.
        /// </summary>
        private static DataField gAT_ID = new DataField("AT_ID", DataFieldType.Integer);
        private static DataField gAT_SHORTDESC = new DataField("AT_SHORTDESC", DataFieldType.String);
        private static DataField gAT_LONGDESC = new DataField("AT_LONGDESC", DataFieldType.String);
        #endregion
    }
}
