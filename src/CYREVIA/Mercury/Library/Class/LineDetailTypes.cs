/*
 * Maps one row of the LINEDETAILTYPES table onto an object with six column properties. A record
 * can be loaded from the database by its code, built from explicit values, or created empty and
 * filled with Build before it is saved. Add inserts the row, and Update rewrites it using LDT_CODE
 * as the key. Each database call gets its database from DataBase.Instance.CreateDatabase. The
 * property attributes attach captions, value types and lengths to each column.
 */
namespace CYREVIA.Mercury.Library.Class
{
    using System;
    using System.ComponentModel;
	using CYREVIA.Framework.DataBase;
	using CYREVIA.Mercury.Library.Attributes;
	using CYREVIA.Mercury.Library.Base;
	using ItemType = CYREVIA.Framework.DataBase.ItemType;

	[Serializable(), ClassDetails("Tipos de Detalhes de Linhas")]
	public sealed class LineDetailTypes : CYREVIA.Mercury.Library.Base.Object
	{
        #region "Querys"
		/// <summary>
		/// The &gt;&gt;LDT_CODE token is the placeholder for the field named LDT_CODE that the
		/// loading constructor adds to the command, so the two names must stay identical.
		/// </summary>
		private const string QUERYCONSTRUCTOR = @"SELECT LDT_CODE,LDT_DESC,LDT_BINVALUE,LDT_STATUS,LDT_REGDATE,LDT_REGUSER FROM LINEDETAILTYPES WHERE LDT_CODE = >>LDT_CODE";
        #endregion

		#region "Variaveis de Classe"
		private decimal _LDT_CODE;
		private string _LDT_DESC;
		private decimal _LDT_BINVALUE;
		private string _LDT_STATUS;
		private DateTime _LDT_REGDATE;
		private string _LDT_REGUSER;
        #endregion

		#region "Construtores"
        public LineDetailTypes(decimal pLdt_code)
		{
			SelectCommand lSelectCommand = new SelectCommand(CYREVIA.Mercury.Library.Class.LineDetailTypes.QUERYCONSTRUCTOR);
			// The code is bound as a numeric parameter rather than concatenated into the SQL text.
			lSelectCommand.Fields.Add("LDT_CODE", pLdt_code, ItemType.Number);

            System.Data.DataRow row = lSelectCommand.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

			// ReflectRow fills the properties from the fetched row, so this constructor leaves the
			// object populated from the database rather than from its arguments.
			ReflectRow(row);
		}

        public LineDetailTypes(decimal pLdt_code,
                           string pLdt_desc,
                           decimal pLdt_binvalue,
                           string pLdt_status,
                           DateTime pLdt_regdate,
                           string pLdt_reguser)
        {
            Build(pLdt_code,
            pLdt_desc,
            pLdt_binvalue,
            pLdt_status,
            pLdt_regdate,
            pLdt_reguser);
        }

        public LineDetailTypes()
        {

        }
		#endregion

		#region "Metodos"
        public void Build(decimal pLdt_code,
                           string pLdt_desc,
                           decimal pLdt_binvalue,
                           string pLdt_status,
                           DateTime pLdt_regdate,
                           string pLdt_reguser)
		{
            this.LDT_CODE = pLdt_code;
			this.LDT_DESC = pLdt_desc;
			this.LDT_BINVALUE = pLdt_binvalue;
			this.LDT_STATUS = pLdt_status;
			this.LDT_REGDATE = pLdt_regdate;
			this.LDT_REGUSER = pLdt_reguser;

            // Besides setting the properties, Build writes the same six values into Row in the
            // order of the SELECT column list, so properties and row stay in step.
            BuildRow(Row, new object[] { pLdt_code, pLdt_desc, pLdt_binvalue,pLdt_status, pLdt_regdate, pLdt_reguser});
		}

