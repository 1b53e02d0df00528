/*
 * Writes and reads a provider's detail rows (types, addresses, documents, conditions, e-mails and
 * telephones), always keyed by the current object's PRV_ID and stamped with PRV_REGUSER. The Add
 * methods that take a Transaction work the same way: a caller's transaction is used without
 * committing it, while null makes the method open one on a new database and commit it itself. On
 * any exception they roll back whichever transaction is in use and rethrow the error wrapped with
 * a message. The sequenced child tables first run Clear.OnlyLastSequences with a status "I" set,
 * then take the next sequence number for the provider and insert the new row with status 'A'. The
 * read-only methods query by PRV_ID on a new database with no transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Library.Base;
using static CYREVIA.Mercury.Library.Extensions;
using CYREVIA.Mercury.Utility;
using Object = System.Object;
namespace CYREVIA.Mercury.Library.Class
{
	public partial class Provider : Base.Object
	{
        /// <summary>
        /// Links a type code to the provider, or re-activates the link if it already exists. For
        /// example, if provider 7 already has a row for the code, that row's PRVPRVT_STATUS is set
        /// back to 'A' and no duplicate row is inserted.
        /// </summary>
        public void AddType(string pPRVT_CODE, Transaction pTransaction)
        {
            DateTime dtNow = DateTime.Now;
            if (REGDATE != DateTime.MinValue)
                dtNow = REGDATE;

            // The flag is true when the caller supplied the transaction, and false when the method
            // created it and must commit it.
            bool localTransaction = true;

            // A null transaction makes the method own the unit of work, so the commit further down
            // runs only in that case.
            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                localTransaction = false;
            }

			try
			{
                // Counts existing PROVIDERSXPROVIDERTYPES rows for this PRV_ID and type code to
                // choose between insert and update.
                SelectCommand objSelect = new SelectCommand(SELECT_COUNT_PROVIDERSXPROVIDERTYPES_2);

                objSelect.Fields.Add("PRV_ID", PRV_ID);
                objSelect.Fields.Add("PRVT_CODE", pPRVT_CODE);

                Object objReturn = objSelect.ReturnScalar(pTransaction);
                // The scalar is compared as text, so a count of 0 in any numeric type takes the
                // insert branch, and every other count takes the update branch.
                if (objReturn.ToString() == "0")
                {
                    // insere o tipo do usuário
                    InsertCommand objInsert = new InsertCommand("PROVIDERSXPROVIDERTYPES");

                    objInsert.Fields.Add("PRV_ID", PRV_ID);
                    objInsert.Fields.Add("PRVT_CODE", pPRVT_CODE);
                    objInsert.Fields.Add("PRVPRVT_EXPPERIOD", 0);
                    objInsert.Fields.Add("PRVPRVT_STATUS", 'A');
                    objInsert.Fields.Add("PRVPRVT_REGDATE", DateTime.Now);
                    objInsert.Fields.Add("PRVPRVT_REGUSER", PRV_REGUSER);

                    objInsert.Execute(pTransaction);
                }
                else
                {
                    // atualiza o status do provider type
                    UpdateCommand objUpdate = new UpdateCommand("PROVIDERSXPROVIDERTYPES");

                    objUpdate.Fields.Add("PRVPRVT_STATUS", 'A');

                    objUpdate.Condition = "WHERE PRV_ID = <<PRV_ID AND PRVT_CODE = <<PRVT_CODE";
                    objUpdate.Conditions.Add("PRV_ID", PRV_ID);
                    objUpdate.Conditions.Add("PRVT_CODE", pPRVT_CODE);

                    objUpdate.Execute(pTransaction);
                }

				// Commits only a transaction this method opened; a caller's transaction is left
				// for the caller to commit.
				if (!localTransaction)
					pTransaction.Commit();
			}
			catch(Exception ex)
			{
				// The rollback also hits a transaction passed in by the caller, so one failure
				// here undoes the caller's earlier work in it.
				pTransaction.Rollback();

				throw new Exception("Erro ao inserir um tipo de usuário", ex);
			}
        }

        /// <summary>
        /// Adds an address in its own transaction, which is always created and committed here, and
        /// does not do the city lookup that the transaction overload does.
        /// </summary>
        public void AddAddress(decimal pAT_ID, string pLTR_CODE, string pST_CODE, string pPRVADD_ADDRESS, string pPRVADD_ADDNBR, string pPRVADD_ADDCOMP, string pPRVADD_DISTRICT, string pPRVADD_CITY, string pPRVADD_ZIP)
        {
            List<DBItem> lstClearSequence = new List<DBItem>();
            lstClearSequence.Add(new DBItem("PRV_ID", PRV_ID));

            Transaction objTransaction = new Transaction(DataBase.Instance.CreateDatabase());

			try
			{
                // Caps PRV_REGUSER at 20 characters on the object itself, so the value stays cut
                // for later calls. A 25-character user becomes its first 20, and a shorter one is
                // unchanged.
                if (PRV_REGUSER.Length < 20)
                    PRV_REGUSER = PRV_REGUSER.Substring(0, PRV_REGUSER.Length);
                else
                    PRV_REGUSER = PRV_REGUSER.Substring(0, 20);

                List<DBItem> lstSets = new List<DBItem>();
                lstSets.Add(new DBItem(ProviderAddressTd._PRVADD_STATUS.Name, "I"));

                // Runs the sequence clean-up on PROVIDERADDRESSES for this PRV_ID, keyed on
                // PRVADD_SEQNBR, with a set list that assigns PRVADD_STATUS "I". It must run
                // before NextValue so the new sequence is taken after the clean-up.
                Mercury.Library.DataBase.Clear.OnlyLastSequences(ProviderAddressTd.TableName, new decimal(99), new decimal(0), objTransaction, lstClearSequence, new DBItem(ProviderAddressTd._PRVADD_SEQNBR.Name, null), null, lstSets);
                
                lstSets = null;

                // The sequence number is scoped by the same PRV_ID filter, so each provider's
                // addresses have their own numbering.
                decimal nSequence = Mercury.Library.DataBase.Max.NextValue("PROVIDERADDRESSES", "PRVADD_SEQNBR", objTransaction, lstClearSequence);

                InsertCommand objInsert = new InsertCommand("PROVIDERADDRESSES");

                objInsert.Fields.Add("PRV_ID", PRV_ID);
                objInsert.Fields.Add("AT_ID", pAT_ID);
                objInsert.Fields.Add("PRVADD_SEQNBR", nSequence);
                objInsert.Fields.Add("LTR_CODE", pLTR_CODE);
                objInsert.Fields.Add("ST_CODE", pST_CODE);
                objInsert.Fields.Add("PRVADD_ADDRESS", pPRVADD_ADDRESS);
                objInsert.Fields.Add("PRVADD_ADDNBR", pPRVADD_ADDNBR);
                objInsert.Fields.Add("PRVADD_ADDCOMP", pPRVADD_ADDCOMP);
                objInsert.Fields.Add("PRVADD_DISTRICT", pPRVADD_DISTRICT);
                objInsert.Fields.Add("PRVADD_CITY", pPRVADD_CITY);
                objInsert.Fields.Add("PRVADD_ZIP", pPRVADD_ZIP);
                objInsert.Fields.Add("PRVADD_STATUS", 'A');
                objInsert.Fields.Add("PRVADD_REGDATE", DateTime.Now);
                objInsert.Fields.Add("PRVADD_REGUSER", PRV_REGUSER);

                objInsert.Execute(objTransaction);
               
                // The insert is committed only after the clean-up, the sequence read and the
                // insert all succeed on the same transaction.
                objTransaction.Commit();
			}
			catch(Exception ex)
			{
				objTransaction.Rollback();
				throw new Exception("Erro ao inserir novo endereço para um Provider", ex);
			}
        }

        /// <summary>
        /// Adds an address like the overload above, but also resolves or creates the city row and
        /// stores its CIT_ID on the address. PRV_REGUSER is not cut to 20 characters here.
        /// </summary>
        public void AddAddress(decimal pAT_ID, string pLTR_CODE, string pST_CODE, string pPRVADD_ADDRESS, string pPRVADD_ADDNBR, string pPRVADD_ADDCOMP, string pPRVADD_DISTRICT, string pPRVADD_CITY, string pPRVADD_ZIP, Transaction pTransaction)
        {
            List<DBItem> lstClearSequence = new List<DBItem>();
            lstClearSequence.Add(new DBItem("PRV_ID", PRV_ID));
            
            DateTime dtNow = DateTime.Now;
            if (REGDATE != DateTime.MinValue)
                dtNow = REGDATE;

            bool localTransaction = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                localTransaction = false;
            }

            try
            {
                List<DBItem> lstSets = new List<DBItem>();
                lstSets.Add(new DBItem(ProviderAddressTd._PRVADD_STATUS.Name, "I"));

                // Same clean-up as in the other overload, run on the transaction in use so it
                // rolls back together with the insert.
                Mercury.Library.DataBase.Clear.OnlyLastSequences(ProviderAddressTd.TableName, new decimal(99), new decimal(0), pTransaction, lstClearSequence, new DBItem(ProviderAddressTd._PRVADD_SEQNBR.Name, null), null, lstSets);

                lstSets = null;

                decimal nSequence = Mercury.Library.DataBase.Max.NextValue("PROVIDERADDRESSES", "PRVADD_SEQNBR", pTransaction, lstClearSequence);

                InsertCommand objInsert = new InsertCommand("PROVIDERADDRESSES");

                objInsert.Fields.Add("PRV_ID", PRV_ID);
                objInsert.Fields.Add("AT_ID", pAT_ID);
                objInsert.Fields.Add("PRVADD_SEQNBR", nSequence);
                objInsert.Fields.Add("LTR_CODE", pLTR_CODE);
                objInsert.Fields.Add("ST_CODE", pST_CODE);
                objInsert.Fields.Add("PRVADD_ADDRESS", pPRVADD_ADDRESS);
                objInsert.Fields.Add("PRVADD_ADDNBR", pPRVADD_ADDNBR);
                objInsert.Fields.Add("PRVADD_ADDCOMP", pPRVADD_ADDCOMP);
                objInsert.Fields.Add("PRVADD_DISTRICT", pPRVADD_DISTRICT);
                objInsert.Fields.Add("PRVADD_CITY", pPRVADD_CITY);
                objInsert.Fields.Add("PRVADD_ZIP", pPRVADD_ZIP);
                objInsert.Fields.Add("PRVADD_STATUS", 'A');
                objInsert.Fields.Add("PRVADD_REGDATE", DateTime.Now);
                objInsert.Fields.Add("PRVADD_REGUSER", PRV_REGUSER);

                //Procura a cidade na base de dados
                //Caso não exista, insere a cidade e cria o relacionamento com o registrado.
                //Caso exista, seleciona o id para poder inserir o relacionamento
                string strQry = gQueryExistsCity;
                // Builds the WHERE filters in two passes. The first Format puts a city clause
                // containing a new {0} placeholder into gQueryExistsCity, and the second Format
                // fills that placeholder with the state clause.
                if (string.IsNullOrEmpty(pPRVADD_CITY))
                    strQry = string.Format(gQueryExistsCity, " AND CIT_DESC is null {0}");
                else
                    strQry = string.Format(gQueryExistsCity, " AND CIT_DESC = <<CIT_DESC {0}");
                
                // For example, city "X" with an empty state ends with " AND CIT_DESC = <<CIT_DESC
                // AND ST_CODE is null". When both are empty, both clauses test for null.
                if (string.IsNullOrEmpty(pST_CODE))
                    strQry = string.Format(strQry, " AND ST_CODE is null");
                else
                    strQry = string.Format(strQry, " AND ST_CODE = <<ST_CODE");
                

                // Parameters are added only for the clauses that use them, and both are
                // upper-cased, so the match on CIT_DESC and ST_CODE uses upper-case values.
                SelectCommand selCity = new SelectCommand(strQry);
                if (!string.IsNullOrEmpty(pPRVADD_CITY))
                    selCity.Fields.Add("CIT_DESC", pPRVADD_CITY.ToUpper());
                if (!string.IsNullOrEmpty(pST_CODE))
                    selCity.Fields.Add("ST_CODE", pST_CODE.ToUpper());
                // The lookup runs on a new database object rather than on pTransaction, so it does
                // not see uncommitted rows from the caller's transaction.
                DataRow row = selCity.ReturnDataRow(DataBase.Instance.CreateDatabase());

                //Caso nao retorne, a cidade informada nao está cadastrada no mercury e, portanto, deve ser inserida
                if (row != null)
                {
                    // When a matching row exists, its CIT_ID is copied into the insert as text.
                    if(row["CIT_ID"] != null){
                        // Seta o Id da cidade 
                        objInsert.Fields.Add("CIT_ID", row["CIT_ID"].ToString());
                    }
                }
                else
                {
                    //inserir registros na entidade City.
                    Cities cities = new Cities();
                    // Creates the city with the values exactly as given (not upper-cased) and
                    // REG_ID and SUBREG_ID set to -1. Cities.Add is called without pTransaction,
                    // so a later rollback here does not remove the city.
                    cities.CIT_DESC = pPRVADD_CITY;
                    cities.ST_CODE = pST_CODE;
                    cities.REG_ID = -1;
                    cities.SUBREG_ID = -1;
                    cities.Add();

                    //Seta o Id recem inserido para a cidade
                    objInsert.Fields.Add("CIT_ID", cities.CIT_ID);
                }

                // The address insert runs only after CIT_ID has been set by one of the two
                // branches above.
                objInsert.Execute(pTransaction);

                if (!localTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back the transaction in use, whether it was created here or passed in,
                // then rethrows.
                pTransaction.Rollback();
                throw new Exception("Erro ao inserir novo endereço para um Provider", ex);
            }
        }

        /// <summary>
        /// Passing null makes the three-argument overload open and commit its own transaction.
        /// </summary>
        public void AddDocuments(decimal pDT_ID, string pPRVDOC_NUMBER)
        {
            this.AddDocuments(pDT_ID, pPRVDOC_NUMBER, null);
        }

        public void AddDocuments(decimal pDT_ID, string pPRVDOC_NUMBER, Transaction pTransaction)
        {
            List<DBItem> lstClearSequence = new List<DBItem>();
            lstClearSequence.Add(new DBItem("PRV_ID", PRV_ID));
            
            // The registration date is REGDATE when it has been set (not DateTime.MinValue), and
            // otherwise the current time. Only the methods that write dtNow into the row use it.
            DateTime dtNow = DateTime.Now;
            if (REGDATE != DateTime.MinValue)
                dtNow = REGDATE;

            bool localTransaction = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                localTransaction = false;
            }

            try
            {
                List<DBItem> lstSets = new List<DBItem>();
                lstSets.Add(new DBItem(ProviderDocumentTd._PRVDOC_STATUS.Name, "I"));

                Mercury.Library.DataBase.Clear.OnlyLastSequences(ProviderDocumentTd.TableName, new decimal(99), new decimal(0), pTransaction, lstClearSequence, new DBItem(ProviderDocumentTd._PRVDOC_SEQNBR.Name, null), null, lstSets);

                lstSets = null;

                // The next PRVDOC_SEQNBR is computed per PRV_ID, after the status clean-up on
                // PROVIDERDOCUMENTS.
                decimal nSequence = Mercury.Library.DataBase.Max.NextValue("PROVIDERDOCUMENTS", "PRVDOC_SEQNBR", pTransaction, lstClearSequence);

                string strNationality = string.Empty;
                string strREGULAR = string.Empty;
                
                
                InsertCommand objInsert = new InsertCommand("PROVIDERDOCUMENTS");

                objInsert.Fields.Add("DT_ID", pDT_ID);
                objInsert.Fields.Add("PRV_ID", PRV_ID);
                objInsert.Fields.Add("PRVDOC_SEQNBR", nSequence);
                objInsert.Fields.Add("PRVDOC_NUMBER", pPRVDOC_NUMBER);                

                objInsert.Fields.Add("PRVDOC_STATUS", 'A');
                // Unlike the address inserts, this uses dtNow, so a preset REGDATE becomes the
                // document's registration date.
                objInsert.Fields.Add("PRVDOC_REGDATE", dtNow);
                objInsert.Fields.Add("PRVDOC_REGUSER", PRV_REGUSER);

                objInsert.Execute(pTransaction);

                if (!localTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();
                throw new Exception("Erro ao inserir novo documento para um Provider", ex);
            }
        }

        /// <summary>
        /// Inserts a PROVIDERSXCONDITIONS row linking the provider to a condition id and a PCIM_ID.
        /// It has no sequence clean-up and no status-"I" step.
        /// </summary>
        public void AddConditions(decimal pPC_ID, decimal pPCIM_ID, Transaction pTransaction)
        {
            DateTime dtNow = DateTime.Now;
            if (REGDATE != DateTime.MinValue)
                dtNow = REGDATE;

            bool localTransaction = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                localTransaction = false;
            }
            
            try
            {
                decimal nSequence = Mercury.Library.DataBase.Max.NextValue("PROVIDERSXCONDITIONS", "PRVC_ID", pTransaction);

                InsertCommand objInsert = new InsertCommand("PROVIDERSXCONDITIONS");

                objInsert.Fields.Add("PRV_ID", PRV_ID);
                objInsert.Fields.Add("PC_ID", pPC_ID);

                // PRVC_REGDATE takes dtNow, so it follows REGDATE when that is set.
                objInsert.Fields.Add("PRVC_STATUS", 'A');
                objInsert.Fields.Add("PRVC_REGDATE", dtNow);
                objInsert.Fields.Add("PRVC_REGUSER", PRV_REGUSER);
                objInsert.Fields.Add("PCIM_ID", pPCIM_ID);

                objInsert.Execute(pTransaction);

                if (!localTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();

                throw new Exception("Erro ao inserir novo modelo de intervalo para uma Modalidade", ex);
            }
        }

        /// <summary>
        /// Passing null makes the overload below open and commit its own transaction.
        /// </summary>
        public void AddEmails(decimal pEMT_ID, string pPRVEM_ACCOUNT)
        {
            AddEmails(pEMT_ID, pPRVEM_ACCOUNT, null);
        }
        /// <summary>
        /// Same clean-up, per-provider sequence and insert pattern as documents, applied to
        /// PROVIDEREMAILS.
        /// </summary>
        public void AddEmails(decimal pEMT_ID, string pPRVEM_ACCOUNT, Transaction pTransaction)
        {
            List<DBItem> lstClearSequence = new List<DBItem>();
            lstClearSequence.Add(new DBItem("PRV_ID", PRV_ID));
            
            DateTime dtNow = DateTime.Now;
            if (REGDATE != DateTime.MinValue)
                dtNow = REGDATE;

            bool localTransaction = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                localTransaction = false;
            }

            try
            {
                List<DBItem> lstSets = new List<DBItem>();
                lstSets.Add(new DBItem(ProviderEmailTd._PRVEM_STATUS.Name, "I"));

                Mercury.Library.DataBase.Clear.OnlyLastSequences(ProviderEmailTd.TableName, new decimal(99), new decimal(0), pTransaction, lstClearSequence, new DBItem(ProviderEmailTd._PRVEM_SEQNBR.Name, null), null, lstSets);

                lstSets = null;

                decimal nSequence = Mercury.Library.DataBase.Max.NextValue("PROVIDEREMAILS", "PRVEM_SEQNBR", pTransaction, lstClearSequence);

                InsertCommand objInsert = new InsertCommand("PROVIDEREMAILS");

                objInsert.Fields.Add("EMT_ID", pEMT_ID);
                objInsert.Fields.Add("PRV_ID", PRV_ID);
                objInsert.Fields.Add("PRVEM_SEQNBR", nSequence);
                objInsert.Fields.Add("PRVEM_ACCOUNT", pPRVEM_ACCOUNT);              

                objInsert.Fields.Add("PRVEM_STATUS", 'A');
                objInsert.Fields.Add("PRVEM_REGDATE", dtNow);
                objInsert.Fields.Add("PRVEM_REGUSER", PRV_REGUSER);

                objInsert.Execute(pTransaction);

                if (!localTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();
                throw new Exception("Erro ao inserir novo email para um Provider", ex);
            }
        }

        /// <summary>
        /// Passing null makes the four-argument overload open and commit its own transaction.
        /// </summary>
        public void AddTelephones(decimal pTT_ID, decimal pPRVRTEL_AREACODE, string pPRVTEL_NUMBER)
        {
            AddTelephones(pTT_ID, pPRVRTEL_AREACODE, pPRVTEL_NUMBER, null);
        }
        /// <summary>
        /// Same pattern on PROVIDERTELEPHONES, with no complement column.
        /// </summary>
        public void AddTelephones(decimal pTT_ID, decimal pPRVTEL_AREACODE, string pPRVTEL_NUMBER, Transaction pTransaction)
        {
            List<DBItem> lstClearSequence = new List<DBItem>();
            lstClearSequence.Add(new DBItem("PRV_ID", PRV_ID));
            
            DateTime dtNow = DateTime.Now;
            if (REGDATE != DateTime.MinValue)
                dtNow = REGDATE;

            bool localTransaction = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                localTransaction = false;
            }

            try
            {
                List<DBItem> lstSets = new List<DBItem>();
                lstSets.Add(new DBItem(ProviderTelephoneTd._PRVTEL_STATUS.Name, "I"));

                Mercury.Library.DataBase.Clear.OnlyLastSequences(ProviderTelephoneTd.TableName, new decimal(99), new decimal(0), pTransaction, lstClearSequence, new DBItem(ProviderTelephoneTd._PRVTEL_SEQNBR.Name, null), null, lstSets);

                lstSets = null;

                decimal nSequence = Mercury.Library.DataBase.Max.NextValue("PROVIDERTELEPHONES", "PRVTEL_SEQNBR", pTransaction, lstClearSequence);

                InsertCommand objInsert = new InsertCommand("PROVIDERTELEPHONES");

                objInsert.Fields.Add("PRV_ID", PRV_ID);
                objInsert.Fields.Add("TT_ID", pTT_ID);
                objInsert.Fields.Add("PRVTEL_SEQNBR", nSequence);
                objInsert.Fields.Add("PRVTEL_AREACODE", pPRVTEL_AREACODE);
                objInsert.Fields.Add("PRVTEL_NUMBER", pPRVTEL_NUMBER);

                objInsert.Fields.Add("PRVTEL_STATUS", 'A');
                objInsert.Fields.Add("PRVTEL_REGDATE", dtNow);
                objInsert.Fields.Add("PRVTEL_REGUSER", PRV_REGUSER);

                objInsert.Execute(pTransaction);

                if (!localTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();
                throw new Exception("Erro ao inserir novo telefone para um Provider", ex);
            }
        }

        /// <summary>
        /// Same as the four-argument overload, plus PRVTEL_COMPLEMENT. The shorter overloads never
        /// call this one.
        /// </summary>
        public void AddTelephones(decimal pTT_ID, decimal pPRVTEL_AREACODE, string pPRVTEL_NUMBER, string pPRVTEL_COMPLEMENT, Transaction pTransaction)
        {
            List<DBItem> lstClearSequence = new List<DBItem>();
            lstClearSequence.Add(new DBItem("PRV_ID", PRV_ID));
            
            DateTime dtNow = DateTime.Now;
            if (REGDATE != DateTime.MinValue)
                dtNow = REGDATE;

            bool localTransaction = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                localTransaction = false;
            }

            try
            {
                List<DBItem> lstSets = new List<DBItem>();
                lstSets.Add(new DBItem(ProviderTelephoneTd._PRVTEL_STATUS.Name, "I"));

                Mercury.Library.DataBase.Clear.OnlyLastSequences(ProviderTelephoneTd.TableName, new decimal(99), new decimal(0), pTransaction, lstClearSequence, new DBItem(ProviderTelephoneTd._PRVTEL_SEQNBR.Name, null), null, lstSets);

                lstSets = null;

                decimal nSequence = Mercury.Library.DataBase.Max.NextValue("PROVIDERTELEPHONES", "PRVTEL_SEQNBR", pTransaction, lstClearSequence);

                InsertCommand objInsert = new InsertCommand("PROVIDERTELEPHONES");

                objInsert.Fields.Add("PRV_ID", PRV_ID);
                objInsert.Fields.Add("TT_ID", pTT_ID);
                objInsert.Fields.Add("PRVTEL_SEQNBR", nSequence);
                objInsert.Fields.Add("PRVTEL_AREACODE", pPRVTEL_AREACODE);
                objInsert.Fields.Add("PRVTEL_NUMBER", pPRVTEL_NUMBER);

                objInsert.Fields.Add("PRVTEL_STATUS", 'A');
                objInsert.Fields.Add("PRVTEL_REGDATE", dtNow);
                objInsert.Fields.Add("PRVTEL_REGUSER", PRV_REGUSER);
                // The complement value is written as passed, including null.
                objInsert.Fields.Add("PRVTEL_COMPLEMENT", pPRVTEL_COMPLEMENT);

                objInsert.Execute(pTransaction);

                if (!localTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();
                throw new Exception("Erro ao inserir novo telefone para um Provider", ex);
            }
        }
        
        /// <summary>
        /// Reads the provider's current user sequence, adds one, writes it back as PRV_SEQUSER and
        /// commits, always in its own transaction. For example, a stored 41 returns 42 and leaves
        /// 42 in the table.
        /// </summary>
        public decimal ReturnSeqUser()
        {
            Transaction objTransaction = new Transaction(DataBase.Instance.CreateDatabase());

			try
			{
                SelectCommand objSelect = new SelectCommand(SELECT_PROVIDERS);

                objSelect.Fields.Add("PRV_ID", PRV_ID);

                // Convert.ToDecimal turns a null scalar into 0, giving a first value of 1. A
                // DBNull value throws and ends in the wrapped exception below.
                decimal nSeq = Convert.ToDecimal(objSelect.ReturnScalar(objTransaction));
                // The read and the update share one transaction, but nothing here locks the row
                // between them.
                nSeq = nSeq + 1;

                UpdateCommand objUpdate = new UpdateCommand("providers");

                objUpdate.Fields.Add("PRV_SEQUSER", nSeq);

                objUpdate.Condition = "WHERE PRV_ID = <<PRV_ID";
                objUpdate.Conditions.Add("PRV_ID", PRV_ID);

                objUpdate.Execute(objTransaction);

                objTransaction.Commit();

                return nSeq;
			}
			catch(Exception ex)
			{
				objTransaction.Rollback();
				throw new Exception("Erro ao atualizar o sequencial do usuário para um provider", ex);
			}
        }
        
        /// <summary>
        /// Returns the decoded value of the provider's active (status 'A') info row.
        /// </summary>
        public string ReturnPassword()
        {
            SelectCommand objSelect = new SelectCommand(SELECT_PROVIDERSINFO);

            objSelect.Fields.Add("PRV_ID", PRV_ID);
            objSelect.Fields.Add("PRVINF_STATUS", 'A');

            try
            {
                // The value is decoded with Crypto.Decode before it is returned.
                string strPassword = Convert.ToString(objSelect.ReturnScalar(DataBase.Instance.CreateDatabase()));

                return CYREVIA.Mercury.Utility.Crypto.Decode(strPassword);
            }
            catch
            {
                // Any failure, whether in the query or in Decode, gives an empty string instead of
                // an exception.
                return "";
            }
        }

        /// <summary>
        /// Reads a numeric code for the provider and casts it to ProviderCardType. There is no
        /// catch, so query or conversion errors reach the caller.
        /// </summary>
        public ProviderCardType ReturnTypeCardProvider()
        {
            SelectCommand objSelect = new SelectCommand(SELECT_PROVIDERS_2);

            objSelect.Fields.Add("PRV_ID", PRV_ID);

            int intTypeCard = Convert.ToInt32(objSelect.ReturnScalar(DataBase.Instance.CreateDatabase()));

            // The enum cast does not check the value, so a number with no named member still comes
            // back as a ProviderCardType. A null scalar converts to 0 first.
            return (ProviderCardType)intTypeCard;
        }

        /// <summary>
        /// Returns the provider's quantity through DBToDecimal, which converts the raw scalar from
        /// the query.
        /// </summary>
        public decimal VTCardQtty()
        {
            SelectCommand objSelect = new SelectCommand(gGetVTCardQttyByProviderId);

            objSelect.Fields.Add("PRV_ID", PRV_ID);

            return DataObjects.Extensions.DBToDecimal(objSelect.ReturnScalar(DataBase.Instance.CreateDatabase()));
        }
        

        #region Static Members
        /// <summary>
        /// Puts pFilter into the {0} placeholder of the query text as it is, then asks DataPaging
        /// for page pPage with pNumberofregs rows per page.
        /// </summary>
        public static DataProcess GetProviders(int pPage, int pNumberofregs, string pFilter)
        {
            return DataPaging.ReturnDataPaging(string.Format(SELECT_DISTINCT_PROVIDERS_2, pFilter), pPage, pNumberofregs);
        }
        /// <summary>
        /// Looks up one row by provider id and type code. The result is whatever ReturnDataRow
        /// gives, which may be null when nothing matches.
        /// </summary>
        public static DataRow GetProviderByIdAndType(decimal pProviderId, decimal pProviderType)
        {
            SelectCommand objSelect = new SelectCommand(gQUERYGETPROVIDERDESCRIPTION);
            objSelect.Fields.Add("PRV_ID", pProviderId);
            objSelect.Fields.Add("PRVT_CODE", pProviderType);
            return objSelect.ReturnDataRow(DataBase.Instance.CreateDatabase());
        }
        #endregion
    }
}
