/*
 * Describes the OrderDetailType table with three Integer columns. PKFields names ODT_ID as the
 * only key column and returns the same list instance on every call.
 */
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

#region CYREVIA
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class OrderDetailTypeTd
	{	
		public static string TableName { get { return "OrderDetailType"; } }

		public static DataField _ODT_ID { get { return gODT_ID; } }

		public static DataField _ODT_DESC { get { return gODT_DESC; } }

		public static DataField _ODT_TYPE { get { return gODT_TYPE; } }
        public static List<DataField> PKFields { get { return _PKFields; } }
        private static DataField gODT_ID = new DataField("ODT_ID", DataFieldType.Integer);
		private static DataField gODT_DESC = new DataField("ODT_DESC", DataFieldType.Integer);
		private static DataField gODT_TYPE = new DataField("ODT_TYPE", DataFieldType.Integer);
        /// <summary>
        /// Must come after gODT_ID, since static initializers run top to bottom; moved above it,
        /// the list would hold null.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField> { gODT_ID };

    }
}
#endregion
