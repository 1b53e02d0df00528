/*
 * Describes the OrderDetail table: shared DataField descriptors for its columns, a sequence name,
 * a one-column primary key, and one query that lists the detail rows of one order. The descriptors
 * and PKFields share instances. The query takes the order id through a marker that has to be
 * replaced before the SQL is run.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

#region CYREVIA
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class OrderDetailTd
	{	
		public static string TableName { get { return "OrderDetail"; } }
		/// <summary>
		/// Returns the same text as the ODDT_ID column name, which is also the single column in the
		/// key list below.
		/// </summary>
		public static string SequenceName { get { return "ODDT_ID"; } }

		public static DataField _ODDT_ID { get { return gODDT_ID; } }

		public static DataField _OD_ID { get { return gOD_ID; } }

		public static DataField _ODT_ID { get { return gODT_ID; } }

		public static DataField _ODDT_ORDER_ID { get { return gODDT_ORDER_ID; } }

		public static DataField _ODDT_ORDEVALUE { get { return gODDT_ORDEVALUE; } }

		public static DataField _ODDT_CREDITVALUE { get { return gODDT_CREDITVALUE; } }

		public static DataField _ODDT_STATUS { get { return gODDT_STATUS; } }

		public static DataField _ODDT_REGDATE { get { return gODDT_REGDATE; } }

		public static DataField _ODDT_REGUSER { get { return gODDT_REGUSER; } }

        public static List<DataField> PKFields { get { return _PKFields; } }

        private static DataField gODDT_ID = new DataField("ODDT_ID", DataFieldType.Integer);
		private static DataField gOD_ID = new DataField("OD_ID", DataFieldType.Integer);
		private static DataField gODT_ID = new DataField("ODT_ID", DataFieldType.Integer);
		private static DataField gODDT_ORDER_ID = new DataField("ODDT_ORDER_ID", DataFieldType.Integer);
		private static DataField gODDT_ORDEVALUE = new DataField("ODDT_ORDEVALUE", DataFieldType.Integer);
		private static DataField gODDT_CREDITVALUE = new DataField("ODDT_CREDITVALUE", DataFieldType.Integer);
		private static DataField gODDT_STATUS = new DataField("ODDT_STATUS", DataFieldType.String);
		private static DataField gODDT_REGDATE = new DataField("ODDT_REGDATE", DataFieldType.DateTime);
		private static DataField gODDT_REGUSER = new DataField("ODDT_REGUSER", DataFieldType.String);
        /// <summary>
        /// Selects the rows whose OD_ID equals the value put in place of the &gt;&gt;OD_ID marker.
        /// A literal &gt;&gt;OD_ID is not valid SQL, so the marker must be substituted before the
        /// text reaches the database. An order with no detail rows gives an empty result.
        /// </summary>
        public static string qReturnOrderDetailt { get { return @"
						SELECT
							ODT.ODT_ID, 
                            ODT.OD_ID, 
                            ODT.ODDT_ID, 
                            ODT.ODDT_ORDER_ID, 
                            ODT.ODDT_ORDEVALUE, 
                            ODT.ODDT_CREDITVALUE, 
                            ODT.ODDT_STATUS, 
                            ODT.ODDT_STATUS, 
                            ODT.ODDT_STATUS 
						FROM
							OrderDetail ODT
						WHERE
							ODT.OD_ID = >>OD_ID
						"; } }
        /// <summary>
        /// Declared after gODDT_ID so that field is already set when this initializer runs. The
        /// one-entry list makes ODDT_ID the table's whole key.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField> { gODDT_ID };
    }
}
#endregion
