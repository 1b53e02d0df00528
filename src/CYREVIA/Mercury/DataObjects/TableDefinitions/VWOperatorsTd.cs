/*
 * Supplies column descriptors only: unlike the other definitions here, it has no TableName and no
 * PKFields, so neither a source name nor a key comes from this class. Each column is one private
 * static DataField, created once from its column name and type and returned by a matching
 * property. The PTC_ columns come in an _ORIG set and a _TEMP set with the same stems, followed by
 * a start date and an end date.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class VWOperatorsTd
    {
        /// <summary>
        /// USR_ID and PRS_ID are Numeric; neither is marked as a key, since the class has no
        /// PKFields.
        /// </summary>
        private static DataField gUSR_ID = new DataField("USR_ID", DataFieldType.Numeric);
        public static DataField _USR_ID
        {
            get
            {
                return gUSR_ID;
            }
        }

        private static DataField gPRS_ID = new DataField("PRS_ID", DataFieldType.Numeric);
        public static DataField _PRS_ID
        {
            get
            {
                return gPRS_ID;
            }
        }

        /// <summary>
        /// The property is named _USER_NAME, but the column string is USR_NAME; the string passed
        /// to DataField is what names the column.
        /// </summary>
        private static DataField gUSER_NAME = new DataField("USR_NAME", DataFieldType.String);
        public static DataField _USER_NAME
        {
            get
            {
                return gUSER_NAME;
            }
        }

        /// <summary>
        /// Numeric, like every column in this class apart from USR_NAME and the two PTC_ date
        /// columns.
        /// </summary>
        private static DataField gPRS_HRID = new DataField("PRS_HRID", DataFieldType.Numeric);
        public static DataField _PRS_HRID
        {
            get
            {
                return gPRS_HRID;
            }
        }

        /// <summary>
        /// Here ISS_ID and CD_ID follow PRS_HRID, whereas the PTC_ sets list CI_ID before ISS_ID
        /// and CD_ID.
        /// </summary>
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Numeric);
        public static DataField _ISS_ID
        {
            get
            {
                return gISS_ID;
            }
        }

        private static DataField gCD_ID = new DataField("CD_ID", DataFieldType.Numeric);
        public static DataField _CD_ID
        {
            get
            {
                return gCD_ID;
            }
        }

        /// <summary>
        /// CRD_SNR and CRD_CHKDG are separate Numeric columns, with CI_ID declared between them.
        /// </summary>
        private static DataField gCRD_SNR = new DataField("CRD_SNR", DataFieldType.Numeric);
        public static DataField _CRD_SNR
        {
            get
            {
                return gCRD_SNR;
            }
        }

        private static DataField gCI_ID = new DataField("CI_ID", DataFieldType.Numeric);
        public static DataField _CI_ID
        {
            get
            {
                return gCI_ID;
            }
        }

        private static DataField gCRD_CHKDG = new DataField("CRD_CHKDG", DataFieldType.Numeric);
        public static DataField _CRD_CHKDG
        {
            get
            {
                return gCRD_CHKDG;
            }
        }

        /// <summary>
        /// Numeric, and the last column before the PTC_ group.
        /// </summary>
        private static DataField gTP_ID = new DataField("TP_ID", DataFieldType.Numeric);
        public static DataField _TP_ID
        {
            get
            {
                return gTP_ID;
            }
        }

        /// <summary>
        /// The five _ORIG columns carry the stems PRS_HRID, CI_ID, ISS_ID, CD_ID and CRDSNR with a
        /// PTC_ prefix. CRDSNR lacks the underscore that CRD_SNR has above, so the column strings
        /// must be copied exactly.
        /// </summary>
        private static DataField gPTC_PRS_HRID_ORIG = new DataField("PTC_PRS_HRID_ORIG", DataFieldType.Numeric);
        public static DataField _PTC_PRS_HRID_ORIG
        {
            get
            {
                return gPTC_PRS_HRID_ORIG;
            }
        }

        private static DataField gPTC_CI_ID_ORIG = new DataField("PTC_CI_ID_ORIG", DataFieldType.Numeric);
        public static DataField _PTC_CI_ID_ORIG
        {
            get
            {
                return gPTC_CI_ID_ORIG;
            }
        }

        private static DataField gPTC_ISS_ID_ORIG = new DataField("PTC_ISS_ID_ORIG", DataFieldType.Numeric);
        public static DataField _PTC_ISS_ID_ORIG
        {
            get
            {
                return gPTC_ISS_ID_ORIG;
            }
        }

        private static DataField gPTC_CD_ID_ORIG = new DataField("PTC_CD_ID_ORIG", DataFieldType.Numeric);
        public static DataField _PTC_CD_ID_ORIG
        {
            get
            {
                return gPTC_CD_ID_ORIG;
            }
        }

        private static DataField gPTC_CRDSNR_ORIG = new DataField("PTC_CRDSNR_ORIG", DataFieldType.Numeric);
        public static DataField _PTC_CRDSNR_ORIG
        {
            get
            {
                return gPTC_CRDSNR_ORIG;
            }
        }

        /// <summary>
        /// The five _TEMP columns repeat the _ORIG stems in the same order: PRS_HRID, CI_ID,
        /// ISS_ID, CD_ID, CRDSNR.
        /// </summary>
        private static DataField gPTC_PRS_HRID_TEMP = new DataField("PTC_PRS_HRID_TEMP", DataFieldType.Numeric);
        public static DataField _PTC_PRS_HRID_TEMP
        {
            get
            {
                return gPTC_PRS_HRID_TEMP;
            }
        }

        private static DataField gPTC_CI_ID_TEMP = new DataField("PTC_CI_ID_TEMP", DataFieldType.Numeric);
        public static DataField _PTC_CI_ID_TEMP
        {
            get
            {
                return gPTC_CI_ID_TEMP;
            }
        }

        private static DataField gPTC_ISS_ID_TEMP = new DataField("PTC_ISS_ID_TEMP", DataFieldType.Numeric);
        public static DataField _PTC_ISS_ID_TEMP
        {
            get
            {
                return gPTC_ISS_ID_TEMP;
            }
        }

        private static DataField gPTC_CD_ID_TEMP = new DataField("PTC_CD_ID_TEMP", DataFieldType.Numeric);
        public static DataField _PTC_CD_ID_TEMP
        {
            get
            {
                return gPTC_CD_ID_TEMP;
            }
        }

        private static DataField gPTC_CRDSNR_TEMP = new DataField("PTC_CRDSNR_TEMP", DataFieldType.Numeric);
        public static DataField _PTC_CRDSNR_TEMP
        {
            get
            {
                return gPTC_CRDSNR_TEMP;
            }
        }

        /// <summary>
        /// PTC_STARTDATE and PTC_ENDDATE are the only DateTime columns in the class.
        /// </summary>
        private static DataField gPTC_STARTDATE = new DataField("PTC_STARTDATE", DataFieldType.DateTime);
        public static DataField _PTC_STARTDATE
        {
            get
            {
                return gPTC_STARTDATE;
            }
        }

        private static DataField gPTC_ENDDATE = new DataField("PTC_ENDDATE", DataFieldType.DateTime);
        public static DataField _PTC_ENDDATE
        {
            get
            {
                return gPTC_ENDDATE;
            }
        }
    }
}
