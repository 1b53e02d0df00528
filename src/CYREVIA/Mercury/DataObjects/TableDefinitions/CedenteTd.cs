/*
 * Describes the Cedente table as a set of shared column descriptors. Each public getter returns a
 * private static DataField that is built once, when the class is first used, from a column name
 * and a DataFieldType. Callers use TableName and these getters to refer to the table and its
 * columns instead of writing the names as text, so a column rename or type change is made in one
 * place. The class has no primary-key list, sequence name or query text, so any code that needs
 * the key has to name those columns itself.
 */
using System;
using CYREVIA.Framework.DataBase;

#region CYREVIA
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class CedenteTd
	{	
		/// <summary>
		/// Returns the same mixed-case string on every call. Nothing in this class checks it
		/// against the database, so it must be kept equal to the real table name by hand.
		/// </summary>
		public static string TableName { get { return "Cedente"; } }

		/// <summary>
		/// Each getter hands out the one DataField instance held in its matching g-prefixed field,
		/// so every caller sees the same object. When a column is added or removed, the getter and
		/// its field must be added or removed together.
		/// </summary>
		public static DataField _BK_ID { get { return gBK_ID; } }

		public static DataField _CED_ID { get { return gCED_ID; } }

		/// <summary>
		/// BK_ID_CED_ID is declared String even though BK_ID and CED_ID are both Integer, so code
		/// that reads or writes it must treat it as text.
		/// </summary>
		public static DataField _BK_ID_CED_ID { get { return gBK_ID_CED_ID; } }

		public static DataField _CED_DESC { get { return gCED_DESC; } }

		public static DataField _CED_DESCSHORT { get { return gCED_DESCSHORT; } }

		public static DataField _CED_AGENCY { get { return gCED_AGENCY; } }

		public static DataField _CED_CC { get { return gCED_CC; } }

		public static DataField _CED_CODCEDENTE { get { return gCED_CODCEDENTE; } }

		public static DataField _CED_ESPECIE { get { return gCED_ESPECIE; } }

		public static DataField _CED_DOCNUMBER { get { return gCED_DOCNUMBER; } }

		public static DataField _CED_OBS01 { get { return gCED_OBS01; } }

		public static DataField _CED_OBS02 { get { return gCED_OBS02; } }

		public static DataField _CED_OBS03 { get { return gCED_OBS03; } }

		public static DataField _CED_OBS04 { get { return gCED_OBS04; } }

		public static DataField _CED_OBS05 { get { return gCED_OBS05; } }

		public static DataField _CED_LOCALPGTO { get { return gCED_LOCALPGTO; } }

		public static DataField _CED_ACEITE { get { return gCED_ACEITE; } }

		public static DataField _CED_USOBANCO { get { return gCED_USOBANCO; } }

		public static DataField _CED_CARTEIRA { get { return gCED_CARTEIRA; } }

		/// <summary>
		/// CED_QTDE is the only Integer column among the run of descriptive columns around it; the
		/// others from CED_DESC to CED_CARTEIRA are String.
		/// </summary>
		public static DataField _CED_QTDE { get { return gCED_QTDE; } }

		public static DataField _CED_INSTRUCT1 { get { return gCED_INSTRUCT1; } }

		public static DataField _CED_INSTRUCT2 { get { return gCED_INSTRUCT2; } }

		public static DataField _CED_STATUS { get { return gCED_STATUS; } }

		public static DataField _CED_REGDATE { get { return gCED_REGDATE; } }

		public static DataField _CED_REGUSER { get { return gCED_REGUSER; } }

		/// <summary>
		/// CED_FIMNOSSONUMERO and CED_REGEXNOSSONUMERO are both plain String columns, so whatever
		/// text they hold reaches callers unchanged as text.
		/// </summary>
		public static DataField _CED_FIMNOSSONUMERO { get { return gCED_FIMNOSSONUMERO; } }

		public static DataField _CED_ARQUIVOLICENCA { get { return gCED_ARQUIVOLICENCA; } }

		public static DataField _CED_REGEXNOSSONUMERO { get { return gCED_REGEXNOSSONUMERO; } }

		/// <summary>
		/// From here down to CED_SPFMSEQ every column is declared Integer, and no decimal type is
		/// used anywhere in this class. Values such as CED_VALORBOLETO and CED_INTERESTVALUE are
		/// therefore carried as DataFieldType.Integer.
		/// </summary>
		public static DataField _CED_TAXAADMINISTRATIVA { get { return gCED_TAXAADMINISTRATIVA; } }

		public static DataField _CED_VALORBOLETO { get { return gCED_VALORBOLETO; } }

		public static DataField _CED_PENALTYTYPE { get { return gCED_PENALTYTYPE; } }

		public static DataField _CED_PENALTYVALUE { get { return gCED_PENALTYVALUE; } }

		public static DataField _CED_INTERESTTYPE { get { return gCED_INTERESTTYPE; } }

		public static DataField _CED_INTERESTVALUE { get { return gCED_INTERESTVALUE; } }

		public static DataField _CED_SPFMSEQ { get { return gCED_SPFMSEQ; } }

		public static DataField _CED_ADDRESS { get { return gCED_ADDRESS; } }

		/// <summary>
		/// The four CODPART columns and the four PERCPART columns form numbered pairs from 1 to 4.
		/// Adding a fifth pair needs a getter and a field for each of its two columns.
		/// </summary>
		public static DataField _CED_CODPART1 { get { return gCED_CODPART1; } }

		public static DataField _CED_CODPART2 { get { return gCED_CODPART2; } }

		public static DataField _CED_CODPART3 { get { return gCED_CODPART3; } }

		public static DataField _CED_CODPART4 { get { return gCED_CODPART4; } }

		public static DataField _CED_PERCPART1 { get { return gCED_PERCPART1; } }

		public static DataField _CED_PERCPART2 { get { return gCED_PERCPART2; } }

		public static DataField _CED_PERCPART3 { get { return gCED_PERCPART3; } }

		public static DataField _CED_PERCPART4 { get { return gCED_PERCPART4; } }

		/// <summary>
		/// Static initializers run once, top to bottom, on first use of the class. Each one makes a
		/// single DataField whose first argument is the column name and whose second is its type.
		/// </summary>
		private static DataField gBK_ID = new DataField("BK_ID", DataFieldType.Integer);
		private static DataField gCED_ID = new DataField("CED_ID", DataFieldType.Integer);
		private static DataField gBK_ID_CED_ID = new DataField("BK_ID_CED_ID", DataFieldType.String);
		private static DataField gCED_DESC = new DataField("CED_DESC", DataFieldType.String);
		private static DataField gCED_DESCSHORT = new DataField("CED_DESCSHORT", DataFieldType.String);
		private static DataField gCED_AGENCY = new DataField("CED_AGENCY", DataFieldType.String);
		private static DataField gCED_CC = new DataField("CED_CC", DataFieldType.String);
		private static DataField gCED_CODCEDENTE = new DataField("CED_CODCEDENTE", DataFieldType.String);
		private static DataField gCED_ESPECIE = new DataField("CED_ESPECIE", DataFieldType.String);
		private static DataField gCED_DOCNUMBER = new DataField("CED_DOCNUMBER", DataFieldType.String);
		private static DataField gCED_OBS01 = new DataField("CED_OBS01", DataFieldType.String);
		private static DataField gCED_OBS02 = new DataField("CED_OBS02", DataFieldType.String);
		private static DataField gCED_OBS03 = new DataField("CED_OBS03", DataFieldType.String);
		private static DataField gCED_OBS04 = new DataField("CED_OBS04", DataFieldType.String);
		private static DataField gCED_OBS05 = new DataField("CED_OBS05", DataFieldType.String);
		private static DataField gCED_LOCALPGTO = new DataField("CED_LOCALPGTO", DataFieldType.String);
		private static DataField gCED_ACEITE = new DataField("CED_ACEITE", DataFieldType.String);
		private static DataField gCED_USOBANCO = new DataField("CED_USOBANCO", DataFieldType.String);
		private static DataField gCED_CARTEIRA = new DataField("CED_CARTEIRA", DataFieldType.String);
		private static DataField gCED_QTDE = new DataField("CED_QTDE", DataFieldType.Integer);
		private static DataField gCED_INSTRUCT1 = new DataField("CED_INSTRUCT1", DataFieldType.String);
		private static DataField gCED_INSTRUCT2 = new DataField("CED_INSTRUCT2", DataFieldType.String);
		private static DataField gCED_STATUS = new DataField("CED_STATUS", DataFieldType.String);
		/// <summary>
		/// CED_REGDATE is the only DateTime column in this table; every other column is String or
		/// Integer.
		/// </summary>
		private static DataField gCED_REGDATE = new DataField("CED_REGDATE", DataFieldType.DateTime);
		private static DataField gCED_REGUSER = new DataField("CED_REGUSER", DataFieldType.String);
		private static DataField gCED_FIMNOSSONUMERO = new DataField("CED_FIMNOSSONUMERO", DataFieldType.String);
		private static DataField gCED_ARQUIVOLICENCA = new DataField("CED_ARQUIVOLICENCA", DataFieldType.String);
		private static DataField gCED_REGEXNOSSONUMERO = new DataField("CED_REGEXNOSSONUMERO", DataFieldType.String);
		/// <summary>
		/// Both CED_TAXAADMINISTRATIVA and CED_VALORBOLETO are declared Integer like the penalty
		/// and interest columns below them. Changing the type here changes it for every caller at
		/// once.
		/// </summary>
		private static DataField gCED_TAXAADMINISTRATIVA = new DataField("CED_TAXAADMINISTRATIVA", DataFieldType.Integer);
		private static DataField gCED_VALORBOLETO = new DataField("CED_VALORBOLETO", DataFieldType.Integer);
		private static DataField gCED_PENALTYTYPE = new DataField("CED_PENALTYTYPE", DataFieldType.Integer);
		private static DataField gCED_PENALTYVALUE = new DataField("CED_PENALTYVALUE", DataFieldType.Integer);
		private static DataField gCED_INTERESTTYPE = new DataField("CED_INTERESTTYPE", DataFieldType.Integer);
		private static DataField gCED_INTERESTVALUE = new DataField("CED_INTERESTVALUE", DataFieldType.Integer);
		private static DataField gCED_SPFMSEQ = new DataField("CED_SPFMSEQ", DataFieldType.Integer);
		private static DataField gCED_ADDRESS = new DataField("CED_ADDRESS", DataFieldType.String);
		private static DataField gCED_CODPART1 = new DataField("CED_CODPART1", DataFieldType.Integer);
		private static DataField gCED_CODPART2 = new DataField("CED_CODPART2", DataFieldType.Integer);
		private static DataField gCED_CODPART3 = new DataField("CED_CODPART3", DataFieldType.Integer);
		private static DataField gCED_CODPART4 = new DataField("CED_CODPART4", DataFieldType.Integer);
		private static DataField gCED_PERCPART1 = new DataField("CED_PERCPART1", DataFieldType.Integer);
		private static DataField gCED_PERCPART2 = new DataField("CED_PERCPART2", DataFieldType.Integer);
		private static DataField gCED_PERCPART3 = new DataField("CED_PERCPART3", DataFieldType.Integer);
		private static DataField gCED_PERCPART4 = new DataField("CED_PERCPART4", DataFieldType.Integer);
	}
}
#endregion
