/*
 * Describes the ExternalCardLog table as a table name, a sequence name and four typed column
 * definitions. Callers can build statements from these instead of repeating literals.
 */
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ExternalCardLogTd
    {
        #region PUBLIC PROPERTIES
        public static string TableName
        {
            get				
            {
                return "ExternalCardLog";
            }
        }

        /// <summary>
        /// Returns a literal equal to the key column's name. If either one is renamed, the other is
        /// not updated with it.
        /// </summary>
        public static string SequenceName
        {
            get				
            {
                return "ECRDL_ID";
            }
        }


        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _ECRDL_ID
        {
            get
            {
                return gECRDL_ID;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _ECRDL_TYPE
        {
            get
            {
                return gECRDL_TYPE;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _ECRDL_DESC
        {
            get
            {
                return gECRDL_DESC;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _ECRDL_DATE
        {
            get
            {
                return gECRDL_DATE;
            }
        }
        #endregion PUBLIC PROPERTIES


        #region PRIVATE PROPERTIES
        
 
        /// <summary>
        /// These static instances are created once and shared: each property call returns the same
        /// object, not a new one.
        /// </summary>
        private static DataField gECRDL_ID = new DataField("ECRDL_ID", DataFieldType.Numeric);
        private static DataField gECRDL_TYPE = new DataField("ECRDL_TYPE", DataFieldType.Alphanumeric);
        private static DataField gECRDL_DESC = new DataField("ECRDL_DESC", DataFieldType.Alphanumeric);
        private static DataField gECRDL_DATE = new DataField("ECRDL_DATE", DataFieldType.Date);
        #endregion PRIVATE PROPERTIES
    }
}
