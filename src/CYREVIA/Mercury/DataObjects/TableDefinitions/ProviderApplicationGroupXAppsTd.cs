/*
 * Describes the PROVIDERAPPLICATIONGROUPXAPPS table, alias PAGAPP, as eight DataField objects
 * built once in private static fields and exposed through read-only properties. All eight are
 * gathered into TableFields, and PAGAPP_ID alone into PKFields. The table carries a PAG_ID column
 * under the same name as the key of ProviderApplicationGroupTd, but each class builds its own
 * DataField for it. Unlike the sibling definitions, the class is not declared static, though every
 * member is static, so an instance can be created yet holds no data of its own.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public class ProviderApplicationGroupXAppsTd
    {

        public static string TableName { get { return "PROVIDERAPPLICATIONGROUPXAPPS"; } }
        public static string TableAlias { get { return "PAGAPP"; } }

        public static DataField _PAGAPP_ID { get { return gPAGAPP_ID; } }
        public static DataField _PAG_ID { get { return gPAG_ID; } }
        public static DataField _ISS_ID { get { return gISS_ID; } }
        public static DataField _APP_ID { get { return gAPP_ID; } }
        public static DataField _PAGAPP_PRIORITYORDER { get { return gPAGAPP_PRIORITYORDER; } }
        public static DataField _PAGAPP_STATUS { get { return gPAGAPP_STATUS; } }
        public static DataField _PAGAPP_REGDATE { get { return gPAGAPP_REGDATE; } }
        public static DataField _PAGAPP_REGUSER { get { return gPAGAPP_REGUSER; } }

        private static DataField gPAGAPP_ID = new DataField("PAGAPP_ID", DataFieldType.Numeric);
        private static DataField gPAG_ID = new DataField("PAG_ID", DataFieldType.Numeric);
        private static DataField gISS_ID = new DataField("ISS_ID", DataFieldType.Numeric);
        private static DataField gAPP_ID = new DataField("APP_ID", DataFieldType.Numeric);
        /// <summary>
        /// PAGAPP_PRIORITYORDER and PAGAPP_REGDATE are both built with DataFieldType.String.
        /// </summary>
        private static DataField gPAGAPP_PRIORITYORDER = new DataField("PAGAPP_PRIORITYORDER", DataFieldType.String);
        private static DataField gPAGAPP_STATUS = new DataField("PAGAPP_STATUS", DataFieldType.String);
        private static DataField gPAGAPP_REGDATE = new DataField("PAGAPP_REGDATE", DataFieldType.String);
        private static DataField gPAGAPP_REGUSER = new DataField("PAGAPP_REGUSER", DataFieldType.String);
        /// <summary>
        /// Must follow the eight fields it names, because static initializers run in textual order.
        /// </summary>
        private static List<DataField> gTableFields = new List<DataField> {
                                                                    gPAGAPP_ID,
                                                                    gPAG_ID,
                                                                    gISS_ID,
                                                                    gAPP_ID,
                                                                    gPAGAPP_PRIORITYORDER,
                                                                    gPAGAPP_STATUS,
                                                                    gPAGAPP_REGDATE,
                                                                    gPAGAPP_REGUSER
                                                                };
        public static List<DataField> TableFields { get { return gTableFields; } }
        private static readonly List<DataField> _PKFields = new List<DataField> { gPAGAPP_ID };
        public static List<DataField> PKFields { get { return _PKFields; } }

    }
}
