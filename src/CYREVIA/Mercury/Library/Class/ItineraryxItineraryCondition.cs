/*
 * Maps one row of ITINERARYXITINERARYCONDITIONS, which links an ITI_ID to an ITIC_ID and carries a
 * sequence number, a status and a registration stamp. An instance is filled in one of two ways:
 * loaded by ITI_ID through QUERYCONSTRUCTOR, or set by Build, which writes the properties and
 * mirrors the same six values into the base Row. Add and Update write the properties back to the
 * table. Add takes ITIC_SEQNBR from Max.NextValue, and Update finds the row by ITI_ID plus
 * ITIC_SEQNBR, so the instance must still hold the sequence number it was saved or loaded with.
 * Both methods accept a caller's transaction or open their own.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Globalization;
using DefaultValue = System.ComponentModel.DefaultValueAttribute;

namespace CYREVIA.Mercury.Library.Class
{
	[ClassDetails("Descrição para Itineraryxitineraryconditions ")]
	[Serializable]
	public sealed class ItineraryxItineraryCondition : CYREVIA.Mercury.Library.Base.Object
	{
		#region Construtores
		/// <summary>
		/// Filters only on ITI_ID, and the &gt;&gt;ITI_ID marker is bound to the field of the same
		/// name that the loading constructor adds. The column order here is the order Build passes
		/// to BuildRow.
		/// </summary>
		const string QUERYCONSTRUCTOR = "SELECT ITI_ID,ITIC_ID,ITIC_SEQNBR,ITIITIC_STATUS,ITIITIC_REGDATE,ITIITIC_REGUSER FROM ITINERARYXITINERARYCONDITIONS WHERE ITI_ID = >>ITI_ID";
		
		public ItineraryxItineraryCondition()
		{
		}

		/// <summary>
		/// Loads by ITI_ID alone, while Update keys on ITI_ID and ITIC_SEQNBR. When several rows
		/// share an ITI_ID, ReturnDataRow decides which one comes back.
		/// </summary>
		public ItineraryxItineraryCondition(decimal pIti_id)
		{
			SelectCommand sc = new SelectCommand(QUERYCONSTRUCTOR);
			sc.Fields.Add("ITI_ID", pIti_id, ItemType.Numeric);
			
			// Each load opens its own database from DataBase.Instance rather than joining a
			// transaction.
			DataRow row = sc.ReturnDataRow(DataBase.Instance.CreateDatabase());
			ReflectRow(row);
		}

		public ItineraryxItineraryCondition(decimal pIti_id,decimal pItic_id,decimal pItic_seqnbr,string pItiitic_status,DateTime pItiitic_regdate,string pItiitic_reguser)
		{
			Build(pIti_id,pItic_id,pItic_seqnbr,pItiitic_status,pItiitic_regdate,pItiitic_reguser);
		}

		public void Build(decimal pIti_id, decimal pItic_id, decimal pItic_seqnbr, string pItiitic_status, DateTime pItiitic_regdate, string pItiitic_reguser)
		{
			ITI_ID = pIti_id;
			ITIC_ID = pItic_id;
			ITIC_SEQNBR = pItic_seqnbr;
			ITIITIC_STATUS = pItiitic_status;
			ITIITIC_REGDATE = pItiitic_regdate;
			ITIITIC_REGUSER = pItiitic_reguser;
			// The array follows the column order of QUERYCONSTRUCTOR, so a column added to the
			// query needs a matching value here.
			BuildRow(Row, new object[]{pIti_id,pItic_id,pItic_seqnbr,pItiitic_status,pItiitic_regdate,pItiitic_reguser});
		}

		#endregion
		#region Métodos

		public void Add(Transaction pTransaction)
        {
            // True when the caller passed a transaction. In that case the method neither creates
            // nor commits one, and the commit is left to the caller.
            bool bNewTransaction = pTransaction != null;
            if (!bNewTransaction)
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());

			try
			{
				// Overwrites any ITIC_SEQNBR already set on the instance. Reading it through the
				// same transaction keeps the lookup and the insert in one unit of work.
				ITIC_SEQNBR = Max.NextValue("ITINERARYXITINERARYCONDITIONS","ITIC_SEQNBR", pTransaction);
				InsertCommand ic = new InsertCommand("ITINERARYXITINERARYCONDITIONS");
				ic.Fields.Add("ITI_ID",ITI_ID, ItemType.Numeric);
				ic.Fields.Add("ITIC_ID",ITIC_ID, ItemType.Numeric);
				ic.Fields.Add("ITIC_SEQNBR",ITIC_SEQNBR, ItemType.Numeric);
				ic.Fields.Add("ITIITIC_STATUS",ITIITIC_STATUS, ItemType.String);
				ic.Fields.Add("ITIITIC_REGDATE",ITIITIC_REGDATE, ItemType.Date);
				ic.Fields.Add("ITIITIC_REGUSER",ITIITIC_REGUSER, ItemType.String);
				ic.Execute(pTransaction);

                // Commits only a transaction that this method opened itself.
                if (!bNewTransaction)
                    pTransaction.Commit();
			}
            catch (Exception e)
			{
				// Rolls back on every failure, including a transaction passed in by the caller, so
				// the caller's earlier work in it is undone as well. The original exception is
				// kept as the inner exception.
				pTransaction.Rollback();
				throw new Exception("Erro ao inserir " + e.Message, e);
			}
		}

		public void Update(Transaction pTransaction)
		{
            bool bNewTransaction = pTransaction != null;
            if (!bNewTransaction)
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());

			try
			{
				UpdateCommand uc = new UpdateCommand("ITINERARYXITINERARYCONDITIONS");
				uc.Fields.Add("ITIC_ID",ITIC_ID, ItemType.Numeric);
				uc.Fields.Add("ITIC_SEQNBR",ITIC_SEQNBR, ItemType.Numeric);
				uc.Fields.Add("ITIITIC_STATUS",ITIITIC_STATUS, ItemType.String);
				uc.Fields.Add("ITIITIC_REGDATE",ITIITIC_REGDATE, ItemType.Date);
				uc.Fields.Add("ITIITIC_REGUSER",ITIITIC_REGUSER, ItemType.String);
				// ITIC_SEQNBR is both set and used as a key with the same value, so it never
				// changes here. ITI_ID is not among the set fields, so the row's key stays fixed.
				uc.Condition = "WHERE ITI_ID = <<ITI_ID AND ITIC_SEQNBR = <<ITIC_SEQNBR"; 
				uc.Conditions.Add("ITI_ID",ITI_ID, ItemType.Numeric);
				uc.Conditions.Add("ITIC_SEQNBR",ITIC_SEQNBR, ItemType.Numeric);
				uc.Execute(pTransaction);

                if (!bNewTransaction)
                    pTransaction.Commit();
			}
            catch (Exception e)
			{
				// As in Add, the rollback applies to whichever transaction is in use, whether the
				// caller's or this method's own.
				pTransaction.Rollback();
                throw new Exception("Erro ao atualizar " + e.Message, e);
			}
		}
		#endregion
		#region Properties

		private decimal _ITI_ID;
		[Hidden(false,false,true)]
		[PropertyDetails("Id", VarType.Decimal,-1)]
		[PrimaryKey]
		[ReadOnly]
		public decimal ITI_ID
		{
			get{ return _ITI_ID;}
			set{ _ITI_ID = value;}
		}

		private decimal _ITIC_ID;
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal,-1)]
		public decimal ITIC_ID
		{
			get{ return _ITIC_ID;}
			set{ _ITIC_ID = value;}
		}

		private decimal _ITIC_SEQNBR;
		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal,-1)]
		public decimal ITIC_SEQNBR
		{
			get{ return _ITIC_SEQNBR;}
			set{ _ITIC_SEQNBR = value;}
		}

		private string _ITIITIC_STATUS;
		[PropertyDetails("Status", VarType.String,1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string ITIITIC_STATUS
		{
			get{ return _ITIITIC_STATUS;}
			set{ _ITIITIC_STATUS = value;}
		}

		private DateTime _ITIITIC_REGDATE;
		[DefaultValue("REGDATE")]
		[PropertyDetails("Data Registro", VarType.DateTime,-1, InterfaceType.Date)]
		[Hidden(false,true,true)]
		public DateTime ITIITIC_REGDATE
		{
			get{ return _ITIITIC_REGDATE;}
			set{ _ITIITIC_REGDATE = value;}
		}

		private string _ITIITIC_REGUSER;
		[PropertyDetails("Usuário", VarType.String,20)]
        [Hidden(false, true, true)]
        [DefaultValue("REGUSER")]
		public string ITIITIC_REGUSER
		{
			get{ return _ITIITIC_REGUSER;}
			set{ _ITIITIC_REGUSER = value;}
		}
		#endregion
	}
}
