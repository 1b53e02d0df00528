/*
 * Declares the CARDACCOUNT table's columns as shared DataField instances, each behind a get-only
 * static property, and builds a nine-column composite primary key from those same instances. There
 * is no TableFields list and no alias, so the key list is the only collection; any other column
 * set has to be assembled from the individual properties. Columns built with the one-argument
 * constructor take DataField's default type. Four columns are Date: CAC_TRANDATE, CAC_EFECTDATE,
 * CAC_PURSEADATE and CAC_PURSEBDATE. Six are String: CAC_TYPE, CAC_STATUS, CAC_CRYPT_REC,
 * CAC_CRYPT_SIGN, CAC_CRDUPDSTAT and CAC_VALIDATIONSTATUS.
 */
using System;
using System.Collections.Generic;


namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class CardAccountTd
    {
        #region Fields
        /// <summary>
        /// The first nine fields, ISS_ID through CAC_SEQNBR, are exactly the members of _PKFields,
        /// in the same order. The list stores references taken when the type initializes, so
        /// reassigning one of these non-readonly fields afterwards would leave the key list
        /// pointing at the old object.
        /// </summary>
        static DataField gISS_ID = new DataField("ISS_ID");
        static DataField gCD_ID = new DataField("CD_ID");
        static DataField gCRD_SNR = new DataField("CRD_SNR");
        static DataField gUSR_ID = new DataField("USR_ID");
        static DataField gCI_ID = new DataField("CI_ID");
        static DataField gAPP_ISS_ID = new DataField("APP_ISS_ID");
        static DataField gAPP_ID = new DataField("APP_ID");
        static DataField gCIAPP_SEQNBR = new DataField("CIAPP_SEQNBR");
        static DataField gCAC_SEQNBR = new DataField("CAC_SEQNBR");
        /// <summary>
        /// From ATT_ID onward every field is a non-key column. None of them appears in any list in
        /// this class, so each is reached only through its property.
        /// </summary>
        static DataField gATT_ID = new DataField("ATT_ID");
        static DataField gCAC_TYPE = new DataField("CAC_TYPE", DataFieldType.String);
        static DataField gCAC_TRANDATE = new DataField("CAC_TRANDATE", DataFieldType.Date);
        static DataField gCAC_TRANVALUE = new DataField("CAC_TRANVALUE");
        static DataField gCAC_EFECTDATE = new DataField("CAC_EFECTDATE", DataFieldType.Date);
        static DataField gCAC_EFECTVALUE = new DataField("CAC_EFECTVALUE");
        static DataField gCAC_RSN = new DataField("CAC_RSN");
        static DataField gCAC_TSN = new DataField("CAC_TSN");
        static DataField gCAC_STATUS = new DataField("CAC_STATUS", DataFieldType.String);
        static DataField gCAC_PARTFARESEQNBR = new DataField("CAC_PARTFARESEQNBR");
        /// <summary>
        /// The PURSEA and PURSEB groups share one layout: a default-typed VALUE, a Date, a
        /// default-typed RSN, and a SERIE column declared further down. A type change to one group
        /// is not carried over to the other.
        /// </summary>
        static DataField gCAC_PURSEAVALUE = new DataField("CAC_PURSEAVALUE");
        static DataField gCAC_PURSEADATE = new DataField("CAC_PURSEADATE", DataFieldType.Date);
        static DataField gCAC_PURSEARSN = new DataField("CAC_PURSEARSN");
        static DataField gCAC_PURSEBVALUE = new DataField("CAC_PURSEBVALUE");
        static DataField gCAC_PURSEBDATE = new DataField("CAC_PURSEBDATE", DataFieldType.Date);
        static DataField gCAC_PURSEBRSN = new DataField("CAC_PURSEBRSN");
        /// <summary>
        /// CAC_KEY1 to CAC_KEY5 are ordinary default-typed columns. Despite their names, none of
        /// them is in _PKFields.
        /// </summary>
        static DataField gCAC_KEY1 = new DataField("CAC_KEY1");
        static DataField gCAC_KEY2 = new DataField("CAC_KEY2");
        static DataField gCAC_KEY3 = new DataField("CAC_KEY3");
        static DataField gCAC_KEY4 = new DataField("CAC_KEY4");
        static DataField gCAC_KEY5 = new DataField("CAC_KEY5");
        static DataField gCRS_ID = new DataField("CRS_ID");
        static DataField gCSAD_SEQNBR = new DataField("CSAD_SEQNBR");
        static DataField gCAC_PURSERSN = new DataField("CAC_PURSERSN");
        static DataField gCAC_TERMID = new DataField("CAC_TERMID");
        static DataField gCAC_TTC = new DataField("CAC_TTC");
        static DataField gCAC_DFLD = new DataField("CAC_DFLD");
        static DataField gCAC_LVKN = new DataField("CAC_LVKN");
        static DataField gCAC_TAGTYPE = new DataField("CAC_TAGTYPE");
        static DataField gCAC_CRYPT_REC = new DataField("CAC_CRYPT_REC", DataFieldType.String);
        static DataField gCAC_CRYPT_SIGN = new DataField("CAC_CRYPT_SIGN", DataFieldType.String);
        static DataField gCAC_CRDUPDSTAT = new DataField("CAC_CRDUPDSTAT", DataFieldType.String);
        static DataField gCSAM_TRANNBR = new DataField("CSAM_TRANNBR");
        static DataField gCAC_PURSEASERIE = new DataField("CAC_PURSEASERIE");
        static DataField gCAC_PURSEBSERIE = new DataField("CAC_PURSEBSERIE");
        static DataField gCAC_VALIDATIONSTATUS = new DataField("CAC_VALIDATIONSTATUS", DataFieldType.String);
        #endregion


        #region Properties
        /// <summary>
        /// Only the table name is exposed here; unlike BatchTd, this class has no TableAlias.
        /// </summary>
        public static string TableName
        {
            get { return "CARDACCOUNT"; }
        }
        /// <summary>
        /// Each property below is get-only and returns the g-prefixed field with the matching name.
        /// Code outside this class can read a column definition but cannot replace it, and every
        /// call returns the same object.
        /// </summary>
        public static DataField _ISS_ID
        {
            get { return gISS_ID; }
        }
        public static DataField _CD_ID
        {
            get { return gCD_ID; }
        }
        public static DataField _CRD_SNR
        {
            get { return gCRD_SNR; }
        }
        public static DataField _USR_ID
        {
            get { return gUSR_ID; }
        }
        public static DataField _CI_ID
        {
            get { return gCI_ID; }
        }
        public static DataField _APP_ISS_ID
        {
            get { return gAPP_ISS_ID; }
        }
        public static DataField _APP_ID
        {
            get { return gAPP_ID; }
        }
        public static DataField _CIAPP_SEQNBR
        {
            get { return gCIAPP_SEQNBR; }
        }
        public static DataField _CAC_SEQNBR
        {
            get { return gCAC_SEQNBR; }
        }
        public static DataField _ATT_ID
        {
            get { return gATT_ID; }
        }
        public static DataField _CAC_TYPE
        {
            get { return gCAC_TYPE; }
        }
        public static DataField _CAC_TRANDATE
        {
            get { return gCAC_TRANDATE; }
        }
        public static DataField _CAC_TRANVALUE
        {
            get { return gCAC_TRANVALUE; }
        }
        public static DataField _CAC_EFECTDATE
        {
            get { return gCAC_EFECTDATE; }
        }
        public static DataField _CAC_EFECTVALUE
        {
            get { return gCAC_EFECTVALUE; }
        }
        public static DataField _CAC_RSN
        {
            get { return gCAC_RSN; }
        }
        public static DataField _CAC_TSN
        {
            get { return gCAC_TSN; }
        }
        public static DataField _CAC_STATUS
        {
            get { return gCAC_STATUS; }
        }
        public static DataField _CAC_PARTFARESEQNBR
        {
            get { return gCAC_PARTFARESEQNBR; }
        }
        public static DataField _CAC_PURSEAVALUE
        {
            get { return gCAC_PURSEAVALUE; }
        }
        public static DataField _CAC_PURSEADATE
        {
            get { return gCAC_PURSEADATE; }
        }
        public static DataField _CAC_PURSEARSN
        {
            get { return gCAC_PURSEARSN; }
        }
        public static DataField _CAC_PURSEBVALUE
        {
            get { return gCAC_PURSEBVALUE; }
        }
        public static DataField _CAC_PURSEBDATE
        {
            get { return gCAC_PURSEBDATE; }
        }
        public static DataField _CAC_PURSEBRSN
        {
            get { return gCAC_PURSEBRSN; }
        }
        public static DataField _CAC_KEY1
        {
            get { return gCAC_KEY1; }
        }
        public static DataField _CAC_KEY2
        {
            get { return gCAC_KEY2; }
        }
        public static DataField _CAC_KEY3
        {
            get { return gCAC_KEY3; }
        }
        public static DataField _CAC_KEY4
        {
            get { return gCAC_KEY4; }
        }
        public static DataField _CAC_KEY5
        {
            get { return gCAC_KEY5; }
        }
        public static DataField _CRS_ID
        {
            get { return gCRS_ID; }
        }
        public static DataField _CSAD_SEQNBR
        {
            get { return gCSAD_SEQNBR; }
        }
        public static DataField _CAC_PURSERSN
        {
            get { return gCAC_PURSERSN; }
        }
        public static DataField _CAC_TERMID
        {
            get { return gCAC_TERMID; }
        }
        public static DataField _CAC_TTC
        {
            get { return gCAC_TTC; }
        }
        public static DataField _CAC_DFLD
        {
            get { return gCAC_DFLD; }
        }
        public static DataField _CAC_LVKN
        {
            get { return gCAC_LVKN; }
        }
        public static DataField _CAC_TAGTYPE
        {
            get { return gCAC_TAGTYPE; }
        }
        public static DataField _CAC_CRYPT_REC
        {
            get { return gCAC_CRYPT_REC; }
        }
        public static DataField _CAC_CRYPT_SIGN
        {
            get { return gCAC_CRYPT_SIGN; }
        }
        public static DataField _CAC_CRDUPDSTAT
        {
            get { return gCAC_CRDUPDSTAT; }
        }
        public static DataField _CSAM_TRANNBR
        {
            get { return gCSAM_TRANNBR; }
        }
        public static DataField _CAC_PURSEASERIE
        {
            get { return gCAC_PURSEASERIE; }
        }
        public static DataField _CAC_PURSEBSERIE
        {
            get { return gCAC_PURSEBSERIE; }
        }
        public static DataField _CAC_VALIDATIONSTATUS
        {
            get { return gCAC_VALIDATIONSTATUS; }
        }
        #endregion



        #region Lists
        /// <summary>
        /// The composite key has nine columns. Any code that pairs key values with this list by
        /// position depends on this exact order: ISS_ID, CD_ID, CRD_SNR, USR_ID, CI_ID, APP_ISS_ID,
        /// APP_ID, CIAPP_SEQNBR, CAC_SEQNBR. readonly only stops the field from being reassigned;
        /// the list's contents can still be changed.
        /// </summary>
        readonly static List<DataField> _PKFields = new List<DataField>() { gISS_ID, gCD_ID, gCRD_SNR, gUSR_ID, gCI_ID, gAPP_ISS_ID, gAPP_ID, gCIAPP_SEQNBR, gCAC_SEQNBR };
        /// <summary>
        /// Returns the same list object on every call, so an item added by one caller widens the
        /// key for every other caller.
        /// </summary>
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        #endregion
    }
}
