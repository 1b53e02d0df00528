/*
 * Saves Provider records to the PROVIDERS table and its related tables, using the framework's
 * UpdateCommand, InsertCommand and query classes. Update and Add cut the registering user to 20
 * characters. They then either join the Transaction the caller passes or open their own, and
 * commit only a transaction they opened. Update rewrites the main row and, depending on its flags
 * and the card type, inactivates conditions and child rows, refreshes the usage plan, and inserts
 * or updates the active PROVIDERSINFO row. Both UpdatePassword overloads always run in their own
 * transaction: they retire the current info rows and insert a new active row under the next
 * sequence number.
 */
using System;
using System.Data;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Globalization;

namespace CYREVIA.Mercury.Library.Class
{
	public partial class Provider : Base.Object
	{
        /// <summary>
        /// Writes the in-memory provider back over its PROVIDERS row, keyed by PRV_ID. pType and
        /// the two bool flags choose which related tables are touched. Any failure inside the try
        /// is wrapped in a new Exception.
        /// </summary>
        public void Update(string pREGUSER, ProviderUpdateType pType, Transaction pTransaction, bool pSaveTelephonesAndEmails, bool pInactiveProviderConditions)
        {
            // The user name is cut to at most 20 characters. A 24-character name keeps its first
            // 20, and "ADMIN" stays whole. A null pREGUSER throws here, outside the try, so that
            // error is not wrapped.
            int TAM_REGUSER = 20;

            if (pREGUSER.Length < TAM_REGUSER)
            {
                TAM_REGUSER = pREGUSER.Length;
            }

            // OK_PARAM stays true when the caller supplied the transaction. It becomes false once
            // this method creates its own, and only then does it commit or roll back.
            bool OK_PARAM = true;

            pREGUSER = pREGUSER.Substring(0, TAM_REGUSER);

            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                OK_PARAM = false;
            }

