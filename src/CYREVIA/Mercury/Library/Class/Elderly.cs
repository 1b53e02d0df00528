using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Base;


namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Elderly is the record of a user registered under the user type whose UT_TYPE is 3, held in
	/// ELDERLIES and joined to USERS. Each registration has its own EY_ID, so one user can hold
	/// several, one per local agenda.
	/// </summary>
	public sealed class Elderly : User
	{
		
		private const string SELECT_USERSXUSERTYPES		= @"SELECT USRUT_SEQNBR FROM USERSXUSERTYPES WHERE USR_ID = >>USR_ID AND UT_ID = >>UT_ID";

		/// <summary>
		/// Counts active registrations of the same user on the same local agenda, leaving out the
		/// row being edited through EY_ID != &gt;&gt;EY_ID. When checking a new record, pass an
		/// EY_ID that no row has, such as 0.
		/// </summary>
		private const string SELECT_COUNT_ELDERLIES		= @"SELECT COUNT(1) FROM ELDERLIES WHERE USR_ID = >>USR_ID AND LA_ID = >>LA_ID AND EY_STATUS = >>EY_STATUS AND EY_ID != >>EY_ID";		

		private const string SELECT_COUNT_ELDERLIES_2	= @"SELECT COUNT(1) FROM ELDERLIES WHERE EY_ID = >>EY_ID AND UT_ID = >>UT_ID";



        /// <summary>
        /// The filters on user type and status sit in the ON clause of a LEFT JOIN, so they limit
        /// only the joined ELDERLIES columns and do not drop USERS rows. Only the WHERE on E.EY_ID
        /// removes users with no matching registration.
        /// </summary>
        private const string QUERYCONSTRUCTOR = @"SELECT U.USR_ID, U.USR_NAME, U.USR_GENDER, U.USR_BIRTHDATE, U.USR_NAMEMOTHER, 
								U.USR_COMMENT,U.USR_PERSONALGAIN, U.USR_FAMILYGAIN, U.USR_STATUS, U.CS_ID, U.NAT_ID, E.EY_DATE, 
								E.EY_REGISTRATIONDATE,E.PRV_ID, E.EY_ID,E.EY_REGUSER, E.EY_REGISTRATIONNBR, E.LA_ID FROM USERS U LEFT JOIN ELDERLIES E 
							ON U.USR_ID = E.USR_ID AND E.UT_ID IN (SELECT UT_ID FROM USERTYPES WHERE UT_TYPE = 3 ) AND U.USR_STATUS = 'A' AND E.EY_STATUS = 'A' WHERE E.EY_ID = >>EY_ID";
		
		
		private DateTime _EY_DATE;
		private DateTime _EY_REGISTRATIONDATE;
		private decimal _PRV_ID;
		private decimal _EY_ID;
		public decimal UT_ID;
		private string _EY_REGISTRATIONNBR;
		private decimal _LA_ID;

		

		#region "Construtors"

		/// <summary>
		/// Create a new instance of the Class Elderly loading it from the database
		/// </summary>
		/// <param name="pEY_ID"></param>
        public Elderly(decimal pEY_ID)
        {
            SelectCommand lSC = new SelectCommand(QUERYCONSTRUCTOR);
            lSC.Fields.Add("EY_ID", pEY_ID);

            // The row is read whole from this query, and BuildCollection below replaces this.Row
            // with a row built from its own parameters.
            this.Row = lSC.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

            // USR_NAME, USR_GENDER, USR_STATUS and EY_REGUSER are converted with ToString, so
            // DBNull becomes an empty string here. EY_DATE and USR_BIRTHDATE are passed as they
            // are, so BuildCollection maps DBNull to MinValue.
            this.BuildCollection(Convert.ToDecimal(this.Row["USR_ID"]), this.Row["USR_NAME"].ToString(),
                                 this.Row["USR_GENDER"].ToString(), this.Row["USR_BIRTHDATE"],
                                 this.Row["USR_NAMEMOTHER"], this.Row["USR_COMMENT"],
                                 this.Row["USR_PERSONALGAIN"], this.Row["USR_FAMILYGAIN"],
                                 this.Row["USR_STATUS"].ToString(), this.Row["CS_ID"],
                                 this.Row["NAT_ID"], this.Row["EY_DATE"],
                                 this.Row["EY_REGISTRATIONDATE"], this.Row["PRV_ID"],
                                 Convert.ToDecimal(this.Row["EY_ID"]), this.Row["EY_REGUSER"].ToString(),
                                 this.Row["EY_REGISTRATIONNBR"], this.Row["LA_ID"]);

		}

        public Elderly()
        {
            
        }

        /// <summary>
        /// Create a new instance of the Class Elderly passing the parameter to this.BuildCollection
        /// </summary>
        /// <param name="pUSR_ID"></param>
        /// <param name="pUSR_NAME"></param>
        /// <param name="pUSR_GENDER"></param>
        /// <param name="pUSR_BIRTHDATE"></param>
        /// <param name="pUSR_NAMEMOTHER"></param>
        /// <param name="pUSR_COMMENT"></param>
        /// <param name="pUSR_PERSONALGAIN"></param>
        /// <param name="pUSR_FAMILYGAIN"></param>
        /// <param name="pUSR_STATUS"></param>
        /// <param name="pCS_ID"></param>
        /// <param name="pNAT_ID"></param>
        /// <param name="pEY_DATE"></param>
        /// <param name="pEY_REGISTRATIONDATE"></param>
        /// <param name="pPRV_ID"></param>
        /// <param name="pEY_ID"></param>
        /// <param name="pEY_REGUSER"></param>
        /// <param name="pEY_REGISTRATIONNBR"></param>
        /// <param name="pLA_ID"></param>
		public Elderly(decimal pUSR_ID, string pUSR_NAME, object pUSR_GENDER,
		               object pUSR_BIRTHDATE, object pUSR_NAMEMOTHER, object pUSR_COMMENT,
		               object pUSR_PERSONALGAIN, object pUSR_FAMILYGAIN, string pUSR_STATUS,
		               object pCS_ID, object pNAT_ID, object pEY_DATE, object pEY_REGISTRATIONDATE,
		               object pPRV_ID, object pEY_ID, object pEY_REGUSER,
		               object pEY_REGISTRATIONNBR, object pLA_ID)
		{
			this.BuildCollection(pUSR_ID, pUSR_NAME, pUSR_GENDER, pUSR_BIRTHDATE, pUSR_NAMEMOTHER, pUSR_COMMENT,
								 pUSR_PERSONALGAIN, pUSR_FAMILYGAIN, pUSR_STATUS, pCS_ID, pNAT_ID, pEY_DATE,
								 pEY_REGISTRATIONDATE, pPRV_ID, pEY_ID, pEY_REGUSER, pEY_REGISTRATIONNBR, pLA_ID);
		}
		#endregion
		
		#region "Get/Set"
		/// <summary>
		/// Proeprty that sets and gets the date of registration in the elderly club
		/// </summary>

		public DateTime EY_DATE
		{
			get { return _EY_DATE; }
			set { _EY_DATE = value; }
		}

		/// <summary>
		/// Proeprty that sets and gets the local agenda id
		/// </summary>
		public decimal LA_ID
		{
			get { return _LA_ID; }
			set { _LA_ID = value; }
		}


		/// <summary>
		/// Proeprty that sets and gets the reg date
		/// </summary>
		public DateTime EY_REGISTRATIONDATE
		{
			get { return _EY_REGISTRATIONDATE; }
			set { _EY_REGISTRATIONDATE = value; }
		}


		/// <summary>
		/// Proeprty that sets and gets the Elderly ID
		/// </summary>
		public decimal EY_ID
		{
			get { return _EY_ID; }
			set { _EY_ID = value; }
		}
		
		/// <summary>
		/// Proeprty that sets and gets the PRV ID
		/// </summary>
		public decimal PRV_ID
		{
			get { return _PRV_ID; }
			set { _PRV_ID = value; }
		}

		/// <summary>
		/// Proeprty that sets and gets the reg number
		/// </summary>
		public string EY_REGISTRATIONNBR
		{
			get { return _EY_REGISTRATIONNBR; }
			set { _EY_REGISTRATIONNBR = value; }
		}
		#endregion

		#region "Methods"

		/// <summary>
		/// Testa se o usuario pertence ao tipo de usuario Idosos
		/// </summary>
		/// <param name="pEY_ID"></param>
		/// <returns></returns>
		public Boolean ExistsUser(decimal pEY_ID)
		{
			SelectCommand lSC = new SelectCommand(SELECT_COUNT_ELDERLIES_2);
			// The user type is fixed at 3 here, so this finds only rows stored with UT_ID 3 and
			// not every type whose UT_TYPE is 3.
			lSC.Fields.Add("UT_ID", 3);
			lSC.Fields.Add("EY_ID",pEY_ID);
			// The count goes through a decimal and then a string, so any nonzero count gives true.
			return Convert.ToDecimal(lSC.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase())).ToString() != "0";
		}

		/// <summary>
		/// This method is resposible to update an information on the Elderly table to the database
		/// </summary>
		public void Update()
		{
			// An explicit REGDATE wins. DateTime.MinValue is read as "not set" and replaced with
			// the current time.
			DateTime lREGDATE = DateTime.Now;
			if (REGDATE != DateTime.MinValue)
			{
				lREGDATE = REGDATE;
			}

			Transaction lTransaction = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			try
			{
                UpdateCommand lUC = new UpdateCommand("ELDERLIES");
                // An empty registration number is written as NULL rather than as an empty string.
                lUC.Fields.Add("EY_REGISTRATIONNBR", string.IsNullOrEmpty(EY_REGISTRATIONNBR) ? null : EY_REGISTRATIONNBR);
                // An unset EY_DATE is stamped with now on update, but an unset EY_REGISTRATIONDATE
                // is cleared to NULL.
                lUC.Fields.Add("EY_DATE", EY_DATE == DateTime.MinValue ? DateTime.Now : EY_DATE);
                lUC.Fields.Add("EY_REGISTRATIONDATE", EY_REGISTRATIONDATE == DateTime.MinValue ? null : (object)EY_REGISTRATIONDATE);
                lUC.Fields.Add("EY_REGUSER", USR_REGUSER);
                lUC.Fields.Add("EY_REGDATE", lREGDATE);

                // A zero LA_ID or PRV_ID means "leave the stored value unchanged", so an update
                // can never set either one back to zero or NULL.
                if (LA_ID != 0)
                {
                    lUC.Fields.Add("LA_ID", LA_ID);
                }

                    
                if (PRV_ID != 0)
                {
                    lUC.Fields.Add("PRV_ID", PRV_ID);
                }
 


				lUC.Condition = "WHERE EY_ID = <<EY_ID";
				lUC.Conditions.Add("EY_ID", EY_ID);
				lUC.Execute(lTransaction);
				
				lTransaction.Commit();
			}
			catch (System.Exception e)
			{
				lTransaction.Rollback();
				throw new System.Exception("Erro ao atualizar um Idoso", e);
			}
		}


		/// <summary>
		/// This method is resposible to write an information of the elderly object on the Elderly
		/// table to the database
		/// </summary>
        public void Add()
        {
            // Passing null makes the overload below open and commit its own transaction.
            Add(null);
        }

		/// <summary>
		/// This method is resposible to delete an elderly to the database
		/// </summary>
		/// <param name="pREGUSER"></param>
		public void Delete(string pREGUSER)
		{
			// This is a soft delete. The row stays in place with status "I", so the active-only
			// queries and duplicate checks stop seeing it.
			UpdateCommand lUC = new UpdateCommand("ELDERLIES");
			lUC.Fields.Add("EY_STATUS", "I");
			lUC.Fields.Add("EY_REGDATE", DateTime.Now);
			lUC.Fields.Add("EY_REGUSER", pREGUSER);
			
			lUC.Condition = "WHERE EY_ID = <<EY_ID";
			lUC.Conditions.Add("EY_ID", EY_ID);
			// This runs outside a transaction, straight against a new database object.
			lUC.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
		}

		/// <summary>
		/// This method verifies if exists an elderly in the same user and same local agenda.
		/// </summary>
		/// <param name="pUSR_ID">User id</param>
		/// <param name="pLA_ID">Local agenda id</param>
        /// <param name="pEY_ID">EY_ID</param>
		/// <returns></returns>
        public static bool haveLocalAgendaToUser(decimal pUSR_ID, decimal pLA_ID, decimal pEY_ID)
        {
            // The duplicate check runs before a save. It returns true when another active row
            // links this user to the same agenda. For an existing record, pass its own EY_ID so
            // the record does not count itself.
            SelectCommand lSC = new SelectCommand(SELECT_COUNT_ELDERLIES);
            lSC.Fields.Add("USR_ID", pUSR_ID);
            lSC.Fields.Add("LA_ID", pLA_ID);
            // The status is passed as a char here, while Update and Delete write it as a string.
            lSC.Fields.Add("EY_STATUS", 'A');
            lSC.Fields.Add("EY_ID", pEY_ID);

            decimal lCount = Convert.ToDecimal(lSC.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));

            return lCount > 0;
            

        }

		/// <summary>
		/// This method is resposible to write an information of the elderly object on the Elderly
		/// table to the database passing the transaction
		/// </summary>
        public void Add(Transaction pTransaction)
        {
            // This overload takes part in the caller's transaction when one is given. lErro is
            // true exactly when the transaction was passed in, and then the caller owns the
            // commit.
            DateTime lREGDATE = DateTime.Now;
            if (REGDATE != DateTime.MinValue)
            {
                lREGDATE = REGDATE;
            }

            bool lErro = true;
            if (pTransaction == null)
            {
                pTransaction = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                lErro = false;
            }

            // NEXT VALUE
            EY_ID = CYREVIA.Mercury.Library.DataBase.SequenceControl.NextValue("EY_ID");

            
            try
            {
                //READ USERSXUSERTYPES
                decimal lUSRUT_SEQNBR;
                // USRUT_SEQNBR links the new row to the user's assignment to this user type. UT_ID
                // has to be set by the caller beforehand, because nothing else in this class
                // assigns it.
                SelectCommand lSC = new SelectCommand(SELECT_USERSXUSERTYPES);
                lSC.Fields.Add("USR_ID", USR_ID);
                lSC.Fields.Add("UT_ID", UT_ID);
                // This read joins the same transaction, so it sees any link row the caller
                // inserted earlier in it.
                lUSRUT_SEQNBR = Convert.ToDecimal(lSC.ReturnScalar(pTransaction));
                 
          
                InsertCommand lIC = new InsertCommand("ELDERLIES");
                lIC.Fields.Add("EY_ID", EY_ID);
                lIC.Fields.Add("USR_ID", USR_ID);
                lIC.Fields.Add("UT_ID", UT_ID);

                // A zero PRV_ID is left out of the insert and so gets the column's default. LA_ID,
                // by contrast, is always written, even when it is zero.
                if (PRV_ID != 0)
                {
                    lIC.Fields.Add("PRV_ID", PRV_ID);
                }

                lIC.Fields.Add("USRUT_SEQNBR", lUSRUT_SEQNBR);
                lIC.Fields.Add("EY_REGISTRATIONNBR", EY_REGISTRATIONNBR);
                lIC.Fields.Add("EY_STATUS", "A");
                // Unlike Update, the insert stamps EY_REGDATE with the current time and ignores
                // REGDATE.
                lIC.Fields.Add("EY_REGDATE", DateTime.Now);
                lIC.Fields.Add("EY_REGUSER", USR_REGUSER);
                // An unset date (DateTime.MinValue) goes in as NULL.
                lIC.Fields.Add("EY_DATE", EY_DATE == DateTime.MinValue ? null : (object)EY_DATE);
                lIC.Fields.Add("EY_REGISTRATIONDATE", EY_REGISTRATIONDATE == DateTime.MinValue ? null : (object)EY_REGISTRATIONDATE);
                lIC.Fields.Add("LA_ID", LA_ID);
                lIC.Execute(pTransaction);
                
                if (!lErro)
                {
                    pTransaction.Commit();
                }
            }
            catch (System.Exception e)
            {
                // On failure the rollback runs even on a transaction the caller passed in, so the
                // caller's earlier work in that transaction is undone too.
                pTransaction.Rollback();
                throw new System.Exception("Erro ao inserir um Idoso", e );
            }
        }

		/// <summary>
		/// This method fills all the attributes of the object
		/// </summary>
		/// <param name="pUSR_ID"></param>
		/// <param name="pUSR_NAME"></param>
		/// <param name="pUSR_GENDER"></param>
		/// <param name="pUSR_BIRTHDATE"></param>
		/// <param name="pUSR_NAMEMOTHER"></param>
		/// <param name="pUSR_COMMENT"></param>
		/// <param name="pUSR_PERSONALGAIN"></param>
		/// <param name="pUSR_FAMILYGAIN"></param>
		/// <param name="pUSR_STATUS"></param>
		/// <param name="pCS_ID"></param>
		/// <param name="pNAT_ID"></param>
		/// <param name="pEY_DATE"></param>
		/// <param name="pEY_REGISTRATIONDATE"></param>
		/// <param name="pPRV_ID"></param>
		/// <param name="pEY_ID"></param>
		/// <param name="pEY_REGUSER"></param>
		/// <param name="pEY_REGISTRATIONNBR"></param>
        public void BuildCollection(decimal pUSR_ID, string pUSR_NAME, object pUSR_GENDER, object pUSR_BIRTHDATE, object pUSR_NAMEMOTHER, object pUSR_COMMENT, object pUSR_PERSONALGAIN, object pUSR_FAMILYGAIN, string pUSR_STATUS, object pCS_ID, object pNAT_ID, object pEY_DATE, object pEY_REGISTRATIONDATE, object pPRV_ID, object pEY_ID, object pEY_REGUSER, object pEY_REGISTRATIONNBR, object pLA_ID)
		{
			try
			{
				this.USR_ID						= pUSR_ID;		
				this.USR_NAME					= pUSR_NAME;		
				// Each DBNull is replaced with a neutral value: an empty string, DateTime.MinValue
				// or 0. Zero and MinValue then carry the "not set" meaning that Add and Update
				// test for. The direct casts throw if a column arrives as a different CLR type.
				this.USR_GENDER					= (pUSR_GENDER == DBNull.Value?"":(string)pUSR_GENDER);
				this.USR_BIRTHDATE				= (pUSR_BIRTHDATE == DBNull.Value?DateTime.MinValue:(DateTime)pUSR_BIRTHDATE);
				this.USR_NAMEMOTHER				= (pUSR_NAMEMOTHER == DBNull.Value?"":(string)pUSR_NAMEMOTHER);
				this.USR_COMMENT				= (pUSR_COMMENT == DBNull.Value?"":(string)pUSR_COMMENT);
				this.USR_PERSONALGAIN			= (pUSR_PERSONALGAIN == DBNull.Value?0:(decimal)pUSR_PERSONALGAIN);
				this.USR_FAMILYGAIN				= (pUSR_FAMILYGAIN == DBNull.Value?0:(decimal)pUSR_FAMILYGAIN);
				// The first character of the status string is cast to UserStatusType.
				this.USR_STATUS					= (UserStatusType)Convert.ToChar(pUSR_STATUS);		
				this.CS_ID						= (pCS_ID == DBNull.Value?0:(decimal)pCS_ID);
				this.NAT_ID						= (pNAT_ID == DBNull.Value?0:(decimal)pNAT_ID);
				this.EY_DATE					= (pEY_DATE == DBNull.Value?DateTime.MinValue:(DateTime)pEY_DATE);
				this.EY_REGISTRATIONDATE		= (pEY_REGISTRATIONDATE == DBNull.Value?DateTime.MinValue:(DateTime)pEY_REGISTRATIONDATE);
				this.PRV_ID						= (pPRV_ID == DBNull.Value?0:(decimal)pPRV_ID);
				this.EY_ID						= (pEY_ID == DBNull.Value?0:(decimal)pEY_ID);
				this.USR_REGUSER				= (pEY_REGUSER == DBNull.Value?"":(string)pEY_REGUSER);
				this.EY_REGISTRATIONNBR			= (pEY_REGISTRATIONNBR == DBNull.Value?"":(string)pEY_REGISTRATIONNBR);
                // LA_ID goes through Convert instead of a cast, so it accepts any numeric column
                // type.
                this.LA_ID = (pLA_ID == DBNull.Value ? 0 : Convert.ToDecimal(pLA_ID));

						
				DataRow lRow;
				DataTable lDT = new DataTable(); 
				// The DataTable columns are built from this method's own parameters by reflection.
				// The ItemArray below has to keep the same order and count as the signature.
				// Renaming or reordering a parameter silently changes Row.
				System.Reflection.MethodInfo lm = this.GetType().GetMethod("BuildCollection");
				System.Reflection.ParameterInfo[] lPIA = lm.GetParameters();
				foreach(System.Reflection.ParameterInfo lPI in lPIA)
				   lDT.Columns.Add(lPI.Name , lPI.ParameterType);
				
				lRow = lDT.NewRow();
				lRow.ItemArray = new object[] { pUSR_ID, pUSR_NAME, pUSR_GENDER, pUSR_BIRTHDATE, pUSR_NAMEMOTHER, pUSR_COMMENT, pUSR_PERSONALGAIN, pUSR_FAMILYGAIN, pUSR_STATUS ,pCS_ID, pNAT_ID, pEY_DATE, pEY_REGISTRATIONDATE, pPRV_ID, pEY_ID, pEY_REGUSER, pEY_REGISTRATIONNBR, pLA_ID  };
				this.Row = lRow;
			}
			catch(System.Exception e)
			{
				throw new System.Exception("Erro ao construir um Eldery", e);
			}
		}

		/// <summary>
		/// Returns an array of Elderly using the user id
		/// </summary>
		/// <param name="pUSR_ID"></param>
		/// <returns></returns>
		public static IObject[] List(decimal pUSR_ID)
		{
			try
			{
				// The parts are passed as separate strings to Base.Object.List, which builds the
				// objects. Each resulting row has to match the BuildCollection parameter order.
				return CYREVIA.Mercury.Library.Base.Object.List(typeof(Elderly), "SELECT ",
																 			"U.USR_ID, ",
																 			"U.USR_NAME, ",
																 			"U.USR_GENDER, ",
																 			"U.USR_BIRTHDATE, ",
																 			"U.USR_NAMEMOTHER, ",
																 			"U.USR_COMMENT, ",
																 			"U.USR_PERSONALGAIN, ",
																 			"U.USR_FAMILYGAIN, ",
																 			"U.USR_STATUS, ",
																 			"U.CS_ID, ",
																 			"U.NAT_ID, ",
																 			"E.EY_DATE, ",
																 			"E.EY_REGISTRATIONDATE, ",
																 			"E.PRV_ID, ",
																 			"E.EY_ID, ",
																 			"E.EY_REGUSER, ",
																 			"E.EY_REGISTRATIONNBR," ,																			
																			"E.LA_ID " ,
																			"FROM USERS U " ,													
																 			"LEFT JOIN ELDERLIES E " ,
																 			"ON U.USR_ID = E.USR_ID " ,
																 			"AND E.UT_ID IN (SELECT UT_ID FROM USERTYPES WHERE UT_TYPE = 3 ) " ,
																 			"AND U.USR_STATUS = 'A' " ,
                                                        "AND E.EY_STATUS = 'A' ",
                                                        "WHERE U.USR_ID = " + pUSR_ID, " AND EY_STATUS = 'A'");
			}
			catch(System.Exception e)
			{
				throw new System.Exception("Erro ao retornar a lista de idosos de um usuário", e);
			}
		}
		#endregion
	}
}
