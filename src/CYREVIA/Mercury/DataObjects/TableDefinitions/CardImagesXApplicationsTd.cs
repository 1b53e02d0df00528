/*
 * Declares the seventeen columns of CardImagesXApplications as shared DataField instances, each
 * with a get-only static property. The class goes no further than the table name and these
 * properties: it has no primary-key list, column list, alias or sequence, so any such set has to
 * be assembled from the properties. Five columns name a type explicitly: CIAPP_VALSTADATE,
 * CIAPP_VALENDDATE and CIAPP_REGDATE are Date, and CIAPP_STATUS and CIAPP_REGUSER are String. All
 * the others use the constructor's default.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class CardImagesXApplicationsTd
    {
        #region Fields
        /// <summary>
        /// USR_ID, CI_ID, ISS_ID, APP_ID and CIAPP_SEQNBR carry the same column names as five of
        /// CardAccountTd's key columns, but each is a new DataField object. A reference comparison
        /// between fields of the two classes therefore never matches.
        /// </summary>
        static DataField gUSR_ID = new DataField("USR_ID");
        static DataField gCI_ID = new DataField("CI_ID");
        static DataField gISS_ID = new DataField("ISS_ID");
        static DataField gAPP_ID = new DataField("APP_ID");
        static DataField gCIAPP_SEQNBR = new DataField("CIAPP_SEQNBR");
        static DataField gTG_ID = new DataField("TG_ID");
        static DataField gPUT_ID = new DataField("PUT_ID");
        static DataField gVT_ID = new DataField("VT_ID");
        static DataField gDS_ID = new DataField("DS_ID");
        /// <summary>
        /// Both validity columns are Date, while CIAPP_PERUSELIMIT and CIAPP_VALDATEQTY beside them
        /// keep the default type.
        /// </summary>
        static DataField gCIAPP_VALSTADATE = new DataField("CIAPP_VALSTADATE", DataFieldType.Date);
        static DataField gCIAPP_VALENDDATE = new DataField("CIAPP_VALENDDATE", DataFieldType.Date);
        static DataField gCIAPP_PERUSELIMIT = new DataField("CIAPP_PERUSELIMIT");
        static DataField gCIAPP_VALDATEQTY = new DataField("CIAPP_VALDATEQTY");
        static DataField gCIAPP_STATUS = new DataField("CIAPP_STATUS", DataFieldType.String);
        static DataField gCIAPP_REGDATE = new DataField("CIAPP_REGDATE", DataFieldType.Date);
        static DataField gCIAPP_REGUSER = new DataField("CIAPP_REGUSER", DataFieldType.String);
        static DataField gHCUSR_ID = new DataField("HCUSR_ID");
        #endregion

        #region Properties
        /// <summary>
        /// The table name is returned in mixed case, as CardDesignTd's is, whereas BatchTd and
        /// CardAccountTd return upper case. The string is handed on exactly as written.
        /// </summary>
        public static string TableName
        {
            get { return "CardImagesXApplications"; }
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
        public static DataField _TG_ID
        {
            get { return gTG_ID; }
        }
        public static DataField _PUT_ID
        {
            get { return gPUT_ID; }
        }
        public static DataField _VT_ID
        {
            get { return gVT_ID; }
        }
        public static DataField _DS_ID
        {
            get { return gDS_ID; }
        }
        public static DataField _CIAPP_VALSTADATE
        {
            get { return gCIAPP_VALSTADATE; }
        }
        public static DataField _CIAPP_VALENDDATE
        {
            get { return gCIAPP_VALENDDATE; }
        }
        public static DataField _CIAPP_PERUSELIMIT
        {
            get { return gCIAPP_PERUSELIMIT; }
        }
        public static DataField _CIAPP_VALDATEQTY
        {
            get { return gCIAPP_VALDATEQTY; }
        }
        public static DataField _CIAPP_STATUS
        {
            get { return gCIAPP_STATUS; }
        }
        public static DataField _CIAPP_REGDATE
        {
            get { return gCIAPP_REGDATE; }
        }
        public static DataField _CIAPP_REGUSER
        {
            get { return gCIAPP_REGUSER; }
        }
        public static DataField _HCUSR_ID
        {
            get { return gHCUSR_ID; }
        }
        #endregion








    }
}
