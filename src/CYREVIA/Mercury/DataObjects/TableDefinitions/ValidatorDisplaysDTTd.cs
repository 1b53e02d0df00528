/*
 * Describes the VALIDATORDISPLAYSDT table, under the alias VDD, as fourteen static DataField
 * column descriptors, each exposed as one shared instance. TableFields holds ten of them.
 * FL_UPDONLYSTATUS, VDD_MARGINTOP, VDD_MARGINBOTTOM and VDD_FONTSIZE are reachable only through
 * their own properties. The primary key spans three columns, VDM_CODE, VDD_LINE and VDD_COLUMN.
 * All of these except VDM_CODE use the VDD_ prefix.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ValidatorDisplaysDTTd
    {
        #region "Class vars"

        public static string TableName { get { return "VALIDATORDISPLAYSDT"; } }
        public static string TableAlias { get { return "VDD"; } }

        /// <summary>
        /// Exposed through _FL_UPDONLYSTATUS but not placed in gTableFields.
        /// </summary>
        static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number);
        /// <summary>
        /// This VDM_CODE descriptor is a separate DataField object from the one in the
        /// VALIDATORDISPLAYSMT table class; the two share a column name, not a reference.
        /// </summary>
        static DataField gVDM_CODE = new DataField("VDM_CODE", DataFieldType.Number);
        static DataField gVDD_LINE = new DataField("VDD_LINE", DataFieldType.Number);
        static DataField gVDD_COLUMN = new DataField("VDD_COLUMN", DataFieldType.Number);
        /// <summary>
        /// The two margin columns are declared and exposed but left out of gTableFields, as is
        /// VDD_FONTSIZE below.
        /// </summary>
        static DataField gVDD_MARGINTOP = new DataField("VDD_MARGINTOP", DataFieldType.Number);
        static DataField gVDD_MARGINBOTTOM = new DataField("VDD_MARGINBOTTOM", DataFieldType.Number);
        static DataField gVFT_ID = new DataField("VFT_ID", DataFieldType.Number);
        static DataField gVDD_FONTSIZE = new DataField("VDD_FONTSIZE", DataFieldType.Number);
        /// <summary>
        /// VDD_FONT is typed Number, while VDD_COLOR and VDD_TEXT are String.
        /// </summary>
        static DataField gVDD_FONT = new DataField("VDD_FONT", DataFieldType.Number);
        static DataField gVDD_STATUS = new DataField("VDD_STATUS", DataFieldType.String);
        static DataField gVDD_REGUSER = new DataField("VDD_REGUSER", DataFieldType.String);
        static DataField gVDD_TEXT = new DataField("VDD_TEXT", DataFieldType.String);
        static DataField gVDD_COLOR = new DataField("VDD_COLOR", DataFieldType.String);
        static DataField gVDD_REGDATE = new DataField("VDD_REGDATE", DataFieldType.Date);

        #endregion

        #region "Public Properties"

        public static DataField _FL_UPDONLYSTATUS { get { return gFL_UPDONLYSTATUS; } }
        public static DataField _VDM_CODE { get { return gVDM_CODE; } }
        public static DataField _VDD_LINE { get { return gVDD_LINE; } }
        public static DataField _VDD_COLUMN { get { return gVDD_COLUMN; } }
        public static DataField _VDD_MARGINTOP { get { return gVDD_MARGINTOP; } }
        public static DataField _VDD_MARGINBOTTOM { get { return gVDD_MARGINBOTTOM; } }
        public static DataField _VFT_ID { get { return gVFT_ID; } }
        public static DataField _VDD_FONTSIZE { get { return gVDD_FONTSIZE; } }
        public static DataField _VDD_FONT { get { return gVDD_FONT; } }
        public static DataField _VDD_STATUS { get { return gVDD_STATUS; } }
        public static DataField _VDD_REGUSER { get { return gVDD_REGUSER; } }
        public static DataField _VDD_TEXT { get { return gVDD_TEXT; } }
        public static DataField _VDD_COLOR { get { return gVDD_COLOR; } }
        public static DataField _VDD_REGDATE { get { return gVDD_REGDATE; } }
        #endregion

        #region "Tables fields list"

        /// <summary>
        /// Ten entries, beginning with the three key columns in key order. Entries here must follow
        /// the field declarations, or they would be captured as null.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
         {
            gVDM_CODE,
            gVDD_LINE,
            gVDD_COLUMN,
            gVFT_ID,
            gVDD_FONT,
            gVDD_STATUS,
            gVDD_REGUSER,
            gVDD_TEXT,
            gVDD_COLOR,
            gVDD_REGDATE
         };

        /// <summary>
        /// Returns the shared list; changes made through it reach every caller.
        /// </summary>
        public static List<DataField> TableFields
        {

            get
            {
                return gTableFields;
            }
        }
        #endregion

        #region "PK"

        /// <summary>
        /// Composite key, in the order VDM_CODE, VDD_LINE, VDD_COLUMN. A caller that pairs key
        /// values with PKFields by index must supply them in this order, for example code, then
        /// line, then column.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gVDM_CODE,
            gVDD_LINE,
            gVDD_COLUMN
        }
        ;
        /// <summary>
        /// Returns the shared three-entry list, which stays mutable despite readonly.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }

        }
        #endregion
    }
}
