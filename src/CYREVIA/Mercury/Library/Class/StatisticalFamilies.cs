/*
 * Keeps one STATISTICALFAMILIES row in step with an object, either by loading it by SF_ID through
 * ReflectRow or by filling the properties from raw values through Build. Add takes a new key from
 * Max.NextValue and inserts every column, while Update rewrites all the non-key columns of the row
 * that matches SF_ID. AddConditions rewrites the STATFAMILIESXCONDITIONS links between families
 * and conditions inside a single transaction. GetConditions and GetBoundConditions list the
 * available conditions and the linked conditions as CrossReferenceList objects. Attributes on the
 * properties give each column's label, type, size and input kind.
 */
namespace CYREVIA.Mercury.Library.Class
{
    using System;
    using System.ComponentModel;
    using CYREVIA.Mercury.Library.Attributes;
    using CYREVIA.Mercury.Library.Collections;
    using CYREVIA.Mercury.Library.Class;
    using CYREVIA.Mercury.Library.Interface;
    using System.Data;

    /// <summary>
    /// Classe de manutenção do objeto <see cref="StatisticalFamilies"/>
    /// </summary>
    [Serializable]
    [ClassDetails("Contador Estatístico")]
    public sealed class StatisticalFamilies : CYREVIA.Mercury.Library.Base.Object
    {
        //Query utilizada no construtor básico
        private const string QUERYSELECTSTATISTICALFAMILIES = "SELECT SF_ID,SG_ID,SF_DESC,SF_SHORTDESC,SF_SORTORDER,SF_STATUS,SF_REGDATE,SF_REGUSER," +
                                                              "CASE WHEN SF_PRINTONRECEIPT IS NULL THEN 0 ELSE SF_PRINTONRECEIPT END AS SF_PRINTONRECEIPT,SF_SWALLOWCOUNTER " +
                                                              "FROM STATISTICALFAMILIES WHERE SF_ID = >>SF_ID";


        /// <summary>
        /// Removes a single family–condition link. AddConditions runs it for each entry flagged
        /// DELETE.
        /// </summary>
        private const string DELETEQUERYSTATFAMILIESXCONDITIONS = "DELETE FROM STATFAMILIESXCONDITIONS WHERE SF_ID = >>SF_ID AND SFC_ID = >>SFC_ID";

        /// <summary>
        /// Removes every condition link of a family. AddConditions runs it once, before the first
        /// kept entry is inserted, so the kept entries replace the stored set instead of adding to
        /// it.
        /// </summary>
        private const string DELETEQUERYSTATFAMILIESXCONDITIONS1 = "DELETE FROM STATFAMILIESXCONDITIONS WHERE SF_ID = >>SF_ID";
        
        private decimal _SF_ID;
		private decimal _SG_ID;
		private string _SF_DESC;
		private string _SF_SHORTDESC;
		private decimal _SF_SORTORDER;
		private string _SF_STATUS;
		private DateTime _SF_REGDATE;
		private string _SF_REGUSER;
        /// <summary>
        /// The select query turns a null SF_PRINTONRECEIPT into 0 in SQL, but SF_SWALLOWCOUNTER
        /// comes back exactly as stored.
        /// </summary>
        private decimal _SF_PRINTONRECEIPT;
        private decimal _SF_SWALLOWCOUNTER;

		/// <summary>
		/// Construtor básico para carregar os dados pela chave primária
		/// </summary>
		/// <param name="pSf_id">Chave primária para busca</param>
		public StatisticalFamilies(decimal pSf_id)
		{
            //Initializes the query to get the log data for StatisticalFamilies selected by the primary key
            CYREVIA.Framework.DataBase.SelectCommand lSelect = new CYREVIA.Framework.DataBase.SelectCommand(QUERYSELECTSTATISTICALFAMILIES);
			// The field name SF_ID matches the >>SF_ID placeholder in the select query.
			// ItemType.Number passes the key as a number.
			lSelect.Fields.Add("SF_ID", pSf_id, CYREVIA.Framework.DataBase.ItemType.Number);
            //Get the object  tipe data
            System.Data.DataRow lRow = lSelect.ReturnDataRow(DataBase.Instance.CreateDatabase());
            //ReflectRow method used to set the values in properties discovered by PropertyDetails attribute
			ReflectRow(lRow);
		}

