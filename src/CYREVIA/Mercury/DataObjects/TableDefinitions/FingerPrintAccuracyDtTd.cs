/*
 * Holds the FINGERPRINTACCURACYDT table description: the name, the alias FPAD, eight column
 * DataFields, the full column list and a key list with FPAD_ID alone. FPAM_ID carries the name of
 * FingerPrintAccuracyMtTd's key column. FPAD_ID is reused by name in FingerPrintAccDtXConditionTd
 * and FingerPrintAccuracyDtXUserTypeTd, though each class holds its own DataField instances. All
 * values are fixed once static initialization finishes.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class FingerPrintAccuracyDtTd
    {
        public static string TableName
        {
            get
            {
                return "FINGERPRINTACCURACYDT";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "FPAD";
            }
        }

        private static DataField gFPAD_ID = new DataField("FPAD_ID", DataFieldType.sftValue);
        /// <summary>
        /// FPAM_ID is a plain column here, not part of the key.
        /// </summary>
        private static DataField gFPAM_ID = new DataField("FPAM_ID", DataFieldType.sftValue);
        /// <summary>
        /// REGISTERACCURACY, REQUESTACCURACY and PRIORITY are all tagged sftValue. STATUS and
        /// REGUSER are the only string columns, and REGDATE is the only date.
        /// </summary>
        private static DataField gFPAD_REGISTERACCURACY = new DataField("FPAD_REGISTERACCURACY", DataFieldType.sftValue);
        private static DataField gFPAD_REQUESTACCURACY = new DataField("FPAD_REQUESTACCURACY", DataFieldType.sftValue);
        private static DataField gFPAD_PRIORITY = new DataField("FPAD_PRIORITY", DataFieldType.sftValue);
        private static DataField gFPAD_STATUS = new DataField("FPAD_STATUS", DataFieldType.sftString);
        private static DataField gFPAD_REGDATE = new DataField("FPAD_REGDATE", DataFieldType.sftDateTime);
        private static DataField gFPAD_REGUSER = new DataField("FPAD_REGUSER", DataFieldType.sftString);


        public static DataField _FPAD_ID
        {
            get
            {
                return gFPAD_ID;
            }
        }
        public static DataField _FPAM_ID
        {
            get
            {
                return gFPAM_ID;
            }
        }
        public static DataField _FPAD_REGISTERACCURACY
        {
            get
            {
                return gFPAD_REGISTERACCURACY;
            }
        }
        public static DataField _FPAD_REQUESTACCURACY
        {
            get
            {
                return gFPAD_REQUESTACCURACY;
            }
        }
        public static DataField _FPAD_PRIORITY
        {
            get
            {
                return gFPAD_PRIORITY;
            }
        }
        public static DataField _FPAD_STATUS
        {
            get
            {
                return gFPAD_STATUS;
            }
        }
        public static DataField _FPAD_REGDATE
        {
            get
            {
                return gFPAD_REGDATE;
            }
        }
        public static DataField _FPAD_REGUSER
        {
            get
            {
                return gFPAD_REGUSER;
            }
        }

        /// <summary>
        /// All eight columns, in declaration order. The list comes after the fields because static
        /// initializers run in text order, which ensures no entry is null.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
        {
            gFPAD_ID,
            gFPAM_ID,
            gFPAD_REGISTERACCURACY,
            gFPAD_REQUESTACCURACY,
            gFPAD_PRIORITY,
            gFPAD_STATUS,
            gFPAD_REGDATE,
            gFPAD_REGUSER,
        };

        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gFPAD_ID,
        };

        public static List <DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// Returns the shared list, not a copy.
        /// </summary>
        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }
    }
}
