//CYREVIA.Framework
using CYREVIA.Framework.Exceptions;
//CYREVIA.Mercury
using CYREVIA.Mercury.Library.Attributes;
using DATA = CYREVIA.Mercury.Library.DataBase;


using CYREVIA.Framework.DataBase;
using BASECOLLECTIONS = CYREVIA.Mercury.Library.Collections;
using System;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.Library.Class
{
	#region PDK

	/// <summary>
	/// Read model over VW_CLEARINGTAX, one row per TP_ID with its current and next tax value. It
	/// also holds SetAdminTax, which writes new periods to CLEARINGADMINTAX for the TP_ID held by
	/// the instance.
	/// </summary>
	[Serializable()]
	[ClassDetails("Descrição para Tempclearingtax ")]
	// Código Gerado pelo PDK em: 19/02/2012 14:30:52
	// Versão da ferramenta: CYREVIA Framework PDK 13.2.26.3
	public sealed class ClearingAdminTaxView : Base.Object
	{

		public enum SelectType { ReducedInfo }

		#region CAMPOS A TABELA -----------------------------------
		//Campos atualizados com o <Table> na Configuração do PDK em Propriedades do artefato
		//1-id
		//2-Nullable
		//3-tipo de instrução sql para obter o valor previamente à inserçao do registro
		//4-Nome da classe do artefato com esta propriedade
		//5-Nome da propriedade da classe que recebe valor inicial
		//<Table Name="VWCLEARINGADMINTAX" PrimaryKey="" Nullable="" Type="" TypeOfBuild="" TypeOfBuildObject="" Property="">

		//<Table Name="VWCLEARINGADMINTAX" PrimaryKey="TP_ID" Nullable="" Type="" TypeOfBuild="" TypeOfBuildObject="" Property="">
		private decimal _TP_ID;
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal TP_ID { get { return _TP_ID; } set { _TP_ID = value; } }
		private string _TP_NAMEONCARD;
		[PropertyDetails("DESCRICAODOCAMPO", VarType.String, 200)]
		public string TP_NAMEONCARD { get { return _TP_NAMEONCARD; } set { _TP_NAMEONCARD = value; } }
		/// <summary>
		/// The value and date members are typed as object and Build assigns them unconverted, so
		/// they can carry DBNull where the view has no current or next period.
		/// </summary>
		private object _CURRENT_VALUE;
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public object CURRENT_VALUE { get { return _CURRENT_VALUE; } set { _CURRENT_VALUE = value; } }
		private object _CURRENT_VALUESTART;
		[PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
		public object CURRENT_VALUESTART { get { return _CURRENT_VALUESTART; } set { _CURRENT_VALUESTART = value; } }
		private object _CURRENT_VALUEEND;
		[PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
		public object CURRENT_VALUEEND { get { return _CURRENT_VALUEEND; } set { _CURRENT_VALUEEND = value; } }
		private object _NEXT_VALUE;
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public object NEXT_VALUE { get { return _NEXT_VALUE; } set { _NEXT_VALUE = value; } }
		private object _NEXT_VALUESTART;
		[PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
		public object NEXT_VALUESTART { get { return _NEXT_VALUESTART; } set { _NEXT_VALUESTART = value; } }
		#endregion

		#region BUILD OBJECT ------------------------------------
		public ClearingAdminTaxView(decimal pTP_ID, string pTp_nameoncard, object pCurrent_value, object pCurrent_valuestart, object pCurrent_valueend, object pNext_value, object pNext_valuestart)
		{
			this.Build(pTP_ID, pTp_nameoncard, pCurrent_value, pCurrent_valuestart, pCurrent_valueend, pNext_value, pNext_valuestart);
		}
		/// <summary>
		/// Sets only TP_ID, which is the only instance value SetAdminTax reads.
		/// </summary>
		public ClearingAdminTaxView(decimal pTP_ID)
		{
			this.TP_ID = pTP_ID;
		}
		public void Build(decimal pTP_ID, string pTp_nameoncard, object pCurrent_value, object pCurrent_valuestart, object pCurrent_valueend, object pNext_value, object pNext_valuestart)
		{
			this.TP_ID = pTP_ID;
			this.TP_NAMEONCARD = pTp_nameoncard;
			this.CURRENT_VALUE = pCurrent_value;
			this.CURRENT_VALUESTART = pCurrent_valuestart;
			this.CURRENT_VALUEEND = pCurrent_valueend;
			this.NEXT_VALUE = pNext_value;
			this.NEXT_VALUESTART = pNext_valuestart;


			BuildRow(Row, pTP_ID, pTp_nameoncard, pCurrent_value, pCurrent_valuestart, pCurrent_valueend, pNext_value, pNext_valuestart);
		}
		#endregion
		public const string CONST_ReducedInfo = @"SELECT TP_ID, TP_NAMEONCARD, NEXT_VALUESTART,
                                                           CURRENT_VALUE,CURRENT_VALUESTART, CURRENT_VALUEEND,
                                                           NEXT_VALUE
                                                   FROM VW_CLEARINGTAX";
		private const string QUERY_ReducedInfo = @"SELECT TP_ID, TP_NAMEONCARD, NEXT_VALUESTART,
                                                           CURRENT_VALUE,CURRENT_VALUESTART, CURRENT_VALUEEND,
                                                           NEXT_VALUE
                                                   FROM VW_CLEARINGTAX";

		/// <summary>
		/// Schedules pValue to start on pNextdate for this TP_ID, all inside one transaction. With
		/// pHasnew false, the open period is closed and a new open row is inserted. With pHasnew
		/// true, the existing open row is overwritten in place. In both cases the previous period
		/// ends the day before pNextdate.
		/// </summary>
		public void SetAdminTax(decimal pValue, DateTime pNextdate, string pReguser, bool pHasnew)
		{
			Transaction transaction = new Transaction(DATA.Instance.CreateDatabase());
			// For example, a next date on the 10th gives an end date on the 9th, so consecutive
			// periods do not share a day; the time of day carries over unchanged.
			DateTime dt = pNextdate.AddDays(-1);

			try
			{
				if (pHasnew == false)
				{
					UpdateCommand update = new UpdateCommand("CLEARINGADMINTAX");

					update.Fields.Add("CATX_END", dt);
					// Only this TP_ID's open row (CATX_END null) is closed. If no such row exists,
					// the update changes nothing and the insert still runs.
					update.Condition = " WHERE TP_ID = <<TP_ID AND CATX_END IS NULL";
					update.Conditions.Add("TP_ID", TP_ID);

					update.Execute(transaction);

					// The new key is computed on the same transaction, alongside the update that
					// is still uncommitted.
					decimal id = DATA.Max.NextValue("CLEARINGADMINTAX", "CATX_ID", transaction);
					InsertCommand insert = new InsertCommand("CLEARINGADMINTAX");
					insert.Fields.Add("CATX_ID", id);
					insert.Fields.Add("CATX_VALUE", pValue);
					insert.Fields.Add("TP_ID", TP_ID);
					insert.Fields.Add("CATX_STATUS", "A");
					insert.Fields.Add("CATX_REGUSER", pReguser);
					insert.Fields.Add("CATX_START", pNextdate);
					// The registration time comes from the application's clock through
					// DateTime.Now, not from the database.
					insert.Fields.Add("CATX_REGDATE", DateTime.Now);

					insert.Execute(transaction);
				}
				else
				{
					// A pending rate exists. The most recently closed row gets its end date moved to
					// the day before the new start, then the open row is rewritten in place.
					UpdateCommand update = new UpdateCommand("CLEARINGADMINTAX");
					update.Fields.Add("CATX_END", dt);
					// The correlated subquery picks the latest end date for the same TP_ID, and
					// every row sharing that end date is updated.
					update.Condition = " WHERE TP_ID = <<TP_ID AND CATX_END = (SELECT MAX(C2.CATX_END) FROM CLEARINGADMINTAX C2 WHERE C2.TP_ID = CLEARINGADMINTAX.TP_ID)";
					update.Conditions.Add("TP_ID", TP_ID);
					update.Execute(transaction);

					update = new UpdateCommand("CLEARINGADMINTAX");
					update.Fields.Add("CATX_VALUE", pValue);
					update.Fields.Add("CATX_START", pNextdate);
					// No new row or id is created. The open row keeps its CATX_ID, status and
					// registration data and receives only the new value and start date.
					update.Condition = " WHERE CATX_END IS NULL AND TP_ID = <<TP_ID";
					update.Conditions.Add("TP_ID", TP_ID);

					update.Execute(transaction);

				}
				// Nothing is committed until both statements have succeeded.
				transaction.Commit();
			}
			catch (Exception ex)
			{
				// Rollback undoes the first statement when the second one fails, and the exception
				// then propagates to the caller.
				transaction.Rollback();
				throw ex;
			}
		}
	}
	#endregion
}
