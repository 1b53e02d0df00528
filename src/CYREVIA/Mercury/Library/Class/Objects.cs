/*
 * Maps a row of the OBJECTS table onto an object, saves it, and manages the object's links to
 * forms. An instance is loaded by the id constructor (gConstructorQuery, then ReflectRow), by
 * Build, or left empty. Add and Update write the current property values, each on its own database
 * from DataBase.Instance.CreateDatabase. AddForms rewrites the FORMSXOBJECTS links and the
 * FORMOBJECTXSYSTEMROLES rows of an object inside one transaction, while GetForms and
 * GetBoundForms list active forms through Object.List with CrossReferenceList. The CrossReference
 * attribute on the class names these three methods as strings, so their names must stay in step
 * with it.
 */
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Framework.DataBase;
using System;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Descrição para Objetos
	/// </summary>
	[Serializable()]
    [ClassDetails(Description = "Objetos", RelationTables = new string[] { "ObjectsXLanguages" })]
	[Attributes.CrossReference(Description = "Formulários", Addition = "AddForms", List = "GetForms", GetBoundList = "GetBoundForms")]
	public sealed class Objects : CYREVIA.Mercury.Library.Base.Object
	{
        private const string gConstructorQuery = "SELECT OBJ_ID,DT_ID,OTM_ID,OT_ID,OBJ_DESC,OBJ_NAME,OBJ_FIELDNAME,OBJ_STATUS,OBJ_REGDATE,OBJ_REGUSER FROM OBJECTS WHERE OBJ_ID = >>OBJ_ID";

        #region Constructors/Destructors

        public Objects(decimal pOBJ_ID)
        {
            SelectCommand lCommand = new SelectCommand(gConstructorQuery);
            lCommand.Fields.Add("OBJ_ID",pOBJ_ID);
			
			DataRow lRow = lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

			ReflectRow(lRow);
        }

		public Objects(decimal pObj_id,object pDt_id,object pOtm_id,decimal pOt_id,string pObj_desc,string pObj_name,object pObj_fieldname,string pObj_status,DateTime pObj_regdate,string pObj_reguser) 
        {
		    Build( pObj_id,pDt_id,pOtm_id,pOt_id,pObj_desc,pObj_name,pObj_fieldname,pObj_status,pObj_regdate,pObj_reguser);
		}

        public Objects()
        {
        }
        #endregion

        #region Methods

        // DT_ID, OTM_ID and OBJ_FIELDNAME arrive as object so raw database values can be passed
        // in; DBNull.Value becomes 0 or "" on the properties, e.g. pDt_id = DBNull.Value gives
        // DT_ID = 0. BuildRow still receives the original arguments, DBNull included.
        public void Build(decimal pObj_id, object pDt_id, object pOtm_id, decimal pOt_id, string pObj_desc, string pObj_name, object pObj_fieldname, string pObj_status, DateTime pObj_regdate, string pObj_reguser)
        {
            OBJ_ID = pObj_id;
            DT_ID = (pDt_id == System.DBNull.Value) ? 0 : Convert.ToDecimal(pDt_id);
            OTM_ID = (pOtm_id == System.DBNull.Value) ? 0 : Convert.ToDecimal(pOtm_id);
            OT_ID = pOt_id;
            OBJ_DESC = pObj_desc;
            OBJ_NAME = pObj_name;
            OBJ_FIELDNAME = (pObj_fieldname == System.DBNull.Value) ? "" : pObj_fieldname.ToString();
            OBJ_STATUS = pObj_status;
            OBJ_REGDATE = pObj_regdate;
            OBJ_REGUSER = pObj_reguser;
            BuildRow(Row, pObj_id, pDt_id, pOtm_id, pOt_id, pObj_desc, pObj_name, pObj_fieldname, pObj_status, pObj_regdate, pObj_reguser);
        }

        // OBJ_ID is replaced by DataBase.Max.NextValue before the insert and keeps that value even
        // if the insert throws. A DT_ID or OTM_ID that was DBNull when built is inserted as 0,
        // because the properties hold decimals.
        public void Add()
        {
            try
            {
                OBJ_ID = DataBase.Max.NextValue("OBJECTS", "OBJ_ID");

				InsertCommand lCommand = new InsertCommand("OBJECTS");
				
                lCommand.Fields.Add("OBJ_ID",OBJ_ID);
                lCommand.Fields.Add("DT_ID",DT_ID);
                lCommand.Fields.Add("OTM_ID",OTM_ID);
                lCommand.Fields.Add("OT_ID",OT_ID);
                lCommand.Fields.Add("OBJ_DESC",OBJ_DESC);
                lCommand.Fields.Add("OBJ_NAME",OBJ_NAME);
                lCommand.Fields.Add("OBJ_FIELDNAME",OBJ_FIELDNAME);
                lCommand.Fields.Add("OBJ_STATUS",OBJ_STATUS);
                lCommand.Fields.Add("OBJ_REGDATE",OBJ_REGDATE);
                lCommand.Fields.Add("OBJ_REGUSER",OBJ_REGUSER);

				lCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch(Exception ex)
            {
                throw new Exception("Erro ao atualizar",ex);
            }
        }

        // OBJ_ID appears only in the condition, so the key never changes; all nine other columns
        // are overwritten, including OBJ_REGDATE and OBJ_REGUSER with whatever the properties hold
        // at the time.
        public void Update()
        {
            try
            {
				UpdateCommand lCommand = new UpdateCommand("OBJECTS");

				lCommand.Fields.Add("DT_ID",DT_ID);
                lCommand.Fields.Add("OTM_ID",OTM_ID);
                lCommand.Fields.Add("OT_ID",OT_ID);
                lCommand.Fields.Add("OBJ_DESC",OBJ_DESC);
                lCommand.Fields.Add("OBJ_NAME",OBJ_NAME);
                lCommand.Fields.Add("OBJ_FIELDNAME",OBJ_FIELDNAME);
                lCommand.Fields.Add("OBJ_STATUS",OBJ_STATUS);
                lCommand.Fields.Add("OBJ_REGDATE",OBJ_REGDATE);
                lCommand.Fields.Add("OBJ_REGUSER",OBJ_REGUSER);
				
                lCommand.Condition = "OBJ_ID = <<OBJ_ID";
				
				lCommand.Conditions.Add("OBJ_ID",OBJ_ID);

                lCommand.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch(Exception ex)
            {
                throw new Exception("Erro ao inserir",ex);
            }
        }

		/// <summary>
		/// Atualiza a associação entre Objetos e Formulários de acordo com a coleção passada como argumento
		/// </summary>
		/// <param name="pColl">Coleção com as chaves para atualização</param>
		public void AddForms(CrossReferenceCollection pColl)
		{
			// Every delete and insert below runs on this one transaction (passed to each SqlQuery
			// and to lCmd.Execute), so the changes for all items are committed together at the end
			// or rolled back together.
			Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());

			int lCount;
			decimal lFrmId, lObjId;
			DateTime lRegDate;
			string lRegUser;
			bool lDelete;

			try
			{
				// Counts inserted links; it stays 0 until the first non-delete item, and that is
				// the one moment the old links are cleared.
				lCount = 0;

				foreach (CrossReference lCollItem in pColl)
				{
					// ID is the form and MASTERID the object, so the OBJ_ID in every statement
					// comes from the item, not from this instance's OBJ_ID.
					lFrmId  = lCollItem.ID;
					lObjId	= lCollItem.MASTERID;
					lRegDate = lCollItem.REGDATE;
					lRegUser = lCollItem.REGUSER;
					lDelete  = lCollItem.DELETE;

					try
					{
						SqlQuery lQuery = new SqlQuery(lTransaction, "");

						if (!lDelete)
						{
							// Clearing runs once, before the first insert. With items for forms 3
							// and 5 of object 7, the first pass deletes all role and form links of
							// object 7 and inserts (3,7); the second pass only inserts (5,7).
							if (lCount == 0)
							{
								lQuery.Query = "DELETE FROM FORMOBJECTXSYSTEMROLES WHERE OBJ_ID = >>OBJ_ID";
								lQuery.AddParameter("OBJ_ID",lObjId);
								lQuery.ExecuteNonQuery();

								lQuery.Query = "DELETE FROM FORMSXOBJECTS WHERE OBJ_ID = >>OBJ_ID";
								// lQuery is reused, so the OBJ_ID parameter from the previous
								// statement is removed before it is added again.
								lQuery.Parameters.Clear();
								lQuery.AddParameter("OBJ_ID",lObjId);
								lQuery.ExecuteNonQuery();
							}

							// Each new link is stored with status "A" and the registration date
							// and user carried by the item.
							InsertCommand lCmd = new InsertCommand("FORMSXOBJECTS");

							lCmd.Fields.Add("FRM_ID",lFrmId);
							lCmd.Fields.Add("OBJ_ID",lObjId);
							lCmd.Fields.Add("FRMOBJ_STATUS","A");
							lCmd.Fields.Add("FRMOBJ_REGDATE",lRegDate);
							lCmd.Fields.Add("FRMOBJ_REGUSER",lRegUser);

							lCmd.Execute(lTransaction);

							lCount ++;
						}
						else
						{
							// A delete item removes every form link and role row of its object,
							// not only the link to lFrmId. Links inserted earlier in the same loop
							// for that object are removed as well.
							lQuery.Query = "DELETE FROM FORMOBJECTXSYSTEMROLES WHERE OBJ_ID = >>OBJ_ID";
							lQuery.AddParameter("OBJ_ID",lObjId);
							lQuery.ExecuteNonQuery();

							lQuery.Query = "DELETE FROM FORMSXOBJECTS WHERE OBJ_ID = >>OBJ_ID";
							lQuery.Parameters.Clear();
							lQuery.AddParameter("OBJ_ID",lObjId);
							lQuery.ExecuteNonQuery();
						}
					}
					catch(Exception Ex)
					{
						// A failure on one item is passed on, so the loop stops and the whole
						// transaction is rolled back.
						Ex.ToString();
						throw;
					}
				}

				// Reached only when no item threw; an empty collection commits without changing
				// anything.
				lTransaction.Commit();
			}
			catch(Exception ex)
			{
				// Errors from any item reach this rollback; "throw ex"
				// resets the stack trace.
				lTransaction.Rollback();

				throw ex;
			}
		}
		
		// Lists every form with FRM_STATUS 'A', sorted by description, as the full set of choices
		// for linking.
		public IObject[] GetForms()
		{
			return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList),"SELECT FRM_ID,FRM_DESC FROM FORMS WHERE FRM_STATUS = 'A' ORDER BY FRM_DESC");
		}

		// Lists the active forms linked to pOBJ_ID in FORMSXOBJECTS; the id is written into the
		// query text by string concatenation, and rows are sorted by description descending.
		public IObject[] GetBoundForms(decimal pOBJ_ID)
		{
			return CYREVIA.Mercury.Library.Base.Object.List(typeof(CrossReferenceList),"SELECT FRMO.FRM_ID,FRM.FRM_DESC FROM FORMS FRM JOIN FORMSXOBJECTS FRMO ON FRM.FRM_ID = FRMO.FRM_ID WHERE FRM.FRM_STATUS = 'A' AND FRMO.OBJ_ID = " + pOBJ_ID + " ORDER BY FRM.FRM_DESC DESC");
		}

        #endregion

		#region Properties

        [PropertyDetails("Id", VarType.Decimal, -1)]
        [PrimaryKey()]
        [Required]
        [Hidden(false,false,true)]
        public decimal OBJ_ID
        {
            get
            {
                return _OBJ_ID;
            }
            set
            {
                _OBJ_ID = value;
            }
        }

        [PropertyDetails("Nome", VarType.String, 30)]
        [Required]
        public string OBJ_NAME
        {
            get
            {
                return _OBJ_NAME;
            }
            set
            {
                _OBJ_NAME = value;
            }
        }

		[PropertyDetails("Descrição", VarType.String, 50)]
		[Required]
		public string OBJ_DESC
		{
			get
			{
				return _OBJ_DESC;
			}
			set
			{
				_OBJ_DESC = value;
			}
		}

		// Holds "" when Build received DBNull for this column.
		[PropertyDetails("Campo BD", VarType.String, 30)]
		public string OBJ_FIELDNAME
		{
			get
			{
				return _OBJ_FIELDNAME;
			}
			set
			{
				_OBJ_FIELDNAME = value;
			}
		}

		[PropertyDetails("Tipo", VarType.Decimal, 0, UseCollection="CYREVIA.Mercury.Library.Collections.ObjectTypesCollection", DisplayMember="OT_DESC", ValueMember="OT_ID", Interface=InterfaceType.ComboBox)]
		[Required]
		public decimal OT_ID
        {
            get
            {
                return _OT_ID;
            }
            set
            {
                _OT_ID = value;
            }
        }

		// Holds 0 when Build received DBNull for DT_ID.
		[PropertyDetails("Tipo de Dados", VarType.Decimal, 0, UseCollection="CYREVIA.Mercury.Library.Collections.DataTypesCollection", DisplayMember="DT_DESC", ValueMember="DT_ID", Interface=InterfaceType.ComboBox)]
		public decimal DT_ID
		{
			get
			{
				return _DT_ID;
			}
			set
			{
				_DT_ID = value;
			}
		}

		[PropertyDetails("Status", VarType.String, 1, UseCollection="CYREVIA.Mercury.Library.Collections.BaseStatusCollection", DisplayMember="DESC", ValueMember="CODE", Interface=InterfaceType.ComboBox)]
		[Required]
		[ReadOnly()]
		public string OBJ_STATUS
        {
            get
            {
                return _OBJ_STATUS;
            }
            set
            {
                _OBJ_STATUS = value;
            }
        }

		// Refers to an OBJECTTRANSLATIONMT row by OTM_ID; holds 0 when Build received DBNull.
		[PropertyDetails("Object Translation", VarType.Decimal, 0, UseCollection="CYREVIA.Mercury.Library.Collections.ObjectTranslationmtCollection", DisplayMember="OTM_DESC", ValueMember="OTM_ID", Interface=InterfaceType.ComboBox)]
		[HiddenDataGrid(true)]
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
		
        [PropertyDetails("Data Registro", VarType.DateTime, 0, Interface=InterfaceType.Date)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        [Hidden(false,true,true)]
        public DateTime OBJ_REGDATE
        {
            get
            {
                return _OBJ_REGDATE;
            }
            set
            {
                _OBJ_REGDATE = value;
            }
        }

		[System.ComponentModel.DefaultValue("REGUSER")]
		[Hidden(false,true,true)]
		[PropertyDetails("Usuário Registro", VarType.String, 20)]
		public string OBJ_REGUSER
        {
            get
            {
                return _OBJ_REGUSER;
            }
            set
            {
                _OBJ_REGUSER = value;
            }
        }

		#endregion

		#region Variables

		private decimal _OBJ_ID;
		
		decimal _DT_ID, _OTM_ID, _OT_ID;
		string _OBJ_DESC, _OBJ_NAME, _OBJ_FIELDNAME, _OBJ_STATUS;
		DateTime _OBJ_REGDATE;
		string _OBJ_REGUSER;

		#endregion
	}
}