		public void Add()
		{
			try
			{
				// All six columns are inserted, the key included, so LDT_CODE must be set before
				// Add is called.
				InsertCommand lInsertCommand = new InsertCommand("LINEDETAILTYPES");
				lInsertCommand.Fields.Add("LDT_CODE", this.LDT_CODE, ItemType.Number);
				lInsertCommand.Fields.Add("LDT_DESC", this.LDT_DESC, ItemType.String);
				lInsertCommand.Fields.Add("LDT_BINVALUE", this.LDT_BINVALUE, ItemType.Number);
				lInsertCommand.Fields.Add("LDT_STATUS", this.LDT_STATUS, ItemType.String);
				lInsertCommand.Fields.Add("LDT_REGDATE", this.LDT_REGDATE, ItemType.Date);
				lInsertCommand.Fields.Add("LDT_REGUSER", this.LDT_REGUSER, ItemType.String);
				lInsertCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			}
			catch (Exception ex)
			{
				// Any failure is rethrown with a generic message, and the original exception is
				// kept as the inner exception for diagnosis.
				throw new Exception("Erro ao inserir", ex);
			}
		}

		public void Update()
		{
			try
			{
				// Every column except the key is written, so the key of an existing record cannot
				// be changed through Update.
				UpdateCommand lUpdateCommand = new UpdateCommand("LINEDETAILTYPES");
				lUpdateCommand.Fields.Add("LDT_DESC", this.LDT_DESC, ItemType.String);
				lUpdateCommand.Fields.Add("LDT_BINVALUE", this.LDT_BINVALUE, ItemType.Number);
				lUpdateCommand.Fields.Add("LDT_STATUS", this.LDT_STATUS, ItemType.String);
				lUpdateCommand.Fields.Add("LDT_REGDATE", this.LDT_REGDATE, ItemType.Date);
				lUpdateCommand.Fields.Add("LDT_REGUSER", this.LDT_REGUSER, ItemType.String);
				// The <<LDT_CODE token is filled from the Conditions entry of the same name, not
				// from Fields, so the key appears only in the WHERE clause.
				lUpdateCommand.Condition = "WHERE LDT_CODE = <<LDT_CODE";
				lUpdateCommand.Conditions.Add("LDT_CODE", this.LDT_CODE, ItemType.Number);
				lUpdateCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			}
			catch (Exception ex)
			{
				throw new Exception("Erro ao atualizar", ex);
			}
		}
		#endregion

        #region "Propriedades"
        /// <summary>
        /// The key is flagged as read-only and as the primary key in the library's property
        /// metadata.
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1), CYREVIA.Mercury.Library.Attributes.ReadOnly, Hidden(false, false, true), PrimaryKey]
		public decimal LDT_CODE
		{
			get { return this._LDT_CODE; }
			set { this._LDT_CODE = value; }
		}

		[PropertyDetails("Descrição", VarType.String, 30)]
		public string LDT_DESC
		{
			get { return this._LDT_DESC; }
			set { this._LDT_DESC = value; }
		}

		[PropertyDetails("Valor Binário", VarType.Decimal, -1)]
		public decimal LDT_BINVALUE
		{
			get { return this._LDT_BINVALUE; }
			set { this._LDT_BINVALUE = value; }
		}

		/// <summary>
		/// The one-character status takes its choices from BaseStatusCollection, using that
		/// collection's DESC and CODE members.
		/// </summary>
		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string LDT_STATUS
		{
			get { return this._LDT_STATUS; }
			set { this._LDT_STATUS = value; }
		}

        /// <summary>
        /// DefaultValue here holds the tag name "REGDATE", not a date value, and the same pattern
        /// is used for the user below.
        /// </summary>
        [Hidden(false, true, true), PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date), DefaultValue("REGDATE")]
		public DateTime LDT_REGDATE
		{
			get { return this._LDT_REGDATE; }
			set { this._LDT_REGDATE = value; }
		}

        [Hidden(false, true, true), PropertyDetails("Usuário", VarType.String, 20), DefaultValue("REGUSER")]
		public string LDT_REGUSER
		{
			get { return this._LDT_REGUSER; }
			set { this._LDT_REGUSER = value; }
		}
        #endregion
	}
}
