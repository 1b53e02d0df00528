namespace CYREVIA.Mercury.Library.Class
{
    using System;
    using System.ComponentModel;
    using CYREVIA.Mercury.Library.Attributes;
    using CYREVIA.Mercury.Library.Collections;

    /// <summary>
    /// Classe de manutenção do objeto ObjectType
    /// </summary>
    [Serializable]
    [ClassDetails("Tipo de Objetos")]
    public sealed class ObjectTypes: CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// The &gt;&gt;OT_ID placeholder is filled from the Fields entry of the same name, so
        /// renaming either one breaks the lookup.
        /// </summary>
        private const string gConstructorQuery = "SELECT OT_ID,OT_DESC,OT_STATUS,OT_REGDATE,OT_REGUSER FROM OBJECTTYPES WHERE OT_ID = >>OT_ID";
		private decimal _OT_ID;
		private string _OT_DESC;
		private string _OT_STATUS;
		private DateTime _OT_REGDATE;
		private string _OT_REGUSER;

		/// <summary>
		/// Construtor básico para carregar os dados pela chave primária
		/// </summary>
		/// <param name="pOt_id">Chave primária para busca</param>
		public ObjectTypes(decimal pOt_id)
		{
            //Initializes the query to get the log data for object type selected by the primary key
		    CYREVIA.Framework.DataBase.SelectCommand lSelect = new CYREVIA.Framework.DataBase.SelectCommand(gConstructorQuery);
           
            // The key is passed as a field value, not joined into the query text.
            lSelect.Fields.Add("OT_ID", pOt_id);
		    //Get the object  tipe data
            System.Data.DataRow lRow = lSelect.ReturnDataRow(DataBase.Instance.CreateDatabase());
		    //ReflectRow method used to set the values in properties discovered by PropertyDetails attribute
		    ReflectRow(lRow);
		}

		/// <summary>
		/// Construtor básico
		/// </summary>
		/// <param name="pOt_id"></param>
		/// <param name="pOt_desc"></param>
		/// <param name="pOt_status"></param>
		/// <param name="pOt_regdate"></param>
		/// <param name="pOt_reguser"></param>
        public ObjectTypes(decimal pOt_id,string pOt_desc,string pOt_status,DateTime pOt_regdate,string pOt_reguser)
		{
			Build(pOt_id,pOt_desc,pOt_status,pOt_regdate,pOt_reguser);
		}

		/// <summary>
		/// Construtor para criação de novo objeto utilizado para inserção
		/// </summary>
		public ObjectTypes()
		{
		}

		//Metodo para uso interno
		public void Build(decimal pOt_id,string pOt_desc,string pOt_status,DateTime pOt_regdate,string pOt_reguser)
		{
			OT_ID = pOt_id; 	
			OT_DESC = pOt_desc; 	
			OT_STATUS = pOt_status; 	
			OT_REGDATE = pOt_regdate; 	
			OT_REGUSER = pOt_reguser; 	
			// Values go to BuildRow in the same order as the columns of gConstructorQuery.
			BuildRow(Row, new object[]{pOt_id,pOt_desc,pOt_status,pOt_regdate,pOt_reguser});
		}

		//Metodo para uso de Inserção - Add
		public void Add()
		{
			// OT_ID is always replaced by the next sequential value, so any id set beforehand is
			// ignored. The new id stays on the object even when the insert then fails.
			try
			{
				//Calculates the next sequential value for primary key
			    OT_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("OBJECTTYPES","OT_ID");
			    //Adds, in the collection of command, the columns of tables which must be inserted
                CYREVIA.Framework.DataBase.InsertCommand lInsert = new CYREVIA.Framework.DataBase.InsertCommand("OBJECTTYPES");
				lInsert.Fields.Add("OT_ID",OT_ID);	
				lInsert.Fields.Add("OT_DESC",OT_DESC);	
				lInsert.Fields.Add("OT_STATUS",OT_STATUS);	
				lInsert.Fields.Add("OT_REGDATE",OT_REGDATE);	
				lInsert.Fields.Add("OT_REGUSER",OT_REGUSER);	
				//Execute the commands that is create by the database class
				lInsert.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception e)
			{
				// The original error is kept as the inner exception.
				throw new Exception("Erro ao inserir um Tipo de Objeto",e);
			}
		}
		//Metodo para uso de Atualização - Update
		public void Update()
		{
			try
			{
			    //Adds, in the collection of command, the columns of tables which must be updated
                CYREVIA.Framework.DataBase.UpdateCommand lUpdate = new CYREVIA.Framework.DataBase.UpdateCommand("OBJECTTYPES");
				lUpdate.Fields.Add("OT_DESC",OT_DESC);	
				lUpdate.Fields.Add("OT_STATUS",OT_STATUS);	
				lUpdate.Fields.Add("OT_REGDATE",OT_REGDATE);	
				lUpdate.Fields.Add("OT_REGUSER",OT_REGUSER);	
				// The condition uses the <<OT_ID placeholder, while the select uses >>OT_ID. OT_ID
				// is left out of Fields, so the key itself is never changed by an update.
				lUpdate.Condition = "OT_ID = <<OT_ID";
				lUpdate.Conditions.Add("OT_ID",OT_ID);	
				//Execute the commands that is create by the database class
				lUpdate.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception e)
			{
				throw new Exception("Erro ao atualizar um Tipo de Objeto",e);
			}
		}

        [Hidden(false,false,true)]
        [PrimaryKey]
        [PropertyDetails("Id",VarType.Decimal,-1)]
		public decimal OT_ID
		{
			get{return _OT_ID;}
			set{_OT_ID=value;}		
		}
        
        [Required]
        [PropertyDetails("Descrição",VarType.String,30)]
		public string OT_DESC
		{
			get{return _OT_DESC;}
			set{_OT_DESC=value;}		
		}

	    [Required]
        [PropertyDetails("Status",VarType.String,1,InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.BaseStatusCollection","DESC","CODE")]
		public string OT_STATUS
		{
			get{return _OT_STATUS;}
			set{_OT_STATUS=value;}		
		}

        [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
        [Hidden(false, true, true)]
        [DefaultValue("REGDATE")]
		public DateTime OT_REGDATE
		{
			get{return _OT_REGDATE;}
			set{_OT_REGDATE=value;}		
		}

        [PropertyDetails("Usuário Registro", VarType.String, 20)]
        [DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
		public string OT_REGUSER
		{
			get{return _OT_REGUSER;}
			set{_OT_REGUSER=value;}		
		}
	}
}
