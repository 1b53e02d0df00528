/*
 * Persists personnel rows tied to a user. The constructors load one PERSONNEL row joined with its
 * transport provider, by PRS_ID, by HR id, or by HR id plus TP_ID, or build an instance from raw
 * column values where DBNull becomes 0, an empty string or DateTime.MinValue. Add and Update(true)
 * mark every existing PERSONNEL row of the user inactive and insert a fresh active row under a new
 * PRS_ID. Update(false) edits the current row in place, and Delete marks it inactive. AddFunctions
 * and UpdateCardAppStatus attach function, POS user level and card-image links to the current
 * PRS_ID and USR_ID, so those must be set first. Static helpers build PersonnelCollection queries
 * filtered by function type.
 */
using System;
using System.Collections.Generic;
using System.Data;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Interface;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Utility;

using CYREVIA.Mercury.DataObjects;
using CollectionsDO = System.Collections;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
	/// <summary>
	/// Carries one PERSONNEL row. DateTime.MinValue in the date fields and -1 in PRS_TEMPCARD act
	/// as "no value" markers, which the write methods turn into null or into an omitted column.
	/// </summary>
	[Serializable]
	public sealed class Personnel : User
	{
		#region .: Fields :.

		private decimal _PRS_ID;
		private decimal _PRS_HRID;
		private decimal _TP_ID;
		private string _PRS_COMMENTS;
		private string _PRS_BLOODTYPE;
		private DateTime _PRS_DTACTIVE;
		private DateTime _PRS_DTINACTIVE;
		private string _PRS_REGUSER;
		private string _TP_DESC;
		/// <summary>
		/// -1 means no temporary card: Add leaves the column out and Update(false) writes null. The
		/// field's default of 0 is not a marker and is written as 0.
		/// </summary>
		private decimal _PRS_TEMPCARD;
		/// <summary>
		/// No constructor here fills this public field. Add and Update(true) read it to look up
		/// USRUT_SEQNBR and to insert it, so callers set it before those calls.
		/// </summary>
		public decimal UT_ID;
		/// <summary>
		/// While this is null, both function properties query the database on every read instead of
		/// returning it.
		/// </summary>
		private IObject[] _personnelFunctions = null;

		#endregion

		#region .: Properties :.

		public decimal PRS_ID
		{
			get { return this._PRS_ID; }
			set { this._PRS_ID = value; }
		}

		public decimal TP_ID
		{
			get { return this._TP_ID; }
			set { this._TP_ID = value; }
		}

		public decimal PRS_HRID
		{
			get { return this._PRS_HRID; }
			set { this._PRS_HRID = value; }
		}

		public string PRS_COMMENTS
		{
			get { return this._PRS_COMMENTS; }
			set { this._PRS_COMMENTS = value; }
		}

		public string PRS_BLOODTYPE
		{
			get { return this._PRS_BLOODTYPE; }
			set { this._PRS_BLOODTYPE = value; }
		}

		public DateTime PRS_DTACTIVE
		{
			get { return this._PRS_DTACTIVE; }
			set { this._PRS_DTACTIVE = value; }
		}

		public DateTime PRS_DTINACTIVE
		{
			get { return this._PRS_DTINACTIVE; }
			set { this._PRS_DTINACTIVE = value; }
		}


		public string PRS_REGUSER
		{
			get { return this._PRS_REGUSER; }
			set { this._PRS_REGUSER = value; }
		}

		public string TP_DESC
		{
			get { return this._TP_DESC; }
			set { this._TP_DESC = value; }
		}

		public decimal PRS_TEMPCARD
		{
			get { return this._PRS_TEMPCARD; }
			set { this._PRS_TEMPCARD = value; }
		}

		public IObject[] personnelFunctions
		{
			get
			{
				// The query result is not kept, so each read calls PersonnelFunctions.List again
				// with the current PRS_ID. A PRS_ID replaced by Add or Update(true) is therefore
				// picked up on the next read.
				if (_personnelFunctions == null)
					return PersonnelFunctions.List(this.PRS_ID);
				else
					return _personnelFunctions;
			}
		}


		public IObject[] personnelFunctionsAll
		{
			get
			{
				// Same lookup as personnelFunctions but through ListAll. Once _personnelFunctions
				// is set, both properties return that same array.
				if (_personnelFunctions == null)
					return PersonnelFunctions.ListAll(this.PRS_ID);
				else
					return _personnelFunctions;
			}
		}

		#endregion

		#region .: Constructors :.

		public Personnel()
		{
		}

		public Personnel(decimal pPRS_ID)
		{
			// This is the only loader whose query also returns USR_NAME and PRS_TEMPCARD. It does
			// not filter on PRS_STATUS, so an inactive row loads as well.
			string sqlSelectCommand = QUERYSELECTPERSONNELXTRANSPORTPROVIDERS;

			SelectCommand vSelectCommand = new SelectCommand(sqlSelectCommand);
			vSelectCommand.Fields.Add("PRS_ID", pPRS_ID, ItemType.Number);

			DataRow vRow = vSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

			this.ReflectRow(vRow);

		}

		public Personnel(string pHR_ID)
		{
			// Matches PRS_HRID against active rows only (PRS_STATUS = 'A'). A personnel whose rows
			// were all set to 'I' by Delete, Add or Update(true) is not found this way.
			string sqlSelectCommand = QUERYSELECTPERSONNELXTRANSPORTPROVIDERS2;

			SelectCommand vSelectCommand = new SelectCommand(sqlSelectCommand);
			vSelectCommand.Fields.Add("HR_ID", pHR_ID, ItemType.Number);

			DataRow vRow = vSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

			this.ReflectRow(vRow);

		}

        public Personnel(string pHR_ID, decimal pTP_ID)
        {
            // Adds a TP_ID match to the active-row HR-id lookup, so the same HR id under another
            // transport provider is not returned.
            string sqlSelectCommand = QUERYSELECTPERSONNELXTRANSPORTPROVIDERS3;

            SelectCommand vSelectCommand = new SelectCommand(sqlSelectCommand);
            vSelectCommand.Fields.Add("HR_ID", pHR_ID, ItemType.Number);
            vSelectCommand.Fields.Add("TP_ID", pTP_ID);

            DataRow vRow = vSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            this.ReflectRow(vRow);

        }

		/// <summary>
		/// Builds an instance from raw column values without a query, mapping DBNull to 0, an empty
		/// string or DateTime.MinValue. A plain null reference is not DBNull: Convert turns it into
		/// 0 or MinValue for the numeric and date parameters, while the string parameters then
		/// throw on ToString. PRS_TEMPCARD and UT_ID stay at their defaults.
		/// </summary>
		public Personnel(decimal pUSR_ID, decimal pPRS_ID, object pPRS_HRID, object pTP_ID, object pPRS_COMMENTS, object pPRS_BLOODTYPE, object pPRS_DTACTIVE, object pPRS_DTINACTIVE, object pTP_DESC)
		{
			this.PRS_ID = pPRS_ID;
			this.TP_ID = pTP_ID == DBNull.Value ? 0 : Convert.ToDecimal(pTP_ID);
			this.PRS_HRID = pPRS_HRID == DBNull.Value ? 0 : Convert.ToDecimal(pPRS_HRID);
			this.PRS_COMMENTS = pPRS_COMMENTS == DBNull.Value ? "" : pPRS_COMMENTS.ToString();
			this.PRS_BLOODTYPE = pPRS_BLOODTYPE == DBNull.Value ? "" : pPRS_BLOODTYPE.ToString();
			this.PRS_DTACTIVE = pPRS_DTACTIVE == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(pPRS_DTACTIVE);
			this.PRS_DTINACTIVE = pPRS_DTINACTIVE == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(pPRS_DTINACTIVE);
			this.TP_DESC = pTP_DESC == DBNull.Value ? "" : pTP_DESC.ToString();
			this.USR_ID = pUSR_ID;
		}


		/// <summary>
		/// Stores PRS_ID, USR_ID, TP_ID, PRS_HRID, comments, blood type and the two dates with the
		/// same DBNull mapping as the constructor above. USR_NAME is converted with ToString
		/// directly, which gives an empty string for DBNull and throws for null.
		/// </summary>
		public Personnel(decimal pPRS_ID,
                        decimal pUSR_ID,
                        object pUT_ID,
                        object pUSRUT_SEQNBR,
                        object pTP_ID,
                        object pPRS_HRID,
                        object pPRS_COMMENTS,
                        object pPRS_BLOODTYPE,
                        object pPRS_DTACTIVE,
                        object pPRS_DTINACTIVE,
                        object pPRS_LICENSE,
                        object pPRS_CATEGORY,
                        object pPRS_STATUS,
                        object pPRS_REGDATE,
                        object pPRS_REGUSER,
                        object pUSR_NAME)
		{
			this.PRS_ID = pPRS_ID;
			this.TP_ID = pTP_ID == DBNull.Value ? new decimal(0) : Convert.ToDecimal(pTP_ID);
			this.PRS_HRID = pPRS_HRID == DBNull.Value ? new decimal(0) : Convert.ToDecimal(pPRS_HRID);
			this.PRS_COMMENTS = pPRS_COMMENTS == DBNull.Value ? "" : pPRS_COMMENTS.ToString();
			this.PRS_BLOODTYPE = pPRS_BLOODTYPE == DBNull.Value ? "" : pPRS_BLOODTYPE.ToString();
			this.PRS_DTACTIVE = pPRS_DTACTIVE == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(pPRS_DTACTIVE);
			this.PRS_DTINACTIVE = pPRS_DTINACTIVE == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(pPRS_DTINACTIVE);
			this.USR_ID = pUSR_ID;
			this.USR_NAME = pUSR_NAME.ToString();
		}
		#endregion

		#region .: Query :.
		/// <summary>
		/// Both joins are inner joins, so a row comes back only when the personnel has a matching
		/// TRANSPORTPROVIDERS row and a matching USERS row.
		/// </summary>
		private const string QUERYSELECTPERSONNELXTRANSPORTPROVIDERS = @"SELECT USR_NAME,
															PERSONNEL.USR_ID, 
															PRS_ID,
															PRS_HRID, 
															PERSONNEL.TP_ID, 
															PRS_COMMENTS,
															PRS_BLOODTYPE,
															PRS_DTACTIVE,
															PRS_DTINACTIVE,
															TP_DESC, 
															PRS_TEMPCARD
															FROM PERSONNEL JOIN TRANSPORTPROVIDERS
															ON PERSONNEL.TP_ID = TRANSPORTPROVIDERS.TP_ID JOIN USERS ON PERSONNEL.USR_ID = USERS.USR_ID
                                                            WHERE PERSONNEL.PRS_ID = >>PRS_ID";


		private const string QUERYSELECTPERSONNELXTRANSPORTPROVIDERS2 = @"SELECT USR_ID, 
															PRS_ID,
															PRS_HRID, 
															PERSONNEL.TP_ID, 
															PRS_COMMENTS,
															PRS_BLOODTYPE,
															PRS_DTACTIVE,
															PRS_DTINACTIVE,
															TP_DESC 
                                                             FROM PERSONNEL JOIN TRANSPORTPROVIDERS 
                                                             ON PERSONNEL.TP_ID = TRANSPORTPROVIDERS.TP_ID 
                                                             WHERE 
                                                            PRS_HRID = >>HR_ID AND  PRS_STATUS = 'A'";

        private const string QUERYSELECTPERSONNELXTRANSPORTPROVIDERS3 = @"SELECT USR_ID, 
															PRS_ID,
															PRS_HRID, 
															PERSONNEL.TP_ID, 
															PRS_COMMENTS,
															PRS_BLOODTYPE,
															PRS_DTACTIVE,
															PRS_DTINACTIVE,
															TP_DESC 
                                                             FROM PERSONNEL JOIN TRANSPORTPROVIDERS 
                                                             ON PERSONNEL.TP_ID = TRANSPORTPROVIDERS.TP_ID 
                                                             WHERE 
                                                            PRS_HRID = >>HR_ID AND  PRS_STATUS = 'A' AND PERSONNEL.TP_ID = >>TP_ID";


		/// <summary>
		/// Returns distinct (APP_ID, USR_ID) pairs of a user's card-image links, limited to
		/// applications whose AF_ID is 4. UpdateCardAppStatus walks these pairs.
		/// </summary>
		private const string QUERYSELECTCARDIMAGESXAPPSXPERSONNEL = @"SELECT DISTINCT APPLICATIONS.APP_ID, USR_ID FROM CARDIMAGESXAPPSXPERSONNEL 
                                                         JOIN APPLICATIONS 
                                                        ON CARDIMAGESXAPPSXPERSONNEL.APP_ID = APPLICATIONS.APP_ID 
                                                        WHERE USR_ID = >>USR_ID
                                                        AND  APPLICATIONS.AF_ID = 4";

		/// <summary>
		/// Counts exact matches on the full six-column key. UpdateCardAppStatus inserts a link only
		/// when this count is 0.
		/// </summary>
		private const string QUERYVERIFYIFEXISTCARDIMAGESXAPPSXPERSONNEL = @"SELECT COUNT(1)
                                                                            FROM CARDIMAGESXAPPSXPERSONNEL
                                                                            WHERE USR_ID = >>USR_ID
                                                                            AND CI_ID = >>CI_ID
                                                                            AND ISS_ID = >>ISS_ID
                                                                            AND APP_ID = >>APP_ID
                                                                            AND CIAPP_SEQNBR = >>CIAPP_SEQNBR
                                                                            AND PRS_ID = >>PRS_ID";


		/// <summary>
		/// USRUT_SEQNBR ties a new PERSONNEL row to the user's USERSXUSERTYPES row for the chosen
		/// UT_ID.
		/// </summary>
		private const string QUERYSCALARUSRUT_SEQNBR = @"SELECT USRUT_SEQNBR FROM USERSXUSERTYPES WHERE USR_ID = >>USR_ID AND UT_ID = >>UT_ID";
		private const string QUERYSCALARUSRUT_SEQNBR1 = @"SELECT USRUT_SEQNBR FROM USERSXUSERTYPES WHERE USR_ID = >>USR_ID AND UT_ID = 1";

		/// <summary>
		/// AddFunctions reads the stored PIN with this query before deleting the row, so the PIN
		/// survives the delete-and-reinsert.
		/// </summary>
		private const string QUERYSELECTPERSONNELXPOS_USERLEVELS = @"SELECT PRS_PIN FROM PERSONNELXPOS_USERLEVELS WHERE PRS_ID = >>PRS_ID";

		private const string DELETEQUERYPERSONNELXPOS_USERLEVELS = "DELETE FROM PERSONNELXPOS_USERLEVELS WHERE PRS_ID = >>PRS_ID";


		/// <summary>
		/// Lists the cards linked to one user and application. Each row supplies the (ISS_ID,
		/// CD_ID, CRD_SNR) triple that keys a card in the updates below.
		/// </summary>
		private const string QUERYSELECTCARDSXUSERSXAPPLICATIONS = @"SELECT ISS_ID, CD_ID, CRD_SNR FROM CARDSXUSERSXAPPLICATIONS WHERE USR_ID =  >>USR_ID AND APP_ID = >>APP_ID";


		#endregion

		#region .: Methods :.
		/// <summary>
		/// Runs in one transaction: every PERSONNEL row of USR_ID is set to 'I', a new PRS_ID is
		/// drawn, USRUT_SEQNBR is read for (USR_ID, UT_ID), and a new 'A' row is inserted. Any
		/// failure rolls back and rethrows wrapped. Example: a user with rows 10 and 11 ends with
		/// both inactive plus one new active row.
		/// </summary>
		public void Add(string pREGUSER)
		{
			Transaction vTransaction = new Transaction(DataBase.Instance.CreateDatabase());
			try
			{
				UpdateCommand vUpdateCommand = new UpdateCommand("PERSONNEL");
				vUpdateCommand.Fields.Add("PRS_STATUS", "I");
				// Deactivating before inserting leaves the user with a single 'A' row, as long as
				// new rows come only through this method or Update(true).
				vUpdateCommand.Condition = "WHERE USR_ID = <<USR_ID";
				vUpdateCommand.Conditions.Add("USR_ID", this.USR_ID);
				vUpdateCommand.Execute(vTransaction);


				// PRS_ID is overwritten before the insert. If a later step fails and the
				// transaction rolls back, the instance still holds the newly drawn value.
				this.PRS_ID = SequenceControl.NextValue("PRS_ID", "PERSONNEL", "PRS_ID");


				SelectCommand vSelectCommandUTSEQNBR = new SelectCommand(QUERYSCALARUSRUT_SEQNBR);
				vSelectCommandUTSEQNBR.Fields.Add("USR_ID", this.USR_ID);
				vSelectCommandUTSEQNBR.Fields.Add("UT_ID", this.UT_ID);
				decimal sUSRUT_SEQNBR = Convert.ToDecimal(vSelectCommandUTSEQNBR.ReturnScalar(vTransaction));


				InsertCommand vInsertCommand = new InsertCommand("PERSONNEL");
				vInsertCommand.Fields.Add("PRS_ID", this.PRS_ID);
				vInsertCommand.Fields.Add("USR_ID", this.USR_ID);
				vInsertCommand.Fields.Add("UT_ID", this.UT_ID);
				vInsertCommand.Fields.Add("USRUT_SEQNBR", sUSRUT_SEQNBR);
				vInsertCommand.Fields.Add("TP_ID", this.TP_ID);
				vInsertCommand.Fields.Add("PRS_COMMENTS", this.PRS_COMMENTS);
				vInsertCommand.Fields.Add("PRS_BLOODTYPE", this.PRS_BLOODTYPE);
				// DateTime.MinValue is the "no date" marker and is written as null.
				vInsertCommand.Fields.Add("PRS_DTACTIVE", this.PRS_DTACTIVE == DateTime.MinValue ? null : (object)this.PRS_DTACTIVE, ItemType.Date);
				vInsertCommand.Fields.Add("PRS_DTINACTIVE", this.PRS_DTINACTIVE == DateTime.MinValue ? null : (object)this.PRS_DTINACTIVE, ItemType.Date);
				vInsertCommand.Fields.Add("PRS_STATUS", "A");
				vInsertCommand.Fields.Add("PRS_REGDATE", DateTime.Now, ItemType.Date);
				vInsertCommand.Fields.Add("PRS_REGUSER", pREGUSER);
				vInsertCommand.Fields.Add("PRS_HRID", this.PRS_HRID);

				// With -1, PRS_TEMPCARD is left out of the insert, so the column takes the table's
				// default.
				if (this.PRS_TEMPCARD != -1)
					vInsertCommand.Fields.Add("PRS_TEMPCARD", this.PRS_TEMPCARD);

				vInsertCommand.Execute(vTransaction);

				vTransaction.Commit();

				// PRS_REGUSER changes only after a successful commit. AddFunctions later uses it
				// as the registering user.
				this.PRS_REGUSER = pREGUSER;

			}
			catch (Exception vException)
			{
				vTransaction.Rollback();

				throw new Exception("Erro ao inserir um Personnel", vException);
			}
		}

		/// <summary>
		/// With pNewRegistry true, repeats Add's retire-and-insert under a new PRS_ID. With false,
		/// edits the row with the current PRS_ID in place. Both paths run in one transaction, and
		/// PRS_BLOODTYPE must not be null because ToUpper is called on it.
		/// </summary>
		public void Update(string pREGUSER, bool pNewRegistry)
		{
			Transaction vTransaction = new Transaction(DataBase.Instance.CreateDatabase());
			try
			{
				UpdateCommand vUpdateCommand;

				if (pNewRegistry)
				{

					vUpdateCommand = new UpdateCommand("PERSONNEL");
					vUpdateCommand.Fields.Add("PRS_STATUS", "I");
					vUpdateCommand.Condition = "WHERE USR_ID = <<USR_ID";
					vUpdateCommand.Conditions.Add("USR_ID", this.USR_ID);
					vUpdateCommand.Execute(vTransaction);


					this.PRS_ID = SequenceControl.NextValue("PRS_ID", "PERSONNEL", "PRS_ID");


					SelectCommand vSelectCommandUTSEQNBR = new SelectCommand(QUERYSCALARUSRUT_SEQNBR);
					vSelectCommandUTSEQNBR.Fields.Add("USR_ID", this.USR_ID);
					vSelectCommandUTSEQNBR.Fields.Add("UT_ID", this.UT_ID);
					decimal sUSRUT_SEQNBR = Convert.ToDecimal(vSelectCommandUTSEQNBR.ReturnScalar(vTransaction));


					InsertCommand vInsertCommand = new InsertCommand("PERSONNEL");
					vInsertCommand.Fields.Add("PRS_ID", this.PRS_ID);
					vInsertCommand.Fields.Add("USR_ID", this.USR_ID);
					vInsertCommand.Fields.Add("UT_ID", this.UT_ID);
					vInsertCommand.Fields.Add("USRUT_SEQNBR", sUSRUT_SEQNBR);
					vInsertCommand.Fields.Add("TP_ID", this.TP_ID);
					vInsertCommand.Fields.Add("PRS_COMMENTS", this.PRS_COMMENTS, ItemType.String);
					// Blood type "I", in either case, counts as no value and is left out of the
					// new row.
					if (this.PRS_BLOODTYPE.ToUpper() != "I")
						vInsertCommand.Fields.Add("PRS_BLOODTYPE", this.PRS_BLOODTYPE);

					// MinValue dates are omitted from the new row rather than passed as null, so
					// these columns also fall back to the table's default.
					if (this.PRS_DTACTIVE != DateTime.MinValue)
						vInsertCommand.Fields.Add("PRS_DTACTIVE", this.PRS_DTACTIVE, ItemType.Date);
					if (this.PRS_DTINACTIVE != DateTime.MinValue)
						vInsertCommand.Fields.Add("PRS_DTINACTIVE", this.PRS_DTINACTIVE, ItemType.Date);

					vInsertCommand.Fields.Add("PRS_STATUS", "A");
					vInsertCommand.Fields.Add("PRS_REGDATE", DateTime.Now, ItemType.Date);
					vInsertCommand.Fields.Add("PRS_REGUSER", pREGUSER);
					vInsertCommand.Fields.Add("PRS_HRID", this.PRS_HRID);
					if (this.PRS_TEMPCARD != -1)
						vInsertCommand.Fields.Add("PRS_TEMPCARD", this.PRS_TEMPCARD);

					vInsertCommand.Execute(vTransaction);
				}
				else
				{

					vUpdateCommand = new UpdateCommand("PERSONNEL");
					vUpdateCommand.Fields.Add("TP_ID", this.TP_ID);
					vUpdateCommand.Fields.Add("PRS_COMMENTS", this.PRS_COMMENTS, ItemType.String);
					// In the in-place update, "I" clears the stored blood type to null instead of
					// leaving it unchanged.
					if (this.PRS_BLOODTYPE.ToUpper() != "I")
						vUpdateCommand.Fields.Add("PRS_BLOODTYPE", this.PRS_BLOODTYPE);
					else
						vUpdateCommand.Fields.Add("PRS_BLOODTYPE", null);

					// A MinValue date is left out of the SET list, so the stored date is kept
					// rather than cleared. A date can be changed on this path but not removed.
					if (this.PRS_DTACTIVE != DateTime.MinValue)
						vUpdateCommand.Fields.Add("PRS_DTACTIVE", this.PRS_DTACTIVE, ItemType.Date);
					if (this.PRS_DTINACTIVE != DateTime.MinValue)
						vUpdateCommand.Fields.Add("PRS_DTINACTIVE", this.PRS_DTINACTIVE, ItemType.Date);

					vUpdateCommand.Fields.Add("PRS_HRID", this.PRS_HRID);

					// -1 clears PRS_TEMPCARD to null; any other value, including 0, is written as
					// is.
					if (this.PRS_TEMPCARD == -1)
						vUpdateCommand.Fields.Add("PRS_TEMPCARD", null);
					else
						vUpdateCommand.Fields.Add("PRS_TEMPCARD", this.PRS_TEMPCARD);

					vUpdateCommand.Fields.Add("PRS_REGUSER", pREGUSER, ItemType.String);
					vUpdateCommand.Condition = "WHERE PRS_ID = <<PRS_ID";
					vUpdateCommand.Conditions.Add("PRS_ID", this.PRS_ID);
					vUpdateCommand.Execute(vTransaction);
				}

				// Assigned before Commit. If Commit throws, the instance keeps the new value even
				// though the transaction is rolled back.
				this.PRS_REGUSER = pREGUSER;

				vTransaction.Commit();

			}
			catch (Exception vException)
			{
				vTransaction.Rollback();

				throw new Exception("Erro ao atualizar um Personnel", vException);
			}
		}


		/// <summary>
		/// Soft delete: sets the row with the current PRS_ID to 'I' and stamps PRS_REGDATE and
		/// PRS_REGUSER, as one statement outside any transaction. The user's other rows are
		/// untouched, so a Delete right after Add leaves the user with no active row.
		/// </summary>
		public void Delete(string pREGUSER)
		{

			UpdateCommand vUpdateCommand = new UpdateCommand("PERSONNEL");
			vUpdateCommand.Fields.Add("PRS_STATUS", "I");
			vUpdateCommand.Fields.Add("PRS_REGDATE", DateTime.Now);
			vUpdateCommand.Fields.Add("PRS_REGUSER", pREGUSER);
			vUpdateCommand.Condition = "WHERE PRS_ID = <<PRS_ID";
			vUpdateCommand.Conditions.Add("PRS_ID", PRS_ID);
			vUpdateCommand.Execute(DataBase.Instance.CreateDatabase());
		}


		/// <summary>
		/// Returns, through ExecuteScalar, the PF_ID of an active PERSONNELXPRSFCTS link for this
		/// PRS_ID.
		/// </summary>
		public decimal Returnprst_id()
		{
			string sqlCommand = string.Empty;

			sqlCommand = "SELECT PF_ID FROM PERSONNELXPRSFCTS WHERE PRS_ID = >>PRS_ID AND PRSPF_STATUS = 'A'";

			SqlQuery vSqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), sqlCommand);
			vSqlQuery.AddParameter("PRS_ID", this.PRS_ID);

			return Convert.ToDecimal(vSqlQuery.ExecuteScalar());
		}

		/// <summary>
		/// Runs in one transaction. It first refreshes the POS user level when pPF_ID is one of the
		/// two POS functions, then inserts or updates the PERSONNELXPRSFCTS link. Both writes
		/// record this.PRS_REGUSER, so that value must already be set, for example by Add or
		/// Update.
		/// </summary>
		public void AddFunctions(decimal pPF_ID, DateTime pPRSPF_DTSTART, DateTime pPRSPF_DTEND, string pPRSPF_STATUS, decimal pPRSPF_SEQNBR)
		{
			Transaction vTransaction = new Transaction(DataBase.Instance.CreateDatabase());

			try
			{
				// These defaults are kept whenever a setting cannot be read or converted, because
				// the empty catches below swallow the error.
				decimal SUPERVISORPOSID = 12;
				decimal OPERATORPOSID = 13;
				decimal PUL_CODE = 0;

				try
				{
					SUPERVISORPOSID = Convert.ToDecimal(Settings.ReturnSPValue("SUPERVISORPOSID", "POSSYSTEM"));
				}
				catch
				{ }

				try
				{
					OPERATORPOSID = Convert.ToDecimal(Settings.ReturnSPValue("OPERATORPOSID", "POSSYSTEM"));
				}
				catch
				{ }

				#region INSERT INTO PERSONNELXPOS_USERLEVELS
				// The supervisor id is tested first, so if both settings hold the same id the
				// level is 70. Example: with the defaults, pPF_ID = 13 gives PUL_CODE 50, and
				// pPF_ID = 14 skips this whole block.
				if (pPF_ID == SUPERVISORPOSID || pPF_ID == OPERATORPOSID)
				{
					if (pPF_ID == SUPERVISORPOSID)
					{
						PUL_CODE = 70;
					}
					else
					{
						PUL_CODE = 50;
					}

					// "00000" is kept when the lookup fails, returns an empty PIN, or throws on
					// ToString of a null scalar inside the empty catch.
					string sPIN = "00000";

					try
					{
						SelectCommand vSelectCommand = new SelectCommand(QUERYSELECTPERSONNELXPOS_USERLEVELS);
						vSelectCommand.Fields.Add("PRS_ID", this.PRS_ID);
						string PRS_PIN = vSelectCommand.ReturnScalar(vTransaction).ToString();

						if (PRS_PIN != string.Empty)
						{
							sPIN = PRS_PIN;
						}
					}
					catch { }


					// Deleting then inserting leaves one PERSONNELXPOS_USERLEVELS row for the
					// PRS_ID, carrying the previous PIN.
					SqlQuery vSqlQueryDeleteQuery1 = new SqlQuery(vTransaction, DELETEQUERYPERSONNELXPOS_USERLEVELS);
					vSqlQueryDeleteQuery1.AddParameter("PRS_ID", this.PRS_ID);
					vSqlQueryDeleteQuery1.ExecuteNonQuery();



					InsertCommand vInsertCommand99 = new InsertCommand("PERSONNELXPOS_USERLEVELS");
					vInsertCommand99.Fields.Add("PRS_ID", this.PRS_ID);
					vInsertCommand99.Fields.Add("PUL_CODE", PUL_CODE);
					vInsertCommand99.Fields.Add("PRS_PIN", sPIN, ItemType.String);
					vInsertCommand99.Fields.Add("PRSPUL_REGDATE", DateTime.Now, ItemType.Date);
					vInsertCommand99.Fields.Add("PRSPUL_REGUSER", this.PRS_REGUSER, ItemType.String);
					vInsertCommand99.Execute(vTransaction);

				}
				#endregion

				// Counts links that have the caller's sequence number, to choose between insert
				// and update.
				SelectCommand vQueryRetornaStatusInspecaoInvalido = new SelectCommand("SELECT COUNT(1) FROM PERSONNELXPRSFCTS WHERE PRS_ID = >>PRS_ID AND PRSPF_SEQNBR = >>PRSPF_SEQNBR");
				vQueryRetornaStatusInspecaoInvalido.Fields.Add("PRS_ID", this.PRS_ID);
				vQueryRetornaStatusInspecaoInvalido.Fields.Add("PRSPF_SEQNBR", pPRSPF_SEQNBR, ItemType.String);

				decimal huyhy = Convert.ToDecimal(vQueryRetornaStatusInspecaoInvalido.ReturnScalar(vTransaction));

				// For a new link, pPRSPF_SEQNBR is not used as the key. Max.NextValue computes a
				// new number among this PRS_ID's rows, through UniqueConditions and inside the
				// same transaction.
				if (huyhy == 0)
				{

					List<DBItem> UniqueConditions = new List<DBItem>();
					UniqueConditions.Add(new DBItem("PRS_ID", this.PRS_ID));

					decimal PRSPF_SEQNBR = Max.NextValue("PERSONNELXPRSFCTS", "PRSPF_SEQNBR", vTransaction, UniqueConditions);

					InsertCommand vInsertCommand = new InsertCommand("PERSONNELXPRSFCTS");
					vInsertCommand.Fields.Add("PRS_ID", this.PRS_ID);
					vInsertCommand.Fields.Add("PF_ID", pPF_ID);
					vInsertCommand.Fields.Add("PRSPF_SEQNBR", PRSPF_SEQNBR);
					vInsertCommand.Fields.Add("PRSPF_DTSTART", ((pPRSPF_DTSTART == DateTime.MinValue) ? null : (object)pPRSPF_DTSTART), ItemType.Date);
					vInsertCommand.Fields.Add("PRSPF_DTEND", ((pPRSPF_DTEND == DateTime.MinValue) ? null : (object)pPRSPF_DTEND), ItemType.Date);
					vInsertCommand.Fields.Add("PRSPF_STATUS", pPRSPF_STATUS);
					vInsertCommand.Fields.Add("PRSPF_REGDATE", DateTime.Now, ItemType.Date);
					vInsertCommand.Fields.Add("PRSPF_REGUSER", this.PRS_REGUSER);
					vInsertCommand.Execute(vTransaction);

				}
				else
				{

					// Rewrites the function, dates, status and registration of the matched link.
					// Here MinValue dates become null, which clears any stored date.
					UpdateCommand vUpdateCommand = new UpdateCommand("PERSONNELXPRSFCTS");
					vUpdateCommand.Fields.Add("PF_ID", pPF_ID);
					vUpdateCommand.Fields.Add("PRSPF_DTSTART", ((pPRSPF_DTSTART == DateTime.MinValue) ? null : (object)pPRSPF_DTSTART), ItemType.Date);
					vUpdateCommand.Fields.Add("PRSPF_DTEND", ((pPRSPF_DTEND == DateTime.MinValue) ? null : (object)pPRSPF_DTEND), ItemType.Date);
					vUpdateCommand.Fields.Add("PRSPF_STATUS", pPRSPF_STATUS);
					vUpdateCommand.Fields.Add("PRSPF_REGDATE", DateTime.Now, ItemType.Date);
					vUpdateCommand.Fields.Add("PRSPF_REGUSER", this.PRS_REGUSER);

					vUpdateCommand.Condition = "WHERE PRS_ID = >>PRS_ID AND PRSPF_SEQNBR = >>PRSPF_SEQNBR";
					vUpdateCommand.Conditions.Add("PRS_ID", this.PRS_ID);
					vUpdateCommand.Conditions.Add("PRSPF_SEQNBR", pPRSPF_SEQNBR);

					vUpdateCommand.Execute(vTransaction);
				}


				vTransaction.Commit();
			}
			catch (Exception vException)
			{
				vTransaction.Rollback();

				throw new Exception("Erro ao inserir uma função para o Personnel", vException);
			}
		}

		/// <summary>
		/// Returns one user's active rows (PRS_STATUS = 'A') as Personnel objects through the base
		/// List overload. The SQL is passed in pieces with the decimal USR_ID between them, and any
		/// failure is rethrown wrapped.
		/// </summary>
		public static IObject[] List(decimal pUSR_ID)
		{
			try
			{
				return Personnel.List(
					typeof(Personnel),
					"SELECT USR_ID,PRS_ID,PRS_HRID, PERSONNEL.TP_ID, PRS_COMMENTS,PRS_BLOODTYPE,PRS_DTACTIVE,PRS_DTINACTIVE,TP_DESC ",
					" FROM PERSONNEL JOIN TRANSPORTPROVIDERS ",
					" ON PERSONNEL.TP_ID = TRANSPORTPROVIDERS.TP_ID ",
					" WHERE USR_ID = ", pUSR_ID, " AND PRS_STATUS = 'A'");
			}
			catch (Exception vException)
			{
				throw new Exception("Erro ao retornar a lista de funcionais de um usuário", vException);
			}
		}


		/// <summary>
		/// Walks this user's card-image applications, then the cards linked to each (USR_ID,
		/// APP_ID), and flags every card and its link with update status 'U'. Each statement opens
		/// its own database without a shared transaction, so an exception partway leaves the
		/// earlier updates in place.
		/// </summary>
		public void UpdateCardAppStatus(decimal pPRS_HRID, decimal pTP_ID, decimal pPRST_ID, string pREGUSER)
		{
			SelectCommand vSelectCommand = new SelectCommand(QUERYSELECTCARDIMAGESXAPPSXPERSONNEL);
			vSelectCommand.Fields.Add("USR_ID", this.USR_ID);

			DataTable vTable = vSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());

			foreach (DataRow vRow in vTable.Rows)
			{
				SelectCommand vSelectCommand1 = new SelectCommand(QUERYSELECTCARDSXUSERSXAPPLICATIONS);
				vSelectCommand1.Fields.Add("USR_ID", Convert.ToDecimal(vRow["USR_ID"]));
				vSelectCommand1.Fields.Add("APP_ID", Convert.ToDecimal(vRow["APP_ID"]));

				DataTable vTable1 = vSelectCommand1.ReturnData(DataBase.Instance.CreateDatabase());

				foreach (DataRow vRow1 in vTable1.Rows)
				{
					decimal vCRD_SNR = Convert.ToDecimal(vRow1["CRD_SNR"].ToString());
					decimal vCD_ID = Convert.ToDecimal(vRow1["CD_ID"].ToString());
					decimal vISS_ID = Convert.ToDecimal(vRow1["ISS_ID"].ToString());

					Card vCard = new Card(vISS_ID, vCD_ID, vCRD_SNR);

					// Only a card in Waiting status also has PRS_HRID, TP_ID, PRST_ID and PRS_ID
					// copied onto its link; arguments of -1 or less are skipped. Example:
					// pPRS_HRID = -1, pTP_ID = 5 and pPRST_ID = 0 set TP_ID = 5 and PRST_ID = 0
					// and keep PRS_HRID.
					if (vCard.status == StatusType.Waiting)
					{
						UpdateCommand vUpdateCardsXUsersXAppsCommand = new UpdateCommand("CARDSXUSERSXAPPLICATIONS");
						vUpdateCardsXUsersXAppsCommand.Fields.Add("CRDUSRAPP_UPDATESTATUS", "U");
						if (pPRS_HRID > -1)
							vUpdateCardsXUsersXAppsCommand.Fields.Add("PRS_HRID", pPRS_HRID);
						if (pTP_ID > -1)
							vUpdateCardsXUsersXAppsCommand.Fields.Add("TP_ID", pTP_ID);
						if (pPRST_ID > -1)
							vUpdateCardsXUsersXAppsCommand.Fields.Add("PRST_ID", pPRST_ID);
						if (this.PRS_ID > -1)
							vUpdateCardsXUsersXAppsCommand.Fields.Add("PRS_ID", this.PRS_ID);

						vUpdateCardsXUsersXAppsCommand.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR AND APP_ID = <<APP_ID";
						vUpdateCardsXUsersXAppsCommand.Conditions.Add("ISS_ID", vISS_ID);
						vUpdateCardsXUsersXAppsCommand.Conditions.Add("CD_ID", vCD_ID);
						vUpdateCardsXUsersXAppsCommand.Conditions.Add("CRD_SNR", vCRD_SNR);
						vUpdateCardsXUsersXAppsCommand.Conditions.Add("APP_ID", Convert.ToDecimal(vRow["APP_ID"]));
						vUpdateCardsXUsersXAppsCommand.Execute(DataBase.Instance.CreateDatabase());

						vUpdateCardsXUsersXAppsCommand.ClearFields_And_Conditions();

						// The CARDS row is flagged too. It is keyed only by the card triple, so
						// the flag covers every application of the card.
						vUpdateCardsXUsersXAppsCommand = new UpdateCommand("CARDS");
						vUpdateCardsXUsersXAppsCommand.Fields.Add("CRD_UPDATESTATUS", "U");
						vUpdateCardsXUsersXAppsCommand.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
						vUpdateCardsXUsersXAppsCommand.Conditions.Add("ISS_ID", vISS_ID);
						vUpdateCardsXUsersXAppsCommand.Conditions.Add("CD_ID", vCD_ID);
						vUpdateCardsXUsersXAppsCommand.Conditions.Add("CRD_SNR", vCRD_SNR);
						vUpdateCardsXUsersXAppsCommand.Execute(DataBase.Instance.CreateDatabase());

						#region select
						// Reads every link of this card, for any user or application, and inserts
						// a CARDIMAGESXAPPSXPERSONNEL row for this PRS_ID wherever the six-column
						// count finds none.
						SelectCommand vSelectCommand3 = new SelectCommand("SELECT * FROM CARDSXUSERSXAPPLICATIONS WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR");
						vSelectCommand3.Fields.Add("ISS_ID", vISS_ID);
						vSelectCommand3.Fields.Add("CD_ID", vCD_ID);
						vSelectCommand3.Fields.Add("CRD_SNR", vCRD_SNR);

						DataTable vTableCardsXUsersXApps = vSelectCommand3.ReturnData(DataBase.Instance.CreateDatabase());
						foreach (DataRow vRowCardsXUsersXApps in vTableCardsXUsersXApps.Rows)
						{


							SelectCommand vVerifyIfExistCommand = new SelectCommand(QUERYVERIFYIFEXISTCARDIMAGESXAPPSXPERSONNEL);
							vVerifyIfExistCommand.Fields.Add("USR_ID", Convert.ToDecimal(vRowCardsXUsersXApps["USR_ID"]));
							vVerifyIfExistCommand.Fields.Add("CI_ID", Convert.ToDecimal(vRowCardsXUsersXApps["CI_ID"]));
							vVerifyIfExistCommand.Fields.Add("ISS_ID", Convert.ToDecimal(vRowCardsXUsersXApps["ISS_ID"]));
							vVerifyIfExistCommand.Fields.Add("APP_ID", Convert.ToDecimal(vRowCardsXUsersXApps["APP_ID"]));
							vVerifyIfExistCommand.Fields.Add("CIAPP_SEQNBR", Convert.ToDecimal(vRowCardsXUsersXApps["CIAPP_SEQNBR"]));
							vVerifyIfExistCommand.Fields.Add("PRS_ID", this.PRS_ID);
							decimal hhhh = Convert.ToDecimal(vVerifyIfExistCommand.ReturnScalar(DataBase.Instance.CreateDatabase()));

							if (hhhh == 0)
							{
								// The new link is inserted with status 'A', this object's USR_ID
								// and the CI_ID of the card's image.
								DateTime vData = DateTime.Now;
								InsertCommand vInsertCardsImagesXAppsXPersonnelCommand = new InsertCommand("CARDIMAGESXAPPSXPERSONNEL");
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("USR_ID", this.USR_ID);
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("CI_ID", vCard.Image.CI_ID);
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("ISS_ID", vISS_ID);
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("APP_ID", Convert.ToDecimal(vRowCardsXUsersXApps["APP_ID"]));
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("CIAPP_SEQNBR", Convert.ToDecimal(vRowCardsXUsersXApps["CIAPP_SEQNBR"]));
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("PRS_ID", this.PRS_ID);
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("CIAPPPRS_STATUS", "A", ItemType.String);
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("CIAPPPRS_REGDATE", vData, ItemType.Date);
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("CIAPPPRS_REGUSER", pREGUSER, ItemType.String);

								vInsertCardsImagesXAppsXPersonnelCommand.Execute(DataBase.Instance.CreateDatabase());
							}
						}

						#endregion

					}
					else
					{
						// Cards in any other status get only the update-status flags; the
						// personnel fields from the arguments are not copied.
						UpdateCommand vUpdateCardsXUsersXAppsCommand = new UpdateCommand("CARDSXUSERSXAPPLICATIONS");
						vUpdateCardsXUsersXAppsCommand.Fields.Add("CRDUSRAPP_UPDATESTATUS", "U");
						vUpdateCardsXUsersXAppsCommand.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR AND APP_ID = <<APP_ID";
						vUpdateCardsXUsersXAppsCommand.Conditions.Add("ISS_ID", vISS_ID);
						vUpdateCardsXUsersXAppsCommand.Conditions.Add("CD_ID", vCD_ID);
						vUpdateCardsXUsersXAppsCommand.Conditions.Add("CRD_SNR", vCRD_SNR);
						vUpdateCardsXUsersXAppsCommand.Conditions.Add("APP_ID", Convert.ToDecimal(vRow["APP_ID"]));
						vUpdateCardsXUsersXAppsCommand.Execute(DataBase.Instance.CreateDatabase());

						vUpdateCardsXUsersXAppsCommand.ClearFields_And_Conditions();

						vUpdateCardsXUsersXAppsCommand = new UpdateCommand("CARDS");
						vUpdateCardsXUsersXAppsCommand.Fields.Add("CRD_UPDATESTATUS", "U");
						vUpdateCardsXUsersXAppsCommand.Condition = "WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";
						vUpdateCardsXUsersXAppsCommand.Conditions.Add("ISS_ID", vISS_ID);
						vUpdateCardsXUsersXAppsCommand.Conditions.Add("CD_ID", vCD_ID);
						vUpdateCardsXUsersXAppsCommand.Conditions.Add("CRD_SNR", vCRD_SNR);
						vUpdateCardsXUsersXAppsCommand.Execute(DataBase.Instance.CreateDatabase());

						vUpdateCardsXUsersXAppsCommand.ClearFields_And_Conditions();

						#region select
						// Runs the same image-link insertion as the Waiting branch, for every link
						// of the card.
						SelectCommand vSelectCommand3 = new SelectCommand("SELECT * FROM CARDSXUSERSXAPPLICATIONS WHERE ISS_ID = >>ISS_ID AND CD_ID = >>CD_ID AND CRD_SNR = >>CRD_SNR");
						vSelectCommand3.Fields.Add("ISS_ID", vISS_ID);
						vSelectCommand3.Fields.Add("CD_ID", vCD_ID);
						vSelectCommand3.Fields.Add("CRD_SNR", vCRD_SNR);

						DataTable vTableCardsXUsersXApps = vSelectCommand3.ReturnData(DataBase.Instance.CreateDatabase());

						foreach (DataRow vRowCardsXUsersXApps in vTableCardsXUsersXApps.Rows)
						{


							SelectCommand vVerifyIfExistCommand = new SelectCommand(QUERYVERIFYIFEXISTCARDIMAGESXAPPSXPERSONNEL);
							vVerifyIfExistCommand.Fields.Add("USR_ID", Convert.ToDecimal(vRowCardsXUsersXApps["USR_ID"]));
							vVerifyIfExistCommand.Fields.Add("CI_ID", Convert.ToDecimal(vRowCardsXUsersXApps["CI_ID"]));
							vVerifyIfExistCommand.Fields.Add("ISS_ID", Convert.ToDecimal(vRowCardsXUsersXApps["ISS_ID"]));
							vVerifyIfExistCommand.Fields.Add("APP_ID", Convert.ToDecimal(vRowCardsXUsersXApps["APP_ID"]));
							vVerifyIfExistCommand.Fields.Add("CIAPP_SEQNBR", Convert.ToDecimal(vRowCardsXUsersXApps["CIAPP_SEQNBR"]));
							vVerifyIfExistCommand.Fields.Add("PRS_ID", this.PRS_ID);
							decimal hhhh = Convert.ToDecimal(vVerifyIfExistCommand.ReturnScalar(DataBase.Instance.CreateDatabase()));

							if (hhhh == 0)
							{
								DateTime vData = DateTime.Now;
								InsertCommand vInsertCardsImagesXAppsXPersonnelCommand = new InsertCommand("CARDIMAGESXAPPSXPERSONNEL");
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("USR_ID", this.USR_ID);
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("CI_ID", vCard.Image.CI_ID);
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("ISS_ID", vISS_ID);
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("APP_ID", Convert.ToDecimal(vRowCardsXUsersXApps["APP_ID"]));
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("CIAPP_SEQNBR", Convert.ToDecimal(vRowCardsXUsersXApps["CIAPP_SEQNBR"]));
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("PRS_ID", this.PRS_ID);
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("CIAPPPRS_STATUS", "A", ItemType.String);
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("CIAPPPRS_REGDATE", vData, ItemType.Date);
								vInsertCardsImagesXAppsXPersonnelCommand.Fields.Add("CIAPPPRS_REGUSER", pREGUSER, ItemType.String);

								vInsertCardsImagesXAppsXPersonnelCommand.Execute(DataBase.Instance.CreateDatabase());
							}
						}

						#endregion

					}
				}
			}
		}


		/// <summary>
		/// Converts the DataTable from PersonnelDo.GetOperators into a list of Operators stored in
		/// response.data. data is assigned only when rows exist. Exceptions are stored on the
		/// OperationResult rather than thrown, so a failure still returns the response as built up
		/// to that point.
		/// </summary>
		public Response GetBaseOperators(ConnectionInfo pConnInfo, DataFieldCollection pFieldValues)
		{

			OperationResult oResult = null;
			List<Operators> itens = new System.Collections.Generic.List<Operators>();
			Response response = new Response();


			try
			{
				oResult = new OperationResult();

				// oResult is a fresh instance at this check. From the result returned by
				// GetOperators, only ReturnObject is read.
				if (oResult.IsValid)
				{
					oResult = PersonnelDo.GetOperators(pConnInfo, pFieldValues);

					if (oResult.ReturnObject != null)
					{
						DataTable returndt = (DataTable)oResult.ReturnObject;
						// These fixed values are set whenever a table comes back, with or without
						// rows.
						response.returndesc = "teste";
						response.returnid = "testeid";

						if (returndt.Rows.Count > 0)
						{
							Operators ps;
							foreach (DataRow dr in returndt.Rows)
							{

								ps = new Operators();
								// Null, DBNull and empty values all become "", because
								// DBNull.ToString() returns an empty string.
								if (!String.IsNullOrEmpty(dr["PRS_ID"].ToString())) ps.id = dr["PRS_ID"].ToString();
								else ps.id = "";
								if (!String.IsNullOrEmpty(dr["PRS_HRID"].ToString())) ps.hrid = dr["PRS_HRID"].ToString();
								else ps.hrid = "";
								if (!String.IsNullOrEmpty(dr["TP_ID"].ToString())) ps.tpid = dr["TP_ID"].ToString();
								else ps.tpid = "";
								if (!String.IsNullOrEmpty(dr["USR_NAME"].ToString())) ps.name = dr["USR_NAME"].ToString();
								else ps.name = "";
								// CARD_NUMBER, like the four columns above, must exist in the
								// returned table; a missing column throws and lands in the catch.
								if (!String.IsNullOrEmpty(dr["CARD_NUMBER"].ToString())) ps.card = dr["CARD_NUMBER"].ToString();
								else ps.card = "";
								itens.Add(ps);
							}

							response.data = itens;
						}
					}
				}
			}
			catch (Exception ex)
			{
				oResult.OperationException = new SerializableException(ex);
			}
			return response;

		}
		#endregion

		#region .: Static :.

		/// <summary>
		/// Selects personnel with any function whose PRST_ID is 1, 2 or 3, whatever its PF_STATUS.
		/// Only filters[0] is used. It is appended as raw SQL right after the closing parenthesis,
		/// so it needs a leading space and a connective: " AND p.TP_ID = 5" gives "...)) AND
		/// p.TP_ID = 5".
		/// </summary>
		public static PersonnelCollection GetAllOperators(params string[] filters)
		{
			string conditions = @"WHERE p.PRS_ID IN (select prs_id from personnelxprsfcts where pf_id in (select pf_id from personnelfunctions where prst_id IN (1,2,3)))";

			if (filters != null && filters.Length > 0)
				conditions += filters[0];

			return new PersonnelCollection(1, int.MaxValue, conditions);
		}

		/// <summary>
		/// type goes through int.TryParse, so text that does not parse leaves vType at 0 and the
		/// query asks for PRST_ID = 0. Unlike GetAllOperators, only functions with PF_STATUS = 'A'
		/// count. filters[0] is appended the same way.
		/// </summary>
		public static PersonnelCollection GetDrivers(string type, params string[] filters)
		{
			int vType;
			int.TryParse(type, out vType);

			string conditions = @"WHERE p.PRS_ID IN (select prs_id from personnelxprsfcts where pf_id in (select pf_id from personnelfunctions where PRST_ID = " + vType + " AND PF_STATUS = 'A' ))";

			if (filters != null && filters.Length > 0)
				conditions += filters[0];

			return new PersonnelCollection(1, int.MaxValue, conditions);
		}

		/// <summary>
		/// The three wrappers differ only in the PRST_ID they pass: 1, 2 or 3, the same values
		/// GetAllOperators combines.
		/// </summary>
		public static PersonnelCollection GetAllDrivers(params string[] filters)
		{
			return GetDrivers("1", filters);
		}

		public static PersonnelCollection GetAllJrDrivers(params string[] filters)
		{
			return GetDrivers("2", filters);
		}

		public static PersonnelCollection GetAllFareCollectors(params string[] filters)
		{
			return GetDrivers("3", filters);
		}

		#endregion
	}
}
