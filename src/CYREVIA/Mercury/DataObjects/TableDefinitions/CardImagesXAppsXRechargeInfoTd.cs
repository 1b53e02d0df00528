/*
 * Declares the nine columns of CardImagesXAppsXRechargeInfo as shared DataField instances, each
 * behind a get-only static property, with no key list or column list. The first five column names
 * repeat the first five in CardImagesXApplicationsTd. They are followed by RI_ID and three CIAPPRI
 * status and registration columns.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class CardImagesXAppsXRechargeInfoTd
    {
        #region Fields
        /// <summary>
        /// These are new DataField objects, not the instances declared in
        /// CardImagesXApplicationsTd, so the two classes share column names but no objects.
        /// </summary>
        static DataField gUSR_ID = new DataField("USR_ID");
        static DataField gCI_ID = new DataField("CI_ID");
        static DataField gISS_ID = new DataField("ISS_ID");
        static DataField gAPP_ID = new DataField("APP_ID");
        static DataField gCIAPP_SEQNBR = new DataField("CIAPP_SEQNBR");
        static DataField gRI_ID = new DataField("RI_ID");
        static DataField gCIAPPRI_STATUS = new DataField("CIAPPRI_STATUS", DataFieldType.String);
        static DataField gCIAPPRI_REGDATE = new DataField("CIAPPRI_REGDATE", DataFieldType.Date);
        static DataField gCIAPPRI_REGUSER = new DataField("CIAPPRI_REGUSER", DataFieldType.String);
        #endregion

        #region Properties
        public static string TableName
        {
            get { return "CardImagesXAppsXRechargeInfo"; }
        }
        public static DataField _USR_ID
        {
            get { return gUSR_ID; }
        }
        public static DataField _CI_ID
        {
            get { return gCI_ID; }
        }
        public static DataField _ISS_ID
        {
            get { return gISS_ID; }
        }
        public static DataField _APP_ID
        {
            get { return gAPP_ID; }
        }
        public static DataField _CIAPP_SEQNBR
        {
            get { return gCIAPP_SEQNBR; }
        }
        public static DataField _RI_ID
        {
            get { return gRI_ID; }
        }
        public static DataField _CIAPPRI_STATUS
        {
            get { return gCIAPPRI_STATUS; }
        }
        public static DataField _CIAPPRI_REGDATE
        {
            get { return gCIAPPRI_REGDATE; }
        }
        public static DataField _CIAPPRI_REGUSER
        {
            get { return gCIAPPRI_REGUSER; }
        }
        #endregion








    }
}
