/*
 * Describes the PREREGISTRATIONLOCAL table as static DataField objects, each pairing a column name
 * with a DataFieldType, exposed through getter-only properties. Two lists are built from those
 * fields: every column in declaration order, and the key, which is PRL_ID alone.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Column map for the PREREGISTRATIONLOCAL table, keyed by PRL_ID.
    /// </summary>
    public static class PreregistrationLocalTd
    {
        public static string TableName { get { return "PREREGISTRATIONLOCAL"; } }

        private static DataField gPRL_ID = new DataField("PRL_ID", DataFieldType.Integer);
        public static DataField _PRL_ID { get { return gPRL_ID; } }

        private static DataField gPRL_DESC = new DataField("PRL_DESC", DataFieldType.String);
        public static DataField _PRL_DESC { get { return gPRL_DESC; } }

        private static DataField gPRL_COMMENT = new DataField("PRL_COMMENT", DataFieldType.String);
        public static DataField _PRL_COMMENT { get { return gPRL_COMMENT; } }

        private static DataField gPRL_STATUS = new DataField("PRL_STATUS", DataFieldType.String);
        public static DataField _PRL_STATUS { get { return gPRL_STATUS; } }

        private static DataField gPRL_REGUSER = new DataField("PRL_REGUSER", DataFieldType.String);
        public static DataField _PRL_REGUSER { get { return gPRL_REGUSER; } }

        private static DataField gPRL_REGDATE = new DataField("PRL_REGDATE", DataFieldType.DateTime);
        public static DataField _PRL_REGDATE { get { return gPRL_REGDATE; } }


        /// <summary>
        /// Static field initializers run in textual order, so this list gets the six fields only
        /// because they are declared above it. Moving it higher would fill it with nulls. Its
        /// order, PRL_ID first and PRL_REGDATE last, follows the order in which the fields are
        /// declared.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField> { PreregistrationLocalTd._PRL_ID,
                                                                             PreregistrationLocalTd._PRL_DESC,
                                                                             PreregistrationLocalTd._PRL_COMMENT,
                                                                             PreregistrationLocalTd._PRL_STATUS,
                                                                             PreregistrationLocalTd._PRL_REGUSER,
                                                                             PreregistrationLocalTd._PRL_REGDATE
                                                                           };
        /// <summary>
        /// Each read returns the same List instance, so an Add or Remove by any caller changes what
        /// every later user of this class sees. The same holds for PKFields.
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }

        private static readonly List<DataField> _PKFields = new List<DataField> { PreregistrationLocalTd._PRL_ID };
        public static List<DataField> PKFields { get { return _PKFields; } }
    }
}
