/*
 * Describes the TRANSPORTPROVIDERSXLINEMT table. It holds the table name, the alias TPLM, eight
 * DataField objects, and a column list and a key list. The key has three columns, LM_ID, TP_ID and
 * TPLM_SEQNBR, so rows are told apart by all three values together. The column list holds seven
 * entries; FL_UPDONLYSTATUS is exposed as a property but not listed.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class TransportProvidersXLineMtTd
    {
        public static string TableName
        {
            get
            {
                return "TRANSPORTPROVIDERSXLINEMT";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "TPLM";
            }
        }

        public static DataField _LM_ID
        {
            get
            {
                return gLM_ID;
            }
        }

        public static DataField _TP_ID
        {
            get
            {
                return gTP_ID;
            }
        }

        /// <summary>
        /// TPLM_SEQNBR is the third key column. For example, (LM_ID 4, TP_ID 2, TPLM_SEQNBR 1) and
        /// (4, 2, 2) are distinct keys.
        /// </summary>
        public static DataField _TPLM_SEQNBR
        {
            get
            {
                return gTPLM_SEQNBR;
            }
        }

        public static DataField _TPLM_STATUS
        {
            get
            {
                return gTPLM_STATUS;
            }
        }

        public static DataField _TPLM_REGDATE
        {
            get
            {
                return gTPLM_REGDATE;
            }
        }

        public static DataField _TPLM_REGUSER
        {
            get
            {
                return gTPLM_REGUSER;
            }
        }

        /// <summary>
        /// TPLM_BUSQTY is the last entry of gTableFields, after the registration columns.
        /// </summary>
        public static DataField _TPLM_BUSQTY
        {
            get
            {
                return gTPLM_BUSQTY;
            }
        }

        /// <summary>
        /// This FL_UPDONLYSTATUS is this class's own instance and is not in gTableFields.
        /// </summary>
        public static DataField _FL_UPDONLYSTATUS
        {
            get
            {
                return gFL_UPDONLYSTATUS;
            }
        }

        private static DataField gLM_ID = new DataField("LM_ID", DataFieldType.Number); //Numeric
        private static DataField gTP_ID = new DataField("TP_ID", DataFieldType.Number); //Numeric
        private static DataField gTPLM_SEQNBR = new DataField("TPLM_SEQNBR", DataFieldType.Number); //Numeric
        private static DataField gTPLM_STATUS = new DataField("TPLM_STATUS", DataFieldType.String); //String
        private static DataField gTPLM_REGDATE = new DataField("TPLM_REGDATE", DataFieldType.Date); //Date
        private static DataField gTPLM_REGUSER = new DataField("TPLM_REGUSER", DataFieldType.String); //String
        private static DataField gTPLM_BUSQTY = new DataField("TPLM_BUSQTY", DataFieldType.Number); //Numeric
        /// <summary>
        /// The fields above must be initialised before the two lists below, or those lists would
        /// capture null.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.Number); //Number

        /// <summary>
        /// The seven entries begin with the three key columns in key order.
        /// </summary>
        private static List<DataField> gTableFields = 
            new List<DataField>() {
                gLM_ID,
                gTP_ID,
                gTPLM_SEQNBR,
                gTPLM_STATUS,
                gTPLM_REGDATE,
                gTPLM_REGUSER,
                gTPLM_BUSQTY
            };

        /// <summary>
        /// Returns the shared list, not a copy.
        /// </summary>
        public static List<DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// The key order LM_ID, TP_ID, TPLM_SEQNBR matches the first three entries of gTableFields.
        /// </summary>
        private static readonly List<DataField> _PKFields
            = new List<DataField>() 
                    { 
                        gLM_ID, 
                        gTP_ID,
                        gTPLM_SEQNBR
                    };

        /// <summary>
        /// Returns the same three-entry list on every read.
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
