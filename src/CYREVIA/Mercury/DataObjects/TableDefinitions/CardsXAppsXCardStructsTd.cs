using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Column definitions for CARDSXAPPSXCARDSTRUCTS, which links a card, its user and an
    /// application to card-structure sector data. No primary-key or required-field lists are
    /// declared for this table.
    /// </summary>
    public static class CardsXAppsXCardStructsTd
    {
        #region PUBLIC PROPERTIES
        /// <summary>
        /// Physical table name used when building SQL. It must match the database object exactly.
        /// </summary>
        public static string TableName
        {
            get				
            {
                return "CARDSXAPPSXCARDSTRUCTS";
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _ISS_ID
        {
            get
            {
                return gISS_ID;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _CD_ID
        {
            get
            {
                return gCD_ID;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _CRD_SNR
        {
            get
            {
                return gCRD_SNR;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _USR_ID
        {
            get
            {
                return gUSR_ID;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _CI_ID
        {
            get
            {
                return gCI_ID;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _APP_ISS_ID
        {
            get
            {
                return gAPP_ISS_ID;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _APP_ID
        {
            get
            {
                return gAPP_ID;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _CIAPP_SEQNBR
        {
            get
            {
                return gCIAPP_SEQNBR;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _CRDAPPCS_SCTNBR
        {
            get
            {
                return gCRDAPPCS_SCTNBR;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _CRDAPPCS_BU_SCTNBR
        {
            get
            {
                return gCRDAPPCS_BU_SCTNBR;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _CRDAPPCS_SAMID
        {
            get
            {
                return gCRDAPPCS_SAMID;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _CRDAPPCS_SAMCOUNTER
        {
            get
            {
                return gCRDAPPCS_SAMCOUNTER;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _CRDAPPCS_STATUS
        {
            get
            {
                return gCRDAPPCS_STATUS;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _CRDAPPCS_REGDATE
        {
            get
            {
                return gCRDAPPCS_REGDATE;
            }
        }

        /// 
        /// Database definition. May Change on DataBase changes
        /// 
        public static DataField _CRDAPPCS_REGUSER
        {
            get
            {
                return gCRDAPPCS_REGUSER;
            }
        }
        #endregion PUBLIC PROPERTIES


        #region PRIVATE PROPERTIES
        
 
        /// <summary>
        /// Each DataField pairs a column name with its type, and the type decides how a value is
        /// written into SQL. Renaming a column or changing its type here alters every query that is
        /// built from these definitions.
        /// </summary>
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Numeric);
        private static DataField gCD_ID = new DataField("CD_ID", DataFieldType.Numeric);
        private static DataField gCRD_SNR = new DataField("CRD_SNR", DataFieldType.Numeric);
        private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Numeric);
        private static DataField gCI_ID = new DataField("CI_ID", DataFieldType.Numeric);
        private static DataField gAPP_ISS_ID = new DataField("APP_ISS_ID", DataFieldType.Numeric);
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Numeric);
        private static DataField gCIAPP_SEQNBR = new DataField("CIAPP_SEQNBR", DataFieldType.Numeric);
        /// <summary>
        /// The sector number and the BU sector number are separate numeric columns, and both are
        /// typed Numeric, so any value written to them must be numeric.
        /// </summary>
        private static DataField gCRDAPPCS_SCTNBR = new DataField("CRDAPPCS_SCTNBR", DataFieldType.Numeric);
        private static DataField gCRDAPPCS_BU_SCTNBR = new DataField("CRDAPPCS_BU_SCTNBR", DataFieldType.Numeric);
        private static DataField gCRDAPPCS_SAMID = new DataField("CRDAPPCS_SAMID", DataFieldType.Numeric);
        private static DataField gCRDAPPCS_SAMCOUNTER = new DataField("CRDAPPCS_SAMCOUNTER", DataFieldType.Numeric);
        /// <summary>
        /// The status is typed Alphanumeric, which matches the single-letter codes such as 'A' that
        /// other tables use for status.
        /// </summary>
        private static DataField gCRDAPPCS_STATUS = new DataField("CRDAPPCS_STATUS", DataFieldType.Alphanumeric);
        private static DataField gCRDAPPCS_REGDATE = new DataField("CRDAPPCS_REGDATE", DataFieldType.Date);
        private static DataField gCRDAPPCS_REGUSER = new DataField("CRDAPPCS_REGUSER", DataFieldType.Alphanumeric);
        #endregion PRIVATE PROPERTIES
    }
}
