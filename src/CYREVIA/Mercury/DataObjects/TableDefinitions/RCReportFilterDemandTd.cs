/*
 * Describes the RCReportFilterDemand table's four columns as shared DataField descriptors. A row
 * carries its own id, an RCREPORTDEMANDID, an RCREPORTFILTERID and a VALUE.
 */
using System;
using CYREVIA.Framework.DataBase;

#region CYREVIA
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class RCReportFilterDemandTd
	{	
		public static string TableName { get { return "RCReportFilterDemand"; } }
		public static DataField _RCREPORTFILTERDEMANDID { get { return gRCREPORTFILTERDEMANDID; } }

		public static DataField _RCREPORTDEMANDID { get { return gRCREPORTDEMANDID; } }

		public static DataField _RCREPORTFILTERID { get { return gRCREPORTFILTERID; } }

		public static DataField _VALUE { get { return gVALUE; } }

		private static DataField gRCREPORTFILTERDEMANDID = new DataField("RCREPORTFILTERDEMANDID", DataFieldType.Integer);
		private static DataField gRCREPORTDEMANDID = new DataField("RCREPORTDEMANDID", DataFieldType.Integer);
		private static DataField gRCREPORTFILTERID = new DataField("RCREPORTFILTERID", DataFieldType.Integer);
		/// <summary>
		/// VALUE is String whatever filter it belongs to, so numbers or dates kept here are stored
		/// as text and must be converted by the reader.
		/// </summary>
		private static DataField gVALUE = new DataField("VALUE", DataFieldType.String);
	}
}
#endregion
