/*
 * Maps the CORRELATIONPRICE table for query building: each column is a static DataField with a
 * name and a type, exposed through an underscore accessor, and two shared lists give the insert
 * column order and the key column. Static initializers run from top to bottom, so the field
 * declarations must stay above the two lists that reference them, or the lists would capture null
 * entries.
 */
using CYREVIA.Mercury.DataObjects.DataObjects;
using System.Collections.Generic;
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class CorrelationPriceTd
    {
        //Table Name	and Alias
        public static string TableName { get { return "CORRELATIONPRICE"; } }
        public static string TableAlias { get { return "CPRC"; } }

        //Fields
        private static DataField gCPRC_ID = new DataField("CPRC_ID", DataFieldType.Integer);
        private static DataField gCPRC_REGDATE = new DataField("CPRC_REGDATE", DataFieldType.DateTime);
        /// <summary>
        /// Both percentage columns are declared with DataFieldType.Integer rather than a fractional
        /// type.
        /// </summary>
        private static DataField gCPRC_PERCENTDEBIT = new DataField("CPRC_PERCENTDEBIT", DataFieldType.Integer);
        private static DataField gCPRC_REGUSER = new DataField("CPRC_REGUSER", DataFieldType.String);
        /// <summary>
        /// APP_ID_RELATED and ISS_ID_RELATED sit in the insert list beside ISS_ID and APP_ID, so
        /// one row carries both pairs of ids.
        /// </summary>
        private static DataField gAPP_ID_RELATED = new DataField("APP_ID_RELATED", DataFieldType.Integer);
        private static DataField gISS_ID_RELATED = new DataField("ISS_ID_RELATED", DataFieldType.Integer);
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Integer);
        private static DataField gCPRC_PERCENTRECORD = new DataField("CPRC_PERCENTRECORD", DataFieldType.Integer);
        private static DataField gCPRC_STATUS = new DataField("CPRC_STATUS", DataFieldType.String);
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Integer);
        /// <summary>
        /// The four DESCLONG fields have accessors but are left out of TableFields, so any column
        /// list built from TableFields never includes them; they stay usable in where clauses
        /// through their accessors.
        /// </summary>
        private static DataField gISS_DESCLONG = new DataField("ISS_DESCLONG", DataFieldType.Integer);
        private static DataField gAPP_DESCLONG = new DataField("APP_DESCLONG", DataFieldType.Integer);
        private static DataField gISS_DESCLONG_RELATED = new DataField("ISS_DESCLONG_RELATED", DataFieldType.Integer);
        private static DataField gAPP_DESCLONG_RELATED = new DataField("APP_DESCLONG_RELATED", DataFieldType.Integer);

        //Public field accessors for every respective table field. Use only for SqlWhere clauses etc..
        public static DataField _CPRC_ID { get { return gCPRC_ID; } }
        public static DataField _CPRC_REGDATE { get { return gCPRC_REGDATE; } }
        public static DataField _CPRC_PERCENTDEBIT { get { return gCPRC_PERCENTDEBIT; } }
        public static DataField _CPRC_REGUSER { get { return gCPRC_REGUSER; } }
        public static DataField _APP_ID_RELATED { get { return gAPP_ID_RELATED; } }
        public static DataField _ISS_ID_RELATED { get { return gISS_ID_RELATED; } }
        public static DataField _ISS_ID { get { return gISS_ID; } }
        public static DataField _CPRC_PERCENTRECORD { get { return gCPRC_PERCENTRECORD; } }
        public static DataField _CPRC_STATUS { get { return gCPRC_STATUS; } }
        public static DataField _APP_ID { get { return gAPP_ID; } }
        public static DataField _ISS_DESCLONG { get { return gISS_DESCLONG; } }
        public static DataField _APP_DESCLONG { get { return gAPP_DESCLONG; } }
        public static DataField _ISS_DESCLONG_RELATED { get { return gISS_DESCLONG_RELATED; } }
        public static DataField _APP_DESCLONG_RELATED { get { return gAPP_DESCLONG_RELATED; } }

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        private static List<DataField> gTableFields = new List<DataField>() { gCPRC_ID, gCPRC_REGDATE, gCPRC_PERCENTDEBIT, gCPRC_REGUSER, gAPP_ID_RELATED, gISS_ID_RELATED, gISS_ID, gCPRC_PERCENTRECORD, gCPRC_STATUS, gAPP_ID };

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        public static List<DataField> TableFields { get { return gTableFields; } }

        /// <summary>
        /// The key is CPRC_ID alone. readonly only stops reassignment: PKFields hands out this same
        /// list, so an Add made through it changes the key set for every later caller.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gCPRC_ID,
        };

        //PK Field List
        public static List<DataField> PKFields { get { return _PKFields; } }
    }
}