		/// <summary>
		/// Construtor básico
		/// </summary>
        /// <param name="pSf_id"></param>
		/// <param name="pSg_id"></param>
		/// <param name="pSf_desc"></param>
		/// <param name="pSf_shortdesc"></param>
		/// <param name="pSf_sortorder"></param>
		/// <param name="pSf_status"></param>
		/// <param name="pSf_regdate"></param>
		/// <param name="pSf_reguser"></param>
        /// <param name="pSf_printonreceipt"></param>
        /// <param name="pSf_swallowcounter"></param>
        public StatisticalFamilies(decimal pSf_id, object pSg_id, string pSf_desc, object pSf_shortdesc, object pSf_sortorder, string pSf_status, DateTime pSf_regdate, string pSf_reguser, object pSf_printonreceipt,object pSf_swallowcounter)
		{
            // The parameters are object-typed so that values read straight from a DataRow,
            // including DBNull.Value, can be passed in unchanged. Build does the conversion.
            Build(pSf_id, pSg_id, pSf_desc, pSf_shortdesc, pSf_sortorder, pSf_status, pSf_regdate, pSf_reguser, pSf_printonreceipt,pSf_swallowcounter);
		}

		/// <summary>
		/// Construtor para criação de novo objeto utilizado para inserção
		/// </summary>
		public StatisticalFamilies()
		{
		}


        /// <summary>
        /// Método para uso interno (construtor com parametros)
        /// </summary>
        /// <param name="pSf_id"></param>
        /// <param name="pSg_id"></param>
        /// <param name="pSf_desc"></param>
        /// <param name="pSf_shortdesc"></param>
        /// <param name="pSf_sortorder"></param>
        /// <param name="pSf_status"></param>
        /// <param name="pSf_regdate"></param>
        /// <param name="pSf_reguser"></param>
        /// <param name="pSf_printonreceipt"></param>
        /// <param name="pSf_swallowcounter"></param>
        public void Build(decimal pSf_id,object pSg_id,string pSf_desc,object pSf_shortdesc,object pSf_sortorder,string pSf_status,DateTime pSf_regdate,string pSf_reguser,object pSf_printonreceipt,object pSf_swallowcounter)
		{
			SF_ID = pSf_id; 	
			// Only DBNull.Value is mapped to a default here. For example, a DBNull group gives
			// SG_ID 0, and a boxed 5 gives 5. The nullable numeric columns below follow the same
			// rule, and the short description becomes "".
			SG_ID = (pSg_id == System.DBNull.Value?(decimal)0:Convert.ToDecimal(pSg_id)); 		
			SF_DESC = pSf_desc; 	
			SF_SHORTDESC = pSf_shortdesc == System.DBNull.Value?"":pSf_shortdesc.ToString(); 		
			SF_SORTORDER = (pSf_sortorder == System.DBNull.Value?(decimal)0:Convert.ToDecimal(pSf_sortorder)); 		
			SF_STATUS = pSf_status; 	
			SF_REGDATE = pSf_regdate; 	
			SF_REGUSER = pSf_reguser; 	
			SF_PRINTONRECEIPT = (pSf_printonreceipt == System.DBNull.Value?(decimal)0:Convert.ToDecimal(pSf_printonreceipt));
			SF_SWALLOWCOUNTER = (pSf_swallowcounter == System.DBNull.Value ? (decimal)0 : Convert.ToDecimal(pSf_swallowcounter));
			// BuildRow gets the raw arguments, not the converted property values. Row can
			// therefore still hold DBNull where a property now holds 0 or "".
			BuildRow(Row, new object[]{pSf_id,pSg_id,pSf_desc,pSf_shortdesc,pSf_sortorder,pSf_status,pSf_regdate,pSf_reguser,pSf_printonreceipt,pSf_swallowcounter});
		}

