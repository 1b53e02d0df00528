/*
 * Maps one row of the HANDICAPPED table onto an object that extends User, and writes it back. The
 * constructor that takes an id loads the active row, copies its columns into fields, then loads
 * the owning user and hands that user's data to Build. The Add overloads take a new HC_ID from a
 * sequence, look up the user/user-type link number and insert an active row; one overload owns its
 * transaction, the other works inside the caller's. Update rewrites the editable columns and can
 * deactivate the attendant links in the same transaction, and Delete only marks the row inactive.
 * The static helpers count duplicate active records and list a user's active records, and
 * handicappedAttendantCollection reads the active attendants of the current HC_ID.
 */
using System;
using System.Data;


namespace CYREVIA.Mercury.Library.Class
{
	[System.Serializable()]
	public sealed class Handicapped : User
	{
		#region Private Constants
		/// <summary>
		/// Counts active records of the same user and type while leaving out the given HC_ID, so a
		/// record being edited does not count itself. Passing an HC_ID that no row has makes every
		/// active match count.
		/// </summary>
		private const string SELECT_COUNT_HANDICAPPED = @"SELECT COUNT(1) FROM HANDICAPPED WHERE USR_ID = >>USR_ID AND HT_ID = >>HT_ID AND HC_STATUS = >>HC_STATUS AND HC_ID != >>HC_ID";
		/// <summary>
		/// Reads the sequence number of the link between the user and the user type; both Add
		/// overloads store it in USRUT_SEQNBR.
		/// </summary>
		private const string SELECT_USERSXUSERTYPES = @"SELECT USRUT_SEQNBR FROM USERSXUSERTYPES WHERE USR_ID = >>USR_ID AND UT_ID = >>UT_ID";
        /// <summary>
        /// Used only by the loading constructor; because it also filters on HC_STATUS, an inactive
        /// record cannot be loaded by id.
        /// </summary>
        private const string QUERYCONSTRUCTOR = @"SELECT HC_ID, 
                                                         USR_ID, 
                                                         UT_ID, 
                                                         USRUT_SEQNBR, 
                                                         HT_ID, 
                                                         APT_ID, 
                                                         HCE_ID,
					                                     PRV_ID, 
                                                         HC_ACCESSPOST, 
                                                         HC_ATTENDANT, 
                                                         HC_ATTENDANTRULEOVERRIDE,
                                                         HC_CONTROLNBR, 
                                                         HC_REGISTRATIONDATE, 
                                                         HC_SEALNBR, 
					                                     HC_DOCTORNAME, 
                                                         HC_DOCTORREG, 
                                                         HC_COMMENT 
					                                    FROM HANDICAPPED 
                                                   WHERE HC_ID = >>HC_ID 
                                                     AND HC_STATUS = >>HC_STATUS";
		
		#endregion

		#region Private Variables
		// Variáveis de HANDICAPPED
		private decimal _HC_ID;
		/// <summary>
		/// Decimal ids here use 0 for "absent": Add and Update write NULL for HCE_ID and PRV_ID
		/// when they are 0, and the loader leaves them at 0 when the column is NULL.
		/// </summary>
		private decimal _UT_ID;
		private decimal _HT_ID;
		private string _APT_ID;
		private decimal _HCE_ID;
		private decimal _PRV_ID;
		private string _HC_ACCESSPOST;
		private string _HC_CONTROLNBR;
		/// <summary>
		/// DateTime.MinValue stands for "no date"; it is set when the column cannot be converted
		/// and is written back as NULL.
		/// </summary>
		private DateTime _HC_REGISTRATIONDATE;
		private string _HC_DOCTORNAME;
		private string _HC_DOCTORREG;
		private string _HC_COMMENT;
		private string _HC_ATTENDANT;
		/// <summary>
		/// Null when the column is empty or not an integer; otherwise the parsed value.
		/// </summary>
		private int? _HC_ATTENDANTRULEOVERRIDE;
		private string _HC_SEALNBR;

		// Variáveis para Lista de Deficientes do Usuário
		private string _HT_NAME;
		private string _APT_DESC;

		#endregion

