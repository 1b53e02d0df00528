/*
 * Reads, inserts and updates one row of APPLICATIONGROUPS, keyed by APPGRP_ID. The id constructor
 * selects the row and reflects it into the object, and Build fills the properties and the
 * inherited Row. Add and Update can work inside a caller's Transaction or, when given null, open
 * and commit their own; the parameterless overloads always take the second path. Any failure rolls
 * back the transaction in use and is rethrown as CYREVIAException.
 */
using System;
using System.ComponentModel;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
	[Serializable]
	[ClassDetails("Grupos de Aplicação")]
	public sealed class ApplicationGroups : Base.Object
	{
		#region Private Variables
		private const string QUERYAPPLICATIONGROUPS = "SELECT APPGRP_ID,APPGRP_DESC,APPGRP_REGDATE,APPGRP_REGUSER,APPGRP_STATUS FROM APPLICATIONGROUPS WHERE APPGRP_ID = >>APPGRP_ID";
		private decimal _APPGRP_ID;
		private string _APPGRP_DESC;
		private DateTime _APPGRP_REGDATE;
		private string _APPGRP_REGUSER;
		private string _APPGRP_STATUS;
		#endregion Private Variables
		
		#region Constructors

		public ApplicationGroups(decimal pAPPGRP_ID)
		{
			SelectCommand lCommand = new SelectCommand(QUERYAPPLICATIONGROUPS);
			lCommand.Fields.Add("APPGRP_ID", pAPPGRP_ID, ItemType.Number);

			ReflectRow(lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase()));
		}

		public ApplicationGroups(decimal pAppgrp_id, string pAppgrp_desc, DateTime pAppgrp_regdate, string pAppgrp_reguser, string pAppgrp_status)
		{
			Build(pAppgrp_id, pAppgrp_desc, pAppgrp_regdate, pAppgrp_reguser, pAppgrp_status);
		}
		
		public ApplicationGroups()
		{
		}
		
		public void Build(decimal pAppgrp_id, string pAppgrp_desc, DateTime pAppgrp_regdate, string pAppgrp_reguser, string pAppgrp_status)
		{
			APPGRP_ID = pAppgrp_id;
			APPGRP_DESC = pAppgrp_desc;
			APPGRP_REGDATE = pAppgrp_regdate;
			APPGRP_REGUSER = pAppgrp_reguser;
			APPGRP_STATUS = pAppgrp_status;
			BuildRow(Row,new object[]{pAppgrp_id, pAppgrp_desc, pAppgrp_regdate, pAppgrp_reguser, pAppgrp_status});
		}
		#endregion Constructors

		#region Method
		public void Add(Transaction pTransaction)
		{
			// True means the caller owns the transaction and must commit it. It is set to false
			// only when this method creates its own transaction, which it then commits itself.
			bool lHaveTransaction = true;
			try 
			{
				if (pTransaction == null)
				{
					pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
					lHaveTransaction = false;
				}
				// The new key is taken before the insert and stored on the object, so APPGRP_ID
				// keeps it even when the insert fails.
				APPGRP_ID = DataBase.Max.NextValue("APPLICATIONGROUPS","APPGRP_ID");
				InsertCommand lInsert = new InsertCommand("APPLICATIONGROUPS");
				lInsert.Fields.Add("APPGRP_ID", APPGRP_ID,ItemType.Number);
				lInsert.Fields.Add("APPGRP_DESC", APPGRP_DESC,ItemType.String);
				lInsert.Fields.Add("APPGRP_REGDATE", APPGRP_REGDATE,ItemType.Date);
				lInsert.Fields.Add("APPGRP_REGUSER", APPGRP_REGUSER,ItemType.String);
				lInsert.Fields.Add("APPGRP_STATUS", APPGRP_STATUS,ItemType.String);
				
				lInsert.Execute(pTransaction);
				if (!lHaveTransaction)
				{
					pTransaction.Commit();
				}
			}
			catch (Exception e)
			{
				// Rollback is called on whichever transaction is in use. A transaction passed in
				// by the caller is rolled back too, along with any work the caller already did on
				// it.
				pTransaction.Rollback();
				throw new CYREVIAException("Erro ao inserir um Grupo de Aplicações", e);			
			}
		}

		public void Add()
		{
			// Passing null makes Add open, commit or roll back a transaction of its own.
			Add(null);
		}

		public void Update(Transaction pTransaction)
		{
			bool lHaveTransaction = true;
			try 
			{
				if (pTransaction == null)
				{
					pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
					lHaveTransaction = false;
				}
				UpdateCommand lUpdate = new UpdateCommand("APPLICATIONGROUPS");
				lUpdate.Fields.Add("APPGRP_DESC", APPGRP_DESC,ItemType.String);
				lUpdate.Fields.Add("APPGRP_REGDATE", APPGRP_REGDATE,ItemType.Date);
				lUpdate.Fields.Add("APPGRP_REGUSER", APPGRP_REGUSER,ItemType.String);
				lUpdate.Fields.Add("APPGRP_STATUS", APPGRP_STATUS,ItemType.String);
				// APPGRP_ID is only the condition and never an updated field, so Update cannot
				// change the key of an existing group.
				lUpdate.Condition = "WHERE APPGRP_ID = <<APPGRP_ID";
				lUpdate.Conditions.Add("APPGRP_ID", APPGRP_ID, ItemType.Number);
				
				lUpdate.Execute(pTransaction);
				if (!lHaveTransaction)
				{
					pTransaction.Commit();
				}
			}
			catch (Exception e)
			{
				// As in Add, a failure rolls back a transaction supplied by the caller as well as
				// one created here.
				pTransaction.Rollback();
				throw new CYREVIAException("Erro ao atualizar um Grupo de Aplicações", e);			
			}
		}

		public void Update()
		{
			Update(null);
		}
		#endregion Method
		
		#region Properties

		[PropertyDetails("Id",VarType.Decimal, -1)]
		[Required]
		[PrimaryKey]
		[Attributes.ReadOnly]
		public decimal APPGRP_ID
		{
			get { return _APPGRP_ID; }
			set { _APPGRP_ID = value;}
		}
		
		[Required]
		[PropertyDetails("Descrição",VarType.String, 30)]
		public string APPGRP_DESC
		{
			get { return _APPGRP_DESC; }
			set { _APPGRP_DESC = value; }
		}
		
		[Hidden(false,true,true)]
		[PropertyDetails("Data Registro",VarType.DateTime, -1)]
		[DefaultValue("REGDATE")]
		public DateTime APPGRP_REGDATE
		{
			get { return _APPGRP_REGDATE; }
			set { _APPGRP_REGDATE = value; }
		}
		
		[PropertyDetails("Usuário Registro",VarType.String, 20)]
		[Hidden(false,true,true)]
		[DefaultValue("REGUSER")]
		public string APPGRP_REGUSER
		{
			get { return _APPGRP_REGUSER; }
			set { _APPGRP_REGUSER = value;	}
		}
		
		[Required]
		[PropertyDetails("Status",VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
		[Attributes.ReadOnly]
		public string APPGRP_STATUS
		{
			get { return _APPGRP_STATUS; }
			set { _APPGRP_STATUS = value; }
		}
		#endregion Properties
	}

}
