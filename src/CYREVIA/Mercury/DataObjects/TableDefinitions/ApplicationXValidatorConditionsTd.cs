/*
 * Describes the APPSXVALIDATORCONDITIONS table through three Number DataField objects, ISS_ID,
 * APP_ID and VC_ID. AppsXValidatorConditionsTd covers the same table name with separate instances,
 * and adds an alias, a sequence name and a key list.
 */
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ApplicationXValidatorConditionsTd
    {
        public static string TableName
        {
            get
            {
                return "APPSXVALIDATORCONDITIONS";
            }
        }

        public static DataField _ISS_ID
        {
            get
            {
                return gISS_ID;
            }
        }

        public static DataField _APP_ID
        {
            get
            {
                return gAPP_ID;
            }
        }

        public static DataField _VC_ID
        {
            get
            {
                return gVC_ID;
            }
        }

        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Number);
        private static DataField gVC_ID = new DataField("VC_ID", DataFieldType.Number);
    }
}
