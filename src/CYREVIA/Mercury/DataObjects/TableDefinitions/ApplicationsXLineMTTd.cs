/*
 * Describes the APPLICATIONSXLINEMT table, alias APPLM, as five shared DataField objects: three
 * Number ids, ISS_ID, APP_ID and LM_ID, plus APPLM_REGDATE as DateTime and APPLM_REGUSER as Text.
 * Each property returns the same static instance on every call.
 */
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ApplicationsXLineMTTd
    {
        public static string TableName
        {
            get
            {
                return "APPLICATIONSXLINEMT";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "APPLM";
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

        public static DataField _LM_ID
        {
            get
            {
                return gLM_ID;
            }
        }

        public static DataField _APPLM_REGDATE
        {
            get
            {
                return gAPPLM_REGDATE;
            }
        }

        public static DataField _APPLM_REGUSER
        {
            get
            {
                return gAPPLM_REGUSER;
            }
        }

        /// <summary>
        /// ISS_ID and APP_ID here are separate DataField objects from those in ApplicationTd; they
        /// share only the column name and type.
        /// </summary>
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Number);
        private static DataField gLM_ID = new DataField("LM_ID", DataFieldType.Number);
        private static DataField gAPPLM_REGDATE = new DataField("APPLM_REGDATE", DataFieldType.DateTime);
        private static DataField gAPPLM_REGUSER = new DataField("APPLM_REGUSER", DataFieldType.Text);
    }
} 
