/*
 * Describes one database table, PREREGISTRATIONLIMITS with alias PRLI, as a fixed set of DataField
 * objects, each pairing a column name with a DataFieldType. Each column is held in a private
 * static field and exposed through a read-only property. The same objects are gathered into
 * TableFields, and the key alone into PKFields, so a caller gets the identical instance whichever
 * way it reaches a column. Nothing here runs queries; the class only holds names and types for
 * other code to use.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.DataObjectsTd
{
    public static class LimitsTd
    {

        public static string TableName { get { return "PREREGISTRATIONLIMITS"; } }
        public static string TableAlias { get { return "PRLI"; } }

        public static DataField _PRLI_ID { get { return gPRLI_ID; } }
        public static DataField _PRLI_ACADEMICYEAR { get { return gPRLI_ACADEMICYEAR; } }
        public static DataField _PRLI_DATESTART { get { return gPRLI_DATESTART; } }
        public static DataField _PRLI_DATEEND { get { return gPRLI_DATEEND; } }
        public static DataField _PRLI_AUTHORIZEDQTY { get { return gPRLI_AUTHORIZEDQTY; } }
        public static DataField _PRLI_STATUS { get { return gPRLI_STATUS; } }
        public static DataField _PRLI_REGDATE { get { return gPRLI_REGDATE; } }
        public static DataField _PRLI_REGUSER { get { return gPRLI_REGUSER; } }
        public static DataField _CITXPRL_ID { get { return gCITXPRL_ID; } }

        private static DataField gPRLI_ID = new DataField("PRLI_ID", DataFieldType.Numeric);
        private static DataField gPRLI_ACADEMICYEAR = new DataField("PRLI_ACADEMICYEAR", DataFieldType.Numeric);
        private static DataField gPRLI_DATESTART = new DataField("PRLI_DATESTART", DataFieldType.DateTime);
        private static DataField gPRLI_DATEEND = new DataField("PRLI_DATEEND", DataFieldType.DateTime);
        private static DataField gPRLI_AUTHORIZEDQTY = new DataField("PRLI_AUTHORIZEDQTY", DataFieldType.Numeric);
        private static DataField gPRLI_STATUS = new DataField("PRLI_STATUS", DataFieldType.String);
        private static DataField gPRLI_REGDATE = new DataField("PRLI_REGDATE", DataFieldType.DateTime);
        private static DataField gPRLI_REGUSER = new DataField("PRLI_REGUSER", DataFieldType.String);
        private static DataField gCITXPRL_ID = new DataField("CITXPRL_ID", DataFieldType.String);
        /// <summary>
        /// Static field initializers run in textual order, so this list must stay below the nine
        /// fields it names; moved above them, it would be filled with nulls.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField> {
                                                                    gPRLI_ID,
                                                                    gPRLI_ACADEMICYEAR,
                                                                    gPRLI_DATESTART,
                                                                    gPRLI_DATEEND,
                                                                    gPRLI_AUTHORIZEDQTY,
                                                                    gPRLI_STATUS,
                                                                    gPRLI_REGDATE,
                                                                    gPRLI_REGUSER,
                                                                    gCITXPRL_ID
                                                                };
        /// <summary>
        /// Returns the one shared List instance rather than a copy, so an Add or Remove by any
        /// caller changes the list that every later caller sees.
        /// </summary>
        public static List<DataField> TableFields { get { return gTableFields; } }
        /// <summary>
        /// Holds only PRLI_ID, which is the same object as the first entry of gTableFields, so
        /// reference comparisons between the two lists match.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField> { gPRLI_ID };
        public static List<DataField> PKFields { get { return _PKFields; } }


    }
}
