/*
 * Describes the SequencesControl table as two shared DataField descriptors: a String CONTROLNAME
 * column paired with an Integer CONTROLVALUE.
 */
using System;
using CYREVIA.Framework.DataBase;

#region CYREVIA
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class SequenceControlTd
	{	

		public static string TableName { get { return "SequencesControl"; } }
		/// <summary>
		/// Returns the column name CONTROLNAME itself, the same text the _CONTROLNAME descriptor
		/// uses.
		/// </summary>
		public static string SequenceName { get { return "CONTROLNAME"; } }

		public static DataField _CONTROLNAME { get { return gCONTROLNAME; } }

		public static DataField _CONTROLVALUE { get { return gCONTROLVALUE; } }

		private static DataField gCONTROLNAME = new DataField("CONTROLNAME", DataFieldType.String);
		private static DataField gCONTROLVALUE = new DataField("CONTROLVALUE", DataFieldType.Integer);
	}
}
#endregion
