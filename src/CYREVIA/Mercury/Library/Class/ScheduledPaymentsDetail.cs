/*
 * Maps a SCHEDULEDPAYMENTSDETAIL row onto an object with one property per column. Each row is a
 * described amount with a status and registration data, kept under a scheduled payment id (SP_ID).
 * Instances are loaded by SP_ID, built through Build, or left empty. Add runs its insert inside a
 * Transaction supplied by the caller, while Update opens its own database through
 * DataBase.Instance. Of the two, only the insert can therefore be grouped with the caller's other
 * writes.
 */
using System;
using System.ComponentModel;
using System.Data;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
#region [ Object containing properties ScheduledPaymentsDetail ]
	/// <summary>
	/// Descrição para Scheduledpaymentsdetail 
	/// </summary>
	[ClassDetails("Descrição para Scheduledpaymentsdetail ")]
	[Serializable]
    public sealed class ScheduledPaymentsDetail: CYREVIA.Mercury.Library.Base.Object
	{
		/// <summary>
		/// SP_ID is both the only filter and the only key, so when several detail rows share an
		/// SP_ID, the loading constructor cannot tell them apart.
		/// </summary>
		private const string QUERYSCHEDULEDPAYMENTSDETAIL = "SELECT SP_ID,SPD_DESC,SPD_AMOUNT,SPD_REGDATE,SPD_REGUSER,SPD_STATUS FROM SCHEDULEDPAYMENTSDETAIL WHERE SP_ID = >>SP_ID ";

		private decimal _SP_ID;
		private string _SPD_DESC;
		private decimal _SPD_AMOUNT;
		private DateTime _SPD_REGDATE;
		private string _SPD_REGUSER;
		private string _SPD_STATUS;
		
		public ScheduledPaymentsDetail()
		{
		}
		/// <summary>
		/// Reads the row for sp_id through ReturnDataRow on a new database and hands it to the base
		/// class's ReflectRow.
		/// </summary>
		public ScheduledPaymentsDetail(decimal sp_id)
		{
			SelectCommand gComando = new SelectCommand(QUERYSCHEDULEDPAYMENTSDETAIL);
			gComando.Fields.Add("SP_ID", sp_id);
			DataRow row = gComando.ReturnDataRow(DataBase.Instance.CreateDatabase());
			this.ReflectRow(row);
		}
		
		public ScheduledPaymentsDetail(decimal sp_id, string spd_desc, decimal spd_amount, DateTime spd_regdate, string spd_reguser, string spd_status)
		{
			this.Build (sp_id, spd_desc, spd_amount, spd_regdate, spd_reguser, spd_status);
		}		
		
		#region Métodos Construtor da classe
		/// <summary>
		/// The array given to BuildRow keeps the column order of QUERYSCHEDULEDPAYMENTSDETAIL,
		/// ending with SPD_STATUS just as the query does.
		/// </summary>
		public void Build(decimal sp_id, string spd_desc, decimal spd_amount, DateTime spd_regdate, string spd_reguser, string spd_status)
		{
			SP_ID = sp_id;
			SPD_DESC = spd_desc;
			SPD_AMOUNT = spd_amount;
			SPD_REGDATE = spd_regdate;
			SPD_REGUSER = spd_reguser;
			SPD_STATUS = spd_status;

			object[] buildArr = {
					sp_id,
					spd_desc,
					spd_amount,
					spd_regdate,
					spd_reguser,
					spd_status
								};
			this.BuildRow (this.Row, buildArr);
		}
		#endregion

		#region Métodos envolvendo Crud
		
		/// <summary>
		/// Adiciona os dados da tabela na base.
		/// </summary>
		public void Add(Transaction pTransaction)
		{
			try
			{
				// The insert runs on pTransaction rather than a new database, so it commits or
				// rolls back with the rest of the caller's transaction. A failure is wrapped in
				// CYREVIAException, and ending the transaction is left to the caller.
				InsertCommand gComando = new InsertCommand("SCHEDULEDPAYMENTSDETAIL");
				gComando.Fields.Add("SP_ID", this.SP_ID);
				gComando.Fields.Add("SPD_DESC", this.SPD_DESC);
				gComando.Fields.Add("SPD_AMOUNT", this.SPD_AMOUNT);
				gComando.Fields.Add("SPD_REGDATE", this.SPD_REGDATE);
				gComando.Fields.Add("SPD_REGUSER", this.SPD_REGUSER);
				gComando.Fields.Add("SPD_STATUS", this.SPD_STATUS);
				gComando.Execute(pTransaction);
				}   
			catch (Exception ex)
			{
				throw new CYREVIAException("Erro ao atualizar", ex);
			}
		}
		///<summary>
		///		Atualiza os dados da tabela na base.
		///</summary>
		public void Update()
		{
			try
			{ 
				UpdateCommand gComando = new UpdateCommand("SCHEDULEDPAYMENTSDETAIL");
				gComando.Fields.Add("SPD_DESC", this.SPD_DESC);
				gComando.Fields.Add("SPD_AMOUNT", this.SPD_AMOUNT);
				gComando.Fields.Add("SPD_REGDATE", this.SPD_REGDATE);
				gComando.Fields.Add("SPD_REGUSER", this.SPD_REGUSER);
				gComando.Fields.Add("SPD_STATUS", this.SPD_STATUS);

				// The condition uses SP_ID alone, so every detail row with this SP_ID receives the
				// same description, amount, registration date, user and status.
				gComando.Condition = "WHERE SP_ID = <<SP_ID";																								   
				gComando.Conditions.Add("SP_ID", this.SP_ID);
				gComando.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception ex)
			{
				throw new CYREVIAException("Erro ao inserir", ex);
			}
		}
		#endregion

		#region [ Properties ScheduledPaymentsDetail ]
        /// <summary>
        /// SP_ID is the key used by both the loading query and the update condition, and Update
        /// never writes it.
        /// </summary>
        [Attributes.ReadOnly]
		[PrimaryKey]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Hidden(false, false, true)]
		public decimal SP_ID
		{
			get
			{
				return this._SP_ID;
			}
			set
			{
				this._SP_ID = value;
			}
		}
        [PropertyDetails("Descrição", VarType.String, 100)]
		public string SPD_DESC
		{
			get
			{
				return this._SPD_DESC;
			}
			set
			{
				this._SPD_DESC = value;
			}
		}
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal SPD_AMOUNT
		{
			get
			{
				return this._SPD_AMOUNT;
			}
			set
			{
				this._SPD_AMOUNT = value;
			}
		}
        /// <summary>
        /// Update writes SPD_REGDATE and SPD_REGUSER from the properties as they are, so both are
        /// replaced on every update.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [DefaultValue ("REGDATE")]
        [Hidden(false, true, true)]
		public DateTime SPD_REGDATE
		{
			get
			{
				return this._SPD_REGDATE;
			}
			set
			{
				this._SPD_REGDATE = value;
			}
		}
        [PropertyDetails("Usuário", VarType.String, 25)]
        [DefaultValue ("REGUSER")]
        [Hidden(false, true, true)]
		public string SPD_REGUSER
		{
			get
			{
				return this._SPD_REGUSER;
			}
			set
			{
				this._SPD_REGUSER = value;
			}
		}
        [PropertyDetails("Status", VarType.String, 2, InterfaceType.ComboBox,
        "CYREVIA.Mercury.Library.Collections.BaseStatusCollection",
		"DESC",
		"CODE")]
		public string SPD_STATUS
		{
			get
			{
				return this._SPD_STATUS;
			}
			set
			{
				this._SPD_STATUS = value;
			}
		}
		#endregion    //Fim das Properties 

	}
#endregion
}
