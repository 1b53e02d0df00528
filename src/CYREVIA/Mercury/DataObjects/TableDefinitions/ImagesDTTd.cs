/*
 * Holds the IMAGESDT table description: the name, the alias IMGDT, ten DataFields, a nine-column
 * list and a two-column key. FL_UPDONLYSTATUS has a property like the columns but is left out of
 * both lists; code that walks TableFields never sees it and can reach it only through its
 * property. The key pairs IMGDT_ID with IMGMT_ID, the latter sharing its name with the key of
 * ImagesMTTd.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ImagesDTTd
    {
        public static string TableName
        {
            get
            {
                return "IMAGESDT";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "IMGDT";
            }
        }

        /// <summary>
        /// Declared first but absent from gTableFields and _PKFields, so _FL_UPDONLYSTATUS is the
        /// only way to reach it.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.sftValue);
        private static DataField gIMGDT_ID = new DataField("IMGDT_ID", DataFieldType.sftValue);
        private static DataField gIMGMT_ID = new DataField("IMGMT_ID", DataFieldType.sftValue);
        private static DataField gIMGDT_ORDER = new DataField("IMGDT_ORDER", DataFieldType.sftValue);
        private static DataField gIMGDT_REGUSER = new DataField("IMGDT_REGUSER", DataFieldType.sftString);
        private static DataField gIMGDT_REGDATE = new DataField("IMGDT_REGDATE", DataFieldType.sftDateTime);
        /// <summary>
        /// IMGDT_SIZE carries the sftValue tag, the same as the ID and order columns.
        /// </summary>
        private static DataField gIMGDT_SIZE = new DataField("IMGDT_SIZE", DataFieldType.sftValue);
        private static DataField gIMGDT_FILENAME = new DataField("IMGDT_FILENAME", DataFieldType.sftString);
        /// <summary>
        /// IMGDT_DATA is the only field in this class tagged sftBlob; the other nine use the value,
        /// string or date-time tags.
        /// </summary>
        private static DataField gIMGDT_DATA = new DataField("IMGDT_DATA", DataFieldType.sftBlob);
        private static DataField gIMGDT_STATUS = new DataField("IMGDT_STATUS", DataFieldType.sftString);
        


        public static DataField _FL_UPDONLYSTATUS
        {
            get
            {
                return gFL_UPDONLYSTATUS;
            }
        }
        public static DataField _IMGDT_ID
        {
            get
            {
                return gIMGDT_ID;
            }
        }
        public static DataField _IMGMT_ID
        {
            get
            {
                return gIMGMT_ID;
            }
        }
        public static DataField _IMGDT_ORDER
        {
            get
            {
                return gIMGDT_ORDER;
            }
        }
        public static DataField _IMGDT_REGUSER
        {
            get
            {
                return gIMGDT_REGUSER;
            }
        }
        public static DataField _IMGDT_REGDATE
        {
            get
            {
                return gIMGDT_REGDATE;
            }
        }
        public static DataField _IMGDT_SIZE
        {
            get
            {
                return gIMGDT_SIZE;
            }
        }
        public static DataField _IMGDT_FILENAME
        {
            get
            {
                return gIMGDT_FILENAME;
            }
        }
        public static DataField _IMGDT_DATA
        {
            get
            {
                return gIMGDT_DATA;
            }
        }
        public static DataField _IMGDT_STATUS
        {
            get
            {
                return gIMGDT_STATUS;
            }
        }
        
        /// <summary>
        /// Nine entries: every declared field except FL_UPDONLYSTATUS, otherwise in declaration
        /// order.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
        {
            gIMGDT_ID,
            gIMGMT_ID,
            gIMGDT_ORDER,
            gIMGDT_REGUSER,
            gIMGDT_REGDATE,
            gIMGDT_SIZE,
            gIMGDT_FILENAME,
            gIMGDT_DATA,
            gIMGDT_STATUS,
        };

        /// <summary>
        /// Composite key in the order IMGDT_ID, then IMGMT_ID, both the same instances held in
        /// gTableFields. For example, two rows with IMGDT_ID 1 have different keys if their
        /// IMGMT_ID values are 5 and 6.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gIMGDT_ID,
            gIMGMT_ID,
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
