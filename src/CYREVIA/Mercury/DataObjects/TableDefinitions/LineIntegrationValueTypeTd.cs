/*
 * Describes the LINEINTEGRATIONVALUETYPE table. It holds the table name, the alias LIVT, six
 * DataField objects and a key list on LIVT_ID. Besides the name and alias, its members are the six
 * field properties and PKFields, so only LIVT_ID is reachable through a list. The other fields are
 * reachable only by their named properties.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class LineIntegrationValueTypeTd
    {
        public static string TableName
        {
            get
            {
                return "LINEINTEGRATIONVALUETYPE";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "LIVT";
            }
        }

        public static DataField _LIVT_ID
        {
            get
            {
                return gLIVT_ID;
            }
        }

        public static DataField _LIVT_DESC
        {
            get
            {
                return gLIVT_DESC;
            }
        }

        public static DataField _LIVT_STATUS
        {
            get
            {
                return gLIVT_STATUS;
            }
        }

        public static DataField _LIVT_REGDATE
        {
            get
            {
                return gLIVT_REGDATE;
            }
        }

        public static DataField _LIVT_REGUSER
        {
            get
            {
                return gLIVT_REGUSER;
            }
        }

        /// <summary>
        /// FL_UPDONLYSTATUS is its own DataField here, distinct from the same-named fields in the
        /// other definitions.
        /// </summary>
        public static DataField _FL_UPDONLYSTATUS
        {
            get
            {
                return gFL_UPDONLYSTATUS;
            }
        }

        private static DataField gLIVT_ID = new DataField("LIVT_ID", DataFieldType.Number); //Numeric
        private static DataField gLIVT_DESC = new DataField("LIVT_DESC", DataFieldType.String); //String
        private static DataField gLIVT_STATUS = new DataField("LIVT_STATUS", DataFieldType.String); //String
        private static DataField gLIVT_REGDATE = new DataField("LIVT_REGDATE", DataFieldType.Date); //Date
        private static DataField gLIVT_REGUSER = new DataField("LIVT_REGUSER", DataFieldType.String); //String
        /// <summary>
        /// The fields must stay above _PKFields, whose initializer reads gLIVT_ID; a later
        /// declaration would leave null in the key list.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number); //Number

        /// <summary>
        /// The key is LIVT_ID alone.
        /// </summary>
        private static readonly List<DataField> _PKFields 
            = new List<DataField>() { gLIVT_ID };

        /// <summary>
        /// Returns the shared one-entry list, not a copy.
        /// </summary>
        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
    }
}
