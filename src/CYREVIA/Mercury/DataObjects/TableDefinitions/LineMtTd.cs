/*
 * Holds the LINEMT table description: the name, the alias LM, twenty DataFields, a sixteen-column
 * list and a key of LM_ID alone. Four of the twenty (NOT_LM_ID, LM_ID_START, LM_ID_END and
 * FL_UPDONLYSTATUS) have properties but are in neither TableFields nor PKFields. Code iterating
 * TableFields skips them, so they can be reached only by their own properties. The remaining
 * sixteen appear in TableFields in declaration order, and every object is built once during static
 * initialization and returned by reference.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class LineMtTd
    {
        public static string TableName
        {
            get
            {
                return "LINEMT";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "LM";
            }
        }

        private static DataField gLM_ID = new DataField("LM_ID", DataFieldType.sftValue);
        /// <summary>
        /// NOT_LM_ID, LM_ID_START and LM_ID_END have names built on LM_ID but are omitted from
        /// gTableFields, so anything built from TableFields will not include them.
        /// </summary>
        private static DataField gNOT_LM_ID = new DataField("NOT_LM_ID", DataFieldType.sftValue);
        private static DataField gLM_ID_START = new DataField("LM_ID_START", DataFieldType.sftValue);
        private static DataField gLM_ID_END = new DataField("LM_ID_END", DataFieldType.sftValue);
        /// <summary>
        /// From LM_SECTION through LT_CODE, these fields plus LM_ID make up the sixteen entries of
        /// gTableFields.
        /// </summary>
        private static DataField gLM_SECTION = new DataField("LM_SECTION", DataFieldType.sftValue);
        private static DataField gLM_VIADESC = new DataField("LM_VIADESC", DataFieldType.sftString);
        /// <summary>
        /// LG_ID_INTEG is tagged sftValue and sits in gTableFields between LM_VIADESC and
        /// LM_DESCSHORT, matching declaration order.
        /// </summary>
        private static DataField gLG_ID_INTEG = new DataField("LG_ID_INTEG", DataFieldType.sftValue);
        private static DataField gLM_DESCSHORT = new DataField("LM_DESCSHORT", DataFieldType.sftString);
        private static DataField gLM_INTEGRATIONFACTOR = new DataField("LM_INTEGRATIONFACTOR", DataFieldType.sftValue);
        private static DataField gLM_DESC = new DataField("LM_DESC", DataFieldType.sftString);
        private static DataField gLM_STATUS = new DataField("LM_STATUS", DataFieldType.sftString);
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.sftValue);
        private static DataField gLM_REGDATE = new DataField("LM_REGDATE", DataFieldType.sftDateTime);
        private static DataField gLSG_ID = new DataField("LSG_ID", DataFieldType.sftValue);
        private static DataField gLR_ID = new DataField("LR_ID", DataFieldType.sftValue);
        private static DataField gLM_REGUSER = new DataField("LM_REGUSER", DataFieldType.sftString);
        /// <summary>
        /// LM_EXTCODE is tagged sftValue, while LOC_CODE and LT_CODE after it are sftString.
        /// </summary>
        private static DataField gLM_EXTCODE = new DataField("LM_EXTCODE", DataFieldType.sftValue);
        private static DataField gLOC_CODE = new DataField("LOC_CODE", DataFieldType.sftString);
        private static DataField gLT_CODE = new DataField("LT_CODE", DataFieldType.sftString);
        /// <summary>
        /// Declared last and, like the three fields after LM_ID, absent from gTableFields and
        /// _PKFields.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.sftValue);


        public static DataField _LM_ID
        {
            get
            {
                return gLM_ID;
            }
        }
        /// <summary>
        /// This property is the only way to reach this DataField, since it is not in TableFields.
        /// </summary>
        public static DataField _NOT_LM_ID
        {
            get
            {
                return gNOT_LM_ID;
            }
        }
        /// <summary>
        /// Like _NOT_LM_ID, this field and LM_ID_END are exposed only through their properties.
        /// </summary>
        public static DataField _LM_ID_START
        {
            get
            {
                return gLM_ID_START;
            }
        }
        public static DataField _LM_ID_END
        {
            get
            {
                return gLM_ID_END;
            }
        }
        public static DataField _LM_SECTION
        {
            get
            {
                return gLM_SECTION;
            }
        }
        public static DataField _LM_VIADESC
        {
            get
            {
                return gLM_VIADESC;
            }
        }
        public static DataField _LG_ID_INTEG
        {
            get
            {
                return gLG_ID_INTEG;
            }
        }
        public static DataField _LM_DESCSHORT
        {
            get
            {
                return gLM_DESCSHORT;
            }
        }
        public static DataField _LM_INTEGRATIONFACTOR
        {
            get
            {
                return gLM_INTEGRATIONFACTOR;
            }
        }
        public static DataField _LM_DESC
        {
            get
            {
                return gLM_DESC;
            }
        }
        public static DataField _LM_STATUS
        {
            get
            {
                return gLM_STATUS;
            }
        }
        public static DataField _ISS_ID
        {
            get
            {
                return gISS_ID;
            }
        }
        public static DataField _LM_REGDATE
        {
            get
            {
                return gLM_REGDATE;
            }
        }
        public static DataField _LSG_ID
        {
            get
            {
                return gLSG_ID;
            }
        }
        public static DataField _LR_ID
        {
            get
            {
                return gLR_ID;
            }
        }
        public static DataField _LM_REGUSER
        {
            get
            {
                return gLM_REGUSER;
            }
        }
        public static DataField _LM_EXTCODE
        {
            get
            {
                return gLM_EXTCODE;
            }
        }
        public static DataField _LOC_CODE
        {
            get
            {
                return gLOC_CODE;
            }
        }
        public static DataField _LT_CODE
        {
            get
            {
                return gLT_CODE;
            }
        }
        /// <summary>
        /// Reachable only here; no list in this class contains it.
        /// </summary>
        public static DataField _FL_UPDONLYSTATUS
        {
            get
            {
                return gFL_UPDONLYSTATUS;
            }
        }

        /// <summary>
        /// Sixteen entries: the twenty declared fields minus NOT_LM_ID, LM_ID_START, LM_ID_END and
        /// FL_UPDONLYSTATUS, in declaration order. For example, index 0 is LM_ID and index 1 is
        /// LM_SECTION, because the three fields declared between them are skipped. The list must
        /// stay below the declarations, because static initializers run top to bottom.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
        {
            gLM_ID,
            gLM_SECTION,
            gLM_VIADESC,
            gLG_ID_INTEG,
            gLM_DESCSHORT,
            gLM_INTEGRATIONFACTOR,
            gLM_DESC,
            gLM_STATUS,
            gISS_ID,
            gLM_REGDATE,
            gLSG_ID,
            gLR_ID,
            gLM_REGUSER,
            gLM_EXTCODE,
            gLOC_CODE,
            gLT_CODE,
        };

        /// <summary>
        /// Only LM_ID, the same instance as gTableFields[0].
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gLM_ID,
        };

        /// <summary>
        /// Returns the stored list instance, not a copy, so callers see any change made to it.
        /// </summary>
        public static List <DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// Returns the readonly key list; readonly fixes only which list is held, not its entries.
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
