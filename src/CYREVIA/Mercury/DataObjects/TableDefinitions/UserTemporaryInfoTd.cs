/*
 * Describes the USERTEMPORARYINFO table, under the alias UTI, as fifteen static DataField column
 * descriptors, each returned as a single shared instance by its property. TableFields lists all
 * fifteen in declaration order, so positions in the list match the declaration sequence. PKFields
 * holds only UTI_ID. Both lists are built from references to the fields above them and depend on
 * C#'s textual order of static initialization.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class UserTemporaryInfoTd
    {
        #region "Class vars"

        public static string TableName { get { return "USERTEMPORARYINFO"; } }
        public static string TableAlias { get { return "UTI"; } }

        /// <summary>
        /// The column set mixes Number columns such as the IDs and card serial numbers, String
        /// columns such as the document numbers and phone number, and the two Date columns
        /// UTI_BIRTHDATE and UTI_REGDATE.
        /// </summary>
        static DataField gUTI_ID = new DataField("UTI_ID", DataFieldType.Number);
        /// <summary>
        /// DT_ID_2 and DT_ID are two distinct columns with separate descriptors. The same holds for
        /// UTI_DOCUMENTNBR2 and UTI_DOCUMENTNBR.
        /// </summary>
        static DataField gDT_ID_2 = new DataField("DT_ID_2", DataFieldType.Number);
        static DataField gCRD_INTSNR = new DataField("CRD_INTSNR", DataFieldType.Number);
        static DataField gCRD_SNR = new DataField("CRD_SNR", DataFieldType.Number);
        static DataField gUTI_REGUSER = new DataField("UTI_REGUSER", DataFieldType.String);
        static DataField gUTI_DOCUMENTNBR2 = new DataField("UTI_DOCUMENTNBR2", DataFieldType.String);
        static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Number);
        static DataField gUTI_STATUS = new DataField("UTI_STATUS", DataFieldType.String);
        static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Number);
        static DataField gDT_ID = new DataField("DT_ID", DataFieldType.Number);
        /// <summary>
        /// UTI_PHONENBR is typed String, not Number.
        /// </summary>
        static DataField gUTI_PHONENBR = new DataField("UTI_PHONENBR", DataFieldType.String);
        static DataField gUTI_BIRTHDATE = new DataField("UTI_BIRTHDATE", DataFieldType.Date);
        static DataField gCD_ID = new DataField("CD_ID", DataFieldType.Number);
        static DataField gUTI_REGDATE = new DataField("UTI_REGDATE", DataFieldType.Date);
        static DataField gUTI_DOCUMENTNBR = new DataField("UTI_DOCUMENTNBR", DataFieldType.String);

        #endregion

        #region "Public Properties"

        /// <summary>
        /// Each property returns the stored instance, so _UTI_ID is the same object as
        /// TableFields[0] and PKFields[0].
        /// </summary>
        public static DataField _UTI_ID { get { return gUTI_ID; } }
        public static DataField _DT_ID_2 { get { return gDT_ID_2; } }
        public static DataField _CRD_INTSNR { get { return gCRD_INTSNR; } }
        public static DataField _CRD_SNR { get { return gCRD_SNR; } }
        public static DataField _UTI_REGUSER { get { return gUTI_REGUSER; } }
        public static DataField _UTI_DOCUMENTNBR2 { get { return gUTI_DOCUMENTNBR2; } }
        public static DataField _USR_ID { get { return gUSR_ID; } }
        public static DataField _UTI_STATUS { get { return gUTI_STATUS; } }
        public static DataField _ISS_ID { get { return gISS_ID; } }
        public static DataField _DT_ID { get { return gDT_ID; } }
        public static DataField _UTI_PHONENBR { get { return gUTI_PHONENBR; } }
        public static DataField _UTI_BIRTHDATE { get { return gUTI_BIRTHDATE; } }
        public static DataField _CD_ID { get { return gCD_ID; } }
        public static DataField _UTI_REGDATE { get { return gUTI_REGDATE; } }
        public static DataField _UTI_DOCUMENTNBR { get { return gUTI_DOCUMENTNBR; } }
        #endregion

        #region "Tables fields list"

        /// <summary>
        /// All fifteen descriptors, for example index 9 is DT_ID and index 14 is UTI_DOCUMENTNBR. A
        /// new column needs both a field above and an entry here to show up in TableFields.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
         {
            gUTI_ID,
            gDT_ID_2,
            gCRD_INTSNR,
            gCRD_SNR,
            gUTI_REGUSER,
            gUTI_DOCUMENTNBR2,
            gUSR_ID,
            gUTI_STATUS,
            gISS_ID,
            gDT_ID,
            gUTI_PHONENBR,
            gUTI_BIRTHDATE,
            gCD_ID,
            gUTI_REGDATE,
            gUTI_DOCUMENTNBR
         };

        /// <summary>
        /// Returns the shared list; any change to it affects every user of TableFields.
        /// </summary>
        public static List<DataField> TableFields
        {

            get
            {
                return gTableFields;
            }
        }
        #endregion

        #region "PK"

        /// <summary>
        /// Single-column key on UTI_ID.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gUTI_ID
        }
        ;
        public static List<DataField> PKFields
        {
            get { return _PKFields; }

        }
        #endregion
    }
}
