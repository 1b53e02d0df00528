/*
 * Holds the PERIODUSETYPES table description: the name, the alias PUT, five column DataFields, the
 * full column list and a key holding PUT_ID. Each DataField is created once at static
 * initialization, and every getter returns that stored object.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class PeriodUseTypesTd
    {
        public static string TableName
        {
            get
            {
                return "PERIODUSETYPES";
            }
        }

        public static string TableAlias
        {
            get
            {
                return "PUT";
            }
        }

        /// <summary>
        /// Declaration order is ID, STATUS, REGDATE, DESC, REGUSER, and gTableFields repeats that
        /// order.
        /// </summary>
        private static DataField gPUT_ID = new DataField("PUT_ID", DataFieldType.sftValue);
        private static DataField gPUT_STATUS = new DataField("PUT_STATUS", DataFieldType.sftString);
        private static DataField gPUT_REGDATE = new DataField("PUT_REGDATE", DataFieldType.sftDateTime);
        private static DataField gPUT_DESC = new DataField("PUT_DESC", DataFieldType.sftString);
        private static DataField gPUT_REGUSER = new DataField("PUT_REGUSER", DataFieldType.sftString);


        public static DataField _PUT_ID
        {
            get
            {
                return gPUT_ID;
            }
        }
        public static DataField _PUT_STATUS
        {
            get
            {
                return gPUT_STATUS;
            }
        }
        public static DataField _PUT_REGDATE
        {
            get
            {
                return gPUT_REGDATE;
            }
        }
        public static DataField _PUT_DESC
        {
            get
            {
                return gPUT_DESC;
            }
        }
        public static DataField _PUT_REGUSER
        {
            get
            {
                return gPUT_REGUSER;
            }
        }

        /// <summary>
        /// All five columns. The list is kept below the fields because static initializers run top
        /// to bottom, so an earlier list would capture nulls.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
        {
            gPUT_ID,
            gPUT_STATUS,
            gPUT_REGDATE,
            gPUT_DESC,
            gPUT_REGUSER,
        };

        /// <summary>
        /// Single-column key on PUT_ID, shared by reference with gTableFields[0].
        /// </summary>
        static readonly List<DataField> _PKFields = new List<DataField>()
        {
            gPUT_ID,
        };

        public static List <DataField> TableFields
        {
            get
            {
                return gTableFields;
            }
        }

        /// <summary>
        /// Returns the same list object on each call; readonly on _PKFields fixes only the
        /// reference.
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
