/*
 * Maps rows of the PROVIDERSXPROVIDERSSTORE link table onto an object with one property per
 * column. Each row pairs a provider id (PRV_ID) with a store id (PRVS_ID) and holds a status and
 * registration data. Instances are loaded by PRV_ID, built from values through Build, or left
 * empty; Add inserts a link and Update rewrites the one row that matches both ids. The static
 * ProviderFromStore works the other way, returning a PRV_ID for a given store. It picks its SQL by
 * database type, because the one-row limit is written differently for Oracle.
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
#region [ Object containing properties ProvidersxProvidersStore ]
	/// <summary>
	/// Descrição para Providersxprovidersstore 
	/// </summary>
	[ClassDetails("Descrição para Providersxprovidersstore ")]
	[Serializable]
    public sealed class ProvidersxProvidersStore: CYREVIA.Mercury.Library.Base.Object
	{
        /// <summary>
        /// Oracle has no TOP, so this variant limits the result with ROWNUM = 1. Neither query has
        /// an ORDER BY, so when a store is linked to several providers, the database decides which
        /// PRV_ID comes back.
        /// </summary>
        private const string QUERYPROVIDERFROMSTOREORACLE = "SELECT PRV_ID FROM PROVIDERSXPROVIDERSSTORE WHERE PRVS_ID = >>PRVS_ID AND ROWNUM = 1";
        private const string QUERYPROVIDERFROMSTORE = "SELECT TOP 1 PRV_ID FROM PROVIDERSXPROVIDERSSTORE WHERE PRVS_ID = >>PRVS_ID";
        
		/// <summary>
		/// The filter is on PRV_ID only, so a provider linked to several stores matches several
		/// rows here.
		/// </summary>
		private const string QUERYPROVIDERSXPROVIDERSSTORE = "SELECT PRV_ID,PRVS_ID,PRVPRVS_STATUS,PRVPRVS_REGDATE,PRVPRVS_REGUSER FROM PROVIDERSXPROVIDERSSTORE WHERE PRV_ID = >>PRV_ID ";

		private decimal _PRV_ID;
		private decimal _PRVS_ID;
		private string _PRVPRVS_STATUS;
		private DateTime _PRVPRVS_REGDATE;
		private string _PRVPRVS_REGUSER;
		
		public ProvidersxProvidersStore()
		{
		}
        /// <summary>
        /// Loads a link by provider id through ReturnDataRow and ReflectRow. No store id is given,
        /// so this constructor cannot choose among several links of the same provider.
        /// </summary>
        public ProvidersxProvidersStore(decimal prv_id)
        {
            SelectCommand gComando = new SelectCommand(QUERYPROVIDERSXPROVIDERSSTORE);
            gComando.Fields.Add("PRV_ID", prv_id);
            DataRow row = gComando.ReturnDataRow(DataBase.Instance.CreateDatabase());
            this.ReflectRow(row);
        }
		
		public ProvidersxProvidersStore(decimal prv_id, decimal prvs_id, string prvprvs_status, DateTime prvprvs_regdate, string prvprvs_reguser)
		{
			this.Build (prv_id, prvs_id, prvprvs_status, prvprvs_regdate, prvprvs_reguser);
		}

        /// <summary>
        /// Creates a database once to read its DataBaseType and again to run the query. Any type
        /// other than Oracle gets the TOP 1 form.
        /// </summary>
        public static decimal ProviderFromStore(decimal PRVS_ID)
        {
            SelectCommand lSelect;

            if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
                lSelect = new SelectCommand(QUERYPROVIDERFROMSTOREORACLE);
            else
                lSelect = new SelectCommand(QUERYPROVIDERFROMSTORE);

            lSelect.Fields.Add("PRVS_ID", PRVS_ID);

		    // Convert.ToDecimal returns 0 for a null object, so a null result from ReturnScalar
		    // comes back as provider 0. A DBNull value, by contrast, would make Convert.ToDecimal
		    // throw.
		    return Convert.ToDecimal(lSelect.ReturnScalar(DataBase.Instance.CreateDatabase()));
        }

		#region Métodos Construtor da classe
		/// <summary>
		/// Sets the properties, then sends the same values to BuildRow with the base Row, in the
		/// column order of QUERYPROVIDERSXPROVIDERSSTORE.
		/// </summary>
		public void Build(decimal prv_id, decimal prvs_id, string prvprvs_status, DateTime prvprvs_regdate, string prvprvs_reguser)
		{
			PRV_ID = prv_id;
			PRVS_ID = prvs_id;
			PRVPRVS_STATUS = prvprvs_status;
			PRVPRVS_REGDATE = prvprvs_regdate;
			PRVPRVS_REGUSER = prvprvs_reguser;

			object[] buildArr = {
					prv_id,
					prvs_id,
					prvprvs_status,
					prvprvs_regdate,
					prvprvs_reguser
								};
			this.BuildRow (this.Row, buildArr);
		}
		#endregion

		#region Métodos envolvendo Crud

		/// <summary>
		/// Adiciona os dados da tabela na base.
		/// </summary>
		public void Add()
		{
			try
			{
				// Both ids come from the current properties, so the pair has to be set before the
				// call. The insert runs on a database created here.
				InsertCommand gComando = new InsertCommand("PROVIDERSXPROVIDERSSTORE");
				gComando.Fields.Add("PRV_ID", this.PRV_ID);
				gComando.Fields.Add("PRVS_ID", this.PRVS_ID);
				gComando.Fields.Add("PRVPRVS_STATUS", this.PRVPRVS_STATUS);
				gComando.Fields.Add("PRVPRVS_REGDATE", this.PRVPRVS_REGDATE);
				gComando.Fields.Add("PRVPRVS_REGUSER", this.PRVPRVS_REGUSER);
				gComando.Execute(DataBase.Instance.CreateDatabase());

			}
			catch (Exception ex)
			{
				throw new CYREVIAException("Erro ao inserir os dados da loja do credenciado", ex);
			}
		}
		///<summary>
		///		Atualiza os dados da tabela na base.
		///</summary>
		public void Update()
		{
			try
			{ 
				UpdateCommand gComando = new UpdateCommand("PROVIDERSXPROVIDERSSTORE");
				// PRVS_ID is written and is also used in the condition, so its stored value never
				// changes; a link cannot be moved to another store through Update, and PRV_ID is
				// not written at all.
				gComando.Fields.Add("PRVS_ID", this.PRVS_ID);
				gComando.Fields.Add("PRVPRVS_STATUS", this.PRVPRVS_STATUS);
				gComando.Fields.Add("PRVPRVS_REGDATE", this.PRVPRVS_REGDATE);
				gComando.Fields.Add("PRVPRVS_REGUSER", this.PRVPRVS_REGUSER);

				// Only the row linking this PRV_ID to this PRVS_ID is updated, so the other
				// store links of the same supplier are left untouched.
				gComando.Condition = "WHERE PRV_ID = <<PRV_ID AND PRVS_ID = <<PRVS_ID";																								   
				gComando.Conditions.Add("PRV_ID", this.PRV_ID);
				gComando.Conditions.Add("PRVS_ID", this.PRVS_ID);
				gComando.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception ex)
			{
				throw new CYREVIAException("Erro ao atualizar", ex);
			}
		}
		#endregion

		#region [ Properties ProvidersxProvidersStore ]
        /// <summary>
        /// The Attributes. prefix resolves to the library's ReadOnly attribute, not the
        /// System.ComponentModel one that is also imported.
        /// </summary>
        [PrimaryKey]
        [Attributes.ReadOnly]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Hidden(false, false, true)]
		public decimal PRV_ID
		{
			get
			{
				return this._PRV_ID;
			}
			set
			{
				this._PRV_ID = value;
			}
		}
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal PRVS_ID
		{
			get
			{
				return this._PRVS_ID;
			}
			set
			{
				this._PRVS_ID = value;
			}
		}
        [PropertyDetails("Status", VarType.String, 2, InterfaceType.ComboBox,
        "CYREVIA.Mercury.Library.Collections.BaseStatusCollection",
		"DESC",
		"CODE")]
		public string PRVPRVS_STATUS
		{
			get
			{
				return this._PRVPRVS_STATUS;
			}
			set
			{
				this._PRVPRVS_STATUS = value;
			}
		}
        /// <summary>
        /// Update writes PRVPRVS_REGDATE and PRVPRVS_REGUSER as well, so each update replaces the
        /// stored values with the properties' current ones.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [DefaultValue ("REGDATE")]
        [Hidden(false, true, true)]
		public DateTime PRVPRVS_REGDATE
		{
			get
			{
				return this._PRVPRVS_REGDATE;
			}
			set
			{
				this._PRVPRVS_REGDATE = value;
			}
		}
        [PropertyDetails("Usuário", VarType.String, 25)]
        [DefaultValue ("REGUSER")]
        [Hidden(false, true, true)]
		public string PRVPRVS_REGUSER
		{
			get
			{
				return this._PRVPRVS_REGUSER;
			}
			set
			{
				this._PRVPRVS_REGUSER = value;
			}
		}
		#endregion    //Fim das Properties 

	}
#endregion
}
