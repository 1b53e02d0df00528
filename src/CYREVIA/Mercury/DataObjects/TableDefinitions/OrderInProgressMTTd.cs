/*
 * Describes the ORDERINPROGRESSMT table. It holds the table name, nine DataField objects, a column
 * list and a key list on OIPM_ID. The column list holds all nine fields, but its order differs
 * from declaration order: OIPT_ID comes first, ahead of OIPM_ID. OIPM_ID and PRV_ID here are
 * separate objects from the same-named fields in OrderInProgressDTTd.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class OrderInProgressMTTd
    {
        public static string TableName
        {
            get
            {
                return "ORDERINPROGRESSMT";
            }
        }

        public static DataField _OIPM_ID
        {
            get
            {
                return gOIPM_ID;
            }
        }

        public static DataField _PRV_ID
        {
            get
            {
                return gPRV_ID;
            }
        }

        /// <summary>
        /// OIPT_ID is the first entry in gTableFields, although its property and field are declared
        /// third.
        /// </summary>
        public static DataField _OIPT_ID
        {
            get
            {
                return gOIPT_ID;
            }
        }

        public static DataField _OIPM_PUBLISHINGNAME
        {
            get
            {
                return gOIPM_PUBLISHINGNAME;
            }
        }

        public static DataField _OIPM_BASEORDERID
        {
            get
            {
                return gOIPM_BASEORDERID;
            }
        }

        public static DataField _OIPM_DAYQTY
        {
            get
            {
                return gOIPM_DAYQTY;
            }
        }

        public static DataField _OIPM_STATUS
        {
            get
            {
                return gOIPM_STATUS;
            }
        }

        public static DataField _OIPM_REGDATE
        {
            get
            {
                return gOIPM_REGDATE;
            }
        }

        public static DataField _OIPM_REGUSER
        {
            get
            {
                return gOIPM_REGUSER;
            }
        }


        /// <summary>
        /// These initializers must stay above gTableFields and _PKFields, because a list built
        /// first would capture null.
        /// </summary>
        private static DataField gOIPM_ID = new DataField("OIPM_ID", DataFieldType.Number); //NUMBER NOT NULL
        private static DataField gPRV_ID = new DataField("PRV_ID", DataFieldType.Number); //NUMBER NOT NULL
        private static DataField gOIPT_ID = new DataField("OIPT_ID", DataFieldType.Number); //NUMBER NOT NULL
        private static DataField gOIPM_PUBLISHINGNAME = new DataField("OIPM_PUBLISHINGNAME", DataFieldType.String); //VARCHAR(100) NOT NULL, 
        private static DataField gOIPM_BASEORDERID = new DataField("OIPM_BASEORDERID", DataFieldType.Number); //NUMBER NOT NULL, 
        private static DataField gOIPM_DAYQTY = new DataField("OIPM_DAYQTY", DataFieldType.Number); //NUMBER NOT NULL, 
        private static DataField gOIPM_STATUS = new DataField("OIPM_STATUS", DataFieldType.String); //    CHAR1         NOT NULL, 
        private static DataField gOIPM_REGDATE = new DataField("OIPM_REGDATE", DataFieldType.Date); //   DATE          NOT NULL, 
        private static DataField gOIPM_REGUSER = new DataField("OIPM_REGUSER", DataFieldType.String); //   T_CODE         NOT NULL

        /// <summary>
        /// Iteration over TableFields yields OIPT_ID, OIPM_ID and PRV_ID, then the rest in
        /// declaration order. Code that pairs this list with values by position must follow this
        /// order, not the property order.
        /// </summary>
        private static List<DataField> gTableFields =
            new List<DataField>()
                {
                    gOIPT_ID,
                    gOIPM_ID, 
                    gPRV_ID,
                    gOIPM_PUBLISHINGNAME,
                    gOIPM_BASEORDERID,
                    gOIPM_DAYQTY,
                    gOIPM_STATUS,
                    gOIPM_REGDATE,
                    gOIPM_REGUSER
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
        /// The key list holds OIPM_ID. Key-based updates and deletes filter on the columns listed
        /// here.
        /// </summary>
        private static readonly List<DataField> _PKFields
            = new List<DataField>() { gOIPM_ID };

        /// <summary>
        /// Returns the same one-entry list every time. Its OIPM_ID is the second entry of
        /// TableFields, not the first.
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
