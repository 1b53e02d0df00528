using System;

using System.Data;


using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Resources;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Descrição para Timetabledtxitinerary
	/// </summary>
	[Serializable, ClassDetails("Descrição para Timetabledtxitinerary ")]
	public sealed class TimeTableDTxItinerary : CYREVIA.Mercury.Library.Base.Object
	{

		public TimeTableDTxItinerary()
		{

		}

		public const string QUERYCONSTRUCTOR = "SELECT TTBDT_ID,TTBDTITI_SEQNBR,ITI_ID,DVT_ID,DV_ID,VS_ID_START,VS_ID_END,ITIRS_ID,TTBDTITI_PROGTIME,TTBDTITI_EFFECTSTART,TTBDTITI_EFFECTEND,TTBDTITI_VALSEQUENCE,TTBDTITI_VALACTION,TTBDTITI_STATUS,VEH_ID,TTBDTITI_PROGENDTIME, GC_ID, LDR_ID_START, LDR_ID_END, TTBDTITI_PRETOLERANCETIME, TTBDTITI_TOLERANCETIME, LD_ID FROM TIMETABLEDTXITINERARY WHERE TTBDT_ID = >>TTBDT_ID";
		/// <summary>
		/// Loads the entry whose TTBDT_ID matches; the query does not filter by sequence or route,
		/// so the row returned when several share the id depends on ReturnDataRow.
		/// </summary>
		public TimeTableDTxItinerary(decimal pTtbdt_id)
		{
			SelectCommand lQuery = new SelectCommand(QUERYCONSTRUCTOR);
			lQuery.Fields.Add("TTBDT_ID",pTtbdt_id,ItemType.Decimal);
			DataRow lRow = lQuery.ReturnDataRow(DataBase.Instance.CreateDatabase());
			ReflectRow(lRow);
		}



		public TimeTableDTxItinerary(decimal pTtbdt_id, decimal pTtbdtiti_seqnbr, decimal pIti_id, decimal pDvt_id, decimal pDv_id, decimal pVs_id_start, decimal pVs_id_end, decimal pItirs_id, System.DateTime pTtbdtiti_progtime, System.DateTime pTtbdtiti_effectstart, System.DateTime pTtbdtiti_effectend, decimal pTtbdtiti_valsequence, decimal pTtbdtiti_valaction, string pTtbdtiti_status, object pVeh_id, object pTtbdtiti_progendtime, object pGc_id, object pLdr_id_start, object pLdr_id_end, object pTtbdtiti_pretolerancetime, object pTtbdtiti_tolerancetime, object pLd_id)
		{
			Build(pTtbdt_id, pTtbdtiti_seqnbr, pIti_id, pDvt_id, pDv_id, pVs_id_start, pVs_id_end, pItirs_id, pTtbdtiti_progtime, pTtbdtiti_effectstart, pTtbdtiti_effectend, pTtbdtiti_valsequence, pTtbdtiti_valaction, pTtbdtiti_status, pVeh_id, pTtbdtiti_progendtime, pGc_id, pLdr_id_start, pLdr_id_end, pTtbdtiti_pretolerancetime, pTtbdtiti_tolerancetime, pLd_id);
		}

		public TimeTableDTxItinerary(decimal pTtbdt_id, decimal pTtbdtiti_seqnbr, decimal pIti_id, object pDvt_id, object pDv_id, decimal pVs_id_start, decimal pVs_id_end, object pItirs_id, System.DateTime pTtbdtiti_progtime, object pTtbdtiti_effectstart, object pTtbdtiti_effectend, decimal pTtbdtiti_valsequence, object pTtbdtiti_valaction, string pTtbdtiti_status, object pVeh_id, object pTtbdtiti_progendtime, object pGc_id, object pLdr_id_start, object pLdr_id_end, object pTtbdtiti_pretolerancetime, object pTtbdtiti_tolerancetime, object pLd_id)
		{
			Build(pTtbdt_id, pTtbdtiti_seqnbr, pIti_id, pDvt_id, pDv_id, pVs_id_start, pVs_id_end, pItirs_id, pTtbdtiti_progtime, pTtbdtiti_effectstart, pTtbdtiti_effectend, pTtbdtiti_valsequence, pTtbdtiti_valaction, pTtbdtiti_status, pVeh_id, pTtbdtiti_progendtime, pGc_id, pLdr_id_start, pLdr_id_end, pTtbdtiti_pretolerancetime, pTtbdtiti_tolerancetime, pLd_id);
		}


	
		/// <summary>
		/// Treats 0 and -1 as "not set", since decimal properties cannot be null; the value is
		/// compared through ToString, so a decimal carrying scale such as 0.0 does not match "0"
		/// and is kept.
		/// </summary>
		private object Null(object pValue)
		{
			if (pValue.ToString() == "0" || pValue.ToString() == "-1") return null;
			return pValue;
		}

		/// <summary>
		/// Returns null when the text form of the value equals the given marker.
		/// </summary>
		private object Null(object pValue, string pNullvalue)
		{
			if (pValue.ToString() == pNullvalue) return null;
			return pValue;
		}


		/// <summary>
		/// Copies the arguments into the properties and the row; nullable columns come in as object
		/// so DBNull from a data row can be passed unchanged, and any other value must be
		/// convertible to decimal or DateTime or Convert throws.
		/// </summary>
		public void Build(decimal pTtbdt_id, decimal pTtbdtiti_seqnbr, decimal pIti_id, object pDvt_id, object pDv_id, decimal pVs_id_start, decimal pVs_id_end, object pItirs_id, System.DateTime pTtbdtiti_progtime, object pTtbdtiti_effectstart, object pTtbdtiti_effectend, decimal pTtbdtiti_valsequence, object pTtbdtiti_valaction, string pTtbdtiti_status, object pVeh_id, object pTtbdtiti_progendtime, object pGc_id, object pLdr_id_start, object pLdr_id_end, object pTtbdtiti_pretolerancetime, object pTtbdtiti_tolerancetime, object pLd_id)
		{
			                 this.TTBDT_ID = pTtbdt_id;
			            this.TTBDTITI_SEQNBR = pTtbdtiti_seqnbr;
			                 this.ITI_ID = pIti_id;
			// On DBNull only the argument becomes null, for BuildRow; the property keeps its
			// decimal default of 0, which Add later maps back to NULL through Null().
			if (pDvt_id == System.DBNull.Value) pDvt_id = null; else this.DVT_ID = Convert.ToDecimal(pDvt_id);
			if (pDv_id == System.DBNull.Value) pDv_id = null; else this.DV_ID = Convert.ToDecimal(pDv_id);
			            this.VS_ID_START = pVs_id_start;
			            this.VS_ID_END = pVs_id_end;
			if (pItirs_id == System.DBNull.Value) pItirs_id = null; else this.ITIRS_ID = Convert.ToDecimal(pItirs_id);
			            this.TTBDTITI_PROGTIME = pTtbdtiti_progtime;
			// A DBNull date leaves the property at DateTime.MinValue, since DateTime cannot hold
			// null.
			if (pTtbdtiti_effectstart == System.DBNull.Value) pTtbdtiti_effectstart = null; else this.TTBDTITI_EFFECTSTART = Convert.ToDateTime(pTtbdtiti_effectstart);
			if (pTtbdtiti_effectend == System.DBNull.Value) pTtbdtiti_effectend = null; else this.TTBDTITI_EFFECTEND = Convert.ToDateTime(pTtbdtiti_effectend);
			            this.TTBDTITI_VALSEQUENCE = pTtbdtiti_valsequence;
			if (pTtbdtiti_valaction == System.DBNull.Value) pTtbdtiti_valaction = null; else this.TTBDTITI_VALACTION = Convert.ToDecimal(pTtbdtiti_valaction);
			            this.TTBDTITI_STATUS = pTtbdtiti_status;
			if (pVeh_id == System.DBNull.Value) pVeh_id = null; else this.VEH_ID = Convert.ToDecimal(pVeh_id);
			// A DBNull end time leaves the property at DateTime.MinValue; Add moves that date part
			// to 1900-01-01 before inserting.
			if (pTtbdtiti_progendtime == System.DBNull.Value) pTtbdtiti_progendtime = null; else this.TTBDTITI_PROGENDTIME = Convert.ToDateTime(pTtbdtiti_progendtime);
			if (pGc_id == System.DBNull.Value) pGc_id = null; else this.GC_ID = Convert.ToDecimal(pGc_id);
			// A DBNull ledger link leaves LDR_ID_START at its default of -1, which Add turns back
			// into a database NULL; the -1 assigned here only reaches the local argument.
			if (pLdr_id_start == System.DBNull.Value) pLdr_id_start = -1; else this.LDR_ID_START = Convert.ToDecimal(pLdr_id_start);
			// Same rule as the start ledger: DBNull keeps the -1 default that Add writes as NULL.
			if (pLdr_id_end == System.DBNull.Value) pLdr_id_end = -1; else this.LDR_ID_END = Convert.ToDecimal(pLdr_id_end);
			if (pTtbdtiti_pretolerancetime == System.DBNull.Value) pTtbdtiti_pretolerancetime = null; else this.TTBDTITI_PRETOLERANCETIME = Convert.ToDecimal(pTtbdtiti_pretolerancetime);
			if (pTtbdtiti_tolerancetime == System.DBNull.Value) pTtbdtiti_tolerancetime = null; else this.TTBDTITI_TOLERANCETIME = Convert.ToDecimal(pTtbdtiti_tolerancetime);
			if (pLd_id == System.DBNull.Value) pLd_id = null; else this.LD_ID = Convert.ToDecimal(pLd_id);
			// Only fifteen values reach the row: the vehicle, end time, cash, ledger and tolerance
			// arguments are left out and only LD_ID follows the status, so the row order differs
			// from the select and from the property list.
			BuildRow(Row, new object[] { pTtbdt_id, pTtbdtiti_seqnbr, pIti_id, pDvt_id, pDv_id, pVs_id_start, pVs_id_end, pItirs_id, pTtbdtiti_progtime, pTtbdtiti_effectstart, pTtbdtiti_effectend, pTtbdtiti_valsequence, pTtbdtiti_valaction, pTtbdtiti_status, pLd_id });
		}

		public void Add(Transaction pTransaction)
		{
			// The flag is true when the caller passes a transaction, so the commit and rollback
			// below run only when pTransaction was null and this method created its own.
			bool lLocalTransaction = pTransaction != null;
			if (!lLocalTransaction) pTransaction = new Transaction(DataBase.Instance.CreateDatabase());

			try
			{
				InsertCommand lQuery = new InsertCommand("TIMETABLEDTXITINERARY");
				lQuery.Fields.Add("TTBDT_ID", this.TTBDT_ID, ItemType.Decimal);
				lQuery.Fields.Add("TTBDTITI_SEQNBR", this.TTBDTITI_SEQNBR, ItemType.Decimal);
				lQuery.Fields.Add("ITI_ID", this.ITI_ID, ItemType.Decimal);
				// A 0 type id is written as NULL, so 0 can never be stored as a real key here.
				lQuery.Fields.Add("DVT_ID", Null(this.DVT_ID),ItemType.Decimal);
				lQuery.Fields.Add("DV_ID", Null(this.DV_ID),ItemType.Decimal);
				lQuery.Fields.Add("VS_ID_START", this.VS_ID_START, ItemType.Decimal);
				lQuery.Fields.Add("VS_ID_END", this.VS_ID_END, ItemType.Decimal);
				lQuery.Fields.Add("ITIRS_ID", Null(this.ITIRS_ID),ItemType.Decimal);
				// A value with only a time of day set carries the date of DateTime.MinValue (year
				// 1); the date is replaced with 1900-01-01 and the hour, minute and second are
				// kept, e.g. 01/01/0001 07:30:00 becomes 01/01/1900 07:30:00. Milliseconds are
				// dropped.
				if (this.TTBDTITI_PROGTIME.Year == DateTime.MinValue.Year &&
					this.TTBDTITI_PROGTIME.Month == DateTime.MinValue.Month &&
					this.TTBDTITI_PROGTIME.Day == DateTime.MinValue.Day)
				{
					this.TTBDTITI_PROGTIME = new DateTime(1900, 1, 1, this.TTBDTITI_PROGTIME.Hour, this.TTBDTITI_PROGTIME.Minute,
						this.TTBDTITI_PROGTIME.Second);
				}
				lQuery.Fields.Add("TTBDTITI_PROGTIME", this.TTBDTITI_PROGTIME, ItemType.Date);
				// New rows always start with no effective period and no validation action,
				// whatever the properties hold.
				lQuery.Fields.Add("TTBDTITI_EFFECTSTART", null, ItemType.Date);
				lQuery.Fields.Add("TTBDTITI_EFFECTEND", null, ItemType.Date);
				lQuery.Fields.Add("TTBDTITI_VALSEQUENCE", this.TTBDTITI_VALSEQUENCE, ItemType.Decimal);
				lQuery.Fields.Add("TTBDTITI_VALACTION", null, ItemType.Decimal);
				// Every inserted row is given status "A" regardless of TTBDTITI_STATUS.
				lQuery.Fields.Add("TTBDTITI_STATUS", "A");
				lQuery.Fields.Add("VEH_ID",Null(this.VEH_ID),ItemType.Decimal);
				// Same date replacement as the start time: a time-only end time is stored on
				// 1900-01-01.
				if (this.TTBDTITI_PROGENDTIME.Year == DateTime.MinValue.Year &&
					this.TTBDTITI_PROGENDTIME.Month == DateTime.MinValue.Month &&
					this.TTBDTITI_PROGENDTIME.Day == DateTime.MinValue.Day)
				{
					this.TTBDTITI_PROGENDTIME = new DateTime(1900, 1, 1, this.TTBDTITI_PROGENDTIME.Hour, this.TTBDTITI_PROGENDTIME.Minute,
						this.TTBDTITI_PROGENDTIME.Second);
				}
				lQuery.Fields.Add("TTBDTITI_PROGENDTIME", this.TTBDTITI_PROGENDTIME, ItemType.Date);
				// Unlike the other optional keys, the cash id is written as it is, so a 0 is
				// stored rather than NULL.
				lQuery.Fields.Add("GC_ID", this.GC_ID, ItemType.Decimal);
				// -1 is the "no ledger" marker, matching the field defaults, and becomes NULL; a 0
				// is stored as it is.
				lQuery.Fields.Add("LDR_ID_START", this.LDR_ID_START == -1 ? null : (object)this.LDR_ID_START, ItemType.Decimal);
				lQuery.Fields.Add("LDR_ID_END", this.LDR_ID_END == -1 ? null : (object)this.LDR_ID_END, ItemType.Decimal);
				// A tolerance of 0 is written as NULL, so a zero tolerance cannot be stored as a
				// value.
				lQuery.Fields.Add("TTBDTITI_PRETOLERANCETIME",Null(this.TTBDTITI_PRETOLERANCETIME),ItemType.Decimal);
				lQuery.Fields.Add("TTBDTITI_TOLERANCETIME",Null(this.TTBDTITI_TOLERANCETIME),ItemType.Decimal);
				lQuery.Fields.Add("LD_ID", Null(this.LD_ID),ItemType.Decimal);
				lQuery.Execute(pTransaction);
				if (!lLocalTransaction) pTransaction.Commit();
			}
			catch (Exception ex)
			{
				if (!lLocalTransaction) pTransaction.Rollback();
				// The inner message is appended straight after the text with no separator.
				throw new Exception("Erro ao incluir TimeTableDtxItinerary" + ex.Message,ex);
			}
		}

		/// <summary>
		/// Rewrites only the recorded stop sequence, effective period, action, day type and
		/// vehicle; the other columns stay as they are in the database.
		/// </summary>
		public void Update(Transaction pTransaction)
		{
			// As in Add, a null pTransaction makes this method own, commit and roll back its
			// transaction.
			bool lLocalTransaction = pTransaction != null;
			if (!lLocalTransaction) pTransaction = new Transaction(DataBase.Instance.CreateDatabase());

			try
			{
				UpdateCommand lQuery = new UpdateCommand("TIMETABLEDTXITINERARY");
				// A 0 is written as NULL here, but unlike Add, -1 is sent as a value.
				lQuery.Fields.Add("ITIRS_ID", ITIRS_ID == 0 ? null : (object)ITIRS_ID, ItemType.Decimal);
				// Unset dates are sent as DateTime.MinValue, not NULL.
				lQuery.Fields.Add("TTBDTITI_EFFECTSTART", this.TTBDTITI_EFFECTSTART, ItemType.Date);
				lQuery.Fields.Add("TTBDTITI_EFFECTEND", this.TTBDTITI_EFFECTEND, ItemType.Date);
				// Each update clears the validation action and the day type.
				lQuery.Fields.Add("TTBDTITI_VALACTION", null, ItemType.Decimal);
				lQuery.Fields.Add("DVT_ID", null, ItemType.Decimal);
				lQuery.Fields.Add("VEH_ID", VEH_ID == 0 ? null : (object)VEH_ID, ItemType.Decimal);
				// Rows are matched by timetable id and route only, not by sequence number, so
				// every sequence row for that pair receives the same values.
				lQuery.Condition = "WHERE TTBDT_ID = <<TTBDT_ID AND ITI_ID = <<ITI_ID";
				lQuery.Conditions.Add("TTBDT_ID", this.TTBDT_ID, ItemType.Decimal);
				lQuery.Conditions.Add("ITI_ID",ITI_ID, ItemType.Decimal);
				lQuery.Execute(pTransaction);
				if (!lLocalTransaction) pTransaction.Commit();
			}
			catch (Exception ex)
			{
				if (!lLocalTransaction) pTransaction.Rollback();
				throw new Exception("Erro ao atualizar TIMETABLEDTxITINETARY", ex);

			}
		}


		#region Definição dos Campos da Classe
        /// <summary>
        /// chave da tabela que liga aos Ids das tabelas de detalhe e dia que esteja setado TTBDT_MASTER_IND como "S" para aquele caso 
        /// </summary>		/// <value>decimal</value>
		[ReadOnly, Hidden(false, false, true), PropertyDetails("Id",VarType.Decimal,-1),PrimaryKey]
		public decimal TTBDT_ID
		{
			
			get{ return _TTBDT_ID;}
			set{ _TTBDT_ID = value;}
		}

        /// <summary>
        /// campo da chave primária que contém a sequencia de itinerarios para uma TimeTableDT ou TimeTAbleDV. com isso podemos ter itinerarios  com diferentes sequencias de trechos
        /// </summary>		/// <value>decimal</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
		public decimal TTBDTITI_SEQNBR
		{
			
			get{ return _TTBDTITI_SEQNBR;}
			set{ _TTBDTITI_SEQNBR = value;}
		}

        /// <summary>
        /// campo que contém o Id do Itinerarío da tabela Itinerary para este itinerário
        /// </summary>		/// <value>decimal</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
		public decimal ITI_ID
		{
			
			get{ return _ITI_ID;}
			set{ _ITI_ID = value;}
		}

        /// <summary>
        /// campo que contém o Id do Tipo de DayType que caracteriza os dias em que o itinerario será válido de acordo com a programação do tipo de dia. campo que contém o Id do Tipo de DayType que caracteriza os dias em que a TimetableDt será válida de acordo com a programação do tipo de dia
        /// </summary>		/// <value>decimal</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
		public decimal DVT_ID
		{
			
			get{ return _DVT_ID;}
			set{ _DVT_ID = value;}
		}

        /// <summary>
        /// campo que contém o Id do Dia Específico de acordo com o calendário corporativo. campo que contém o Id do Dia Específico de acordo com o calendário corporativo
        /// </summary>		/// <value>decimal</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
		public decimal DV_ID
		{
			
			get{ return _DV_ID;}
			set{ _DV_ID = value;}
		}

        /// <summary>
        /// campo que contém o Id do varstop de início do itinerário. campo que contém o Id da tabela VarStop, indicando o ponto de início do itinerário
        /// </summary>		/// <value>decimal</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
		public decimal VS_ID_START
		{
			
			get{ return _VS_ID_START;}
			set{ _VS_ID_START = value;}
		}

        /// <summary>
        /// campo que contém o Id do VarStop final do itinerário. campo que contém o Id da tabela VarStop, indicando o ponto final do itinerário
        /// </summary>		/// <value>decimal</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
		public decimal VS_ID_END
		{
			
			get{ return _VS_ID_END;}
			set{ _VS_ID_END = value;}
		}

        /// <summary>
        /// campo que contém o Id do itinerario dentro do itinerary que é o que será utilizado como base para a geração das viagens para a latitude e longitude que complementam as paradas dos trayleg
        /// </summary>		/// <value>decimal</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
		public decimal ITIRS_ID
		{
			
			get{ return _ITIRS_ID;}
			set{ _ITIRS_ID = value;}
		}

        /// <summary>
        /// campo que contém o horário previsto programado do itinerario de acordo com os horários de progamação e intervalo de frequencia incluindo os trechos que porventura forem desativados por determinado período. campo que contém o horário previsto programado do itinerario de acordo com os horários de progamação e intervalo de frequencia incluindo os trechos que porventura forem desativados por determinado período
        /// </summary>		/// <value>DateTime</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.DateTime,-1)]
		public DateTime TTBDTITI_PROGTIME
		{
			
			get{ return _TTBDTITI_PROGTIME;}
			set{ _TTBDTITI_PROGTIME = value;}
		}

        /// <summary>
        /// campo que contém a data de início da alternância de horários naquele itinerário. cso algum esqueleto de detalhe seja alterado precisaremos guardar o registro original e incluir um novo registro que terá em si definido a data de início e a data de fim da vigência daqueles horários a serem trabalhados
        /// </summary>		/// <value>DateTime</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.DateTime,-1)]
		public DateTime TTBDTITI_EFFECTSTART
		{
			
			get{ return _TTBDTITI_EFFECTSTART;}
			set{ _TTBDTITI_EFFECTSTART = value;}
		}

        /// <summary>
        /// campo que contém a data de término da vigência daquele itinerário para validação para um determinado período.. cso algum esqueleto de detalhe seja alterado precisaremos guardar o registro original e incluir um novo registro que terá em si definido a data de início e a data de fim da vigência daqueles horários a serem trabalhados
        /// </summary>		/// <value>DateTime</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.DateTime,-1)]
		public DateTime TTBDTITI_EFFECTEND
		{
			
			get{ return _TTBDTITI_EFFECTEND;}
			set{ _TTBDTITI_EFFECTEND = value;}
		}

        /// <summary>
        /// campo que contém a sequencia onde o Itinerario aparecerá para aquele dia. caso exista mais de uma alternativa o sequencial será necessário 
        /// </summary>		/// <value>decimal</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
		public decimal TTBDTITI_VALSEQUENCE
		{
			
			get{ return _TTBDTITI_VALSEQUENCE;}
			set{ _TTBDTITI_VALSEQUENCE = value;}
		}

        /// <summary>
        /// campo que contém o tipo de alternativa estabelecida naquele itinerário. ATIVAR ou DESATIVAR a TimeTable. campo que contém o tipo de alternativa estabelecida naquela timetabledt. ATIVAR ou DESATIVAR a TimeTable
        /// </summary>		/// <value>decimal</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
		public decimal TTBDTITI_VALACTION
		{
			
			get{ return _TTBDTITI_VALACTION;}
			set{ _TTBDTITI_VALACTION = value;}
		}

        /// <summary>
        /// campo que contém o status do itinerário na criação da timetable. campo que contém o status do itinerário na criação da timetable
        /// </summary>		/// <value>string</value>
		[PropertyDetails("Status",VarType.String,1,InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
		public string TTBDTITI_STATUS
		{
			
			get{ return _TTBDTITI_STATUS;}
			set{ _TTBDTITI_STATUS = value;}
		}

        /// <summary>
        /// campo que contém o Id da tabela Veh, que contém os veiculos selecionados paraquela determinada timetable
        /// </summary>		/// <value>decimal</value>
		public decimal VEH_ID
		{
			
			get{ return _VEH_ID;}
			set{ _VEH_ID = value;}
		}
        
        /// <summary>
        /// campo que contém o horário previsto programado do itinerario de acordo com os horários de progamação e intervalo de frequencia incluindo os trechos que porventura forem desativados por determinado período
        /// </summary>		/// <value>DateTime</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.DateTime,-1)]
		public DateTime TTBDTITI_PROGENDTIME
		{
			
			get{ return _TTBDTITI_PROGENDTIME;}
			set{ _TTBDTITI_PROGENDTIME = value;}
		}

        /// <summary>
        /// campo que contém o Id da tabela GateCash, designado para a corrida codirrente, caso seja único para a linha gerenciaa pelo concessionário, se for multilinhas, cada linha terá seu GC setado para aquele determinado validador
        /// </summary>		/// <value>decimal</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
		public decimal GC_ID
		{
			
			get{ return _GC_ID;}
			set{ _GC_ID = value;}
		}

        /// <summary>
        /// campo que contém o Id da tabela Ledger para aquele dia. campo que contém o Id da tabela Ledger para aquele dia
        /// </summary>		/// <value>decimal</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
		public decimal LDR_ID_START
		{
			
			get{ return _LDR_ID_START;}
			set{ _LDR_ID_START = value;}
		}

        /// <summary>
        /// campo que contém o Id da tabela Ledger para aquele dia. campo que contém o Id da tabela Ledger para aquele dia
        /// </summary>		/// <value>decimal</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
		public decimal LDR_ID_END
		{
			
			get{ return _LDR_ID_END;}
			set{ _LDR_ID_END = value;}
		}

        /// <summary>
        /// campo que contém a tolerância permitida para o itinerário antes de horário programado
        /// </summary>		/// <value>decimal</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
		public decimal TTBDTITI_PRETOLERANCETIME
		{
			
			get{ return _TTBDTITI_PRETOLERANCETIME;}
			set{ _TTBDTITI_PRETOLERANCETIME = value;}
		}

        /// <summary>
        /// campo que contém a tolerância permitida para o itinerário depois de horário programado
        /// </summary>		/// <value>decimal</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
		public decimal TTBDTITI_TOLERANCETIME
		{
			
			get{ return _TTBDTITI_TOLERANCETIME;}
			set{ _TTBDTITI_TOLERANCETIME = value;}
		}

        /// <summary>
        /// Ledger
        /// </summary>		/// <value>decimal</value>
		[PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
		public decimal LD_ID
		{
			
			get{ return _LD_ID;}
			set{ _LD_ID = value;}
		}

		#endregion 

		#region Declaração de Variáveis
		
		private decimal _TTBDT_ID; 
		private decimal _TTBDTITI_SEQNBR; 
		private decimal _ITI_ID; 
		private decimal _DVT_ID; 
		private decimal _DV_ID; 
		private decimal _VS_ID_START; 
		private decimal _VS_ID_END; 
		private decimal _ITIRS_ID; 
		private DateTime _TTBDTITI_PROGTIME; 
		private DateTime _TTBDTITI_EFFECTSTART; 
		private DateTime _TTBDTITI_EFFECTEND; 
		private decimal _TTBDTITI_VALSEQUENCE; 
		private decimal _TTBDTITI_VALACTION; 
		private string _TTBDTITI_STATUS; 
		private decimal _VEH_ID; 
		private DateTime _TTBDTITI_PROGENDTIME; 
		private decimal _GC_ID;
		/// <summary>
		/// -1 means "no ledger", so a new object without a loaded value inserts NULL.
		/// </summary>
		private decimal _LDR_ID_START = -1; 
		private decimal _LDR_ID_END = -1; 
		private decimal _TTBDTITI_PRETOLERANCETIME; 
		private decimal _TTBDTITI_TOLERANCETIME; 
		private decimal _LD_ID;
    
		#endregion
    }

}
