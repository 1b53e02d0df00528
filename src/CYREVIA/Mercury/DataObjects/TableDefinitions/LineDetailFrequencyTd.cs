/*
 * Describes the LINEDETAILFREQUENCY table. It holds the table name, the alias LDF, ten DataField
 * objects, and a key list and a column list built from them. The column list has eight entries:
 * LDF_VEHICLEQTY and FL_UPDONLYSTATUS are exposed as properties but left out of it. LDFT_ID here
 * is a separate DataField object from the LDFT_ID in LineDetailFrequencyTypesTd, even though both
 * carry the same column name.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    using System.Collections.Generic;

    public static class LineDetailFrequencyTd
    {
        public static string TableName
        {
            get
            {
                return "LINEDETAILFREQUENCY";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "LDF";
            }
        }

        public static DataField _LDF_ID
        {
            get
            {
                return gLDF_ID;
            }
        }

        public static DataField _LD_ID
        {
            get
            {
                return gLD_ID;
            }
        }

        public static DataField _LDFT_ID
        {
            get
            {
                return gLDFT_ID;
            }
        }

        /// <summary>
        /// LDF_TIMESTART and LDF_TIMEEND are both Date fields, the same type as LDF_REGDATE.
        /// </summary>
        public static DataField _LDF_TIMESTART
        {
            get
            {
                return gLDF_TIMESTART;
            }
        }

        public static DataField _LDF_TIMEEND
        {
            get
            {
                return gLDF_TIMEEND;
            }
        }

        /// <summary>
        /// LDF_VEHICLEQTY is not listed in gTableFields, so code that iterates TableFields skips
        /// it.
        /// </summary>
        public static DataField _LDF_VEHICLEQTY
        {
            get
            {
                return gLDF_VEHICLEQTY;
            }
        }

        public static DataField _LDF_STATUS
        {
            get
            {
                return gLDF_STATUS;
            }
        }

        public static DataField _LDF_REGDATE
        {
            get
            {
                return gLDF_REGDATE;
            }
        }

        public static DataField _LDF_REGUSER
        {
            get
            {
                return gLDF_REGUSER;
            }
        }

        /// <summary>
        /// This FL_UPDONLYSTATUS is created by this class and is not in gTableFields.
        /// </summary>
        public static DataField _FL_UPDONLYSTATUS
        {
            get
            {
                return gFL_UPDONLYSTATUS;
            }
        }

        private static DataField gLDF_ID = new DataField("LDF_ID", DataFieldType.Number); //Numeric
        private static DataField gLD_ID = new DataField("LD_ID", DataFieldType.Number); //Numeric
        private static DataField gLDFT_ID = new DataField("LDFT_ID", DataFieldType.Number); //Numeric
        private static DataField gLDF_TIMESTART = new DataField("LDF_TIMESTART", DataFieldType.Date); //Date
        private static DataField gLDF_TIMEEND = new DataField("LDF_TIMEEND", DataFieldType.Date); //Date
        private static DataField gLDF_VEHICLEQTY = new DataField("LDF_VEHICLEQTY", DataFieldType.Number); //Numeric
        private static DataField gLDF_STATUS = new DataField("LDF_STATUS", DataFieldType.String); //String
        private static DataField gLDF_REGDATE = new DataField("LDF_REGDATE", DataFieldType.Date); //Date
        private static DataField gLDF_REGUSER = new DataField("LDF_REGUSER", DataFieldType.String); //String
        /// <summary>
        /// The fields above must be initialised before _PKFields and gTableFields below. Static
        /// initializers run in textual order, and a forward reference would capture null.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number); //Number

        /// <summary>
        /// The key is LDF_ID alone. It is declared before the column list, which is harmless
        /// because both lists follow the field initializers.
        /// </summary>
        private static readonly List<DataField> _PKFields
                    = new List<DataField>() { gLDF_ID };

        public static List<DataField> PKFields
        {
            get
            {
                return _PKFields;
            }
        }

        /// <summary>
        /// Iteration yields LDF_ID first. The list goes straight from LDF_TIMEEND to LDF_STATUS, so
        /// a caller pairing values by position must not expect a vehicle quantity slot.
        /// </summary>
        private static List<DataField> gTableFields =
            new List<DataField>() {
                gLDF_ID,
                gLD_ID,
                gLDFT_ID,
                gLDF_TIMESTART,
                gLDF_TIMEEND,
                gLDF_STATUS,
                gLDF_REGDATE,
                gLDF_REGUSER
            };

        /// <summary>
        /// Returns the shared list instance, not a copy.
        /// </summary>
        public static List<DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

    }
}
