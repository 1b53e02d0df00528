/*
 * Describes the RCReportDemand table as twelve shared DataField descriptors. Each is made once
 * from a column name and type and returned unchanged by its getter. There is no key list, sequence
 * name or query text.
 */
using System;
using CYREVIA.Framework.DataBase;

#region CYREVIA
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class RCReportDemandTd
	{	
		public static string TableName { get { return "RCReportDemand"; } }
		/// <summary>
		/// RCReportFilterDemandTd declares the same RCREPORTDEMANDID column with the same Integer
		/// type, so rows of the two tables can be joined on it.
		/// </summary>
		public static DataField _RCREPORTDEMANDID { get { return gRCREPORTDEMANDID; } }

		public static DataField _RCREPORTID { get { return gRCREPORTID; } }

		public static DataField _RCTARGETID { get { return gRCTARGETID; } }

		public static DataField _CREATED { get { return gCREATED; } }

		public static DataField _SYSTEMUSERID { get { return gSYSTEMUSERID; } }

		public static DataField _RCREPORTDEMANDSTATUSID { get { return gRCREPORTDEMANDSTATUSID; } }

		public static DataField _RCFILENAME { get { return gRCFILENAME; } }

		public static DataField _RCHEADERINFO { get { return gRCHEADERINFO; } }

		public static DataField _RCLOGOID { get { return gRCLOGOID; } }

		public static DataField _RCEXPORTTYPEID { get { return gRCEXPORTTYPEID; } }

		public static DataField _DTSCHEDULESTART { get { return gDTSCHEDULESTART; } }

		public static DataField _RCEMAILSDEST { get { return g_RCEMAILSDEST; } }

		private static DataField gRCREPORTDEMANDID = new DataField("RCREPORTDEMANDID", DataFieldType.Integer);
		private static DataField gRCREPORTID = new DataField("RCREPORTID", DataFieldType.Integer);
		private static DataField gRCTARGETID = new DataField("RCTARGETID", DataFieldType.Integer);
		/// <summary>
		/// CREATED and DTSCHEDULESTART are the only two DateTime columns. RCFILENAME, RCHEADERINFO
		/// and RCEMAILSDEST are String, and the rest are Integer.
		/// </summary>
		private static DataField gCREATED = new DataField("CREATED", DataFieldType.DateTime);
		private static DataField gSYSTEMUSERID = new DataField("SYSTEMUSERID", DataFieldType.Integer);
		private static DataField gRCREPORTDEMANDSTATUSID = new DataField("RCREPORTDEMANDSTATUSID", DataFieldType.Integer);
		private static DataField gRCFILENAME = new DataField("RCFILENAME", DataFieldType.String);
		private static DataField gRCHEADERINFO = new DataField("RCHEADERINFO", DataFieldType.String);
		private static DataField gRCLOGOID = new DataField("RCLOGOID", DataFieldType.Integer);
		private static DataField gRCEXPORTTYPEID = new DataField("RCEXPORTTYPEID", DataFieldType.Integer);
		private static DataField gDTSCHEDULESTART = new DataField("DTSCHEDULESTART", DataFieldType.DateTime);
		private static DataField g_RCEMAILSDEST = new DataField("RCEMAILSDEST", DataFieldType.String);
	}
}
#endregion
