/*
 * Holds the FINGERPRINTACCURACYDTXUSERTYPE table description: the name, the alias FPADUT, six
 * column DataFields, the full column list and a key list holding FPADUT_ID. Besides its own key,
 * the table carries FPAD_ID and UT_ID columns plus status, registration date and registering-user
 * columns. Everything is built once during static initialization and returned by reference.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class FingerPrintAccuracyDtXUserTypeTd
    {
        public static string TableName
        {
            get
            {
                return "FINGERPRINTACCURACYDTXUSERTYPE";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "FPADUT";
            }
        }

        private static DataField gFPADUT_ID = new DataField("FPADUT_ID", DataFieldType.sftValue);
        /// <summary>
        /// Same column name as FingerPrintAccuracyDtTd's key, but a separate DataField instance, so
        /// the two objects are not equal by reference.
        /// </summary>
        private static DataField gFPAD_ID = new DataField("FPAD_ID", DataFieldType.sftValue);
        private static DataField gUT_ID = new DataField("UT_ID", DataFieldType.sftValue);
        private static DataField gFPADUT_STATUS = new DataField("FPADUT_STATUS", DataFieldType.sftString);
        private static DataField gFPADUT_REGDATE = new DataField("FPADUT_REGDATE", DataFieldType.sftDateTime);
        private static DataField gFPADUT_REGUSER = new DataField("FPADUT_REGUSER", DataFieldType.sftString);


        public static DataField _FPADUT_ID
        {
            get
            {
                return gFPADUT_ID;
            }
        }
        public static DataField _FPAD_ID
        {
            get
            {
                return gFPAD_ID;
            }
        }
        public static DataField _UT_ID
        {
            get
            {
                return gUT_ID;
            }
        }
        public static DataField _FPADUT_STATUS
        {
            get
            {
                return gFPADUT_STATUS;
            }
        }
        public static DataField _FPADUT_REGDATE
        {
            get
            {
                return gFPADUT_REGDATE;
            }
        }
        public static DataField _FPADUT_REGUSER
        {
            get
            {
                return gFPADUT_REGUSER;
            }
        }

        /// <summary>
        /// Six entries in declaration order. The list must follow the field declarations, since
        /// static initializers run top to bottom.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
        {
            gFPADUT_ID,
            gFPAD_ID,
            gUT_ID,
            gFPADUT_STATUS,
            gFPADUT_REGDATE,
            gFPADUT_REGUSER,
        };

        /// <summary>
        /// The key is FPADUT_ID alone; FPAD_ID and UT_ID are not key columns in this description.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gFPADUT_ID,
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
