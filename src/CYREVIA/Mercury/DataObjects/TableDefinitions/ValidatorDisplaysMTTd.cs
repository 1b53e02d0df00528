/*
 * Describes the VALIDATORDISPLAYSMT table, under the alias VDM, as eleven static DataField column
 * descriptors, each exposed as one shared instance. TableFields holds nine of them;
 * FL_UPDONLYSTATUS and IMGMT_ID are declared and exposed but not listed. PKFields holds VDM_CODE
 * alone. The VALIDATORDISPLAYSDT definition uses this same column as the first part of its own
 * three-column key.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ValidatorDisplaysMTTd
    {
        #region "Class vars"

        public static string TableName { get { return "VALIDATORDISPLAYSMT"; } }
        public static string TableAlias { get { return "VDM"; } }

        /// <summary>
        /// Not included in gTableFields, like the matching flag column in the other display table
        /// classes.
        /// </summary>
        static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number);
        static DataField gVDM_CODE = new DataField("VDM_CODE", DataFieldType.Number);
        /// <summary>
        /// IMGMT_ID has a property but no entry in gTableFields, so code that iterates TableFields
        /// skips it.
        /// </summary>
        static DataField gIMGMT_ID = new DataField("IMGMT_ID", DataFieldType.Number);
        static DataField gVDM_STATUS = new DataField("VDM_STATUS", DataFieldType.String);
        /// <summary>
        /// VDM_TYPE, VDM_OPTIONS and VDM_LEDSETTINGS are all typed Number.
        /// </summary>
        static DataField gVDM_TYPE = new DataField("VDM_TYPE", DataFieldType.Number);
        static DataField gVDM_REGUSER = new DataField("VDM_REGUSER", DataFieldType.String);
        static DataField gVDM_DESC = new DataField("VDM_DESC", DataFieldType.String);
        static DataField gVLS_ID = new DataField("VLS_ID", DataFieldType.Number);
        static DataField gVDM_REGDATE = new DataField("VDM_REGDATE", DataFieldType.Date);
        static DataField gVDM_OPTIONS = new DataField("VDM_OPTIONS", DataFieldType.Number);
        static DataField gVDM_LEDSETTINGS = new DataField("VDM_LEDSETTINGS", DataFieldType.Number);

        #endregion

        #region "Public Properties"

        public static DataField _FL_UPDONLYSTATUS { get { return gFL_UPDONLYSTATUS; } }
        public static DataField _VDM_CODE { get { return gVDM_CODE; } }
        public static DataField _IMGMT_ID { get { return gIMGMT_ID; } }
        public static DataField _VDM_STATUS { get { return gVDM_STATUS; } }
        public static DataField _VDM_TYPE { get { return gVDM_TYPE; } }
        public static DataField _VDM_REGUSER { get { return gVDM_REGUSER; } }
        public static DataField _VDM_DESC { get { return gVDM_DESC; } }
        public static DataField _VLS_ID { get { return gVLS_ID; } }
        public static DataField _VDM_REGDATE { get { return gVDM_REGDATE; } }
        public static DataField _VDM_OPTIONS { get { return gVDM_OPTIONS; } }
        public static DataField _VDM_LEDSETTINGS { get { return gVDM_LEDSETTINGS; } }
        #endregion

        #region "Tables fields list"

        /// <summary>
        /// Nine entries, starting with the key column VDM_CODE. These must stay after the field
        /// declarations so that static initialization finds them already set.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
         {
            gVDM_CODE,
            gVDM_STATUS,
            gVDM_TYPE,
            gVDM_REGUSER,
            gVDM_DESC,
            gVLS_ID,
            gVDM_REGDATE,
            gVDM_OPTIONS,
            gVDM_LEDSETTINGS
         };

        /// <summary>
        /// Returns the shared list, not a copy.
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
        /// Single-column key on VDM_CODE, a separate object from the VDM_CODE descriptor in the
        /// VALIDATORDISPLAYSDT table class.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gVDM_CODE
        }
        ;
        public static List<DataField> PKFields
        {
            get { return _PKFields; }

        }
        #endregion

    }
}
