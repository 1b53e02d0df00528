/*
 * Describes the APPSXVALIDATORACTIONS table through three Number DataField objects, ISS_ID, APP_ID
 * and VA_ID, each returned by its property. AppsXValidatorActionsTd describes the same table name
 * with its own instances, and adds an alias and a three-column key list.
 */
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ApplicationXValidatorActionTd
    {
        public static string TableName
        {
            get
            {
                return "APPSXVALIDATORACTIONS";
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

        public static DataField _VA_ID
        {
            get
            {
                return gVA_ID;
            }
        }

        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Number);
        private static DataField gVA_ID = new DataField("VA_ID", DataFieldType.Number);
    }
} 