		#region Properties
		// Propriedades da tabela HANDICAPPED
		public decimal HC_ID
		{
			get { return _HC_ID; }
			set { _HC_ID = value; }
		}

		public decimal UT_ID
		{
			get { return _UT_ID; }
			set { _UT_ID = value; }
		}

		public decimal HT_ID
		{
			get { return _HT_ID; }
			set { _HT_ID = value; }
		}

		public string APT_ID
		{
			get { return _APT_ID; }
			set { _APT_ID = value; }
		}

		public decimal HCE_ID
		{
			get { return _HCE_ID; }
			set { _HCE_ID = value; }
		}

		public decimal PRV_ID
		{
			get { return _PRV_ID; }
			set { _PRV_ID = value; }
		}

		public string HC_ACCESSPOST
		{
			get { return _HC_ACCESSPOST; }
			set { _HC_ACCESSPOST = value; }
		}

		public string HC_CONTROLNBR
		{
			get { return _HC_CONTROLNBR; }
			set { _HC_CONTROLNBR = value; }
		}

		public DateTime HC_REGISTRATIONDATE
		{
			get { return _HC_REGISTRATIONDATE; }
			set { _HC_REGISTRATIONDATE = value; }
		}

		public string HC_DOCTORNAME
		{
			get { return _HC_DOCTORNAME; }
			set { _HC_DOCTORNAME = value; }
		}

		public string HC_DOCTORREG
		{
			get { return _HC_DOCTORREG; }
			set { _HC_DOCTORREG = value; }
		}

		public string HC_COMMENT
		{
			get { return _HC_COMMENT; }
			set { _HC_COMMENT = value; }
		}

		public string HC_ATTENDANT
		{
			get { return _HC_ATTENDANT; }
			set { _HC_ATTENDANT = value; }
		}

		public int? HC_ATTENDANTRULEOVERRIDE
		{
			get { return _HC_ATTENDANTRULEOVERRIDE; }
			set { _HC_ATTENDANTRULEOVERRIDE = value; }
		}

		public string HC_SEALNBR
		{
			get { return _HC_SEALNBR; }
			set { _HC_SEALNBR = value; }
		}

		// Propriedade para Lista de Deficientes do Usuário
		public string HT_NAME
		{
			get { return _HT_NAME; }
			set { _HT_NAME = value; }
		}

		public string APT_DESC
		{
			get { return _APT_DESC; }
			set { _APT_DESC = value; }
		}

		#endregion