		/// <summary>
		/// Método para adicionar uma nova estatística Familiar
		/// </summary>
		public void Add()
		{
			// The new key is written to SF_ID before the insert. After a successful Add the object
			// carries the key of the row it created.
			try
			{
				//Calculates the next sequential value for primary key
                SF_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("STATISTICALFAMILIES","SF_ID");
			    //Adds, in the collection of command, the columns of tables which must be inserted
                CYREVIA.Framework.DataBase.InsertCommand lInsert = new CYREVIA.Framework.DataBase.InsertCommand("STATISTICALFAMILIES");
				// Numeric and date columns are given an ItemType, and the text columns use the
				// default overload.
				lInsert.Fields.Add("SF_ID",SF_ID, CYREVIA.Framework.DataBase.ItemType.Number);	
				lInsert.Fields.Add("SG_ID",SG_ID, CYREVIA.Framework.DataBase.ItemType.Number);	
				lInsert.Fields.Add("SF_DESC",SF_DESC);	
				lInsert.Fields.Add("SF_SHORTDESC",SF_SHORTDESC);	
				lInsert.Fields.Add("SF_SORTORDER",SF_SORTORDER, CYREVIA.Framework.DataBase.ItemType.Number);	
				lInsert.Fields.Add("SF_STATUS",SF_STATUS);	
				lInsert.Fields.Add("SF_REGDATE",SF_REGDATE, CYREVIA.Framework.DataBase.ItemType.Date);	
				lInsert.Fields.Add("SF_REGUSER",SF_REGUSER);	
				lInsert.Fields.Add("SF_PRINTONRECEIPT", SF_PRINTONRECEIPT, CYREVIA.Framework.DataBase.ItemType.Number);	
				lInsert.Fields.Add("SF_SWALLOWCOUNTER", SF_SWALLOWCOUNTER, CYREVIA.Framework.DataBase.ItemType.Number);	
				//Execute the commands that is create by the database class
				lInsert.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception e)
			{
				// Any failure, including in NextValue, is wrapped in a new Exception, with the
				// original kept as InnerException.
				throw new Exception("Erro ao adicionar uma nova Estatítica Familiar",e);
			}
		}

        /// <summary>
        /// Método para atualizar 
        /// </summary>
		public void Update()
		{
			// SF_ID is not in Fields, so the key itself is never changed. It only selects the row
			// through Conditions.
			try
			{
                //Adds, in the collection of command, the columns of tables which must be updated
                CYREVIA.Framework.DataBase.UpdateCommand lUpdate = new CYREVIA.Framework.DataBase.UpdateCommand("STATISTICALFAMILIES");
				lUpdate.Fields.Add("SG_ID",SG_ID, CYREVIA.Framework.DataBase.ItemType.Number);	
				lUpdate.Fields.Add("SF_DESC",SF_DESC);	
				lUpdate.Fields.Add("SF_SHORTDESC",SF_SHORTDESC);	
				lUpdate.Fields.Add("SF_SORTORDER",SF_SORTORDER, CYREVIA.Framework.DataBase.ItemType.Number);	
				lUpdate.Fields.Add("SF_STATUS",SF_STATUS);	
				lUpdate.Fields.Add("SF_REGDATE",SF_REGDATE, CYREVIA.Framework.DataBase.ItemType.Date);	
				lUpdate.Fields.Add("SF_REGUSER",SF_REGUSER);
				lUpdate.Fields.Add("SF_PRINTONRECEIPT", SF_PRINTONRECEIPT, CYREVIA.Framework.DataBase.ItemType.Number);
				lUpdate.Fields.Add("SF_SWALLOWCOUNTER", SF_SWALLOWCOUNTER, CYREVIA.Framework.DataBase.ItemType.Number);
				// The <<SF_ID placeholder is filled from the Conditions entry of the same name
				// added below.
				lUpdate.Condition = "WHERE SF_ID = <<SF_ID";
				lUpdate.Conditions.Add("SF_ID",SF_ID, CYREVIA.Framework.DataBase.ItemType.Number);	
				//Execute the commands that is create by the database class
				lUpdate.Execute(DataBase.Instance.CreateDatabase());
			}
			catch(Exception e)
			{
				throw new Exception("Erro ao atualizar uma nova Estatística Familiar",e);
			}
		}

