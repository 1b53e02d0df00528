/*
 * Holds one shared DataField instance per column and returns it through get-only static
 * properties. Two lists are built from those same instances: TableFields, a subset of the columns
 * in its own order, and PKFields, the key. Because the lists hold references to the field objects,
 * a column reached through a property and the same column reached through a list are one object.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.DataObjectsTd
{
    /// <summary>
    /// Column definitions for the PREREGISTRATIONBATCH table, aliased PRB. Fields declared
    /// without a type use the DataField constructor's default type; string and date columns name
    /// their type explicitly.
    /// </summary>
    public static class BatchTd
    {
        static DataField gPRB_ID = new DataField("PRB_ID");
        static DataField gPRB_PROTOCOLNBR = new DataField("PRB_PROTOCOLNBR");
        static DataField gPRB_LOTNBR = new DataField("PRB_LOTNBR");
        static DataField gPRS_CODE = new DataField("PRS_CODE", DataFieldType.String);
        static DataField gPRS_RECORDQTY = new DataField("PRS_RECORDQTY");
        static DataField gPRS_DESC = new DataField("PRS_DESC", DataFieldType.String);
        static DataField gPRB_STATUS = new DataField("PRB_STATUS", DataFieldType.String);
        static DataField gPRB_REGDATE = new DataField("PRB_REGDATE", DataFieldType.Date);
        static DataField gPRB_REGUSER = new DataField("PRB_REGUSER", DataFieldType.String);


        /// <summary>
        /// Static initializers run in textual order, so this list must stay below the fields it
        /// names; placed above them it would capture nulls. It holds eight of the nine columns, in
        /// an order unlike the declaration order, and PRS_DESC is reachable only through its
        /// property.
        /// </summary>
        static List<DataField> gTableFields = new List<DataField>()
        {
            gPRB_ID,
            gPRB_PROTOCOLNBR,
            gPRB_LOTNBR,
            gPRB_STATUS,
            gPRS_CODE,
            gPRS_RECORDQTY,
            gPRB_REGUSER,
            gPRB_REGDATE

        };

        public static string TableName
        {
            get { return "PREREGISTRATIONBATCH"; }
        }
        public static string TableAlias
        {
            get { return "PRB"; }
        }
        public static DataField _PRB_ID
        {
            get { return gPRB_ID; }
        }
        public static DataField _PRB_PROTOCOLNBR
        {
            get { return gPRB_PROTOCOLNBR; }
        }
        public static DataField _PRB_LOTNBR
        {
            get { return gPRB_LOTNBR; }
        }
        public static DataField _PRS_CODE
        {
            get { return gPRS_CODE; }
        }
        public static DataField _PRS_RECORDQTY
        {
            get { return gPRS_RECORDQTY; }
        }
        public static DataField _PRS_DESC
        {
            get { return gPRS_DESC; }
        }
        public static DataField _PRB_STATUS
        {
            get { return gPRB_STATUS; }
        }
        public static DataField _PRB_REGDATE
        {
            get { return gPRB_REGDATE; }
        }
        public static DataField _PRB_REGUSER
        {
            get { return gPRB_REGUSER; }
        }

        /// <summary>
        /// Returns the shared list itself, not a copy, so an Add or Remove by any caller changes
        /// the column set seen by every later user of BatchTd.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        /// <summary>
        /// The key is PRB_ID alone, and the list holds the same instance that _PRB_ID returns.
        /// </summary>
        private readonly static List<DataField> _PKFields = new List<DataField>() { gPRB_ID };
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
    }
}