            try
            {
                UpdateCommand cmd = new UpdateCommand("PROVIDERS");

                cmd.Fields.Add("PRV_DESC", this.PRV_DESC);
                cmd.Fields.Add("PRV_SHORTDESC", this.PRV_SHORTDESC);
                cmd.Fields.Add("PRV_LONGDESC", this.PRV_LONGDESC);
                cmd.Fields.Add("PRV_CONTACT", this.PRV_CONTACT);
                // PRV_STATUS is stored as a one-character string made from its char cast. An
                // underlying value of 65, for example, is stored as "A".
                cmd.Fields.Add("PRV_STATUS", Convert.ToString(((char)this.PRV_STATUS)));
                // PRV_REGDATE takes the local clock at save time, not any value held on the
                // object.
                cmd.Fields.Add("PRV_REGDATE", DateTime.Now);
                cmd.Fields.Add("PRV_REGUSER", pREGUSER);
                cmd.Fields.Add("RVG_ID", this.RVG_ID);
                cmd.Fields.Add("PRV_RAMOATIV", this.PRV_RAMOATIV);
                cmd.Fields.Add("PRV_CONTACTDEPARTMENT", this.PRV_CONTACTDEPARTMENT);
                cmd.Fields.Add("PRV_RECEIVENEWS", this.PRV_RECEIVENEWS);
                cmd.Fields.Add("PRV_HOMEPAGE", this.PRV_HOMEPAGE);
                cmd.Fields.Add("PRV_CODE", this.PRV_CODE);
                cmd.Fields.Add("PRV_QTYCREDITS", this.PRV_QTYCREDITS);
                cmd.Fields.Add("PRV_ADMINTAX", this.PRV_ADMINTAX);
                cmd.Fields.Add("PRV_MINADMINTAX", this.PRV_MINADMINTAX);
                cmd.Fields.Add("PRV_MAXNEGACCOUNTVALUE", this.PRV_MAXNEGACCOUNTVALUE);
                cmd.Fields.Add("PRV_UNIQUEFUNC", this.PRV_UNIQUEFUNC);
                cmd.Fields.Add("PRV_CARDTYPE", this.PRV_CARDTYPE);
                cmd.Fields.Add("PRV_CARDVALUE", this.PRV_CARDVALUE);
                cmd.Fields.Add("PRV_CARDUSED", this.PRV_CARDUSED);
                cmd.Fields.Add("PRV_COMMENT", this.PRV_COMMENT);
                cmd.Fields.Add("PRV_FEEDBACK", this.PRV_FEEDBACK);
                cmd.Fields.Add("PRV_MAXIMUMCARD_CORP", this.PRV_MAXIMUMCARD_CORP);
                cmd.Fields.Add("PRV_CARDVALUE_CORP", this.PRV_CARDVALUE_CORP);
                cmd.Fields.Add("PRV_ADMINTAXCARD_CORP", this.PRV_ADMINTAXCARD_CORP);
                cmd.Fields.Add("PRV_MINADMINTAXCARD_CORP", this.PRV_MINADMINTAXCARD_CORP);
                cmd.Fields.Add("PRV_ADMINTAX_CORP", this.PRV_ADMINTAX_CORP);
                cmd.Fields.Add("PRV_MINADMINTAX_CORP", this.PRV_MINADMINTAX_CORP);
                cmd.Fields.Add("PRV_MINFIRSTRECHARGE_CORP", this.PRV_MINFIRSTRECHARGE_CORP);
                cmd.Fields.Add("PRV_MINRECHARGE_CORP", this.PRV_MINRECHARGE_CORP);
                cmd.Fields.Add("PRV_MAXRECHARGE_CORP", this.PRV_MAXRECHARGE_CORP);
                cmd.Fields.Add("PRV_MINCARDORDER_CORP", this.PRV_MINCARDORDER_CORP);
                cmd.Fields.Add("PRV_MAXCARDORDER_CORP", this.PRV_MAXCARDORDER_CORP);
                cmd.Fields.Add("PRV_CONTACT_CORP", this.PRV_CONTACT_CORP);
                cmd.Fields.Add("PRV_CHARGECANCELTAX", this.PRV_CHARGECANCELTAX);
                cmd.Fields.Add("PRV_MIGRATIONSTATUS", this.PRV_MIGRATIONSTATUS);
                cmd.Fields.Add("OWN_ID", this.OWN_ID);

                // CED_ID is written only when the USECEDENTEFORPROVIDER system parameter is
                // anything other than "0". Otherwise the column is left as it is.
                if (SystemParameters.USECEDENTEFORPROVIDER != "0")
                {
                    cmd.Fields.Add("CED_ID", this.CED_ID);
                }

                // The <<PRV_ID placeholder in the condition text is bound from the Conditions
                // entry added on the next line, so the two names must match.
                cmd.Condition = "WHERE PRV_ID = <<PRV_ID";
                cmd.Conditions.Add("PRV_ID", this.PRV_ID);

                cmd.Execute(pTransaction);

                // Only conditions whose PROVIDERCONDITIONS entry has PC_UPDATEABLE = 1 are set to
                // 'I'. Other linked conditions keep their status.
                if (pInactiveProviderConditions)
                {
                    cmd = new UpdateCommand("PROVIDERSXCONDITIONS");
                    cmd.Fields.Add("PRVC_STATUS", "I");
                    cmd.Condition = "WHERE PRV_ID = <<PRV_ID AND PROVIDERSXCONDITIONS.PC_ID IN (SELECT PC.PC_ID FROM PROVIDERCONDITIONS PC WHERE PC.PC_UPDATEABLE = 1)";
                    cmd.Conditions.Add("PRV_ID", this.PRV_ID);
                    cmd.Execute(pTransaction);
                }

                // For card type 3 the active ('A') usage plan row gets the pay-limit day and next
                // bill date. Here the user name is upper-cased, unlike in PROVIDERS.
                if (this.PRV_CARDTYPE == 3M)
                {
                    cmd = new UpdateCommand("PROVIDERXUSAGEPLAN");
                    cmd.Fields.Add("PRVUP_PAYLIMITDAY", this.PRVUP_PAYLIMITDAY);
                    cmd.Fields.Add("PRVUP_NEXTBILLPROCESS", this.PRVUP_NEXTBILLPROCESS);
                    cmd.Fields.Add("PRVUP_REGUSER", pREGUSER.ToUpper());
                    cmd.Fields.Add("PRVUP_REGDATE", DateTime.Now);
                    cmd.Condition = "WHERE PRV_ID = <<PRV_ID AND PRVUP_STATUS = 'A'";
                    cmd.Conditions.Add("PRV_ID", this.PRV_ID);
                    cmd.Execute(pTransaction);
                }

                // With UpdateCollections, active documents, addresses, emails and telephones are
                // marked 'I' rather than deleted.
                if (pType == ProviderUpdateType.UpdateCollections)
                {
                    cmd = new UpdateCommand("PROVIDERDOCUMENTS");
                    cmd.Fields.Add("PRVDOC_STATUS", 'I');
                    cmd.Condition = "WHERE PRV_ID = <<PRV_ID AND PRVDOC_STATUS = 'A'";
                    cmd.Conditions.Add("PRV_ID", this.PRV_ID);
                    cmd.Execute(pTransaction);

                    cmd = new UpdateCommand("PROVIDERADDRESSES");
                    cmd.Fields.Add("PRVADD_STATUS", 'I');
                    cmd.Condition = "WHERE PRV_ID = <<PRV_ID AND PRVADD_STATUS = 'A'";
                    cmd.Conditions.Add("PRV_ID", this.PRV_ID);
                    cmd.Execute(pTransaction);

                    cmd = new UpdateCommand("PROVIDEREMAILS");
                    cmd.Fields.Add("PRVEM_STATUS", 'I');
                    cmd.Condition = "WHERE PRV_ID = <<PRV_ID AND PRVEM_STATUS = 'A'";
                    // When pSaveTelephonesAndEmails is true, only active emails with EMT_ID 2 are
                    // inactivated. When it is false, every active email is.
                    if (pSaveTelephonesAndEmails)
                        cmd.Condition += " AND EMT_ID = 2";
                    cmd.Conditions.Add("PRV_ID", this.PRV_ID);
                    cmd.Execute(pTransaction);

                    cmd = new UpdateCommand("PROVIDERTELEPHONES");
                    cmd.Fields.Add("PRVTEL_STATUS", 'I');
                    
                    cmd.Condition = "WHERE PRV_ID = <<PRV_ID AND PRVTEL_STATUS = 'A'";
                    // Likewise, the flag narrows the telephone inactivation to TT_ID 2 or 4.
                    // Without it, all active telephones are set to 'I'.
                    if (pSaveTelephonesAndEmails)
                        cmd.Condition += " AND TT_ID IN (2, 4)";    
                    cmd.Conditions.Add("PRV_ID", this.PRV_ID);
                    cmd.Execute(pTransaction);

                    // Looks for an active PROVIDERSINFO row to decide between insert and update.
                    // This query binds its parameter with the >>PRV_ID form.
                    SqlQuery query = new SqlQuery(pTransaction,
                         "SELECT PRV_ID " +
                         "FROM PROVIDERSINFO " +
                         "WHERE PRV_ID = >>PRV_ID " +
                         "AND PRVINF_STATUS = 'A'");
                    query.AddParameter("PRV_ID", this.PRV_ID);

                    DataTable dtProvidersInfo = query.ExecuteDataTable();

                    // With no active info row, one is inserted with sequence number 1 and the
                    // object's current password.
                    if (dtProvidersInfo.Rows.Count == 0)
                    {
                        InsertCommand insert = new InsertCommand("PROVIDERSINFO");
                        insert.Fields.Add("PRV_ID", this.PRV_ID);
                        insert.Fields.Add("PRVINF_SEQNBR", 1);
                        insert.Fields.Add("PRVINF_PSW", this.PRVINF_PSW);
                        insert.Fields.Add("PRVINF_STATUS", 'A');
                        insert.Fields.Add("PRVINF_REGDATE", DateTime.Now);
                        insert.Fields.Add("PRVINF_REGUSER", pREGUSER.ToUpper());
                        // An unset PRVINF_PRVSRVID of 0 is written as the integer 0, and any other
                        // value as the decimal itself.
                        if (this.PRVINF_PRVSRVID != 0M)
                            insert.Fields.Add("PRVINF_PRVSRVID", this.PRVINF_PRVSRVID);
                        else
                            insert.Fields.Add("PRVINF_PRVSRVID", 0);
                        insert.Execute(pTransaction);
                    }
                    else
                    {
                        // An existing active info row has only its PRVSRVID and audit fields
                        // refreshed. The stored password is not changed here.
                        cmd = new UpdateCommand("PROVIDERSINFO");
                        if (this.PRVINF_PRVSRVID != 0M)
                            cmd.Fields.Add("PRVINF_PRVSRVID", this.PRVINF_PRVSRVID);
                        else
                            cmd.Fields.Add("PRVINF_PRVSRVID", 0);

                        cmd.Fields.Add("PRVINF_REGUSER", pREGUSER.ToUpper());
                        cmd.Fields.Add("PRVINF_REGDATE", DateTime.Now);
                        cmd.Condition = "WHERE PRV_ID = <<PRV_ID AND PRVINF_STATUS = <<PRVINF_STATUS";
                        cmd.Conditions.Add("PRV_ID", this.PRV_ID);
                        cmd.Conditions.Add("PRVINF_STATUS", 'A');
                        cmd.Execute(pTransaction);
                    }
                }
                
                // The commit comes after every step, so a method-owned transaction saves either
                // all of the writes or none of them.
                if (!OK_PARAM)
                {
                    pTransaction.Commit();
                }

                // PRV_REGUSER on the object is updated only after every write succeeded, and after
                // the commit when the transaction is owned.
                this.PRV_REGUSER = pREGUSER;
            }
            catch (Exception e)
            {
                // A caller's transaction is left open for the caller to roll back. Only a
                // transaction created here is rolled back before the rethrow.
                if (!OK_PARAM)
                {
                    pTransaction.Rollback();
                }

                throw new Exception("Erro ao atualizar um provider", e);
            }
        }

