/*
 * Holds the IMAGESMT table description: the name, the alias IMGMT, eight DataFields, a
 * seven-column list and a one-column key on IMGMT_ID. As in ImagesDTTd, FL_UPDONLYSTATUS has a
 * property but is kept out of TableFields and PKFields. IMGMT_ID also names a key column of
 * ImagesDTTd, though each class constructs its own DataField for it. All objects are created once
 * at static initialization.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ImagesMTTd
    {
        public static string TableName
        {
            get
            {
                return "IMAGESMT";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "IMGMT";
            }
        }

        /// <summary>
        /// Not listed in gTableFields; reachable only through _FL_UPDONLYSTATUS.
        /// </summary>
        private static DataField gFL_UPDONLYSTATUS = new DataField("FL_UPDONLYSTATUS", DataFieldType.sftValue);
        private static DataField gIMGMT_ID = new DataField("IMGMT_ID", DataFieldType.sftValue);
        private static DataField gIMGT_ID = new DataField("IMGT_ID", DataFieldType.sftValue);
        private static DataField gIMGMT_STATUS = new DataField("IMGMT_STATUS", DataFieldType.sftString);
        /// <summary>
        /// IMGMT_CHANGETIME carries the sftValue tag rather than sftDateTime, unlike IMGMT_REGDATE
        /// on the next line.
        /// </summary>
        private static DataField gIMGMT_CHANGETIME = new DataField("IMGMT_CHANGETIME", DataFieldType.sftValue);
        private static DataField gIMGMT_REGDATE = new DataField("IMGMT_REGDATE", DataFieldType.sftDateTime);
        private static DataField gIMGMT_REGUSER = new DataField("IMGMT_REGUSER", DataFieldType.sftString);
        private static DataField gIMGMT_DESC = new DataField("IMGMT_DESC", DataFieldType.sftString);
        

        public static DataField _FL_UPDONLYSTATUS
        {
            get
            {
                return gFL_UPDONLYSTATUS;
            }
        }
        public static DataField _IMGMT_ID
        {
            get
            {
                return gIMGMT_ID;
            }
        }
        public static DataField _IMGT_ID
        {
            get
            {
                return gIMGT_ID;
            }
        }
        public static DataField _IMGMT_STATUS
        {
            get
            {
                return gIMGMT_STATUS;
            }
        }
        public static DataField _IMGMT_CHANGETIME
        {
            get
            {
                return gIMGMT_CHANGETIME;
            }
        }
        public static DataField _IMGMT_REGDATE
        {
            get
            {
                return gIMGMT_REGDATE;
            }
        }
        public static DataField _IMGMT_REGUSER
        {
            get
            {
                return gIMGMT_REGUSER;
            }
        }
        public static DataField _IMGMT_DESC
        {
            get
            {
                return gIMGMT_DESC;
            }
        }
         
        /// <summary>
        /// Seven entries: all fields but FL_UPDONLYSTATUS, in declaration order. The list must stay
        /// below the field declarations because static initializers run in text order.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
        {
            gIMGMT_ID,
            gIMGT_ID,
            gIMGMT_STATUS,
            gIMGMT_CHANGETIME,
            gIMGMT_REGDATE,
            gIMGMT_REGUSER,
            gIMGMT_DESC,
        };

        /// <summary>
        /// The key is IMGMT_ID alone, the same instance that heads gTableFields.
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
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
