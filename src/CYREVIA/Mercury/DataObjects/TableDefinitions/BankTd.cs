/*
 * Describes the Banks table through six shared DataField objects: BK_ID as Number, BK_REGDATE as
 * DateTime, and BK_DESC, BK_DESCSHORT, BK_STATUS and BK_REGUSER as Text. Each is created once, on
 * first use of the class, and returned unchanged by its property.
 */
using System;

using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{   
    public static class BankTd
    {
        public static string TableName
        {
            get
            {
                // Returned exactly as written, in mixed case, while the other table names here are
                // upper case.
                return "Banks";
            }
        }

        public static DataField _BK_ID
        {
            get
            {
                return gBK_ID;
            }
        }

        public static DataField _BK_DESC
        {
            get
            {
                return gBK_DESC;
            }
        }

        public static DataField _BK_DESCSHORT
        {
            get
            {
                return gBK_DESCSHORT;
            }
        }

        public static DataField _BK_STATUS
        {
            get
            {
                return gBK_STATUS;
            }
        }

        public static DataField _BK_REGDATE
        {
            get
            {
                return gBK_REGDATE;
            }
        }

        public static DataField _BK_REGUSER
        {
            get
            {
                return gBK_REGUSER;
            }
        }

        /// <summary>
        /// These follow the same pattern of status and registration columns as APARTMENT and
        /// APPLICATIONFUNCTIONS, with the same type for each.
        /// </summary>
        private static DataField gBK_ID = new DataField("BK_ID",DataFieldType.Number);
        private static DataField gBK_DESC = new DataField("BK_DESC",DataFieldType.Text);
        private static DataField gBK_DESCSHORT = new DataField("BK_DESCSHORT",DataFieldType.Text);
        private static DataField gBK_STATUS = new DataField("BK_STATUS",DataFieldType.Text);
        private static DataField gBK_REGDATE = new DataField("BK_REGDATE",DataFieldType.DateTime);
        private static DataField gBK_REGUSER = new DataField("BK_REGUSER",DataFieldType.Text);
    }
} 
