/*
 * Maps one row of the TIMEGROUPS table to an object and manages its links to TIMELIMITS in
 * TIMEGROUPSXTIMELIMITS. An instance is filled in one of two ways: the id constructor loads a row
 * and hands it to ReflectRow, or Build sets the properties and mirrors them into Row through
 * BuildRow. Add takes a new id before inserting, and Update writes the fields back keyed on TG_ID.
 * AddTimeLimits rewrites a group's links inside one transaction. List, GetTimeLimits and
 * GetBoundTimeLimits return active groups, all active limits, and the limits already linked to a
 * group.
 */
using System;
using System.Data;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using System.ComponentModel;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary> 
    /// Grupos de Tempo.
    /// </summary>
    /// <remarks>
    /// CYREVIA Framework Mercury Technical Layer
    /// </remarks>
    [
		Serializable(),
		ClassDetails("Grupos de Tempo"),
		Attributes.CrossReference("Limite de Tempo", "AddTimeLimits", "GetTimeLimits", "GetBoundTimeLimits")
	]
    public sealed class TimeGroups : global::CYREVIA.Mercury.Library.Base.Object
    {
		#region Constantes
        /// <summary>
        /// Loads one group by id; the &gt;&gt;TG_ID marker is bound from the field of the same name
        /// that the id constructor adds.
        /// </summary>
        private const string QUERYSELECTTIMEGROUPS = "SELECT TG_ID,TG_DESC,TG_STATUS,TG_REGDATE,TG_REGUSER " +
												     "FROM TIMEGROUPS " +
												     "WHERE TG_ID = >>TG_ID";
		/// <summary>
		/// Removes every link of a group at once, since only TG_ID filters the rows; AddTimeLimits
		/// runs it both when replacing links and when an entry is flagged for deletion.
		/// </summary>
		private const string DELETEQUERYTIMEGROUPSXTIMELIMITS = "DELETE " +
														        "FROM TIMEGROUPSXTIMELIMITS " +
														        "WHERE TG_ID = >>TG_ID";
		#endregion	
        #region Private declarations
		/// <summary>
		/// Backing fields for the properties below; they hold whatever was last loaded, built or
		/// assigned, without any checks.
		/// </summary>
		private decimal _TG_ID;
		private string _TG_DESC;
		private string _TG_STATUS;
        private DateTime _TG_REGDATE;
		private string _TG_REGUSER;
        #endregion
        #region Constructors and Destructors
		/// <summary> 
        /// Construtor 
		/// </summary>
        public TimeGroups(decimal pTg_id)
		{
			// The row is read through a fresh database from DataBase.Instance and handed to
			// ReflectRow.
			SelectCommand lselect = new SelectCommand(QUERYSELECTTIMEGROUPS);
			lselect.Fields.Add("TG_ID", pTg_id, ItemType.Decimal);
			DataRow ldr = lselect.ReturnDataRow(DataBase.Instance.CreateDatabase());
			ReflectRow(ldr);
		 }

        /// <summary> 
        /// Construtor 
		/// </summary> 
		public TimeGroups (decimal pTg_id, string pTg_desc, string pTg_status, DateTime pTg_regdate,string pTg_reguser)
        {
            // Delegates to Build, so the properties and Row are set exactly as when Build is
            // called directly.
            Build(pTg_id, pTg_desc, pTg_status, pTg_regdate, pTg_reguser);
        }

        /// <summary> 
        /// Construtor 
		/// </summary> 
		public TimeGroups (decimal pTg_id,string pTg_desc)
        {
            // Only id and description are set; status, date and user keep their defaults, and Row
            // receives just these two values.
            TG_ID = pTg_id;
            TG_DESC = pTg_desc;
            BuildRow(Row, new object[] { pTg_id, pTg_desc});
        }

        /// <summary> 
        /// Construtor 
		/// </summary> 
		public TimeGroups ()
        {
        }
        #endregion

        #region Métodos
        /// <summary>
        ///   Monta uma lista dos grupos de tempo ativos.
        /// </summary> 
		/// <returns>Retorna uma lista de objetos.</returns>
		public static IObject[] List()
		{
			// Only groups with status 'A' are returned, sorted by description; the query goes to
			// the base List as a one-element array together with this type.
			return List(typeof(TimeGroups),new object[] 
			{
				"SELECT TG_ID,TG_DESC " +
				"FROM TIMEGROUPS " +
                "WHERE TG_STATUS = 'A' " +
				"ORDER BY TG_DESC"
			});
		}
		/// <summary>
		///   Popula os dados do Objeto.
		/// </summary>
        public void Build(decimal pTg_id, string pTg_desc, string pTg_status, DateTime pTg_regdate, string pTg_reguser)
		{
			// Properties are set first and then the same five values go to BuildRow, in the column
			// order that QUERYSELECTTIMEGROUPS selects, so the object and Row agree.
			TG_ID = pTg_id;
			TG_DESC = pTg_desc;
			TG_STATUS = pTg_status;
            TG_REGDATE = pTg_regdate;
			TG_REGUSER = pTg_reguser;
            BuildRow(Row, new object[] { pTg_id, pTg_desc, pTg_status, pTg_regdate, pTg_reguser });
            
		}
		/// <summary> 
        ///   Adiciona a entidade grupos de tempo
		/// </summary>
        public void Add()
		{
			try
			{
				// The new id is assigned before the insert and stays on the object, so the caller
				// can read TG_ID after Add; if the insert then fails, TG_ID still holds the value
				// NextValue returned.
				TG_ID = DataBase.Max.NextValue("TIMEGROUPS", "TG_ID");

				InsertCommand lInsert = new InsertCommand("TIMEGROUPS");
				lInsert.Fields.Add("TG_ID", TG_ID, ItemType.Decimal);
				lInsert.Fields.Add("TG_DESC", TG_DESC);
				lInsert.Fields.Add("TG_STATUS", TG_STATUS);
				lInsert.Fields.Add("TG_REGDATE", TG_REGDATE, ItemType.Date);
				lInsert.Fields.Add("TG_REGUSER", TG_REGUSER);

				// Runs on a database from CreateDatabase, not inside a Transaction as
				// AddTimeLimits does.
				lInsert.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception e)
			{
				 // Every failure reaches the caller as a CYREVIAException, with the original error
				 // kept as its inner exception.
				 throw new CYREVIAException("Erro ao inserir", e);
			}
		}

		/// <summary>
		///   Atualiza a entidade grupos de tempo
		/// </summary>
        public void Update()
		{
			try
			{
				// Writes description, status and date only; TG_REGUSER keeps its stored value, and
				// TG_ID serves only as the key in the condition.
				UpdateCommand lUpdate = new UpdateCommand("TIMEGROUPS");
				lUpdate.Fields.Add("TG_DESC", TG_DESC);
				lUpdate.Fields.Add("TG_STATUS", TG_STATUS);
				lUpdate.Fields.Add("TG_REGDATE", TG_REGDATE, ItemType.Date);
				lUpdate.Condition = "WHERE TG_ID = <<TG_ID";
				lUpdate.Conditions.Add("TG_ID", TG_ID, ItemType.Decimal);
				lUpdate.Execute(DataBase.Instance.CreateDatabase());
			}
			catch (Exception e)
			{
				throw new CYREVIAException("Erro ao atualizar", e);
			}
		}
		/// <summary>
        ///   Limite de Tempo X Grupo de Tempo
		/// </summary>
		/// <param name="pColl">Cross Reference</param>
		public void AddTimeLimits(CrossReferenceCollection pColl)
		{
			// Every delete and insert below shares this transaction, so the collection is applied
			// as a whole or rolled back on any failure.
			Framework.DataBase.Transaction lTransaction = new Framework.DataBase.Transaction(DataBase.Instance.CreateDatabase());
			try
			{
				// Counts inserted links; while it is zero, the next kept entry first clears the
				// group's existing links, so the collection replaces them instead of adding to
				// them.
				int lCont = 0;
				decimal lTL_ID,lTG_ID;
				DateTime lTGTL_REGDATE;
				string lTGTL_REGUSER;
				bool lDelete;
                foreach (CrossReference CrossReference in pColl)
                {
                    lTL_ID = CrossReference.ID;
                    // The group id comes from each entry's MASTERID, not from this object's TG_ID.
                    lTG_ID = CrossReference.MASTERID;
                    lTGTL_REGDATE = CrossReference.REGDATE;
                    lTGTL_REGUSER = CrossReference.REGUSER;
                    lDelete = CrossReference.DELETE;
						
                    // Example: for group 2, the entries (TL 3, kept) and (TL 5, kept) delete all
                    // links of group 2, then insert 2-3 and 2-5.
                    if (!lDelete)
                    {
                        if (lCont == 0)
                        {
                            Framework.DataBase.SqlQuery lSQL = new Framework.DataBase.SqlQuery(lTransaction, DELETEQUERYTIMEGROUPSXTIMELIMITS);

                            IDataParameter lParameter = lSQL.DataBase.CreateParameter();

                            lParameter.DbType = DbType.Decimal;
                            lParameter.ParameterName = "TG_ID";
                            lParameter.Value = lTG_ID;

                            lSQL.Parameters.Add(lParameter);
                            lSQL.ParseQuery();

                            lSQL.ExecuteNonQuery();
                        }

                        InsertCommand lInsert = new InsertCommand("TIMEGROUPSXTIMELIMITS");

                        lInsert.Fields.Add("TG_ID", lTG_ID, ItemType.Decimal);
                        lInsert.Fields.Add("TL_ID", lTL_ID, ItemType.Decimal);
                        lInsert.Fields.Add("TGTL_REGDATE", lTGTL_REGDATE, ItemType.Date);
                        lInsert.Fields.Add("TGTL_REGUSER", lTGTL_REGUSER);
                        lInsert.Fields.Add("TGTL_STATUS", "A");
                        lInsert.Execute(lTransaction);
                        lCont++;
                    }
                    else
                    {
                        // A flagged entry clears every link of its group, not only its own TL_ID,
                        // so the result depends on where it sits in the collection: placed after
                        // inserts, it removes those rows too.
                        Framework.DataBase.SqlQuery lSQL = new Framework.DataBase.SqlQuery(lTransaction, DELETEQUERYTIMEGROUPSXTIMELIMITS);

                        IDataParameter lParameter = lSQL.DataBase.CreateParameter();

                        lParameter.DbType = DbType.Decimal;
                        lParameter.ParameterName = "TG_ID";
                        lParameter.Value = lTG_ID;

                        lSQL.Parameters.Add(lParameter);
                        lSQL.ParseQuery();

                        lSQL.ExecuteNonQuery();
                    }
                }

				// Reached only after every entry is handled; an empty collection commits without
				// running any statement.
				lTransaction.Commit();
			}
			catch (Exception e)
			{
				// Rolls back before rethrowing, so no partial set of links remains.
				lTransaction.Rollback();
				throw e;
			}	
		}

		/// <summary>
		///   Retorna o Limite de Tempo
		/// </summary>
		/// <returns></returns>
		public IObject[] GetTimeLimits()
		{
			// Lists all active time limits sorted by description, whatever group this is; the
			// SELECT and its WHERE clause go to List as two separate array elements.
			return List(typeof(CrossReferenceList),	new object[] 
			{
				"SELECT TL_ID " + 
				", TL_DESC " +
				"FROM TIMELIMITS ",
				" WHERE TL_STATUS = 'A' ORDER BY TL_DESC"
			});
		}

		/// <summary>
		///   Retorna os Limites de Tempo Vinculado
		/// </summary>
		/// <param name="pTG_ID">ID Grupo Tempo</param>
		/// <returns></returns>
		public IObject[] GetBoundTimeLimits(decimal pTG_ID)
		{
			// The pTG_ID argument, not this object's TG_ID, picks the group; it is concatenated
			// into the join condition, and only linked limits are returned.
			return List(typeof(CrossReferenceList), new object[] 
			{
				"SELECT TIMEGROUPSXTIMELIMITS.TL_ID" +
				",TL_DESC  " +
				"FROM TIMEGROUPSXTIMELIMITS " +
				"JOIN TIMELIMITS ON " +
				" TIMEGROUPSXTIMELIMITS.TL_ID = TIMELIMITS.TL_ID " +
				"AND TG_ID = " + pTG_ID +
				" ORDER BY TL_DESC"
			});
		}
        #endregion
        #region Campos

        /// <summary>
        /// Primary key, set by Add from Max.NextValue and used by Update as its condition.
        /// </summary>
        [
        HiddenDataGrid,
        Hidden(true, false, true),
		PropertyDetails("Id", VarType.Decimal, -1),
		PrimaryKey
        ]
        public decimal TG_ID
		{
            get { return _TG_ID; }
            set { _TG_ID = value; }
        }

		[ 
		Required,
		PropertyDetails("Descrição", VarType.String, 50)
		]
		public string TG_DESC
		{
			get { return _TG_DESC; }
			set { _TG_DESC = value; }
		}
        /// <summary>
        /// Status is picked from BaseStatusCollection by CODE; List() filters on 'A', and
        /// AddTimeLimits writes 'A' on each link it inserts.
        /// </summary>
        [
		Required,
		PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")
		]
		public string TG_STATUS
		{
			get { return _TG_STATUS; }
			set { _TG_STATUS = value; }
		}
		/// <summary>
		/// The attributes name REGDATE and REGUSER as defaults, but nothing in this class sets
		/// these two fields, so callers supply them through Build or the setters.
		/// </summary>
		[ 
		DefaultValue("REGDATE"),
		Required,		
		PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date),
		Hidden(false, true, true)
		]
        public DateTime TG_REGDATE
		{
			get { return _TG_REGDATE; }
			set { _TG_REGDATE = value; }
		}
		[ 
		Required,
		PropertyDetails("Usuário Registro", VarType.String, 20 ),
		DefaultValue("REGUSER"),
		Hidden(false, true, true)
		]
		public string TG_REGUSER
		{
			get { return _TG_REGUSER; }
			set { _TG_REGUSER = value; }
		}
		#endregion
    }
}
