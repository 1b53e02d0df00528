/*
 * Reads, inserts and updates one row of APPLICATIONFUNCTIONS, keyed by AF_ID. The one-argument
 * constructor selects the row by id and hands it to ReflectRow. The five-argument constructor and
 * Build set the properties and the inherited Row from values in hand. Add takes a fresh AF_ID
 * before inserting, and Update rewrites the other columns of the row whose AF_ID matches the
 * object's. Both wrap any failure in CYREVIAException.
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
	[ClassDetails("Funções de Aplicação",new string[]{"ApplicationFunctionVersions"})]
	public sealed class ApplicationFunctions : Base.Object
	{
		#region Private Variables
		// The >>AF_ID placeholder is filled from the field that the id constructor adds under the
		// same name.
		private const string QUERYAPPLICATIONFUNCTION = "SELECT AF_ID,AF_DESC,AF_STATUS,AF_REGDATE,AF_REGUSER FROM APPLICATIONFUNCTIONS WHERE AF_ID = >>AF_ID ";
		private decimal _AF_ID;
		private string _AF_DESC;
		private string _AF_STATUS;
		private DateTime _AF_REGDATE;
		private string _AF_REGUSER;
		#endregion Private Variables
		
		#region Constructors	
		public ApplicationFunctions(decimal pAF_ID)
		{
			SelectCommand lCommand = new SelectCommand(QUERYAPPLICATIONFUNCTION);
			lCommand.Fields.Add("AF_ID",  pAF_ID, ItemType.Number);

			ReflectRow(lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase()));
		}
		
		public ApplicationFunctions(decimal pAf_id, string pAf_desc, string pAf_status, DateTime pAf_regdate, string pAf_reguser)
		{
			Build(pAf_id, pAf_desc, pAf_status, pAf_regdate, pAf_reguser);
		}
		
		public ApplicationFunctions()
		{
		}
		
		// Sets the values through the properties, then passes them to BuildRow in parameter order:
		// id, description, status, registration date, registration user.
		public void Build(decimal pAf_id, string pAf_desc, string pAf_status, DateTime pAf_regdate, string pAf_reguser)
		{
			AF_ID = pAf_id;
			AF_DESC = pAf_desc;
			AF_STATUS = pAf_status;
			AF_REGDATE = pAf_regdate;
			AF_REGUSER = pAf_reguser;
			BuildRow(Row,new object[]{pAf_id, pAf_desc, pAf_status, pAf_regdate, pAf_reguser});			
		}
		#endregion Constructors

		#region Method
		public void Add()
		{
			try 
			{
				// Replaces any AF_ID already on the object with the next value for
				// APPLICATIONFUNCTIONS.AF_ID. After Add the object holds the new key, and the key
				// stays set even if the insert then fails.
				AF_ID = DataBase.Max.NextValue("APPLICATIONFUNCTIONS","AF_ID");
				InsertCommand lInsert = new InsertCommand("APPLICATIONFUNCTIONS");
				lInsert.Fields.Add("AF_ID", AF_ID,ItemType.Number);
				lInsert.Fields.Add("AF_DESC", AF_DESC,ItemType.String);
				lInsert.Fields.Add("AF_STATUS", AF_STATUS,ItemType.String);
				lInsert.Fields.Add("AF_REGDATE", AF_REGDATE,ItemType.Date);
				lInsert.Fields.Add("AF_REGUSER", AF_REGUSER,ItemType.String);
				
				// Runs on its own connection with no transaction and no rollback; failures surface
				// as CYREVIAException with the original as inner exception.
				lInsert.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception e)
			{
				throw new CYREVIAException("Erro ao inserir um registro para Funções da Aplicação", e);			
			}
		}

		public void Update()
		{
			try 
			{
				// AF_ID is not among the updated fields. It only selects the row through the
				// <<AF_ID condition, so Update cannot change the key.
				UpdateCommand lUpdate = new UpdateCommand("APPLICATIONFUNCTIONS");
				lUpdate.Fields.Add("AF_DESC", AF_DESC,ItemType.String);
				lUpdate.Fields.Add("AF_STATUS", AF_STATUS,ItemType.String);
				lUpdate.Fields.Add("AF_REGDATE", AF_REGDATE,ItemType.Date);
				lUpdate.Fields.Add("AF_REGUSER", AF_REGUSER,ItemType.String);
				lUpdate.Condition = "WHERE AF_ID = <<AF_ID";
				lUpdate.Conditions.Add("AF_ID", AF_ID, ItemType.Number);
				
				lUpdate.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception e)
			{
				throw new CYREVIAException("Erro ao atualizar uma Função de Aplicação", e);			
			}
		}
		#endregion Method
		
		#region Properties

		[Hidden(false,false,true)]
		[Required]
		[PrimaryKey]
		[PropertyDetails("Id",VarType.Decimal, 0)]
		public decimal AF_ID
		{
			get { return _AF_ID; }
			set { _AF_ID = value; }
		}
		
		[Required]
		[PropertyDetails("Descrição",VarType.String, 25)]
		public string AF_DESC
		{
			get { return _AF_DESC; }
			set { _AF_DESC = value; }
		}
		
		[Required]
		[PropertyDetails("Status",VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
		public string AF_STATUS
		{
			get { return _AF_STATUS; }
			set { _AF_STATUS = value; }
		}
		
		[Hidden(false,true,true)]
		[PropertyDetails("Data Registro",VarType.DateTime, 0,InterfaceType.Date)]
		[DefaultValue("REGDATE")]
		public DateTime AF_REGDATE
		{
			get { return _AF_REGDATE; }
			set { _AF_REGDATE = value;	}
		}
		
		[Hidden(false,true,true)]
		[PropertyDetails("Usuário Registro",VarType.String, 15)]
		[DefaultValue("REGUSER")]
		public string AF_REGUSER
		{
			get { return _AF_REGUSER; }
			set { _AF_REGUSER = value; }
		}
		#endregion Properties
	}

}