		#region Properties - Return Datas
		/// <summary>
		/// Parameters are added only while the shared list is empty, so the HC_ID bound on the
		/// first read is the one reused by every later read on the same instance.
		/// </summary>
		public DataTable handicappedAttendantCollection
		{
		  get
		  {
			if (this.gProperties_List_Parameters.Count == 0)
				this.gProperties_List_Parameters.Add("HC_ID", HC_ID);

			// Joins DOCUMENTTYPES to give each attendant's document description, and returns only
			// attendant rows with status 'A', so links that Update(true) set to 'I' drop out.
			return Base.ReturnData.ReturnDataTable(@"
                                                    SELECT
                                                        HA.HCAT_NAME,
                                                        HA.HCAT_BIRTHDATE,
                                                        HA.HCAT_MOTHERNAME,
                                                        HA.DT_ID,
                                                        DT.DT_DESC,
                                                        HA.HCAT_DOCNBR,
                                                        HA.HCAT_OBS,
                                                        HA.USR_ID
                                                    FROM
                                                        HANDICAPPEDXATTENDANT HA
                                                            JOIN DOCUMENTTYPES DT
                                                                ON HA.DT_ID = DT.DT_ID
                                                    WHERE
                                                        HC_ID = >>HC_ID AND
                                                        HCAT_STATUS = 'A'
                                                    ", this.gProperties_List_Parameters);
		  }
		}
		#endregion

		#region Globals

		/// <summary>
		/// Kept on the instance and shared by every read of handicappedAttendantCollection.
		/// </summary>
		private Base.ReturnData.List_Data_Parameters gProperties_List_Parameters =
					new Library.Base.ReturnData.List_Data_Parameters();

		#endregion

		#region Cloneable Constructor
		/// <summary>
		/// Loads the active record with this id. Required columns come first, then optional ones,
		/// then the owning user's data is copied into the inherited User part.
		/// </summary>
		public Handicapped(decimal pHC_ID) 
		{
		    Framework.DataBase.SelectCommand lCommand = new Framework.DataBase.SelectCommand(QUERYCONSTRUCTOR);
			lCommand.Fields.Add("HC_ID", pHC_ID);
            lCommand.Fields.Add("HC_STATUS", 'A');
			
            this.Row = lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // Convert.ToDecimal throws on DBNull, so HC_ID, UT_ID and HT_ID must not be NULL in
            // the row.
            this.HC_ID = Convert.ToDecimal(this.Row["HC_ID"]);
            this.UT_ID = Convert.ToDecimal(this.Row["UT_ID"]);
            this.HT_ID = Convert.ToDecimal(this.Row["HT_ID"]);
            // HCE_ID and PRV_ID are optional; on NULL the field keeps its default 0, which Add and
            // Update turn back into NULL.
            if (this.Row["HCE_ID"] != DBNull.Value)
                this.HCE_ID = Convert.ToDecimal(this.Row["HCE_ID"]);
            // ToString on a DBNull gives an empty string, so NULL text columns become "" rather
            // than null.
            this.APT_ID = this.Row["APT_ID"].ToString();
            if (this.Row["PRV_ID"] != DBNull.Value)
                this.PRV_ID = Convert.ToDecimal(this.Row["PRV_ID"]);
            this.HC_CONTROLNBR = this.Row["HC_CONTROLNBR"].ToString();
            // Convert.ToDateTime throws on DBNull, so a NULL registration date lands in the catch
            // and becomes DateTime.MinValue.
            try
            {
                this.HC_REGISTRATIONDATE = Convert.ToDateTime(this.Row["HC_REGISTRATIONDATE"]);
            }
            catch
            {
                this.HC_REGISTRATIONDATE = DateTime.MinValue;
            }
            this.HC_SEALNBR = this.Row["HC_SEALNBR"].ToString();
            this.HC_DOCTORNAME = this.Row["HC_DOCTORNAME"].ToString();
            this.HC_DOCTORREG = this.Row["HC_DOCTORREG"].ToString();
            this.HC_COMMENT = this.Row["HC_COMMENT"].ToString();
            this.HC_ATTENDANT = this.Row["HC_ATTENDANT"].ToString();
            // The value goes through ToString first, so NULL becomes "" and Convert.ToInt32
            // throws; the catch maps that to null. For example "3" gives 3, and "" or "x" gives
            // null.
            try
            {
                this.HC_ATTENDANTRULEOVERRIDE = Convert.ToInt32(this.Row["HC_ATTENDANTRULEOVERRIDE"].ToString());
            }
            catch
            {
                this.HC_ATTENDANTRULEOVERRIDE = null;
            }

            // The owner is loaded separately by USR_ID, and its values feed Build. Null strings
            // are replaced with empty ones and null ids with DBNull.Value, and only the first
            // character of USR_STATUS's text form is passed.
            Class.User lUser = new Class.User(Convert.ToDecimal(this.Row["USR_ID"]));

            this.Build(
                    lUser.USR_ID,
                    lUser.USR_NAME == null ? string.Empty : lUser.USR_NAME,
                    lUser.USR_GENDER == null ? string.Empty : lUser.USR_GENDER,
                    lUser.USR_BIRTHDATE,
                    lUser.USR_NAMEMOTHER == null ? string.Empty : lUser.USR_NAMEMOTHER,
                    lUser.USR_COMMENT == null ? string.Empty : lUser.USR_COMMENT,
                    lUser.USR_PERSONALGAIN,
                    lUser.USR_FAMILYGAIN,
                    lUser.USR_STATUS.ToString()[0].ToString(),
                    lUser.USR_REGUSER == null ? string.Empty : lUser.USR_REGUSER,
                    lUser.CS_ID,
                    lUser.NAT_ID,
                    lUser.USR_USERDATE,
                    lUser.USR_USERCAD == null ? DBNull.Value : (object)lUser.USR_USERCAD,
                    lUser.FG_ID == null ? DBNull.Value : (object)lUser.FG_ID,
                    lUser.SC_ID == null ? DBNull.Value : (object)lUser.SC_ID
                );

            lUser = null;
		}
	
		#endregion

		#region Constructor
		/// <summary>
		/// Used by callers that set the properties themselves before calling Add.
		/// </summary>
		public Handicapped()
		{
		}
		/// <summary>
		/// Its parameters match, in order, the first three columns that List selects; the next
		/// overload adds the fourth, HC_ATTENDANT.
		/// </summary>
		public Handicapped(decimal pHc_id, string pHt_name, string pApt_desc)
		{
			HC_ID = pHc_id;
			HT_NAME = pHt_name;
			APT_DESC = pApt_desc;
		}

		public Handicapped(decimal pHc_id, string pHt_name, string pApt_desc, string pHc_attendant)
		{
			HC_ID = pHc_id;
			HT_NAME = pHt_name;
			APT_DESC = pApt_desc;
            HC_ATTENDANT = pHc_attendant;
		}
		#endregion

		#region Add, Update, Delete
		/// <summary>
		/// Inserts a new active record in its own transaction and commits it. On any failure it
		/// rolls back and rethrows the error wrapped with a fixed message.
		/// </summary>
		public void Add()
		{
			Framework.DataBase.Transaction lTransaction = new Framework.DataBase.Transaction(DataBase.Instance.CreateDatabase());

			// The id is taken before the try block, so even a failed insert leaves the new number
			// in HC_ID.
			this.HC_ID = DataBase.SequenceControl.NextValue("HC_ID");

			decimal lUsuarioXTipoSeqNumber = 0m;

			try
			{
				//Obter a sequencia do relacionamento entre Usuario e TipoUsuario
				Framework.DataBase.SelectCommand lSelectCommand = new Framework.DataBase.SelectCommand(SELECT_USERSXUSERTYPES);
				lSelectCommand.Fields.Add("USR_ID", this.USR_ID);
				lSelectCommand.Fields.Add("UT_ID", this.UT_ID);

				// The link lookup runs on the same transaction as the insert, and its result goes
				// into USRUT_SEQNBR.
				lUsuarioXTipoSeqNumber = Convert.ToDecimal(lSelectCommand.ReturnScalar(lTransaction));

				Framework.DataBase.InsertCommand lInsertCommand = new Framework.DataBase.InsertCommand("HANDICAPPED");

				lInsertCommand.Fields.Add("HC_ID", this.HC_ID);
				lInsertCommand.Fields.Add("USR_ID", this.USR_ID);
				lInsertCommand.Fields.Add("UT_ID", this.UT_ID);
				lInsertCommand.Fields.Add("USRUT_SEQNBR", lUsuarioXTipoSeqNumber); // retornado na consulta anterior
				lInsertCommand.Fields.Add("HT_ID", this.HT_ID);
				lInsertCommand.Fields.Add("APT_ID", this.APT_ID);
				// 0 means "none" for these ids, and an empty attendant or seal is stored as NULL.
				// A null string is passed on as null.
				lInsertCommand.Fields.Add("HCE_ID", this.HCE_ID == 0 ? null : (object)this.HCE_ID);
                lInsertCommand.Fields.Add("PRV_ID", this.PRV_ID == 0 ? null : (object)this.PRV_ID);
                lInsertCommand.Fields.Add("HC_ATTENDANT", this.HC_ATTENDANT == string.Empty ? null : this.HC_ATTENDANT);
                lInsertCommand.Fields.Add("HC_ATTENDANTRULEOVERRIDE", this.HC_ATTENDANTRULEOVERRIDE);
                lInsertCommand.Fields.Add("HC_SEALNBR", this.HC_SEALNBR == string.Empty ? null : this.HC_SEALNBR);
                lInsertCommand.Fields.Add("HC_CONTROLNBR", this.HC_CONTROLNBR);
                // DateTime.MinValue, the loader's "no date" value, becomes NULL again here.
                lInsertCommand.Fields.Add("HC_REGISTRATIONDATE", this.HC_REGISTRATIONDATE == DateTime.MinValue ? null : (object)this.HC_REGISTRATIONDATE);
                lInsertCommand.Fields.Add("HC_DOCTORNAME", this.HC_DOCTORNAME);
                lInsertCommand.Fields.Add("HC_DOCTORREG", this.HC_DOCTORREG);
                lInsertCommand.Fields.Add("HC_COMMENT", this.HC_COMMENT);
                // New rows always start active, stamped with the current local time and the
                // registering user inherited from User.
                lInsertCommand.Fields.Add("HC_STATUS", 'A');
                lInsertCommand.Fields.Add("HC_REGDATE", DateTime.Now);
				lInsertCommand.Fields.Add("HC_REGUSER", this.USR_REGUSER);
				
				lInsertCommand.Execute(lTransaction);

				lTransaction.Commit();
			}
			catch (Exception ex)
			{
				// Rolls back before wrapping, so nothing from this insert stays in the database.
				lTransaction.Rollback();

				throw new Exception("Erro ao inserir um Deficiente Físico", ex);
			}
		}

		/// <summary>
		/// Same insert as Add(), but it runs on the caller's transaction and does not commit; the
		/// caller must commit. On failure it rolls back the caller's transaction, undoing the
		/// caller's other work in it too, and then rethrows.
		/// </summary>
		public void Add(Framework.DataBase.Transaction lTransaction)
		{
			this.HC_ID = DataBase.SequenceControl.NextValue("HC_ID");

			decimal lUsuarioXTipoSeqNumber = 0m;

			try
			{
				//Obter a sequencia do relacionamento entre Usuario e TipoUsuario
				Framework.DataBase.SelectCommand lSelectCommand = new Framework.DataBase.SelectCommand(SELECT_USERSXUSERTYPES);
				lSelectCommand.Fields.Add("USR_ID", this.USR_ID);
				lSelectCommand.Fields.Add("UT_ID", this.UT_ID);

                lUsuarioXTipoSeqNumber = Convert.ToDecimal(lSelectCommand.ReturnScalar(lTransaction));

				Framework.DataBase.InsertCommand lInsertCommand = new Framework.DataBase.InsertCommand("HANDICAPPED");

				lInsertCommand.Fields.Add("HC_ID", this.HC_ID);
				lInsertCommand.Fields.Add("USR_ID", this.USR_ID);
				lInsertCommand.Fields.Add("UT_ID", this.UT_ID);
				lInsertCommand.Fields.Add("USRUT_SEQNBR", lUsuarioXTipoSeqNumber); // retornado na consulta anterior
				lInsertCommand.Fields.Add("HT_ID", this.HT_ID);
				lInsertCommand.Fields.Add("APT_ID", this.APT_ID);
				lInsertCommand.Fields.Add("HCE_ID", this.HCE_ID == 0 ? null : (object)this.HCE_ID);
                lInsertCommand.Fields.Add("PRV_ID", this.PRV_ID == 0 ? null : (object)this.PRV_ID);
                lInsertCommand.Fields.Add("HC_ATTENDANT", this.HC_ATTENDANT == string.Empty ? null : this.HC_ATTENDANT);
                lInsertCommand.Fields.Add("HC_ATTENDANTRULEOVERRIDE", this.HC_ATTENDANTRULEOVERRIDE);
                lInsertCommand.Fields.Add("HC_SEALNBR", this.HC_SEALNBR == string.Empty ? null : this.HC_SEALNBR);
                lInsertCommand.Fields.Add("HC_CONTROLNBR", this.HC_CONTROLNBR);
                lInsertCommand.Fields.Add("HC_REGISTRATIONDATE", this.HC_REGISTRATIONDATE == DateTime.MinValue ? null : (object)this.HC_REGISTRATIONDATE);
                lInsertCommand.Fields.Add("HC_DOCTORNAME", this.HC_DOCTORNAME);
                lInsertCommand.Fields.Add("HC_DOCTORREG", this.HC_DOCTORREG);
                lInsertCommand.Fields.Add("HC_COMMENT", this.HC_COMMENT);
                lInsertCommand.Fields.Add("HC_STATUS", 'A');
                lInsertCommand.Fields.Add("HC_REGDATE", DateTime.Now);
				lInsertCommand.Fields.Add("HC_REGUSER", this.USR_REGUSER);
				
				lInsertCommand.Execute(lTransaction);
			}
			catch (Exception ex)
			{
				lTransaction.Rollback();

				throw new Exception("Erro ao inserir um Deficiente Físico", ex);
			}
		}

        /// <summary>
        /// Rewrites the editable columns of the record in one transaction. USR_ID, UT_ID,
        /// USRUT_SEQNBR, HC_CONTROLNBR and HC_STATUS are left unchanged. When pUpdateAttendant is
        /// true, the record's attendant links are also deactivated.
        /// </summary>
        public void Update(bool pUpdateAttendant)
		{
			Framework.DataBase.Transaction lTransaction = new Framework.DataBase.Transaction(DataBase.Instance.CreateDatabase());

			try
			{
				Framework.DataBase.UpdateCommand lUpdateCommand = new Framework.DataBase.UpdateCommand("HANDICAPPED");

				lUpdateCommand.Fields.Add("HT_ID", this.HT_ID);
				lUpdateCommand.Fields.Add("APT_ID", this.APT_ID);
                lUpdateCommand.Fields.Add("HCE_ID", this.HCE_ID == 0 ? null : (object)this.HCE_ID);
                lUpdateCommand.Fields.Add("PRV_ID", this.PRV_ID == 0 ? null : (object)this.PRV_ID);
                lUpdateCommand.Fields.Add("HC_ATTENDANT", this.HC_ATTENDANT == string.Empty ? null : this.HC_ATTENDANT);
                lUpdateCommand.Fields.Add("HC_ATTENDANTRULEOVERRIDE", this.HC_ATTENDANTRULEOVERRIDE);
                lUpdateCommand.Fields.Add("HC_REGISTRATIONDATE", this.HC_REGISTRATIONDATE == DateTime.MinValue ? null : (object)this.HC_REGISTRATIONDATE);
                lUpdateCommand.Fields.Add("HC_DOCTORNAME", this.HC_DOCTORNAME);
                lUpdateCommand.Fields.Add("HC_DOCTORREG", this.HC_DOCTORREG);
                lUpdateCommand.Fields.Add("HC_COMMENT", this.HC_COMMENT);
                // Unlike Add, this also treats a null seal as empty and stores the seal in upper
                // case.
                lUpdateCommand.Fields.Add("HC_SEALNBR", string.IsNullOrEmpty(this.HC_SEALNBR) ? null : this.HC_SEALNBR.ToUpper());
				lUpdateCommand.Fields.Add("HC_REGUSER", this.USR_REGUSER);

				// The condition placeholder uses the << prefix and is bound from Conditions, not
				// from Fields.
				lUpdateCommand.Condition = "WHERE HC_ID = <<HC_ID";
				lUpdateCommand.Conditions.Add("HC_ID", this.HC_ID);

				lUpdateCommand.Execute(lTransaction);

                // Sets every attendant link of this record to 'I' inside the same transaction, so
                // they vanish from handicappedAttendantCollection. No new links are written here.
                if (pUpdateAttendant)
                {
                    lUpdateCommand = new Framework.DataBase.UpdateCommand("HANDICAPPEDXATTENDANT");
                    lUpdateCommand.Fields.Add("HCAT_STATUS", 'I'); //Desativa anterior
                    lUpdateCommand.Condition = "WHERE HC_ID = <<HC_ID";
                    lUpdateCommand.Conditions.Add("HC_ID", this.HC_ID);
                    lUpdateCommand.Execute(lTransaction);
                }

				lTransaction.Commit();
			}
			catch (Exception ex)
			{
				// Builds a readable, upper-cased text of the intended update, used only in the
				// error message and never executed. For example, HCE_ID 0 shows as null and a set
				// date shows in quotes.
				string lsErrorCommand = "UPDATE HANDICAPPED SET " +
                    " HT_ID = {0}, " +
                    " APT_ID = '{1}', " +
                    " HCE_ID = {2}, " +
                    " PRV_ID = {3}, " +
                    " HC_REGISTRATIONDATE = {4}, " +
                    " HC_DOCTORNAME = '{5}', " +
                    " HC_DOCTORREG = '{6}', " +
                    " HC_COMMENT = '{7}', " +
                    " HC_SEALNBR = {8}, " +
					" HC_REGUSER = '" + this.USR_REGUSER + "' " +
					" WHERE HC_ID = " + this.HC_ID;

				lsErrorCommand = string.Format(
					lsErrorCommand,
					this.HT_ID,
					this.APT_ID,
                    this.HCE_ID == 0 ? "null" : this.HCE_ID.ToString(),
                    this.PRV_ID == 0 ? "null" : this.PRV_ID.ToString(),
                    this.HC_REGISTRATIONDATE == DateTime.MinValue ? "null" : "'" + this.HC_REGISTRATIONDATE.ToString() + "'",
                    this.HC_DOCTORNAME,
                    this.HC_DOCTORREG,
                    this.HC_COMMENT,
                    this.HC_SEALNBR == string.Empty ? "null" : this.HC_SEALNBR
					)
					.ToUpper();

				// Rolls back after the message is built, so the header update and the attendant
				// deactivation are undone together.
				lTransaction.Rollback();
			
				throw new Exception("Erro ao atualizar um Deficiente Físico" + lsErrorCommand, ex);
			}			
		}

		/// <summary>
		/// Soft delete: sets the status to 'I' and stamps the time and the given user. Afterwards
		/// the loading constructor and List no longer return the record.
		/// </summary>
		public void Delete(string pREGUSER)
		{
			Framework.DataBase.UpdateCommand lUpdateCommand = new Framework.DataBase.UpdateCommand ("HANDICAPPED");
		
			lUpdateCommand.Fields.Add("HC_STATUS", "I");
			lUpdateCommand.Fields.Add("HC_REGDATE", DateTime.Now);
			lUpdateCommand.Fields.Add("HC_REGUSER", pREGUSER);

			lUpdateCommand.Condition = "WHERE HC_ID = <<HC_ID";
			lUpdateCommand.Conditions.Add("HC_ID", this.HC_ID); 

			// Runs straight against a new database object, without a transaction of its own.
			lUpdateCommand.Execute(DataBase.Instance.CreateDatabase());
		}

		#endregion

		#region Functions

		/// <summary>
		/// Returns true when another active record with the same user and type exists. For example,
		/// a count of 2 gives true and a count of 0 gives false.
		/// </summary>
		public static bool haveHandicappedToUser(decimal pUSR_ID, decimal pHT_ID, decimal pHC_ID)
		{
			Framework.DataBase.SelectCommand lSelectCommand = new Framework.DataBase.SelectCommand(SELECT_COUNT_HANDICAPPED);
			lSelectCommand.Fields.Add("USR_ID", pUSR_ID);
			lSelectCommand.Fields.Add("HT_ID", pHT_ID);
			lSelectCommand.Fields.Add("HC_ID", pHC_ID);
            lSelectCommand.Fields.Add("HC_STATUS", 'A');

			decimal qtdeHandicaped = Convert.ToDecimal(lSelectCommand.ReturnScalar(DataBase.Instance.CreateDatabase()));

			if (qtdeHandicaped > 0)
			{
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Lists the user's active records through Base.Object.List. pUSR_ID is passed as its own
		/// element between the query's text parts, and any error is rethrown wrapped with a fixed
		/// message.
		/// </summary>
		public static Interface.IObject[] List(decimal pUSR_ID)
		{
			try
			{
				return Base.Object.List(typeof(Handicapped), new object[] {
					"SELECT HC_ID, HANDICAPTYPES.HT_NAME, APPROVATIONTYPES.APT_DESC, HC_ATTENDANT ",
					" FROM HANDICAPPED JOIN HANDICAPTYPES ON HANDICAPPED.HT_ID = HANDICAPTYPES.HT_ID ",
					" JOIN APPROVATIONTYPES ON HANDICAPPED.APT_ID = APPROVATIONTYPES.APT_ID ",
					" WHERE USR_ID = ", pUSR_ID, " AND HC_STATUS = 'A'"
					});
			}
			catch (Exception ex)
			{
				throw new Exception("Erro ao retornar a lista de deficienctes de um usuário", ex);
			}
		}

		#endregion
	}
}
