/*
 * Describes the EXTERNALHOTLISTDT table through shared DataField descriptors, each built once and
 * returned by its getter, plus one fixed query that lists all of its rows.
 */
using System;
using CYREVIA.Framework.DataBase;

#region CYREVIA
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ExternalHotlistDtTd
    {
        public static string TableName { get { return "EXTERNALHOTLISTDT"; } }

        /// <summary>
        /// EHLMT_ID has the same column name and Integer type as in ExternalHotListMtTd, so a join
        /// between the two tables can use it from either class. The two classes still hold separate
        /// DataField instances.
        /// </summary>
        public static DataField _EHLMT_ID { get { return gEHLMT_ID; } }

        public static DataField _EHLDT_CRDINTSNR { get { return gEHLDT_CRDINTSNR; } }

        public static DataField _EHLDT_ACTION { get { return gEHLDT_ACTION; } }

        public static DataField _CTY_ID { get { return gCTY_ID; } }

        public static DataField _EHLDT_DETECTDATE { get { return gEHLDT_DETECTDATE; } }

        public static DataField _EHLDT_STATUS { get { return gEHLDT_STATUS; } }

        private static DataField gEHLMT_ID = new DataField("EHLMT_ID", DataFieldType.Integer);
        private static DataField gEHLDT_CRDINTSNR = new DataField("EHLDT_CRDINTSNR", DataFieldType.Integer);
        private static DataField gEHLDT_ACTION = new DataField("EHLDT_ACTION", DataFieldType.Integer);
        private static DataField gCTY_ID = new DataField("CTY_ID", DataFieldType.Integer);
        private static DataField gEHLDT_DETECTDATE = new DataField("EHLDT_DETECTDATE", DataFieldType.DateTime);
        private static DataField gEHLDT_STATUS = new DataField("EHLDT_STATUS", DataFieldType.String);
        /// <summary>
        /// Takes no parameters and returns every row and column, in no set order.
        /// </summary>
        public static string qExternalHotlistDtList { get { return @" SELECT * FROM ExternalHotlistDt "; } }
    }
}
#endregion
