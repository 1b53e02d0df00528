/*
 * Holds the FINGERPRINTACCDTXCONDITION table description: the name, the alias FPAFPAC, six column
 * DataFields, the full column list and a one-column key. FPAD_ID and FPAC_ID carry the same names
 * as the key columns of FingerPrintAccuracyDtTd and FingerPrintAccuracyConditionTd. Each class
 * still builds its own DataField objects, so no instance is shared across these classes.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class FingerPrintAccDtXConditionTd
    {
        public static string TableName
        {
            get
            {
                return "FINGERPRINTACCDTXCONDITION";
            }
        }

        public static string TableAlias
        {
            get
            {
                // The alias matches the prefix of this table's own columns, such as FPAFPAC_ID and
                // FPAFPAC_STATUS.
                return "FPAFPAC";
            }
        }

        /// <summary>
        /// Keep these declarations above the two lists, since static initializers run top to bottom
        /// and an earlier list would hold nulls.
        /// </summary>
        private static DataField gFPAFPAC_ID = new DataField("FPAFPAC_ID", DataFieldType.sftValue);
        private static DataField gFPAD_ID = new DataField("FPAD_ID", DataFieldType.sftValue);
        private static DataField gFPAC_ID = new DataField("FPAC_ID", DataFieldType.sftValue);
        private static DataField gFPAFPAC_STATUS = new DataField("FPAFPAC_STATUS", DataFieldType.sftString);
        private static DataField gFPAFPAC_REGDATE = new DataField("FPAFPAC_REGDATE", DataFieldType.sftDateTime);
        private static DataField gFPAFPAC_REGUSER = new DataField("FPAFPAC_REGUSER", DataFieldType.sftString);


        public static DataField _FPAFPAC_ID
        {
            get
            {
                return gFPAFPAC_ID;
            }
        }
        public static DataField _FPAD_ID
        {
            get
            {
                return gFPAD_ID;
            }
        }
        public static DataField _FPAC_ID
        {
            get
            {
                return gFPAC_ID;
            }
        }
        public static DataField _FPAFPAC_STATUS
        {
            get
            {
                return gFPAFPAC_STATUS;
            }
        }
        public static DataField _FPAFPAC_REGDATE
        {
            get
            {
                return gFPAFPAC_REGDATE;
            }
        }
        public static DataField _FPAFPAC_REGUSER
        {
            get
            {
                return gFPAFPAC_REGUSER;
            }
        }

        /// <summary>
        /// All six columns, in declaration order; TableFields returns this list by reference, not
        /// as a copy.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
        {
            gFPAFPAC_ID,
            gFPAD_ID,
            gFPAC_ID,
            gFPAFPAC_STATUS,
            gFPAFPAC_REGDATE,
            gFPAFPAC_REGUSER,
        };

        /// <summary>
        /// Only FPAFPAC_ID is in the key; FPAD_ID and FPAC_ID are ordinary columns here.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gFPAFPAC_ID,
        };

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
