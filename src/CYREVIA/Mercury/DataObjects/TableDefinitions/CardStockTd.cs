/*
 * Describes the CardStock table by its name and fifteen columns, each a DataField pairing the
 * column name with a DataFieldType. Every column follows one pattern: a private static field built
 * once by its initializer, and a public getter-only property that returns it, so callers can read
 * the definitions but not replace them.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class CardStockTd
    {
        /// <summary>
        /// The first argument is the column name as text and the second its type. ISS_ID, CD_ID,
        /// CRD_SNR and USR_ID appear with the same name and Number type in
        /// CardsXUsersXApplicationsTd, but each class builds its own DataField, so changing one
        /// does not change the other.
        /// </summary>
        static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
        public static DataField _ISS_ID { get { return gISS_ID; } }
        static DataField gCD_ID = new DataField("CD_ID", DataFieldType.Number);
        public static DataField _CD_ID { get { return gCD_ID; } }
        static DataField gCRD_SNR = new DataField("CRD_SNR", DataFieldType.Number);
        public static DataField _CRD_SNR { get { return gCRD_SNR; } }
        static DataField gCRD_INTSNR = new DataField("CRD_INTSNR", DataFieldType.Number);
        public static DataField _CRD_INTSNR { get { return gCRD_INTSNR; } }
        static DataField gCRDSTK_STATUS = new DataField("CRDSTK_STATUS", DataFieldType.String);
        public static DataField _CRDSTK_STATUS { get { return gCRDSTK_STATUS; } }
        static DataField gCRDSTK_REGDATE = new DataField("CRDSTK_REGDATE", DataFieldType.Date);
        public static DataField _CRDSTK_REGDATE { get { return gCRDSTK_REGDATE; } }
        static DataField gCRDSTK_REGUSER = new DataField("CRDSTK_REGUSER", DataFieldType.String);
        public static DataField _CRDSTK_REGUSER { get { return gCRDSTK_REGUSER; } }
        static DataField gCRDSTK_SIGNATURE = new DataField("CRDSTK_SIGNATURE", DataFieldType.String);
        public static DataField _CRDSTK_SIGNATURE { get { return gCRDSTK_SIGNATURE; } }
        static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Number);
        public static DataField _USR_ID { get { return gUSR_ID; } }
        static DataField gUSR_NAME = new DataField("USR_NAME", DataFieldType.String);
        public static DataField _USR_NAME { get { return gUSR_NAME; } }
        static DataField gUSR_BIRTHDATE = new DataField("USR_BIRTHDATE", DataFieldType.Date);
        public static DataField _USR_BIRTHDATE { get { return gUSR_BIRTHDATE; } }
        /// <summary>
        /// The literal begins USER_ rather than the USR_ of the columns above; it is passed exactly
        /// as written, so keep it that way.
        /// </summary>
        static DataField gUSER_DOCNUMBER_CPF = new DataField("USER_DOCNUMBER_CPF", DataFieldType.Number);
        public static DataField _USER_DOCNUMBER_CPF { get { return gUSER_DOCNUMBER_CPF; } }
        /// <summary>
        /// ECTE_VERSION also appears in CardTemplateXApplicationTd, and CTE_ID in both template
        /// classes, each time as a Number.
        /// </summary>
        static DataField gECTE_VERSION = new DataField("ECTE_VERSION", DataFieldType.Number);
        public static DataField _ECTE_VERSION { get { return gECTE_VERSION; } }
        static DataField gCTE_ID = new DataField("CTE_ID", DataFieldType.Number);
        public static DataField _CTE_ID { get { return gCTE_ID; } }
        static DataField gCRD_CHKDG = new DataField("CRD_CHKDG", DataFieldType.Number);
        public static DataField _CRD_CHKDG { get { return gCRD_CHKDG; } }
        /// <summary>
        /// TableName is a plain string rather than a DataField, and each read returns the same
        /// literal.
        /// </summary>
        public static string TableName { get { return "CardStock"; } }
    }
}
