/*
 * Describes the USERESTRICTIONGROUPS table, under the alias URG, as six static DataField column
 * descriptors, each returned as the same instance by its property. TableFields holds five of them,
 * in declaration order. FL_UPDONLYSTATUS is left out of TableFields and is reachable only through
 * its own property. PKFields holds URG_ID.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class UseRestrictionGroupsTd
    {
        #region "Class vars"

        public static string TableName { get { return "USERESTRICTIONGROUPS"; } }
        public static string TableAlias { get { return "URG"; } }

        /// <summary>
        /// Declared first but absent from gTableFields, so only direct access through
        /// _FL_UPDONLYSTATUS reaches it.
        /// </summary>
        static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number);
        /// <summary>
        /// Typed Number here, the same type as the URG_ID column in the USERESTGROUPSXPERUSETYPES
        /// table.
        /// </summary>
        static DataField gURG_ID = new DataField("URG_ID", DataFieldType.Number);
        static DataField gURG_REGUSER = new DataField("URG_REGUSER", DataFieldType.String);
        static DataField gURG_STATUS = new DataField("URG_STATUS", DataFieldType.String);
        static DataField gURG_DESC = new DataField("URG_DESC", DataFieldType.String);
        static DataField gURG_REGDATE = new DataField("URG_REGDATE", DataFieldType.Date);

        #endregion

        #region "Public Properties"

        public static DataField _FL_UPDONLYSTATUS { get { return gFL_UPDONLYSTATUS; } }
        public static DataField _URG_ID { get { return gURG_ID; } }
        public static DataField _URG_REGUSER { get { return gURG_REGUSER; } }
        public static DataField _URG_STATUS { get { return gURG_STATUS; } }
        public static DataField _URG_DESC { get { return gURG_DESC; } }
        public static DataField _URG_REGDATE { get { return gURG_REGDATE; } }
        #endregion

        #region "Tables fields list"

        /// <summary>
        /// Five entries: URG_ID, URG_REGUSER, URG_STATUS, URG_DESC and URG_REGDATE. These must stay
        /// below the field declarations, or they would be captured as null.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
         {
            gURG_ID,
            gURG_REGUSER,
            gURG_STATUS,
            gURG_DESC,
            gURG_REGDATE
         };

        /// <summary>
        /// Hands out the shared List; edits made through it are visible to every caller.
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
        /// Single-column key on URG_ID.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gURG_ID
        }
        ;
        public static List<DataField> PKFields
        {
            get { return _PKFields; }

        }
        #endregion
    }
}
