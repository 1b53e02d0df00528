/*
 * Describes the PROVIDERAPPLICATIONGROUP table, alias PAG, as five DataField objects built once in
 * private static fields and returned by read-only properties. The same objects are gathered into
 * TableFields, and PAG_ID alone into PKFields, so key lookups and full-column lookups share
 * instances.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ProviderApplicationGroupTd
    {
        public static string TableName { get { return "PROVIDERAPPLICATIONGROUP"; } }
        public static string TableAlias { get { return "PAG"; } }

        public static DataField _PAG_ID { get { return gPAG_ID; } }
        public static DataField _PAG_DESC { get { return gPAG_DESC; } }
        public static DataField _PAG_STATUS { get { return gPAG_STATUS; } }
        public static DataField _PAG_REGDATE { get { return gPAG_REGDATE; } }
        public static DataField _PAG_REGUSER { get { return gPAG_REGUSER; } }

        private static DataField gPAG_ID = new DataField("PAG_ID", DataFieldType.Numeric);
        private static DataField gPAG_DESC = new DataField("PAG_DESC", DataFieldType.String);
        private static DataField gPAG_STATUS = new DataField("PAG_STATUS", DataFieldType.String);
        private static DataField gPAG_REGDATE = new DataField("PAG_REGDATE", DataFieldType.DateTime);
        private static DataField gPAG_REGUSER = new DataField("PAG_REGUSER", DataFieldType.String);
        /// <summary>
        /// Static initializers run in textual order, so this list has to stay below the five fields
        /// it names to avoid capturing nulls.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField> {
                                                                    gPAG_ID,
                                                                    gPAG_DESC,
                                                                    gPAG_STATUS,
                                                                    gPAG_REGDATE,
                                                                    gPAG_REGUSER
                                                                };
        public static List<DataField> TableFields { get { return gTableFields; } }
        private static readonly List<DataField> _PKFields = new List<DataField> { gPAG_ID };
        /// <summary>
        /// Both lists are returned as shared instances, not copies, so a change made through either
        /// property is seen by every caller.
        /// </summary>
        public static List<DataField> PKFields { get { return _PKFields; } }


    }
}
