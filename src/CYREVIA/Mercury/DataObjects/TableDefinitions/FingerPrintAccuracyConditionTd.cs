/*
 * Holds the FINGERPRINTACCURACYCONDITION table description: the name, the alias FPAC, three column
 * DataFields created once at static initialization, a list of all three and a key list holding
 * only FPAC_ID.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class FingerPrintAccuracyConditionTd
    {
        public static string TableName
        {
            get
            {
                return "FINGERPRINTACCURACYCONDITION";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "FPAC";
            }
        }

        private static DataField gFPAC_ID = new DataField("FPAC_ID", DataFieldType.sftValue);
        private static DataField gFPAC_DESC = new DataField("FPAC_DESC", DataFieldType.sftString);
        /// <summary>
        /// FPAC_BINID carries the sftValue tag like the ID, leaving FPAC_DESC as the only string
        /// column.
        /// </summary>
        private static DataField gFPAC_BINID = new DataField("FPAC_BINID", DataFieldType.sftValue);


        public static DataField _FPAC_ID
        {
            get
            {
                return gFPAC_ID;
            }
        }
        public static DataField _FPAC_DESC
        {
            get
            {
                return gFPAC_DESC;
            }
        }
        public static DataField _FPAC_BINID
        {
            get
            {
                return gFPAC_BINID;
            }
        }

        /// <summary>
        /// Entries follow declaration order. The list must stay below the field declarations,
        /// because static initializers run top to bottom.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
        {
            gFPAC_ID,
            gFPAC_DESC,
            gFPAC_BINID,
        };

        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gFPAC_ID,
        };

        public static List <DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// Returns the same list on every call; readonly fixes the reference, not the contents.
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
