//CYREVIA.Framework
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
//CYREVIA.Mercury
using CYREVIA.Mercury.Library.Attributes;
using DATA = CYREVIA.Mercury.Library.DataBase;
using System;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{
	#region PDK
	/// <summary>
	/// Serializable entity mapped to the CLEARING table, together with static queries that read
	/// clearing state. An instance is filled in one of two ways: from the database by id through
	/// ReflectRow, or from supplied values through Build. Each static member opens its own database
	/// from DATA.Instance and returns raw DataRow or DataTable data, or a small value derived from
	/// it.
	/// </summary>
	[Serializable()]
	[ClassDetails("Descrição para Clearing ")]
	// Código Gerado pelo PDK em: 19/02/2012 14:30:52
	// Versão da ferramenta: CYREVIA Framework PDK 13.2.26.3
	public sealed class Clearing : Base.Object
	{

		/// <summary>
		/// Each member has a CONST_ and a QUERY_ string with the same suffix further down in this
		/// class.
		/// </summary>
		public enum SelectType { ReducedInfo, ProcessStart }

		#region CAMPOS A TABELA -----------------------------------
		//Campos atualizados com o <Table> na Configuração do PDK em Propriedades do artefato
		//1-id
		//2-Nullable
		//3-tipo de instrução sql para obter o valor previamente à inserçao do registro
		//4-Nome da classe do artefato com esta propriedade
		//5-Nome da propriedade da classe que recebe valor inicial
		//<Table Name="CLR" PrimaryKey="clr_id" Nullable="" Type="" TypeOfBuild="" TypeOfBuildObject="" Property="">

		//<Table Name="CLEARING" PrimaryKey="CLR_ID" Nullable="CLR_PROCESS_START" Type="string" TypeOfBuild="Query" TypeOfBuildObject="CLR" Property="CLR_PROCESS_START">
		private decimal _CLR_ID;
		[PropertyDetails("Id", VarType.Decimal, -1)]
		[PrimaryKey()]
		[ReadOnly()]
		[Hidden(false, false, true)]
		public decimal CLR_ID { get { return _CLR_ID; } set { _CLR_ID = value; } }
		private System.DateTime _CLR_PROCESS_DATE;
		[PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
		public System.DateTime CLR_PROCESS_DATE { get { return _CLR_PROCESS_DATE; } set { _CLR_PROCESS_DATE = value; } }
		private System.DateTime _CLR_PROCESS_START;
		[PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
		public System.DateTime CLR_PROCESS_START { get { return _CLR_PROCESS_START; } set { _CLR_PROCESS_START = value; } }
		private System.DateTime _CLR_PROCESS_FINISH;
		[PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
		public System.DateTime CLR_PROCESS_FINISH { get { return _CLR_PROCESS_FINISH; } set { _CLR_PROCESS_FINISH = value; } }
		private decimal _CLR_PROCESS_TRANS;
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal CLR_PROCESS_TRANS { get { return _CLR_PROCESS_TRANS; } set { _CLR_PROCESS_TRANS = value; } }
		private decimal _CLR_PROCESS_MOV;
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal CLR_PROCESS_MOV { get { return _CLR_PROCESS_MOV; } set { _CLR_PROCESS_MOV = value; } }
		#endregion

		#region ASYNC EXECUTE ------------------------------------
		/// <summary>
		/// The &gt;&gt;CLR_ID token is paired with the field that the id constructor adds under the
		/// name CLR_ID.
		/// </summary>
		private const string QUERYCONSTRUCTOR = "SELECT CLR_ID,CLR_PROCESS_DATE,CLR_PROCESS_START,CLR_PROCESS_FINISH,CLR_PROCESS_TRANS,CLR_PROCESS_MOV FROM CLEARING WHERE clr_id = >>CLR_ID ";
		/// <summary>
		/// Loads one existing row by id and copies its columns into the properties through
		/// ReflectRow; no database row is created.
		/// </summary>
		public Clearing(decimal pClr_id)
		{

			var cmd = new SelectCommand(QUERYCONSTRUCTOR);
			cmd.Fields.Add("CLR_ID", pClr_id, ItemType.Number);

			var dr = cmd.ReturnDataRow(DATA.Instance.CreateDatabase());

			this.ReflectRow(dr);
		}
		// Codigo para AsyncExecute, Gerado pelo PDK
		public static void AsyncExecute()
		{
		}
		#endregion

		#region BUILD OBJECT ------------------------------------
		public Clearing(decimal pClr_id, System.DateTime pClr_process_date, System.DateTime pClr_process_start, object pClr_process_finish, decimal pClr_process_trans, decimal pClr_process_mov)
		{
			this.Build(pClr_id, pClr_process_date, pClr_process_start, pClr_process_finish, pClr_process_trans, pClr_process_mov);
		}
		/// <summary>
		/// Sets the properties first, then passes the same raw arguments to BuildRow, so Row
		/// receives the finish argument even when it is DBNull.
		/// </summary>
		public void Build(decimal clr_id, System.DateTime clr_process_date, System.DateTime clr_process_start, object clr_process_finish, decimal clr_process_trans, decimal clr_process_mov)
		{
			this.CLR_ID = clr_id;
			this.CLR_PROCESS_DATE = clr_process_date;
			this.CLR_PROCESS_START = clr_process_start;

			// A DBNull finish, meaning the clearing is still running, leaves CLR_PROCESS_FINISH at
			// its current value, which is DateTime.MinValue on a newly built object. Any other
			// value goes through Convert.ToDateTime, so a string must parse as a date, and a null
			// reference yields DateTime.MinValue.
			if (clr_process_finish != DBNull.Value)
				this.CLR_PROCESS_FINISH = Convert.ToDateTime(clr_process_finish);

			this.CLR_PROCESS_TRANS = clr_process_trans;
			this.CLR_PROCESS_MOV = clr_process_mov;

			BuildRow(Row, clr_id, clr_process_date, clr_process_start, clr_process_finish, clr_process_trans, clr_process_mov);
		}
		#endregion

		#region CONSULTA STATUS DO CLEARING
		/// <summary>
		/// Same columns as QUERY_ReducedInfo, but ordered with the newest clearing (highest CLR_ID)
		/// first.
		/// </summary>
		public const string CONST_ReducedInfo = @"SELECT CLR_ID, CLR_PROCESS_START, CLR_PROCESS_FINISH,
                                              CLR_PROCESS_TRANS,CLR_PROCESS_MOV
                                            FROM CLEARING 
                                            ORDER BY CLR_ID DESC";

		private const string QUERY_ReducedInfo = @"SELECT CLR_ID, CLR_PROCESS_START, CLR_PROCESS_FINISH,
                                              CLR_PROCESS_TRANS,CLR_PROCESS_MOV
                                        FROM CLEARING";
		#endregion

		#region CONSULTA START COM STATUS DO CLEARING
		/// <summary>
		/// Lists only finished clearings, those whose FINISH is not null, newest id first;
		/// QUERY_ProcessStart is the unordered version.
		/// </summary>
		public const string CONST_ProcessStart = @"SELECT CLR_ID, CLR_PROCESS_START
                                        FROM CLEARING
                                        WHERE CLR_PROCESS_FINISH IS NOT NULL
                                        ORDER BY CLR_ID DESC";

		private const string QUERY_ProcessStart = @"SELECT CLR_ID, CLR_PROCESS_START
                                        FROM CLEARING
                                        WHERE CLR_PROCESS_FINISH IS NOT NULL";
		#endregion

		/// <summary>
		/// Each read runs a new query, and a clearing counts as running while its
		/// CLR_PROCESS_FINISH is null. Busy is true when at least one such row exists, and only the
		/// first returned row supplies ClearingID and ClearingStartDate. With no running row, those
		/// two are left as the ClearingStatus constructor set them.
		/// </summary>
		public static CYREVIA.Mercury.Library.Class.ClearingStatus Status
		{
			get
			{
				CYREVIA.Mercury.Library.Class.ClearingStatus clearingStatus;
				clearingStatus = new CYREVIA.Mercury.Library.Class.ClearingStatus();

				String QUERYGETSTATUS = "SELECT CLR_ID,CLR_PROCESS_START,CLR_PROCESS_FINISH FROM CLEARING WHERE  CLR_PROCESS_FINISH IS NULL";


				var cmd = new SelectCommand(QUERYGETSTATUS);

				DataTable dt = cmd.ReturnData(DATA.Instance.CreateDatabase());

				clearingStatus.Busy = dt.Rows.Count != 0;

				if (dt.Rows.Count != 0)
				{
					// CLR_ID arrives as a number but is narrowed with Convert.ToInt32. That call
					// throws OverflowException for ids beyond the Int32 range and rounds
					// fractional values.
					clearingStatus.ClearingID = Convert.ToInt32(dt.Rows[0]["CLR_ID"]);
					clearingStatus.ClearingStartDate = Convert.ToDateTime(dt.Rows[0]["CLR_PROCESS_START"]);
				}

				return clearingStatus;

			}
		}

		/// <summary>
		/// Obtém os dados para a combo de processo do clearing.
		/// </summary>
		/// <returns>DataRow com os dados da consulta do clearing</returns>
		public static DataRow ReturnClearingStatus()
		{
			// Reads the real-time progress table. CLRT_PROGRESS is rounded to two decimals in SQL,
			// so a stored 12.3456 comes back as 12.35.
			String QUERYCLEARINGSTATUS = "SELECT CLRT_LEVEL1_MESSAGE,CLRT_LEVEL2_MESSAGE, CLRT_LEVEL3_MESSAGE, ROUND (CLRT_PROGRESS,2) CLRT_PROGRESS, CLRT_LASTUPDATE,CLRT_TOTALTIME  FROM CLEARINGREALTIME";
			var cmd = new SelectCommand(QUERYCLEARINGSTATUS);

			return cmd.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
		}

		/// <summary>
		/// Oracle form of the clock query; DUAL is Oracle's one-row table for selects like this.
		/// </summary>
		private const string QUERYGETDATEORACLE = "SELECT CURRENT_DATE AS HORA_BANCO FROM DUAL";

		/// <summary>
		/// Returns the database's current date and time, so callers compare against the server
		/// clock rather than the local machine's.
		/// </summary>
		public static DateTime ReturnClearingDateTime()
		{
			SqlQuery sqlQuery = new SqlQuery(DATA.Instance.CreateDatabase(), QUERYGETDATEORACLE);
			return Convert.ToDateTime(sqlQuery.ExecuteScalar());
		}

		private const string QUERYGETDATESQLSERVER = "SELECT GETDATE()";

		private const string QUERYGETMOV = "SELECT SUM(CLR_PROCESS_TRANS) TOTAL_TRANS, SUM(CLR_PROCESS_MOV) TOTAL_MOV  FROM CLEARING";

		/// <summary>
		/// Returns {total transactions, total movements} over all clearings, with index 0 always
		/// the transaction total and index 1 the movement total. SUM yields NULL on an empty table,
		/// and that NULL is mapped to 0, so an empty CLEARING gives {0, 0}.
		/// </summary>
		public static decimal[] GetGlobalSums()
		{
			var cmd = new SelectCommand(QUERYGETMOV);
			DataRow dr = cmd.ReturnDataRow(DATA.Instance.CreateDatabase());
			return new decimal[] { dr[0] == DBNull.Value ? 0m : Convert.ToDecimal(dr[0]), dr[1] == DBNull.Value ? 0m : Convert.ToDecimal(dr[1]) };
		}

		/// <summary>
		/// Retorna os dados sobre o clearing atual
		/// </summary>
		/// <returns>DataTable com os dados do clearing atual</returns>
		public static DataTable ReturnDataAtualClearing()
		{
			// The current clearing is taken to be the one with the highest CLR_ID. If CLEARING is
			// empty, MAX returns NULL, no row equals it, and the table comes back with no rows.
			String QUERYGETCLEARINGJOBSACTUALCLEARING = "SELECT * FROM CLEARINGTHREADMT WHERE CLR_ID = (SELECT MAX(CLR_ID) FROM CLEARING)";

			var cmd = new SelectCommand(QUERYGETCLEARINGJOBSACTUALCLEARING);
			return cmd.ReturnData(DATA.Instance.CreateDatabase());
		}


		/// <summary>
		/// Verifica o status dos jobs do Oracle 
		/// </summary>
		/// <returns>DataTable com os jobs</returns>
		public static DataTable ReturnJobs()
		{
			// Reads Oracle's ALL_SCHEDULER_JOBS with no filter, so it returns every scheduler job
			// visible to the session, not only clearing jobs. Dates arrive as DD/MM/YYYY
			// HH24:MI:SS text.
			String QUERYGETCLEARINGJOBS = "SELECT JOB_NAME,TO_CHAR(START_DATE,'DD/MM/YYYY HH24:MI:SS') START_DATE,ENABLED,STATE,RUN_COUNT,FAILURE_COUNT,TO_CHAR(LAST_START_DATE,'DD/MM/YYYY HH24:MI:SS') LAST_START_DATE, LAST_RUN_DURATION FROM ALL_SCHEDULER_JOBS";

			var cmd = new SelectCommand(QUERYGETCLEARINGJOBS);
			return cmd.ReturnData(DATA.Instance.CreateDatabase());
		}



		/// <summary>
		/// Retorna os dados sobre o stage do clearing atual
		/// </summary>
		/// <returns>DataTable com os stages</returns>
		public static DataTable ReturnClearingStage()
		{
			// Uses the same highest-CLR_ID rule as ReturnDataAtualClearing, with rows ordered by
			// STAGE.
			String QUERYGETCLEARINGSTAGE = "SELECT * FROM CLEARINGSTAGE  WHERE CLR_ID = (SELECT MAX(CLR_ID) FROM CLEARING) ORDER BY STAGE";

			var cmd = new SelectCommand(QUERYGETCLEARINGSTAGE);
			return cmd.ReturnData(DATA.Instance.CreateDatabase());
		}

		/// <summary>
		/// Retorna o objeto clering do ultimo clering criado, caso não exista nenhum clearing criado então retorna NULL.
		/// </summary>
		/// <returns>objeto Clering, null caso nenhum exista.</returns>
		private const string QUERYGETLASTCLR_ID = "SELECT NVL(MAX(CLR_ID),0) FROM CLEARING";
		/// <summary>
		/// NVL turns the NULL that MAX gives on an empty table into 0, and 0 is the signal to
		/// return null. Any other id is loaded through the id constructor, which is a second round
		/// trip to the database.
		/// </summary>
		public static Clearing GetLastClearing()
		{
			var cmd = new SelectCommand(QUERYGETLASTCLR_ID);
			decimal clrId = Convert.ToDecimal(cmd.ReturnScalar(DATA.Instance.CreateDatabase()));
			
			if (clrId != 0)
				return new Clearing(clrId);
			else
				return null;
		}



	}
	#endregion
}