        /// <summary>
        /// Método para adicionar as condições do cadastro de estatística familiar
        /// </summary>
        /// <param name="coll"></param>
        public void AddConditions(CrossReferenceCollection coll)
        {
            // Every delete and insert in the loop runs on this one transaction. A failure part-way
            // leaves no partial change to the links once Rollback runs.
            CYREVIA.Framework.DataBase.Transaction lTransaction = new CYREVIA.Framework.DataBase.Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                // lCount counts the kept entries processed so far, so the full delete happens only
                // before the first of them. For master 7 with entries A kept, B deleted and C
                // kept, the loop deletes all links of 7, inserts (7,A), deletes (7,B) and inserts
                // (7,C). If every entry is flagged DELETE, no full delete runs. An empty
                // collection just commits.
                int lCount = 0;

                foreach (CrossReference lCrossReference in coll)
                {
                    decimal lID = lCrossReference.ID;
                    // The family key comes from each entry's MASTERID, not from this object's
                    // SF_ID. The full delete uses the MASTERID of the first kept entry.
                    decimal lMasterID = lCrossReference.MASTERID;
                    bool lDelete = lCrossReference.DELETE;

                    if (!lDelete)
                    {
                        if (lCount == 0)
                        {
                            // The parameter name SF_ID matches the >>SF_ID placeholder. The
                            // parameter is added before ParseQuery and ExecuteNonQuery are called.
                            CYREVIA.Framework.DataBase.SqlQuery lDeleteQuery = new CYREVIA.Framework.DataBase.SqlQuery(lTransaction, DELETEQUERYSTATFAMILIESXCONDITIONS1);

                            IDataParameter parameterSF_ID = lDeleteQuery.DataBase.CreateParameter();

                            parameterSF_ID.DbType = DbType.Decimal;
                            parameterSF_ID.ParameterName = "SF_ID";
                            parameterSF_ID.Value = lMasterID;

                            lDeleteQuery.Parameters.Add(parameterSF_ID);

                            lDeleteQuery.ParseQuery();

                            lDeleteQuery.ExecuteNonQuery();
                        }

                        // The link row is inserted on lTransaction rather than on a new
                        // connection, so it commits or rolls back with the deletes.
                        CYREVIA.Framework.DataBase.InsertCommand lUpdate = new CYREVIA.Framework.DataBase.InsertCommand("STATFAMILIESXCONDITIONS");
                        lUpdate.Fields.Add("SF_ID", lMasterID, CYREVIA.Framework.DataBase.ItemType.Number);
                        lUpdate.Fields.Add("SFC_ID", lID, CYREVIA.Framework.DataBase.ItemType.Number);
                        lUpdate.Execute(lTransaction);

                        lCount++;
                    }
                    else
                    {
                        // The pair delete needs both SF_ID and SFC_ID, so only that one link is
                        // removed and the family's other links stay.
                        CYREVIA.Framework.DataBase.SqlQuery lDeleteQuery1 = new CYREVIA.Framework.DataBase.SqlQuery(lTransaction, DELETEQUERYSTATFAMILIESXCONDITIONS);

                        IDataParameter parameterSF_ID1 = lDeleteQuery1.DataBase.CreateParameter();
                        parameterSF_ID1.DbType = DbType.Decimal;
                        parameterSF_ID1.ParameterName = "SF_ID";
                        parameterSF_ID1.Value = lMasterID;

                        IDataParameter parameterSFC_ID1 = lDeleteQuery1.DataBase.CreateParameter();
                        parameterSFC_ID1.DbType = DbType.Decimal;
                        parameterSFC_ID1.ParameterName = "SFC_ID";
                        parameterSFC_ID1.Value = lID;

                        lDeleteQuery1.Parameters.Add(parameterSF_ID1);
                        lDeleteQuery1.Parameters.Add(parameterSFC_ID1);

                        lDeleteQuery1.ParseQuery();

                        lDeleteQuery1.ExecuteNonQuery();
                    }
                }

                // The commit is reached only if every statement in the loop succeeded.
                lTransaction.Commit();
            }
            catch (Exception exp)
            {
                // The rollback undoes any deletes and inserts done so far. Unlike Add and Update,
                // the exception is passed on without being wrapped.
                lTransaction.Rollback();
                throw exp;
            }
        }

