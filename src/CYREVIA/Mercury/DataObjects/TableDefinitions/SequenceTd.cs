namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	/// <summary>
	/// Column names for SEQUENCES, the table of named counters that DataBaseSequence.GetNext
	/// advances: SEQ_NAME is the key, SEQ_VALUE the last value handed out.
	/// </summary>
	public static class SequenceTd
	{
		public static string TableName { get { return "SEQUENCES"; } }

		public static DataField _SEQ_NAME { get { return gSEQ_NAME; } }

		public static DataField _SEQ_VALUE { get { return gSEQ_VALUE; } }

		private static DataField gSEQ_NAME = new DataField("SEQ_NAME", DataFieldType.String);
		private static DataField gSEQ_VALUE = new DataField("SEQ_VALUE", DataFieldType.Number);
	}
}
