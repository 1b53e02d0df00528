/*
 * Holds the EXTERNALINCOMPATIBLEAPP table description as static data: the table name, the alias
 * EIA, one DataField per column, the full column list and the primary-key list. The DataField
 * objects are created once, when the class is first used, and every property hands back those same
 * instances. As a result, TableFields, PKFields and the single-column properties all share
 * references. Nothing here is computed or changes after static initialization.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ExternalIncompatibleAppTd
    {
        public static string TableName
        {
            get
            {
                return "EXTERNALINCOMPATIBLEAPP";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "EIA";
            }
        }

        /// <summary>
        /// These must stay above gTableFields and _PKFields because static initializers run in text
        /// order; lists placed earlier would capture nulls.
        /// </summary>
        private static DataField gEIA_ID = new DataField("EIA_ID", DataFieldType.sftValue);
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.sftValue);
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.sftValue);
        private static DataField gEIA_REGDATE = new DataField("EIA_REGDATE", DataFieldType.sftDateTime);
        /// <summary>
        /// EIA_APP_ID and EIA_ISS_ID are columns distinct from APP_ID and ISS_ID. Each has its own
        /// DataField, and all four appear in TableFields.
        /// </summary>
        private static DataField gEIA_APP_ID = new DataField("EIA_APP_ID", DataFieldType.sftValue);
        private static DataField gEIA_REGUSER = new DataField("EIA_REGUSER", DataFieldType.sftString);
        private static DataField gEIA_ISS_ID = new DataField("EIA_ISS_ID", DataFieldType.sftValue);
        private static DataField gEIA_STATUS = new DataField("EIA_STATUS", DataFieldType.sftString);


        public static DataField _EIA_ID
        {
            get
            {
                return gEIA_ID;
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
        public static DataField _EIA_REGDATE
        {
            get
            {
                return gEIA_REGDATE;
            }
        }
        public static DataField _EIA_APP_ID
        {
            get
            {
                return gEIA_APP_ID;
            }
        }
        public static DataField _EIA_REGUSER
        {
            get
            {
                return gEIA_REGUSER;
            }
        }
        public static DataField _EIA_ISS_ID
        {
            get
            {
                return gEIA_ISS_ID;
            }
        }
        public static DataField _EIA_STATUS
        {
            get
            {
                return gEIA_STATUS;
            }
        }

        /// <summary>
        /// Lists all eight columns in declaration order. The getter returns this same List, so any
        /// Add or Remove by a caller changes what every later caller sees.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
        {
            gEIA_ID,
            gISS_ID,
            gAPP_ID,
            gEIA_REGDATE,
            gEIA_APP_ID,
            gEIA_REGUSER,
            gEIA_ISS_ID,
            gEIA_STATUS,
        };

        /// <summary>
        /// The key is EIA_ID alone, the same object as the first entry of gTableFields.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gEIA_ID,
        };

        public static List <DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
    }
}
