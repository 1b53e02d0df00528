/*
 * Maps rows of the PERIODUSETYPES table to objects: it loads one row by id, lists the active rows,
 * inserts a row under a newly drawn id and updates a row by id. The id constructor reads the row
 * and hands it to ReflectRow. The value constructors and Build set the properties and pass the
 * same values to BuildRow for Row. Add assigns PUT_ID itself, so any id set beforehand is
 * replaced. Update needs PUT_ID to point at an existing row.
 */
namespace CYREVIA.Mercury.Library.Class
{
	using System;
	using System.Data;
	using System.ComponentModel;
	using CYREVIA.Framework.DataBase;
	using CYREVIA.Mercury.Library.Collections;
	using CYREVIA.Mercury.Library.Attributes;
	using CYREVIA.Mercury.Library.Interface;
	using DataBase = CYREVIA.Mercury.Library.DataBase;

	#region --> PeriodUseTypes Class <-- 
	/// <summary>
	/// Class PeriodUseTypes
	/// </summary>
	[ClassDetails("Tipos de Períodos")] 
    [Serializable]
	public sealed class PeriodUseTypes : Base.Object
	{
		#region --> Fields <--

		/// <summary>
		/// The &gt;&gt;PUT_ID placeholder is filled from the field added under the same name in the
		/// id constructor.
		/// </summary>
		private const string gConstructorQuery = "SELECT PUT_ID,PUT_DESC,PUT_STATUS,PUT_REGDATE,PUT_REGUSER FROM PERIODUSETYPES WHERE PUT_ID = >>PUT_ID order by PUT_ID, PUT_DESC"; 

		private decimal _PUT_ID;
		private string _PUT_DESC;
		private string _PUT_STATUS;
		private DateTime _PUT_REGDATE;
		private string _PUT_REGUSER;

		#endregion

		#region --> Constructors <-- 

		public PeriodUseTypes(decimal pPUT_ID)
        {
            CYREVIA.Framework.DataBase.SelectCommand sc = new CYREVIA.Framework.DataBase.SelectCommand(gConstructorQuery);
            
            sc.Fields.Add("PUT_ID", pPUT_ID);

            // Each load opens its own database from the shared instance instead of joining a
            // caller's transaction.
            DataRow dr = sc.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            ReflectRow(dr);

        }

		public PeriodUseTypes(decimal pPut_id, string pPut_desc, string pPut_status, DateTime pPut_regdate, string pPut_reguser) 	    
		{	    
			this.Build(pPut_id, pPut_desc, pPut_status, pPut_regdate, pPut_reguser);
		}

		/// <summary>
		/// Only the id and description are set here, so status, registration date and user keep
		/// their type defaults: null strings and DateTime.MinValue.
		/// </summary>
		public PeriodUseTypes(decimal pPut_id, string pPut_desc) 
		{
			this.PUT_ID =  pPut_id;
			this.PUT_DESC =  pPut_desc;
			this.BuildRow(this.Row, pPut_id, pPut_desc);
		}

		public PeriodUseTypes()
		{
		}

		#endregion

		#region --> Methods <-- 

		public void Build(decimal pPut_id, string pPut_desc, string pPut_status, DateTime pPut_regdate, string pPut_reguser) 
		{
			this.PUT_ID =  pPut_id;
			this.PUT_DESC =  pPut_desc;
			this.PUT_STATUS =  pPut_status;
			this.PUT_REGDATE =  pPut_regdate;
			this.PUT_REGUSER =  pPut_reguser;
			this.BuildRow(this.Row, pPut_id, pPut_desc, pPut_status, pPut_regdate, pPut_reguser);
		}

		public static CYREVIA.Mercury.Library.Interface.IObject[] List() 
		{	    
			// Only rows with status 'A' are returned, and only PUT_ID and PUT_DESC are selected,
			// so the listed items get no status or registration data from this query.
			return Base.Object.List(typeof(PeriodUseTypes), new object[] {"SELECT PUT_ID,PUT_DESC FROM PERIODUSETYPES WHERE PUT_STATUS = 'A'"});
		}

		public void Add()
		{
			try
			{
				// The id is drawn before the insert runs, so it stays on the object even when the
				// insert then throws.
				this.PUT_ID = DataBase.Max.NextValue("PERIODUSETYPES", "PUT_ID");

				InsertCommand ic = new InsertCommand("PERIODUSETYPES");
				ic.Fields.Add("PUT_ID", this.PUT_ID);
				ic.Fields.Add("PUT_DESC", this.PUT_DESC);
				ic.Fields.Add("PUT_STATUS", this.PUT_STATUS);
				ic.Fields.Add("PUT_REGDATE", this.PUT_REGDATE);
				ic.Fields.Add("PUT_REGUSER", this.PUT_REGUSER);

				ic.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception e)
			{
				// Any failure in this block, from NextValue or from the insert, is rethrown with
				// the original exception kept as the inner exception.
				throw new Exception("Erro ao Adicionar um Tipo de Período", e);
			}
		}

		public void Update()
		{
			try
			{
				UpdateCommand uc = new UpdateCommand("PERIODUSETYPES");
				uc.Fields.Add("PUT_DESC", this.PUT_DESC);
				uc.Fields.Add("PUT_STATUS", this.PUT_STATUS);
				uc.Fields.Add("PUT_REGDATE", this.PUT_REGDATE);
				uc.Fields.Add("PUT_REGUSER", this.PUT_REGUSER);
				// Only PUT_ID is matched, and the other four columns are overwritten from the
				// current property values, so properties left unset are written with their
				// defaults.
				uc.Condition = " WHERE PUT_ID = <<PUT_ID";
				uc.Conditions.Add("PUT_ID", this.PUT_ID);

				uc.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception e)
			{
				throw new Exception("Erro ao inserir", e);
			}
		}

		#endregion 

		#region --> Properties <-- 


		/// <summary>
		/// The attributes mark the id as read-only, required and the primary key, which fits Add
		/// assigning it rather than the user.
		/// </summary>
		[PropertyDetails("Id", VarType.Decimal, -1), Attributes.ReadOnly, Hidden(false, false, true), Required, PrimaryKey]
		public decimal PUT_ID
		{
			get { return this._PUT_ID; }
			set { this._PUT_ID =  value;}
		}

		[PropertyDetails("Descrição", VarType.String, 30), UniLine, Required]
		public string PUT_DESC
		{
			get { return this._PUT_DESC; }
			set { this._PUT_DESC =  value;}
		}

		/// <summary>
		/// The status combo box takes its entries from BaseStatusCollection through its DESC and
		/// CODE members.
		/// </summary>
		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE"), Required]
		public string PUT_STATUS
		{
			get { return this._PUT_STATUS; }
			set { this._PUT_STATUS =  value;}
		}

		[PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date), Hidden(false, true, true), DefaultValue("REGDATE")]
		public DateTime PUT_REGDATE
		{
			get { return this._PUT_REGDATE; }
			set { this._PUT_REGDATE =  value;}
		}

		[PropertyDetails("Usuário Registro", VarType.String, 20), Hidden(false, true, true), DefaultValue("REGUSER")]
		public string PUT_REGUSER
		{
			get { return this._PUT_REGUSER; }
			set { this._PUT_REGUSER =  value;}
		}

		#endregion
	} 
	#endregion 
}