        /// <summary>
        /// Replaces the provider's active PROVIDERSINFO row with a new one carrying the current
        /// PRVINF_PSW, all in a transaction this method opens and commits.
        /// </summary>
        public void UpdatePassword(string pREGUSER)
        {
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());

            // Atualiza os dados na Providersinfo
            List<DBItem> paramDate = new List<DBItem>();
            paramDate.Add(new DBItem("PRV_ID", this.PRV_ID));

            try
            {
                // Gets the next PRVINF_SEQNBR for this provider alone, since the PRV_ID item in
                // paramDate scopes it.
                decimal sequence = DataBase.Max.NextValue("PROVIDERSINFO", "PRVINF_SEQNBR", transaction, paramDate);

                string lSeqNbr = null;
                // Reads a number from the currently active info row before that row is inactivated
                // below. Any failure leaves lSeqNbr null. An empty or non-numeric result makes
                // Convert.ToDecimal throw, and a result of 0 throws on purpose; both end in the
                // empty catch.
                try
                {
                    SelectCommand selectCommand = new SelectCommand(SELECT_PROVIDERSINFO_2);
                    selectCommand.Fields.Add("PRV_ID", this.PRV_ID);
                    selectCommand.Fields.Add("PRVINF_STATUS", 'A');
                    string lPRVINF_SEQNBR = Convert.ToString(selectCommand.ReturnScalar(transaction));
                    decimal lSeqDecimal = Convert.ToDecimal(lPRVINF_SEQNBR);
                    if (lSeqDecimal == 0) throw new Exception("Erro");
                    lSeqNbr = lPRVINF_SEQNBR;
                }
                catch
                {
                }

                // Inativa as informaçoes atuais do provider na PROVIDERSINFO
                UpdateCommand updatecmd = new UpdateCommand("PROVIDERSINFO");
                // Only rows still marked 'A' are retired, so older inactive rows keep their data.
                updatecmd.Fields.Add("PRVINF_STATUS", 'I');
                updatecmd.Condition = "WHERE PRV_ID = <<PRV_ID AND PRVINF_STATUS = <<PRVINF_STATUS";
                updatecmd.Conditions.Add("PRV_ID", this.PRV_ID);
                updatecmd.Conditions.Add("PRVINF_STATUS", 'A');
                updatecmd.Execute(transaction);

                InsertCommand insertCmd = new InsertCommand("PROVIDERSINFO");
                insertCmd.Fields.Add("PRV_ID", this.PRV_ID);
                insertCmd.Fields.Add("PRVINF_SEQNBR", sequence);
                insertCmd.Fields.Add("PRVINF_PSW", this.PRVINF_PSW);
                insertCmd.Fields.Add("PRVINF_STATUS", 'A');
                insertCmd.Fields.Add("PRVINF_REGDATE", DateTime.Now);
                insertCmd.Fields.Add("PRVINF_REGUSER", pREGUSER);
                // When the lookup above failed or returned 0, PRVINF_PRVSRVID is written as null.
                insertCmd.Fields.Add("PRVINF_PRVSRVID", lSeqNbr);
                insertCmd.Execute(transaction);
                // The commit follows both the inactivation and the insert, so a failure between
                // them leaves the old row active after the rollback.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                throw new Exception("Erro ao atualizar o password do provider", ex);
            }
        }

        /// <summary>
        /// Does the same as the other overload, but also records pStatus in PRVINF_UPDATEPSW.
        /// </summary>
        public void UpdatePassword(string pStatus, string pREGUSER)
        {
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());

            // Atualiza os dados na Providersinfo
            List<DBItem> paramDate = new List<DBItem>();
            paramDate.Add(new DBItem("PRV_ID", this.PRV_ID));

            try
            {
                decimal sequence = DataBase.Max.NextValue("PROVIDERSINFO", "PRVINF_SEQNBR", transaction, paramDate);

                string lSeqNbr = null;
                try
                {
                    SelectCommand selectCommand = new SelectCommand(SELECT_PROVIDERSINFO_2);
                    selectCommand.Fields.Add("PRV_ID", this.PRV_ID);
                    selectCommand.Fields.Add("PRVINF_STATUS", 'A');
                    string lPRVINF_SEQNBR = Convert.ToString(selectCommand.ReturnScalar(transaction));
                    decimal lSeqDecimal = Convert.ToDecimal(lPRVINF_SEQNBR);
                    if (lSeqDecimal == 0) throw new Exception("Erro");
                    lSeqNbr = lPRVINF_SEQNBR;
                }
                catch
                {
                }

                // Inativa as informaçoes atuais do provider na PROVIDERSINFO
                UpdateCommand updatecmd = new UpdateCommand("PROVIDERSINFO");
                updatecmd.Fields.Add("PRVINF_STATUS", 'I');
                // Unlike the other overload, this condition has no status filter, so every info
                // row of the provider is set to 'I', whatever its current status.
                updatecmd.Condition = "WHERE PRV_ID = <<PRV_ID";
                updatecmd.Conditions.Add("PRV_ID", this.PRV_ID);
                updatecmd.Execute(transaction);

                InsertCommand insertCmd = new InsertCommand("PROVIDERSINFO");
                insertCmd.Fields.Add("PRV_ID", this.PRV_ID);
                insertCmd.Fields.Add("PRVINF_SEQNBR", sequence);
                insertCmd.Fields.Add("PRVINF_PSW", this.PRVINF_PSW);
                // The status is passed as the string "A", where other inserts here use the char
                // 'A'.
                insertCmd.Fields.Add("PRVINF_STATUS", "A");
                insertCmd.Fields.Add("PRVINF_REGDATE", DateTime.Now);
                insertCmd.Fields.Add("PRVINF_REGUSER", pREGUSER);
                insertCmd.Fields.Add("PRVINF_UPDATEPSW", pStatus);
                insertCmd.Fields.Add("PRVINF_PRVSRVID", lSeqNbr);
                insertCmd.Execute(transaction);

                transaction.Commit();
            }
            catch(Exception ex)
            {
                transaction.Rollback();
                throw new Exception("Erro ao atualizar o password do provider", ex);
            }
        }

        /// <summary>
        /// Sets a single PROVIDERS column for this provider on a freshly created database
        /// connection, outside any transaction. There is no try/catch, so errors reach the caller
        /// unwrapped.
        /// </summary>
        public void UpdateAcceptContract(decimal PRV_ACCEPTCONTRACT)
		{
			UpdateCommand cmd = new UpdateCommand("PROVIDERS");
			
			cmd.Condition = " WHERE PRV_ID = <<PRV_ID";
			cmd.Conditions.Add("PRV_ID", this.PRV_ID);

			cmd.Fields.Add("PRV_ACCEPTCONTRACT", PRV_ACCEPTCONTRACT);

			cmd.Execute(DataBase.Instance.CreateDatabase());
		}
		
		/// <summary>
		/// Inserts with a PROVIDERSINFO row, in a transaction the callee creates and commits.
		/// </summary>
		public static void Add(Provider pProvider, string pREGUSER)
		{
			Provider.Add(pProvider, pREGUSER, true, null);
		}
        
		/// <summary>
		/// Inserts a new provider, assigning its PRV_ID, and optionally adds its first info row and
		/// a usage plan. It uses pTransaction when one is given and otherwise opens one.
		/// </summary>
		public static void Add(Provider pProvider, string pREGUSER, bool pInsertIntoProviderInfo, Transaction pTransaction)
		{
			List<DBItem> paramDate = new List<DBItem>();
            paramDate.Add(new DBItem("PRV_ID", pProvider.PRV_ID));

			int TAM_REGUSER = 20;
			
			if (pREGUSER.Length < TAM_REGUSER)
			{
				TAM_REGUSER = pREGUSER.Length;	
			}

            // Applies the same 20-character cut as Update. A 30-character name keeps its first 20.
            pREGUSER = pREGUSER.Substring(0, TAM_REGUSER);
            bool OK_PARAM = true;
			if (pTransaction == null)
			{
				pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                OK_PARAM = false;
			}
			
			// These defaults change the caller's object even if the insert later fails. Null
			// homepage and department become empty strings.
			if (pProvider.PRV_HOMEPAGE == null) pProvider.PRV_HOMEPAGE = String.Empty;
			if (pProvider.PRV_CONTACTDEPARTMENT == null) pProvider.PRV_CONTACTDEPARTMENT = String.Empty;
			
			// An empty or null short or long description falls back to PRV_DESC.
			if (pProvider.PRV_SHORTDESC == null || pProvider.PRV_SHORTDESC.Length == 0)	pProvider.PRV_SHORTDESC = pProvider.PRV_DESC;
			if (pProvider.PRV_LONGDESC == null || pProvider.PRV_LONGDESC.Length == 0) pProvider.PRV_LONGDESC = pProvider.PRV_DESC;
			
			try
			{
                // The new key comes from the PRV_ID sequence and is also copied to _PRV_ID on the
                // object.
                pProvider.PRV_ID = DataBase.Sequence.NextValue("PRV_ID");
                pProvider._PRV_ID = pProvider.PRV_ID;
                decimal sequence = DataBase.Max.NextValue("PROVIDERSINFO", "PRVINF_SEQNBR", paramDate);

				// If the sequence yields 0, the key comes from DataBase.Max.NextValue on
				// PROVIDERS.PRV_ID inside the transaction instead.
				if (pProvider.PRV_ID == 0M)
				{	
					pProvider.PRV_ID = DataBase.Max.NextValue("PROVIDERS", "PRV_ID", pTransaction);
                }

				// The string "null" marks an unset PRVSRVID. When it is 0, the column is left out
				// of the info insert, whereas Update writes 0.
				string lPRVINF_PRVSRVID = "null";

				if (pProvider.PRVINF_PRVSRVID != 0M)
				{
					lPRVINF_PRVSRVID = pProvider.PRVINF_PRVSRVID.ToString();
				}
					
				InsertCommand cmd = new InsertCommand("PROVIDERS");
				cmd.Fields.Add("PRV_ID", pProvider.PRV_ID);
				cmd.Fields.Add("PRV_DESC", pProvider.PRV_DESC);
				cmd.Fields.Add("RVG_ID", pProvider.RVG_ID);
				cmd.Fields.Add("PRV_SHORTDESC", pProvider.PRV_SHORTDESC);
				cmd.Fields.Add("PRV_LONGDESC", pProvider.PRV_LONGDESC);
				cmd.Fields.Add("PRV_CONTACT", pProvider.PRV_CONTACT);
                cmd.Fields.Add("PRV_STATUS", Convert.ToString(((char)pProvider.PRV_STATUS)));
				cmd.Fields.Add("PRV_REGDATE", DateTime.Now);
				cmd.Fields.Add("PRV_REGUSER", pREGUSER);
				cmd.Fields.Add("PRV_CONTACTDEPARTMENT", pProvider.PRV_CONTACTDEPARTMENT);
				cmd.Fields.Add("PRV_RECEIVENEWS", pProvider.PRV_RECEIVENEWS);
				cmd.Fields.Add("PRV_HOMEPAGE", pProvider.PRV_HOMEPAGE);
				cmd.Fields.Add("PRV_CODE", pProvider.PRV_CODE);
				cmd.Fields.Add("PRV_QTYCREDITS", pProvider.PRV_QTYCREDITS);
				cmd.Fields.Add("PRV_ADMINTAX", pProvider.PRV_ADMINTAX);
				cmd.Fields.Add("PRV_MINADMINTAX", pProvider.PRV_MINADMINTAX);
				cmd.Fields.Add("PRV_MAXNEGACCOUNTVALUE", pProvider.PRV_MAXNEGACCOUNTVALUE);
                cmd.Fields.Add("PRV_UNIQUEFUNC", pProvider.PRV_UNIQUEFUNC);
				cmd.Fields.Add("PRV_CARDTYPE", pProvider.PRV_CARDTYPE);
				cmd.Fields.Add("PRV_CARDVALUE", pProvider.PRV_CARDVALUE);
				cmd.Fields.Add("PRV_CARDUSED", pProvider.PRV_CARDUSED);
				cmd.Fields.Add("PRV_COMMENT", pProvider.PRV_COMMENT);
				cmd.Fields.Add("PRV_FEEDBACK", pProvider.PRV_FEEDBACK);
                cmd.Fields.Add("PRV_DELIVERY", pProvider.PRV_DELIVERY);
				cmd.Fields.Add("PRV_RAMOATIV", pProvider.PRV_RAMOATIV);
                cmd.Fields.Add("PRV_CHARGECANCELTAX", pProvider.PRV_CHARGECANCELTAX);
                cmd.Fields.Add("PRV_MIGRATIONSTATUS", pProvider.PRV_MIGRATIONSTATUS);
                cmd.Fields.Add("OWN_ID", pProvider.OWN_ID);
                // CED_ID follows the same system-parameter rule as in Update.
                if(SystemParameters.USECEDENTEFORPROVIDER != "0") cmd.Fields.Add("CED_ID", pProvider.CED_ID);

                cmd.Execute(pTransaction);

				// When pInsertIntoProviderInfo is false, no PROVIDERSINFO row is created. Update
				// would later insert one with sequence number 1.
				if (pInsertIntoProviderInfo)
				{
					cmd = new InsertCommand("PROVIDERSINFO");
					cmd.Fields.Add("PRV_ID", pProvider.PRV_ID);
					cmd.Fields.Add("PRVINF_SEQNBR", sequence);
					cmd.Fields.Add("PRVINF_PSW", pProvider.PRVINF_PSW);
					cmd.Fields.Add("PRVINF_STATUS", 'A');
					cmd.Fields.Add("PRVINF_REGDATE", DateTime.Now);
					cmd.Fields.Add("PRVINF_REGUSER", pREGUSER);
					if (lPRVINF_PRVSRVID != "null") cmd.Fields.Add("PRVINF_PRVSRVID", lPRVINF_PRVSRVID);
					cmd.Execute(pTransaction);
				}

                DataObjects.OperationResult lResult = new DataObjects.OperationResult();

                DataObjects.DataFieldCollection collection = new DataObjects.DataFieldCollection();
                // Card type 3 also gets a usage plan row, built as a field collection and handed
                // to ProviderXUsagePlan.Add in the same transaction.
                if (pProvider.PRV_CARDTYPE == 3M)
                {
                    collection.Add(DataObjects.TableDefinitions.ProviderXUsagePlanTd._PRV_ID, pProvider.PRV_ID);
                    collection.Add(DataObjects.TableDefinitions.ProviderXUsagePlanTd._PRVUP_PAYLIMITDAY, pProvider.PRVUP_PAYLIMITDAY);
                    
                    // An unset next bill date, DateTime.MinValue, is left out of the collection
                    // instead of being stored.
                    if (pProvider.PRVUP_NEXTBILLPROCESS != DateTime.MinValue)
                        collection.Add(DataObjects.TableDefinitions.ProviderXUsagePlanTd._PRVUP_NEXTBILLPROCESS, pProvider.PRVUP_NEXTBILLPROCESS);

                    collection.Add(DataObjects.TableDefinitions.ProviderXUsagePlanTd._PRVUP_REGUSER, pREGUSER);
                     
                    lResult = ProviderXUsagePlan.Add(collection, pTransaction);
                    // A failed plan insert raises an exception, so the catch below rolls back and
                    // reports it to the caller.
                    if (!lResult.IsValid)
                    {
                        throw new Exception("Erro ao inserir o plano de uso do provider");
                    }
                }

                // The commit happens only after the provider, info and plan inserts, and only when
                // this method opened the transaction.
                if (!OK_PARAM)
				{
					pTransaction.Commit();
				}

				pProvider.PRV_REGUSER = pREGUSER;
			}
			catch(Exception e)
			{
                // Unlike Update, the rollback here runs whether or not the transaction came from
                // the caller. The error is then wrapped and rethrown.
                pTransaction.Rollback();
				throw new global::System.Exception("Erro ao inserir um provider", e);
			}
		}

        /// <summary>
        /// Delegates to the two-argument AddType, with null as the second argument.
        /// </summary>
        public void AddType(string pPRVT_CODE)
        {
            AddType(pPRVT_CODE, null);
        }
    }
}
