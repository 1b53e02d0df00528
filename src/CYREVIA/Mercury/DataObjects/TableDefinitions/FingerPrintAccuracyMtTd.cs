/*
 * Holds the FINGERPRINTACCURACYMT table description: the name, the alias FPAM, seven column
 * DataFields, the full column list and a key list holding FPAM_ID. FPAM_ID also names a plain
 * column of FingerPrintAccuracyDtTd, which constructs its own DataField for it. The DataFields are
 * created once, when the class is first used, and every property returns the stored instances.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class FingerPrintAccuracyMtTd
    {
        public static string TableName
        {
            get
            {
                return "FINGERPRINTACCURACYMT";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "FPAM";
            }
        }

        private static DataField gFPAM_ID = new DataField("FPAM_ID", DataFieldType.sftValue);
        private static DataField gFPAM_DESC = new DataField("FPAM_DESC", DataFieldType.sftString);
        /// <summary>
        /// FPAM_ALLOWSYSTEMUPDATE and FPAM_QTYMINRETRY are both tagged sftValue, the same tag the
        /// ID column uses, not sftString.
        /// </summary>
        private static DataField gFPAM_ALLOWSYSTEMUPDATE = new DataField("FPAM_ALLOWSYSTEMUPDATE", DataFieldType.sftValue);
        private static DataField gFPAM_QTYMINRETRY = new DataField("FPAM_QTYMINRETRY", DataFieldType.sftValue);
        private static DataField gFPAM_STATUS = new DataField("FPAM_STATUS", DataFieldType.sftString);
        private static DataField gFPAM_REGDATE = new DataField("FPAM_REGDATE", DataFieldType.sftDateTime);
        private static DataField gFPAM_REGUSER = new DataField("FPAM_REGUSER", DataFieldType.sftString);


        public static DataField _FPAM_ID
        {
            get
            {
                return gFPAM_ID;
            }
        }
        public static DataField _FPAM_DESC
        {
            get
            {
                return gFPAM_DESC;
            }
        }
        public static DataField _FPAM_ALLOWSYSTEMUPDATE
        {
            get
            {
                return gFPAM_ALLOWSYSTEMUPDATE;
            }
        }
        public static DataField _FPAM_QTYMINRETRY
        {
            get
            {
                return gFPAM_QTYMINRETRY;
            }
        }
        public static DataField _FPAM_STATUS
        {
            get
            {
                return gFPAM_STATUS;
            }
        }
        public static DataField _FPAM_REGDATE
        {
            get
            {
                return gFPAM_REGDATE;
            }
        }
        public static DataField _FPAM_REGUSER
        {
            get
            {
                return gFPAM_REGUSER;
            }
        }

        /// <summary>
        /// Lists all seven columns in declaration order. It sits below the field declarations
        /// because static initializers run top to bottom; an earlier list would hold nulls.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
        {
            gFPAM_ID,
            gFPAM_DESC,
            gFPAM_ALLOWSYSTEMUPDATE,
            gFPAM_QTYMINRETRY,
            gFPAM_STATUS,
            gFPAM_REGDATE,
            gFPAM_REGUSER,
        };

        /// <summary>
        /// Single-column key on FPAM_ID, the same object as gTableFields[0].
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gFPAM_ID,
        };

        /// <summary>
        /// Returns the stored list itself, so a caller that modifies it changes the description for
        /// the whole process.
        /// </summary>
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
