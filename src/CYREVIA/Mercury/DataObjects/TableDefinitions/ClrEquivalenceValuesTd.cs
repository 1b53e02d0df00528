using CYREVIA.Mercury.DataObjects.DataObjects;
using System.Collections.Generic;
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    /// <summary>
    /// Describes CLREQUIVALENCEVALUES, the rates tied to a credit group through CLRCG_ID. Each rate
    /// starts applying from CLREV_STARTDATE.
    /// </summary>
    public static class ClrEquivalenceValuesTd
    {
        //Table Name	and Alias
        public static string TableName { get { return "CLREQUIVALENCEVALUES"; } }
        public static string TableAlias { get { return "CLREV"; } }

        //Fields
        private static DataField gCLREV_ID = new DataField("CLREV_ID", DataFieldType.Integer);
        private static DataField gCLRCG_ID = new DataField("CLRCG_ID", DataFieldType.Integer);
        private static DataField gCLREV_DESC = new DataField("CLREV_DESC", DataFieldType.String);
        private static DataField gCLREV_STARTDATE = new DataField("CLREV_STARTDATE", DataFieldType.DateTime);
        /// <summary>
        /// The percentage is declared as Integer, so whole values only can be bound through this
        /// definition.
        /// </summary>
        private static DataField gCLREV_PERCENTAGE = new DataField("CLREV_PERCENTAGE", DataFieldType.Integer);
        private static DataField gCLREV_REGDATE = new DataField("CLREV_REGDATE", DataFieldType.DateTime);
        private static DataField gCLREV_REGUSER = new DataField("CLREV_REGUSER", DataFieldType.String);
        private static DataField gCLREV_STATUS = new DataField("CLREV_STATUS", DataFieldType.String);

        //Status Code
        public enum Status
        {
            /// <summary>
            /// The values are char literals, so each member's integer value is the character code
            /// of the letter.
            /// </summary>
            Active = 'A', Inactive = 'I'
        }

        //Public field accessors for every respective table field. Use only for SqlWhere clauses etc..
        public static DataField _CLREV_ID { get { return gCLREV_ID; } }
        public static DataField _CLRCG_ID { get { return gCLRCG_ID; } }
        public static DataField _CLREV_DESC { get { return gCLREV_DESC; } }
        public static DataField _CLREV_STARTDATE { get { return gCLREV_STARTDATE; } }
        public static DataField _CLREV_PERCENTAGE { get { return gCLREV_PERCENTAGE; } }
        public static DataField _CLREV_REGDATE { get { return gCLREV_REGDATE; } }
        public static DataField _CLREV_REGUSER { get { return gCLREV_REGUSER; } }
        public static DataField _CLREV_STATUS { get { return gCLREV_STATUS; } }

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        private static List<DataField> gTableFields = new List<DataField>() { gCLREV_ID, gCLRCG_ID, gCLREV_DESC, gCLREV_STARTDATE, gCLREV_PERCENTAGE, gCLREV_REGDATE, gCLREV_REGUSER, gCLREV_STATUS };

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        public static List<DataField> TableFields { get { return gTableFields; } }

        /// <summary>
        /// The key is the single column CLREV_ID. No uniqueness on group plus start date is
        /// expressed here.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gCLREV_ID,
        };

        //PK Field List
        public static List<DataField> PKFields { get { return _PKFields; } }
    }
}
