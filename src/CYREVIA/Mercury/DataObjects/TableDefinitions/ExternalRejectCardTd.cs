/*
 * Describes the EXTERNALREJECTCARD table as shared DataField instances. Each column is created
 * once as a private static readonly field and exposed through a matching read-only static
 * property, alongside the table name, the sequence name and the primary-key list. The
 * RejectFileType enum is declared with the table. The class holds no logic beyond returning these
 * objects.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ExternalRejectCardTd
    {
        #region Table Info
        /// <summary>
        /// Both getters return fixed literals, and the sequence has the same name as the ERJC_ID
        /// key column.
        /// </summary>
        public static string TableName { get { return "EXTERNALREJECTCARD"; } }
        public static string SequenceName { get { return "ERJC_ID"; } }
        #endregion

        #region enum RejectFileType
        /// <summary>
        /// Members carry explicit values from 1 to 6, so the stored or compared numbers stay the
        /// same even if members are reordered or new ones are inserted.
        /// </summary>
        public enum RejectFileType
        {
            Leg = 1,
            Ope = 2,
            Ext = 3,
            Int = 4,
            Qua = 5,
            Neg = 6
        }
        #endregion

        #region ExternalReject fields

        /// <summary>
        /// Static readonly fields are initialised once before the class is first used, so every
        /// property below returns the same DataField object on every call.
        /// </summary>
        private static readonly DataField gERJC_ID = new DataField("ERJC_ID");
        private static readonly DataField gERJT_ID = new DataField("ERJT_ID");
        private static readonly DataField gERJC_BATCHID = new DataField("ERJC_BATCHID");
        private static readonly DataField gUSR_ID = new DataField("USR_ID");
        /// <summary>
        /// Fields built with a DataFieldType carry that type explicitly; fields built with only a
        /// name, such as ERJC_ID above and ERJC_CPF below, get whatever default the one-argument
        /// DataField constructor sets.
        /// </summary>
        private static readonly DataField gERJC_USR_NAME = new DataField("ERJC_USR_NAME", DataFieldType.String);
        private static readonly DataField gERJC_USR_BIRTHDATE = new DataField("ERJC_USR_BIRTHDATE", DataFieldType.DateTime);
        private static readonly DataField gERJC_USR_NAMEMOTHER = new DataField("ERJC_USR_NAMEMOTHER", DataFieldType.String);
        private static readonly DataField gERJC_CPF = new DataField("ERJC_CPF");
        private static readonly DataField gERJC_RG = new DataField("ERJC_RG", DataFieldType.String);
        private static readonly DataField gISS_ID = new DataField("ISS_ID");
        private static readonly DataField gCD_ID = new DataField("CD_ID");
        private static readonly DataField gCRD_SNR = new DataField("CRD_SNR");
        private static readonly DataField gCRD_CHKDG = new DataField("CRD_CHKDG");
        private static readonly DataField gCRD_INTSNR = new DataField("CRD_INTSNR");
        private static readonly DataField gERJC_REJECTDATE = new DataField("ERJC_REJECTDATE", DataFieldType.DateTime);
        private static readonly DataField gERJC_COMMENT = new DataField("ERJC_COMMENT", DataFieldType.String);
        /// <summary>
        /// ERJFT_ID is a different column from ERJT_ID; the enum above gives named values 1 to 6,
        /// but nothing in this class ties the enum to either column.
        /// </summary>
        private static readonly DataField gERJFT_ID = new DataField("ERJFT_ID");
        private static readonly DataField gERJC_FILEDATE = new DataField("ERJC_FILEDATE", DataFieldType.DateTime);
        private static readonly DataField gERJC_FILENAME = new DataField("ERJC_FILENAME", DataFieldType.String);
        private static readonly DataField gERJC_ACTION = new DataField("ERJC_ACTION", DataFieldType.String);
        private static readonly DataField gERJC_ACTIONCODE = new DataField("ERJC_ACTIONCODE", DataFieldType.String);
        private static readonly DataField gERJC_CARDSTATUS = new DataField("ERJC_CARDSTATUS", DataFieldType.String);
        private static readonly DataField gERJC_SIGNATURE = new DataField("ERJC_SIGNATURE", DataFieldType.String);
        private static readonly DataField gERJC_RECORDDATE = new DataField("ERJC_RECORDDATE", DataFieldType.String);
        private static readonly DataField gCTE_ID = new DataField("CTE_ID", DataFieldType.String);
        private static readonly DataField gECTE_VERSION = new DataField("ECTE_VERSION", DataFieldType.String);
        private static readonly DataField gERJC_REGDATE = new DataField("ERJC_REGDATE", DataFieldType.DateTime);
        private static readonly DataField gERJC_REGDATEINI = new DataField("ERJC_REGDATEINI", DataFieldType.DateTime);
        private static readonly DataField gERJC_REGDATEEND = new DataField("ERJC_REGDATEEND", DataFieldType.DateTime);
        /// <summary>
        /// ERJT_DESC is also declared in ExternalRejectTypeTd, where it is typed String; here it
        /// uses the one-argument constructor, so the two definitions are separate objects built
        /// differently.
        /// </summary>
        private static readonly DataField gERJFT_DESC = new DataField("ERJFT_DESC");
        private static readonly DataField gERJT_DESC = new DataField("ERJT_DESC");
        private static readonly DataField gEFID_ID = new DataField("EFID_ID");

        /// <summary>
        /// These three ids are declared apart from the rest but are exposed through properties in
        /// the same way.
        /// </summary>
        private static readonly DataField gERCD_ID = new DataField("ERCD_ID");
        private static readonly DataField gERCM_ID = new DataField("ERCM_ID");
        private static readonly DataField gEFE_ID = new DataField("EFE_ID");

        #endregion

        #region TablesProperties

        /// <summary>
        /// Each property simply returns its backing field; because the fields are private, code
        /// outside the class can reach a column only through these underscore-prefixed properties.
        /// </summary>
        public static DataField _ERJC_ID { get { return ExternalRejectCardTd.gERJC_ID; } }
        public static DataField _ERJT_ID { get { return ExternalRejectCardTd.gERJT_ID; } }
        public static DataField _ERJC_BATCHID { get { return ExternalRejectCardTd.gERJC_BATCHID; } }
        public static DataField _USR_ID { get { return ExternalRejectCardTd.gUSR_ID; } }
        public static DataField _ERJC_USR_NAME { get { return ExternalRejectCardTd.gERJC_USR_NAME; } }
        public static DataField _ERJC_USR_BIRTHDATE { get { return ExternalRejectCardTd.gERJC_USR_BIRTHDATE; } }
        public static DataField _ERJC_USR_NAMEMOTHER { get { return ExternalRejectCardTd.gERJC_USR_NAMEMOTHER; } }
        public static DataField _ERJC_CPF { get { return ExternalRejectCardTd.gERJC_CPF; } }
        public static DataField _ERJC_RG { get { return ExternalRejectCardTd.gERJC_RG; } }
        public static DataField _ISS_ID { get { return ExternalRejectCardTd.gISS_ID; } }
        public static DataField _CD_ID { get { return ExternalRejectCardTd.gCD_ID; } }
        public static DataField _CRD_SNR { get { return ExternalRejectCardTd.gCRD_SNR; } }
        public static DataField _CRD_CHKDG { get { return ExternalRejectCardTd.gCRD_CHKDG; } }
        public static DataField _CRD_INTSNR { get { return ExternalRejectCardTd.gCRD_INTSNR; } }
        public static DataField _ERJC_REJECTDATE { get { return ExternalRejectCardTd.gERJC_REJECTDATE; } }
        public static DataField _ERJC_COMMENT { get { return ExternalRejectCardTd.gERJC_COMMENT; } }
        public static DataField _ERJFT_ID { get { return ExternalRejectCardTd.gERJFT_ID; } }
        public static DataField _ERJC_FILEDATE { get { return ExternalRejectCardTd.gERJC_FILEDATE; } }
        public static DataField _ERJC_FILENAME { get { return ExternalRejectCardTd.gERJC_FILENAME; } }
        public static DataField _ERJC_ACTION { get { return ExternalRejectCardTd.gERJC_ACTION; } }
        public static DataField _ERJC_ACTIONCODE { get { return ExternalRejectCardTd.gERJC_ACTIONCODE; } }
        public static DataField _ERJC_CARDSTATUS { get { return ExternalRejectCardTd.gERJC_CARDSTATUS; } }
        public static DataField _ERJC_SIGNATURE { get { return ExternalRejectCardTd.gERJC_SIGNATURE; } }
        public static DataField _ERJC_RECORDDATE { get { return ExternalRejectCardTd.gERJC_RECORDDATE; } }
        public static DataField _CTE_ID { get { return ExternalRejectCardTd.gCTE_ID; } }
        public static DataField _ECTE_VERSION { get { return ExternalRejectCardTd.gECTE_VERSION; } }
        public static DataField _ERJC_REGDATE { get { return ExternalRejectCardTd.gERJC_REGDATE; } }
        public static DataField _ERJC_REGDATEINI { get { return ExternalRejectCardTd.gERJC_REGDATEINI; } }
        public static DataField _ERJC_REGDATEEND { get { return ExternalRejectCardTd.gERJC_REGDATEEND; } }
        public static DataField _ERJFT_DESC { get { return ExternalRejectCardTd.gERJFT_DESC; } }
        public static DataField _ERJT_DESC { get { return ExternalRejectCardTd.gERJT_DESC; } }
        public static DataField _EFID_ID { get { return ExternalRejectCardTd.gEFID_ID; } }
        public static DataField _ERCD_ID { get { return ExternalRejectCardTd.gERCD_ID; } }
        public static DataField _ERCM_ID { get { return ExternalRejectCardTd.gERCM_ID; } }
        public static DataField _EFE_ID { get { return ExternalRejectCardTd.gEFE_ID; } }

        #endregion

        #region Table PropertiesLists
        /// <summary>
        /// ERJC_ID is the only primary-key column, and the list holds the same DataField instance
        /// that _ERJC_ID returns, so the two are equal by reference.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>() { gERJC_ID };
        /// <summary>
        /// The getter hands out the list itself, not a copy, so an Add or Remove by any caller
        /// changes the key list that every other caller sees for the life of the process.
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }
        #endregion

    }
}