        /// <summary>
        /// Método para carregar as condições de estatística familiar
        /// </summary>
        /// <returns></returns>
        public IObject[] GetConditions()
        {
            // Uses no instance state. It returns only conditions whose SFC_STATUS is 'A', shaped
            // as CrossReferenceList objects with an id and a description.
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), "SELECT SFC_ID,SFC_DESC FROM STATFAMILIESCONDITIONS WHERE SFC_STATUS = 'A'");
        }

        /// <summary>
        /// Método para carregar as condições vinculadas à estatística Familiar
        /// </summary>
        /// <param name="pSF_ID"></param>
        /// <returns></returns>
        public IObject[] GetBoundConditions(decimal pSF_ID)
        {
            // The key is joined into the SQL text rather than bound as a parameter, so 12 gives
            // "WHERE SFXC.SF_ID = 12". The join adds each linked condition's description, and the
            // condition's status is not checked here.
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList), "SELECT SFXC.SFC_ID,SFC.SFC_DESC FROM STATFAMILIESXCONDITIONS SFXC JOIN STATFAMILIESCONDITIONS SFC ON SFXC.SFC_ID = SFC.SFC_ID WHERE SFXC.SF_ID = " + pSF_ID.ToString());
        }
        
        /// <summary>
        /// Marked as the primary key. Add overwrites whatever this holds, and Update uses it only
        /// in the WHERE condition.
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [PrimaryKey]
        [Hidden(false, false, true)]
        [Required]
        public decimal SF_ID
		{
			get{return _SF_ID;}
			set{_SF_ID=value;}		
		}

        /// <summary>
        /// Edited through a combo box filled from StatisticalGroupsCollection, which shows SG_DESC
        /// and stores SG_ID. Build leaves it 0 when the column was DBNull.
        /// </summary>
        [PropertyDetails("Grupo Estatístico", VarType.Decimal, 25,InterfaceType.ComboBox,"CYREVIA.Mercury.Library.Collections.StatisticalGroupsCollection","SG_DESC","SG_ID")]
        public decimal SG_ID
		{
			get{return _SG_ID;}
			set{_SG_ID=value;}		
		}
        
        /// <summary>
        /// Required, with a size limit of 50 given in PropertyDetails.
        /// </summary>
        [Required]
        [PropertyDetails("Descrição", VarType.String, 50)]
        public string SF_DESC
        {
            get { return _SF_DESC; }
            set { _SF_DESC = value; }
        }

        /// <summary>
        /// Limited to 12 characters by PropertyDetails. Build sets it to "" when the column was
        /// DBNull.
        /// </summary>
        [PropertyDetails("Descrição Básica", VarType.String, 12)]
		public string SF_SHORTDESC
		{
			get{return _SF_SHORTDESC;}
			set{_SF_SHORTDESC=value;}		
		}

        /// <summary>
        /// Sort position of the family. Build gives it 0 when the column was DBNull.
        /// </summary>
        [PropertyDetails("Ordenação", VarType.Decimal, -1)]
		public decimal SF_SORTORDER
		{
			get{return _SF_SORTORDER;}
			set{_SF_SORTORDER=value;}		
		}

        /// <summary>
        /// Edited through a combo box filled from BaseStatusCollection, which shows DESC and stores
        /// CODE in one character.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        [Required]
        public string SF_STATUS
		{
			get{return _SF_STATUS;}
			set{_SF_STATUS=value;}		
		}

        /// <summary>
        /// Carries DefaultValue("REGDATE") and is written by both Add and Update as a Date item.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
        [Hidden(false, true, true)]
        [DefaultValue("REGDATE")]
        [Required]
        public DateTime SF_REGDATE
        {
            get { return _SF_REGDATE; }
            set { _SF_REGDATE = value; }
        }

        /// <summary>
        /// Carries DefaultValue("REGUSER") with a size of 20. Add and Update send it as plain text.
        /// </summary>
        [Hidden(false, true, true)]
        [DefaultValue("REGUSER")]
        [PropertyDetails("Usuário Registro", VarType.String, 20)]
        [Required]
        public string SF_REGUSER
        {
            get { return _SF_REGUSER; }
            set { _SF_REGUSER = value; }
        }

        /// <summary>
        /// A decimal flag edited as a check box. Add and Update send it as a Number, and it is 0
        /// when the database value was null.
        /// </summary>
        [Hidden(true, false, false)]
        [HiddenDataGrid(true)]
        [PropertyDetails("Imprimir na Coleta", VarType.Decimal, 0, InterfaceType.CheckBox,"0")]
        public decimal SF_PRINTONRECEIPT
        {
            get { return _SF_PRINTONRECEIPT; }
            set { _SF_PRINTONRECEIPT = value; }
        }

        /// <summary>
        /// A decimal flag edited as a check box, like SF_PRINTONRECEIPT. Build turns a DBNull into
        /// 0, but the select query does not coalesce it.
        /// </summary>
        [HiddenDataGrid(true)]
        [Hidden(true, false, false)]
        [PropertyDetails("Contador Estatístico de Requerimento", VarType.Decimal, 0, InterfaceType.CheckBox, "0")]
        public decimal SF_SWALLOWCOUNTER
        {
            get { return _SF_SWALLOWCOUNTER; }
            set { _SF_SWALLOWCOUNTER = value; }
        }

		
	}
}
