using CYREVIA.Mercury.DataObjects.DataObjects;
using System.Collections.Generic;
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Describes CLRCONTROL, the clearing periods. The external account, expense and passenger
    /// tables refer to these periods through CLRC_ID.
    /// </summary>
    public static class ClrControlTd
    {
        //Table Name	and Alias
        public static string TableName { get { return "CLRCONTROL"; } }
        public static string TableAlias { get { return "CLRC"; } }

        //Fields
        private static DataField gCLRC_ID = new DataField("CLRC_ID", DataFieldType.Integer);
        /// <summary>
        /// The period is held as a String, separately from the start and end dates.
        /// </summary>
        private static DataField gCLRC_PERIOD = new DataField("CLRC_PERIOD", DataFieldType.String);
        private static DataField gCLRC_STARTDATE = new DataField("CLRC_STARTDATE", DataFieldType.DateTime);
        private static DataField gCLRC_ENDDATE = new DataField("CLRC_ENDDATE", DataFieldType.DateTime);
        private static DataField gCLRC_REGDATE = new DataField("CLRC_REGDATE", DataFieldType.DateTime);
        private static DataField gCLRC_REGUSER = new DataField("CLRC_REGUSER", DataFieldType.String);
        private static DataField gCLRC_STATUS = new DataField("CLRC_STATUS", DataFieldType.String);

        //Status Code
        public enum Status
        {
            /// <summary>
            /// A period can be Open, InProcess, PartialClosed, Closed or reopened (REOPEN). The values are char
            /// literals, so each integer value is the letter's character code.
            /// </summary>
            Open = 'O', InProcess = 'P', PartialClosed = 'X', Closed = 'Z', REOPEN = 'R'
        }

        //Public field accessors for every respective table field. Use only for SqlWhere clauses etc..
        public static DataField _CLRC_ID { get { return gCLRC_ID; } }
        public static DataField _CLRC_PERIOD { get { return gCLRC_PERIOD; } }
        public static DataField _CLRC_STARTDATE { get { return gCLRC_STARTDATE; } }
        public static DataField _CLRC_ENDDATE { get { return gCLRC_ENDDATE; } }
        public static DataField _CLRC_REGDATE { get { return gCLRC_REGDATE; } }
        public static DataField _CLRC_REGUSER { get { return gCLRC_REGUSER; } }
        public static DataField _CLRC_STATUS { get { return gCLRC_STATUS; } }

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        private static List<DataField> gTableFields = new List<DataField>() { gCLRC_ID, gCLRC_PERIOD, gCLRC_STARTDATE, gCLRC_ENDDATE, gCLRC_REGDATE, gCLRC_REGUSER, gCLRC_STATUS };

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        public static List<DataField> TableFields { get { return gTableFields; } }

        /// <summary>
        /// The key is the single column CLRC_ID.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gCLRC_ID,
        };

        //PK Field List
        public static List<DataField> PKFields { get { return _PKFields; } }
    }
}
