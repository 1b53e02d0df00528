/*
 * Describes the USERESTGROUPSXPERUSETYPES table, under the alias URGPUT, as eight static DataField
 * column descriptors, each exposed by a property that returns the same instance. TableFields lists
 * seven of them and leaves out FL_UPDONLYSTATUS. PKFields holds URGPUT_ID alone. Both lists
 * reference the field objects directly, so the fields must be declared above the lists for static
 * initialization to fill them.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class UseRestGroupsXPerUseTypesTd
    {
        #region Class vars
        public static string TableName { get { return "USERESTGROUPSXPERUSETYPES"; } }
        public static string TableAlias { get { return "URGPUT"; } }

        /// <summary>
        /// FL_UPDONLYSTATUS is declared and exposed but is not in gTableFields. Code that walks
        /// TableFields never sees it and must reach it through _FL_UPDONLYSTATUS.
        /// </summary>
        static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number);
        static DataField gURGPUT_ID = new DataField("URGPUT_ID", DataFieldType.Number);
        /// <summary>
        /// The URG_ID and PUT_ID descriptors here are separate DataField objects from any
        /// descriptor with the same name in another table class. They match by name only, not by
        /// reference.
        /// </summary>
        static DataField gURG_ID = new DataField("URG_ID", DataFieldType.Number);
        static DataField gURGPUT_REGDATE = new DataField("URGPUT_REGDATE", DataFieldType.Date);
        static DataField gURGPUT_STATUS = new DataField("URGPUT_STATUS", DataFieldType.String);
        static DataField gURGPUT_PERUSELIMIT = new DataField("URGPUT_PERUSELIMIT", DataFieldType.Number);
        static DataField gURGPUT_REGUSER = new DataField("URGPUT_REGUSER", DataFieldType.String);
        static DataField gPUT_ID = new DataField("PUT_ID", DataFieldType.Number);

        #endregion

        #region "Public Properties"

        public static DataField _FL_UPDONLYSTATUS { get { return gFL_UPDONLYSTATUS; } }
        public static DataField _URGPUT_ID { get { return gURGPUT_ID; } }
        public static DataField _URG_ID { get { return gURG_ID; } }
        public static DataField _URGPUT_REGDATE { get { return gURGPUT_REGDATE; } }
        public static DataField _URGPUT_STATUS { get { return gURGPUT_STATUS; } }
        public static DataField _URGPUT_PERUSELIMIT { get { return gURGPUT_PERUSELIMIT; } }
        public static DataField _URGPUT_REGUSER { get { return gURGPUT_REGUSER; } }
        public static DataField _PUT_ID { get { return gPUT_ID; } }

        #endregion

        #region "Tables fields list"

        /// <summary>
        /// Seven entries, in declaration order starting from URGPUT_ID; this is a shared mutable
        /// list.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
        {
            gURGPUT_ID,
            gURG_ID,
            gURGPUT_REGDATE,
            gURGPUT_STATUS,
            gURGPUT_PERUSELIMIT,
            gURGPUT_REGUSER,
            gPUT_ID
         };

        /// <summary>
        /// Returns the shared list itself, not a copy.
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
        /// Single-column key on URGPUT_ID.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gURGPUT_ID
        }
        ;
        public static List<DataField> PKFields
        {
            get { return _PKFields; }

        }
        #endregion
    }
}
