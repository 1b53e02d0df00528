/*
 * Maps one row of the OBJECTTRANSLATIONMT table (id, description, status, registration date and
 * user) onto an object and writes it back. An instance is filled in one of three ways. The id
 * constructor loads the row with gConstructorQuery and hands it to ReflectRow, the full
 * constructor goes through Build, and the empty constructor leaves every field at its default for
 * the caller to set. Add and Update each build their command from the current property values.
 * Each runs it on its own database from DataBase.Instance.CreateDatabase, with no transaction
 * shared between calls.
 */
using System;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Framework.DataBase;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Descrição para Objecttranslationmt 
    /// </summary>
	[Serializable()] 
	[ClassDetails(Description = "Descrição para Objecttranslationmt ")]
    public sealed class ObjectTranslationmt: CYREVIA.Mercury.Library.Base.Object
    { 

        #region Constructors/Destructors
		/// <summary>
		/// The &gt;&gt;OTM_ID placeholder matches the field named OTM_ID that the id constructor
		/// adds to the command.
		/// </summary>
		private const string gConstructorQuery = "SELECT OTM_ID,OTM_DESC,OTM_STATUS,OTM_REGDATE,OTM_REGUSER FROM OBJECTTRANSLATIONMT WHERE OTM_ID = >>OTM_ID";

		public ObjectTranslationmt(decimal pOtm_id)
        {
			SelectCommand lCommand = new SelectCommand(gConstructorQuery);
			lCommand.Fields.Add("OTM_ID",pOtm_id);
			
			DataRow lRow = lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

			ReflectRow(lRow);
        }

		public ObjectTranslationmt(decimal pOtm_id,string pOtm_desc,string pOtm_status,DateTime pOtm_regdate,string pOtm_reguser) 
        {
		    Build( pOtm_id,pOtm_desc,pOtm_status,pOtm_regdate,pOtm_reguser);
		}        
		
		public ObjectTranslationmt() 
        {

		}

        /// <summary>
        /// Besides setting the five properties, passes the same values in the same order to the
        /// inherited BuildRow together with Row.
        /// </summary>
        public void Build(decimal pOtm_id,string pOtm_desc,string pOtm_status,DateTime pOtm_regdate,string pOtm_reguser)
        {
            OTM_ID = pOtm_id;
			OTM_DESC = pOtm_desc;
			OTM_STATUS = pOtm_status;
			OTM_REGDATE = pOtm_regdate;
			OTM_REGUSER = pOtm_reguser;
			BuildRow(Row,pOtm_id,pOtm_desc,pOtm_status,pOtm_regdate,pOtm_reguser);
        }
        #endregion
 
        #region Methods
        /// <summary>
        /// The key comes from DataBase.Max.NextValue for OTM_ID before the insert runs, so any
        /// OTM_ID set earlier is replaced, and the new value stays on the object even if the insert
        /// then throws. Any failure is rethrown as a new Exception with the original as its inner
        /// exception.
        /// </summary>
        public void Add()
        {
            try
            {
				this.OTM_ID = DataBase.Max.NextValue("OBJECTTRANSLATIONMT","OTM_ID");
				
				InsertCommand lCommand = new InsertCommand("OBJECTTRANSLATIONMT");
				
				lCommand.Fields.Add("OTM_ID", OTM_ID);
				lCommand.Fields.Add("OTM_DESC", OTM_DESC);
				lCommand.Fields.Add("OTM_STATUS", OTM_STATUS);
				lCommand.Fields.Add("OTM_REGDATE", OTM_REGDATE);
				lCommand.Fields.Add("OTM_REGUSER", OTM_REGUSER);
				
				lCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            }
            catch(Exception ex)
            {
                throw new Exception("Erro ao atualizar um Object Translation", ex);
            }
        }
        /// <summary>
        /// OTM_ID is not in Fields, only in the condition, so the key itself is never changed; the
        /// row whose OTM_ID equals the current property gets the other four columns overwritten.
        /// </summary>
        public void Update()
        {
            try
            {
				UpdateCommand lCommand = new UpdateCommand("OBJECTTRANSLATIONMT");

				lCommand.Fields.Add("OTM_DESC", OTM_DESC);
				lCommand.Fields.Add("OTM_STATUS", OTM_STATUS);
				lCommand.Fields.Add("OTM_REGDATE", OTM_REGDATE);
				lCommand.Fields.Add("OTM_REGUSER", OTM_REGUSER);

				lCommand.Condition = "OTM_ID = <<OTM_ID";
				
				lCommand.Conditions.Add("OTM_ID", OTM_ID);
				
				lCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch(Exception ex)
            {
                throw new Exception("Erro ao inserir Object Translation",ex);
            }
        }
        #endregion()

		#region Variables
		decimal _OTM_ID;
		string _OTM_DESC;
		string _OTM_STATUS;
		DateTime _OTM_REGDATE;
		string _OTM_REGUSER;
		#endregion
		
		#region Properties
		/// <summary>
		/// Update uses this value to pick the row to change, and Add overwrites it with the next
		/// free id.
		/// </summary>
		[PropertyDetails("Id", VarType.Decimal, -1)]
		[Hidden(false,false,true)]
		[HiddenDataGrid(true)]
		[PrimaryKey]
		[ReadOnly]
		public decimal OTM_ID
		{
			get
			{
				return _OTM_ID;
			}
			set
			{
				_OTM_ID = value;
			}
		}
		[PropertyDetails("Descrição", VarType.String, 50)]
		public string OTM_DESC
		{
			get
			{
				return _OTM_DESC;
			}
			set
			{
				_OTM_DESC = value;
			}
		}
		[PropertyDetails("Status", VarType.String, 1,UseCollection="CYREVIA.Mercury.Library.Collections.BaseStatusCollection", DisplayMember="DESC", ValueMember="CODE", Interface=InterfaceType.ComboBox)]
		public string OTM_STATUS
		{
			get
			{
				return _OTM_STATUS;
			}
			set
			{
				_OTM_STATUS = value;
			}
		}
		[PropertyDetails("Data Registro", VarType.DateTime, -1, Interface=InterfaceType.Date)]
		[Hidden(false,true,true)]
		[System.ComponentModel.DefaultValue("REGDATE")]
		public DateTime OTM_REGDATE
		{
			get
			{
				return _OTM_REGDATE;
			}
			set
			{
				_OTM_REGDATE = value;
			}
		}
		[System.ComponentModel.DefaultValue("REGUSER")]
		[Hidden(false,true,true)]
		[PropertyDetails("Usuário", VarType.String, 20)]
		public string OTM_REGUSER
		{
			get
			{
				return _OTM_REGUSER;
			}
			set
			{
				_OTM_REGUSER = value;
			}
		}

		#endregion
    }
}
