/*
 * Writes a person's record and its child rows (documents and addresses) through the framework's
 * command objects. Each public Add method either joins a caller's transaction or opens its own and
 * commits it. UpdateUserInativado works only inside a transaction the caller supplies: it rewrites
 * the core fields, sets every existing document row to "I", inserts the supplied documents as new
 * "A" rows, then runs one text-built statement. The methods share instance state: USR_ID keys
 * every child row, USR_REGUSER is stamped as the registering user, and a non-MinValue REGDATE
 * replaces the current time in most REGDATE columns.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.Math;
using CYREVIA.Mercury.Globalization;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Data;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Utility;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    public partial class User : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null passes through as null.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Runs entirely inside the caller's transaction and never commits it, so the caller must
        /// commit on success; on any failure it rolls that transaction back itself before
        /// rethrowing.
        /// </summary>
        public void UpdateUserInativado(DataTable pDocuments, Transaction transaction)
        {
            // pUserDate goes into the REGDATE of the rows set to "I" below; the newly inserted
            // document rows use DateTime.Now instead.
            DateTime pUserDate = DateTime.Now;

            List<DBItem> itemsFK = new List<DBItem>(); 

            // itemsFK holds only this user's USR_ID and is the key filter handed to the sequence
            // lookup for each inserted document.
            itemsFK.Add(new DBItem(UserTd._USR_ID.Name, USR_ID));

            // Both document numbers stay empty strings unless a row with the matching DT_ID
            // appears in pDocuments.
            string docRISTF = string.Empty;
           
            string docRISb4 = string.Empty;


            // DateTime.MinValue marks REGDATE as unset; any other value replaces the current time.
            if (REGDATE != DateTime.MinValue)
                pUserDate = REGDATE;

            try
            {
                decimal ldc_Seq;

                UpdateCommand update = new UpdateCommand(UserTd.TableName);
                           
                    // The statement is keyed on USR_ID through a named parameter; only birthdate
                    // is given an explicit Date type.
                    update.Fields.Add(UserTd._USR_NAME.Name, USR_NAME);
                    update.Fields.Add(UserTd._USR_NAMEMOTHER.Name, USR_NAMEMOTHER);
                    update.Fields.Add(UserTd._USR_BIRTHDATE.Name, USR_BIRTHDATE, ItemType.Date);
                    update.Condition = "WHERE " + UserTd._USR_ID.Name + " = " + QueryParameter.ParmSymbol + UserTd._USR_ID.Name;
                    update.Conditions.Add(UserTd._USR_ID.Name, USR_ID, ItemType.Number);
                    update.Execute(transaction);

                    // Sets every document row of this user to "I" before the new set is inserted,
                    // so previous rows stay in the table with status "I".
                    UpdateCommand update2 = new UpdateCommand(UserDocumentsTd.TableName);
                    update2.Fields.Add(UserDocumentsTd._USRDOC_STATUS.Name, "I");  
                    update2.Fields.Add(UserDocumentsTd._USRDOC_REGUSER.Name, USR_REGUSER.ToUpper());
                    update2.Fields.Add(UserDocumentsTd._USRDOC_REGDATE.Name, pUserDate);
                    update2.Condition = "WHERE " + UserTd._USR_ID.Name + " = " + QueryParameter.ParmSymbol + UserTd._USR_ID.Name;
                    update2.Conditions.Add(UserTd._USR_ID.Name, USR_ID, ItemType.Number);
                    update2.Execute(transaction);

                // Each row needs DT_ID and USRDOC_NUMBER columns; an empty table inserts nothing,
                // but the final statement still runs.
                foreach (DataRow  dr in pDocuments.Rows)
                {
                  // Recomputed for every row, after the previous row's insert in the same
                  // transaction, with this user's USR_ID as the key.
                  ldc_Seq =
                                DataBase.Max.NextValue(UserDocumentsTd.TableName, UserDocumentsTd._USRDOC_SEQNBR.Name,
                                    transaction, itemsFK);

                  InsertCommand insert = new InsertCommand(UserDocumentsTd.TableName);

                  // A DBNull DT_ID is stored as 0 rather than left null.
                  insert.Fields.Add(UserDocumentsTd._DT_ID.Name,
                                        dr["DT_ID"] == DBNull.Value
                                            ? new decimal(0)
                                            : Convert.ToDecimal(dr["DT_ID"]), ItemType.Number);

                  insert.Fields.Add(UserDocumentsTd._USR_ID.Name,
                                        USR_ID, ItemType.Number);

                  insert.Fields.Add(UserDocumentsTd._USRDOC_SEQNBR.Name,
                                        ldc_Seq, ItemType.Number);

                  // A DBNull document number is stored as an empty string.
                  insert.Fields.Add(UserDocumentsTd._USRDOC_NUMBER.Name,
                                    dr["USRDOC_NUMBER"] == DBNull.Value
                                    ? string.Empty
                                    : dr["USRDOC_NUMBER"].ToString(), ItemType.Text);

                  insert.Fields.Add(UserDocumentsTd._USRDOC_STATUS.Name, "A", ItemType.Text);
                  insert.Fields.Add(UserDocumentsTd._USRDOC_REGDATE.Name, DateTime.Now, ItemType.Date);
                  insert.Fields.Add(UserDocumentsTd._USRDOC_REGUSER.Name, USR_REGUSER.ToUpper(), ItemType.Text);

                   //Para criar o documento do RISb4
                  insert.Execute(transaction);

                  // When several rows share DT_ID 6 (or 1 below), the last one in table order sets
                  // the value.
                  if (dr["DT_ID"] != DBNull.Value)
                      if (Convert.ToDecimal(dr["DT_ID"]) == 6)
                          docRISb4 = dr["USRDOC_NUMBER"].ToString();

                  //Para buscar o documento do RISTF
                  if (dr["DT_ID"] != DBNull.Value)
                      if (Convert.ToDecimal(dr["DT_ID"]) == 1)
                          docRISTF = dr["USRDOC_NUMBER"].ToString();
                }

                // Placeholders are replaced longest-first where one is a prefix of another:
                // replacing >>RISTF_NAME before >>RISTF_NAMEMOTHER would turn the latter into the
                // name followed by MOTHER, and >>RISTF_DOCNBR2 must go before >>RISTF_DOCNBR for
                // the same reason. Text values have quotes doubled; the birthdate uses the current
                // culture's short date format.
                string query = CONST_UpdateAllRechargeInfo.Replace(">>RISTF_NAMEMOTHER", EscapeSqlLiteral(USR_NAMEMOTHER))
                                .Replace(">>RISTF_NAME", EscapeSqlLiteral(USR_NAME))
                                .Replace(">>RISTF_BIRTHDATE", USR_BIRTHDATE.ToShortDateString())
                                .Replace(">>RISTF_DOCNBR2", EscapeSqlLiteral(docRISTF))
                                .Replace(">>RISTF_DOCNBR", EscapeSqlLiteral(docRISb4))
                                .Replace(">>USR_ID", USR_ID.ToString());
                // Runs on the same transaction, so it commits or rolls back together with the
                // updates and inserts above.
                SqlQuery sql = new SqlQuery(transaction, query);
                sql.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception of a general Exception.
                transaction.Rollback();
                throw new Exception("Erro ao atualizar um usuário", ex);
            }
        }

        // ================== Add / Update / Delete COMMANDS ==================================================================
        public void Add()
        {
            // The cast selects the Add(Transaction) overload, so the method opens, commits and
            // rolls back its own transaction.
            Add((Transaction)null);
        }

        /// <summary>
        /// useLocalTransaction is true when the caller supplied a transaction and false when this
        /// method created one; only in the false case does it commit or roll back.
        /// </summary>
        public void Add(Transaction pTransaction)
        {
          DateTime pUserDate = DateTime.Now;

          if (REGDATE != DateTime.MinValue)
            pUserDate = REGDATE;
            
          bool useLocalTransaction = true;

          if (pTransaction == null)
          {
            pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            useLocalTransaction = false;
          }
          try
          {
            Base.Logger.LogInfoAdmin("ATUALIZANDO SEQUENCE USR_ID");

            // USR_ID is replaced before the insert and keeps the new value even if the insert
            // fails.
            USR_ID = DataBase.SequenceControl.NextValue("USR_ID");

            // This line calls NextValue a second time instead of reading USR_ID.
            Base.Logger.LogInfoAdmin("SEQUENCECONTROL USR_ID: " + DataBase.SequenceControl.NextValue("USR_ID"));
            Base.Logger.LogInfoAdmin("SEQUENCE USR_ID TABELA USERS: " + USR_ID);

            Base.Logger.LogInfoAdmin("MONTANDO O INSERT");

            InsertCommand insert = new InsertCommand(UserTd.TableName);

            insert.Fields.Add(UserTd._USR_ID.Name, USR_ID, ItemType.Number);
            insert.Fields.Add(UserTd._USR_NAME.Name, USR_NAME, ItemType.Text);

            // Reads the backing field directly; a MinValue birthdate leaves the column out of the
            // insert.
            if (_USR_BIRTHDATE != DateTime.MinValue)
              insert.Fields.Add(UserTd._USR_BIRTHDATE.Name, _USR_BIRTHDATE, ItemType.Date);

            insert.Fields.Add(UserTd._USR_NAMEMOTHER.Name, USR_NAMEMOTHER, ItemType.Text);
            insert.Fields.Add(UserTd._USR_STATUS.Name, "A", ItemType.Text);               //Set para ATIVO onde novo usuário = POSSÍVEL
            insert.Fields.Add(UserTd._USR_REGDATE.Name, pUserDate, ItemType.Date);
            insert.Fields.Add(UserTd._USR_REGUSER.Name, USR_REGUSER, ItemType.Text);
            insert.Fields.Add(UserTd._USR_GENDER.Name, USR_GENDER, ItemType.Text);
            insert.Fields.Add(UserTd._USR_COMMENT.Name, USR_COMMENT, ItemType.Text);
            insert.Fields.Add(UserTd._USR_PERSONALGAIN.Name, USR_PERSONALGAIN, ItemType.Number);
            insert.Fields.Add(UserTd._USR_FAMILYGAIN.Name, USR_FAMILYGAIN, ItemType.Number);
            insert.Fields.Add(UserTd._USR_NAMEFATHER.Name, USR_NAMEFATHER, ItemType.Text);
            insert.Fields.Add(UserTd._USR_RESPONSIBLE.Name, USR_RESPONSIBLE, ItemType.Text);
            // USERDATE and USERCAD repeat the registration date and user; USR_REGUSER is stored
            // here without uppercasing.
            insert.Fields.Add(UserTd._USR_USERDATE.Name, pUserDate, ItemType.Date);
            insert.Fields.Add(UserTd._USR_USERCAD.Name, USR_REGUSER, ItemType.Text);

            // Zero in NAT_ID, CS_ID or OWN_ID, and a null FG_ID or SC_ID, leave that column out of
            // the insert.
            if (NAT_ID != 0)
            {insert.Fields.Add(UserTd._NAT_ID.Name, NAT_ID, ItemType.Number);
            }
            if (CS_ID != 0)
            {
                insert.Fields.Add(UserTd._CS_ID.Name, CS_ID, ItemType.Number);
            }
            if (OWN_ID != 0)
            {
                insert.Fields.Add(UserTd._OWN_ID.Name, OWN_ID, ItemType.Number);
            }
            if (FG_ID.HasValue)
                insert.Fields.Add(UserTd._FG_ID.Name, FG_ID.Value);
            if (SC_ID.HasValue)
                insert.Fields.Add(UserTd._SC_ID.Name, SC_ID.Value);

            insert.Execute(pTransaction);
            

            // Commits only a transaction this method created; a caller's transaction is left open
            // for the caller.
            if (!useLocalTransaction)
              pTransaction.Commit();
          }
          catch (Exception ex)
          {
            // Rolls back only its own transaction, and only while its connection is neither Broken
            // nor Closed; a caller's transaction is left for the caller to handle.
            if (!useLocalTransaction && pTransaction.InternalTransaction.Connection.State != System.Data.ConnectionState.Broken &&
                pTransaction.InternalTransaction.Connection.State != System.Data.ConnectionState.Closed)
                pTransaction.Rollback();

            Base.Logger.LogInfoAdmin("ERRO:\n " + ex + "\n Erro na página: wfm_Users_Ins.aspx \n Montando Insert \n");

            // Logs the full exception text before wrapping it in CYREVIAException.
            throw new CYREVIAException("Erro ao inserir um Usuário", ex);
          }
        }

        public void AddAddress(decimal pAT_ID, string pLTR_CODE, string pST_CODE, string pUSRADD_ADDRESS, string pUSRADD_ADDNBR, string pUSRADD_ADDCOMP, string pUSRADD_DISTRICT, string pUSRADD_CITY, string pUSRADD_ZIP)
        {
          // The trailing null selects the overload that opens and commits its own transaction.
          AddAddress(pAT_ID, pLTR_CODE, pST_CODE, pUSRADD_ADDRESS, pUSRADD_ADDNBR, pUSRADD_ADDCOMP, pUSRADD_DISTRICT, pUSRADD_CITY, pUSRADD_ZIP, null);
        }

        /// <summary>
        /// Adds one address row for this user, giving it the next USRADD_SEQNBR and a CIT_ID found
        /// by city and state or created when none matches.
        /// </summary>
        public void AddAddress(decimal pAT_ID, string pLTR_CODE, string pST_CODE, string pUSRADD_ADDRESS, string pUSRADD_ADDNBR, string pUSRADD_ADDCOMP, string pUSRADD_DISTRICT, string pUSRADD_CITY, string pUSRADD_ZIP, Transaction pTransaction)
        {
          DateTime pUserDate = DateTime.Now;

          if (REGDATE != DateTime.MinValue)
            pUserDate = REGDATE;
            
          // As in Add, false means the method owns the transaction and will commit it.
          bool useLocalTransaction = true;

          if (pTransaction == null)
          {
            pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            useLocalTransaction = false;
          }
          try
          {
            List<DBItem> itemsFK = new List<DBItem>(); 

            itemsFK.Add(new DBItem(UserTd._USR_ID.Name, USR_ID));

            List<DBItem> filters = new List<DBItem>();
            filters.Add(new DBItem(UserAddressesTd._USRADD_STATUS.Name, "I"));

            // Calls the library's sequence clean-up on this user's USERADDRESSES rows, filtered to
            // USRADD_STATUS "I", before the next sequence is taken; the numeric arguments are
            // passed as they stand.
            DataBase.Clear.OnlyLastSequences(UserAddressesTd.TableName, 99, 0, pTransaction, itemsFK, new DBItem(UserAddressesTd._USRADD_SEQNBR.Name, null), null,
              filters);

            filters = null;

            // The sequence is computed after the clean-up and within the same transaction, keyed
            // by this user's USR_ID.
            decimal ldc_Seq = DataBase.Max.NextValue("USERADDRESSES", "USRADD_SEQNBR", pTransaction, itemsFK);

            InsertCommand insert = new InsertCommand("USERADDRESSES");

            insert.Fields.Add(UserAddressesTd._USR_ID.Name, USR_ID, ItemType.Number);
            insert.Fields.Add(UserAddressesTd._AT_ID.Name, pAT_ID, ItemType.Number);
            insert.Fields.Add(UserAddressesTd._USRADD_SEQNBR.Name, ldc_Seq, ItemType.Number);
            insert.Fields.Add(UserAddressesTd._LTR_CODE.Name, pLTR_CODE, ItemType.Text);
            insert.Fields.Add(UserAddressesTd._ST_CODE.Name, pST_CODE, ItemType.Text);
            insert.Fields.Add(UserAddressesTd._USRADD_ADDRESS.Name, pUSRADD_ADDRESS, ItemType.Text);
            insert.Fields.Add(UserAddressesTd._USRADD_ADDNBR.Name, pUSRADD_ADDNBR, ItemType.Text);
            insert.Fields.Add(UserAddressesTd._USRADD_ADDCOMP.Name, pUSRADD_ADDCOMP, ItemType.Text);
            insert.Fields.Add(UserAddressesTd._USRADD_DISTRICT.Name, pUSRADD_DISTRICT, ItemType.Text);
            insert.Fields.Add(UserAddressesTd._USRADD_CITY.Name, pUSRADD_CITY, ItemType.Text);
            insert.Fields.Add(UserAddressesTd._USRADD_ZIP.Name, pUSRADD_ZIP, ItemType.Text);
            insert.Fields.Add(UserAddressesTd._USRADD_STATUS.Name, "A");
            insert.Fields.Add(UserAddressesTd._USRADD_REGDATE.Name, pUserDate, ItemType.Date);
            // USR_REGUSER must be non-null here, because ToUpper is called on it.
            insert.Fields.Add(UserAddressesTd._USRADD_REGUSER.Name, USR_REGUSER.ToUpper());
            
            /////////////////////////// Recuperacao do CIT_ID /////////////////////////////
            DataRow dr;
            // QUERY_CITY is formatted twice: the first pass fills {0} with the city clause and
            // leaves a new {0} at its end, and the second pass fills that with the state clause.
            string query = QUERY_CITY; 

            if( string.IsNullOrEmpty(pUSRADD_CITY))
                    {
                query = string.Format(QUERY_CITY, " AND CIT_DESC is null {0}");
                    }
            else
            {
                // The city is uppercased, run through removerAcentos and has its quotes doubled,
                // so it matches stored descriptions of that form; a city a'b becomes 'A''B'.
                query = string.Format(QUERY_CITY, " AND CIT_DESC =  '" + EscapeSqlLiteral(RemoveAcento.removerAcentos(pUSRADD_CITY.ToUpper())) + "' {0}");
            }

            // An empty or null state code matches cities whose ST_CODE is null, just as an empty
            // city matches a null CIT_DESC.
            if (string.IsNullOrEmpty(pST_CODE))
                    {
                        query = string.Format(query, " AND " + CitiesTd._ST_CODE.Name + " is null");
                    }
            else
            {
                query = string.Format(query, " AND " + CitiesTd._ST_CODE.Name + " = '" + EscapeSqlLiteral(pST_CODE.ToUpper()) + "'");
            }

            SelectCommand sel = new SelectCommand(query);
            // The lookup uses a new database connection rather than pTransaction, so it does not
            // see rows that transaction has written and not yet committed.
            dr = sel.ReturnDataRow(DataBase.Instance.CreateDatabase());

            if (dr != null)
            {
              if (dr[CitiesTd._CIT_ID.Name] != null)
              {
                 // When a city row is found, its CIT_ID is stored as a string.
                 insert.Fields.Add(UserAddressesTd._CIT_ID.Name, dr[CitiesTd._CIT_ID.Name].ToString());
              } 
            }
            else
            {
                // With no match, a city is created from the same normalised description and
                // uppercase state code, with REG_ID and SUBREG_ID set to -1.
                Cities cities = new Cities();
                cities.CIT_DESC = string.IsNullOrEmpty(pUSRADD_CITY) ? null : RemoveAcento.removerAcentos(pUSRADD_CITY.ToUpper());
                cities.ST_CODE = string.IsNullOrEmpty(pST_CODE) ? null : pST_CODE.ToUpper();
                cities.REG_ID = -1;
                cities.SUBREG_ID = -1;
                // Cities.Add is called without pTransaction; the CIT_ID it sets is then used for
                // the address.
                cities.Add();
                insert.Fields.Add(UserAddressesTd._CIT_ID.Name, cities.CIT_ID);
            }
            /////////////////////// FIM Recuperacao do CIT_ID /////////////////////////////

            insert.Execute(pTransaction);

            // Only a transaction this method opened is committed here.
            if (!useLocalTransaction)
              pTransaction.Commit();
          }
          catch (Exception ex)
          {
            // Unlike Add, this rolls back whether the transaction came from the caller or was
            // opened here.
            pTransaction.Rollback();
            throw new Exception("Erro ao inserir novo endereço para um Usuário", ex);
          }
          
        }

        public void AddDocuments(decimal pDT_ID, string pUSRDOC_NUMBER)
        {
          // Null binds to the Transaction parameter of the three-argument overload.
          AddDocuments(pDT_ID, pUSRDOC_NUMBER, null);
        }

        /// <summary>
        /// Inserts one document row from explicit values; the emission date is left out when it is
        /// MinValue, while every other optional text column is always added, null or not.
        /// </summary>
        public void AddDocuments(decimal pDt_id, string pUsrdoc_number, string pSt_code, DateTime pUsrdoc_emissiondate, string pUsrdoc_institution,
          string pUsrdoc_livro, string pUsrdoc_complement, string pUsrdoc_folha, string pUsrdoc_termo, string pUsrdoc_circ, string pUsrdoc_city, string pUsrdoc_subdistrict, Transaction pTransaction)
        {
          // pUserDate is computed but USRDOC_REGDATE below is set from DateTime.Now.
          DateTime pUserDate = DateTime.Now;

          if (REGDATE != DateTime.MinValue)
            pUserDate = REGDATE;
            
          bool useLocalTransaction = true;

          if (pTransaction == null)
          {
            pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            useLocalTransaction = false;
          }

          try
          {
            List<DBItem> itemsFK = new List<DBItem>(); 

            itemsFK.Add(new DBItem(UserTd._USR_ID.Name, USR_ID));

            List<DBItem> filters = new List<DBItem>();
            filters.Add(new DBItem(UserDocumentsTd._USRDOC_STATUS.Name, "I"));

            // Same clean-up as for addresses, on USERDOCUMENTS rows filtered to USRDOC_STATUS "I".
            DataBase.Clear.OnlyLastSequences(UserDocumentsTd.TableName, 99, 0, pTransaction, itemsFK, new DBItem(UserDocumentsTd._USRDOC_SEQNBR.Name, null), null,
              filters);

            filters = null;

            decimal ldc_Seq = DataBase.Max.NextValue("USERDOCUMENTS", "USRDOC_SEQNBR", pTransaction, itemsFK);

            InsertCommand insert = new InsertCommand("USERDOCUMENTS");

            insert.Fields.Add(UserDocumentsTd._DT_ID.Name, pDt_id, ItemType.Number);
            insert.Fields.Add(UserDocumentsTd._USR_ID.Name, USR_ID, ItemType.Number);
            insert.Fields.Add(UserDocumentsTd._USRDOC_SEQNBR.Name, ldc_Seq, ItemType.Number);
            insert.Fields.Add(UserDocumentsTd._USRDOC_NUMBER.Name, pUsrdoc_number, ItemType.Text);
            insert.Fields.Add(UserDocumentsTd._USRDOC_STATUS.Name, "A", ItemType.Text);
            insert.Fields.Add(UserDocumentsTd._USRDOC_REGDATE.Name, DateTime.Now, ItemType.Date);
            insert.Fields.Add(UserDocumentsTd._USRDOC_REGUSER.Name, USR_REGUSER, ItemType.Text);
            insert.Fields.Add(UserDocumentsTd._ST_CODE.Name, pSt_code, ItemType.Text);

            if (pUsrdoc_emissiondate != DateTime.MinValue)
              insert.Fields.Add(UserDocumentsTd._USRDOC_EMISSIONDATE.Name, pUsrdoc_emissiondate, ItemType.Date);

                insert.Fields.Add(UserDocumentsTd._USRDOC_INSTITUTION.Name, pUsrdoc_institution, ItemType.Text);
          
                insert.Fields.Add(UserDocumentsTd._USRDOC_LIVRO.Name, pUsrdoc_livro, ItemType.Text);
           
                insert.Fields.Add(UserDocumentsTd._USRDOC_COMPLEMENT.Name, pUsrdoc_complement, ItemType.Text);
           

                insert.Fields.Add(UserDocumentsTd._USRDOC_FOLHA.Name, pUsrdoc_folha, ItemType.Text);
         

                insert.Fields.Add(UserDocumentsTd._USRDOC_TERMO.Name, pUsrdoc_termo, ItemType.Text);
          
                insert.Fields.Add(UserDocumentsTd._USRDOC_SUBDISTRICT.Name, pUsrdoc_subdistrict, ItemType.Text);
       
                insert.Fields.Add(UserDocumentsTd._USRDOC_CIRC.Name, pUsrdoc_circ, ItemType.Text);
          
                insert.Fields.Add(UserDocumentsTd._USRDOC_CITY.Name, pUsrdoc_city, ItemType.Text);
       

            insert.Execute(pTransaction);

            if (!useLocalTransaction)
              pTransaction.Commit();
          }
          catch (Exception ex)
          {
            pTransaction.Rollback();
            throw new CYREVIAException("Erro ao inserir um documento para o usuário", ex);
          }
        }

        /// <summary>
        /// Inserts a document with only type and number supplied; if the scalar query for this
        /// USR_ID and DT_ID is nonzero, the optional columns are copied from a row read by a second
        /// query for the same keys.
        /// </summary>
        public void AddDocuments(decimal pDT_ID, string pUSRDOC_NUMBER, Transaction pTransaction)
        {
          DateTime pUserDate = DateTime.Now;

          if (REGDATE != DateTime.MinValue)
            pUserDate = REGDATE;
            
          bool useLocalTransaction = true;

          if (pTransaction == null)
          {
            pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            useLocalTransaction = false;
          }

          try
          {
            List<DBItem> itemsFK = new List<DBItem>(); 

            itemsFK.Add(new DBItem(UserTd._USR_ID.Name, USR_ID));

            List<DBItem> filters = new List<DBItem>();
            filters.Add(new DBItem(UserDocumentsTd._USRDOC_STATUS.Name, "I"));

            DataBase.Clear.OnlyLastSequences(UserDocumentsTd.TableName, 99, 0, pTransaction, itemsFK, new DBItem(UserDocumentsTd._USRDOC_SEQNBR.Name, null), null,
              filters);

            filters = null;

            // The sequence is taken after the clean-up and keyed by this user's USR_ID.
            decimal ldc_Seq = DataBase.Max.NextValue("USERDOCUMENTS", "USRDOC_SEQNBR", pTransaction, itemsFK);

            SelectCommand sc = new SelectCommand(QUERYSELECTUSERDOCUMENTS4);

                    sc.Fields.Add(UserDocumentsTd._USR_ID.Name, USR_ID);
                    sc.Fields.Add(UserDocumentsTd._DT_ID.Name,pDT_ID);

            
            // conta is the scalar returned for this USR_ID and DT_ID; a null result would make
            // Convert.ToInt32 return 0.
            int conta = Convert.ToInt32(sc.ReturnScalar(pTransaction));
            
            // These start as DBNull but are only used inside the conta != 0 branch, where they are
            // overwritten.
            object onlyStCodeByUsr = DBNull.Value;
            object onlyEmissionDateByUsr = DBNull.Value;
            object pUsrdoc_institution = DBNull.Value;
            object pUsrdoc_livro = DBNull.Value;
            object pUsrdoc_complement = DBNull.Value;
            object pUsrdoc_folha = DBNull.Value;
            object pUsrdoc_termo = DBNull.Value;
            object pUsrdoc_subdistrict = DBNull.Value;
            object pUsrdoc_circ = DBNull.Value;
            object pUsrdoc_city = DBNull.Value;


            InsertCommand insert = new InsertCommand("USERDOCUMENTS");

            insert.Fields.Add(UserDocumentsTd._DT_ID.Name, pDT_ID, ItemType.Number);
            insert.Fields.Add(UserDocumentsTd._USR_ID.Name, USR_ID, ItemType.Number);
            insert.Fields.Add(UserDocumentsTd._USRDOC_SEQNBR.Name, ldc_Seq, ItemType.Number);

            insert.Fields.Add(UserDocumentsTd._USRDOC_NUMBER.Name, pUSRDOC_NUMBER, ItemType.Text);
            insert.Fields.Add(UserDocumentsTd._USRDOC_STATUS.Name, "A");
            insert.Fields.Add(UserDocumentsTd._USRDOC_REGDATE.Name, pUserDate, ItemType.Date);
            insert.Fields.Add(UserDocumentsTd._USRDOC_REGUSER.Name, USR_REGUSER.ToUpper());

            // When conta is zero, the new row gets only type, number, sequence, status, date and
            // user.
            if (conta != 0)
            {
                SelectCommand sc2 = new SelectCommand(QUERYSELECTUSERDOCUMENTS5);

                sc2.Fields.Add(UserDocumentsTd._USR_ID.Name, USR_ID, ItemType.Number);
                sc2.Fields.Add(UserDocumentsTd._DT_ID.Name, pDT_ID, ItemType.Number);

                // Assumes the second query returns a row whenever conta is nonzero; a null dr
                // would throw here and trigger the rollback.
                DataRow dr = sc2.ReturnDataRow(pTransaction);
                onlyStCodeByUsr = dr["ST_CODE"];
                onlyEmissionDateByUsr = dr["USRDOC_EMISSIONDATE"];
                pUsrdoc_institution = dr["USRDOC_INSTITUTION"];
                pUsrdoc_livro = dr["USRDOC_LIVRO"];
                pUsrdoc_complement = dr["USRDOC_COMPLEMENT"];
                pUsrdoc_folha = dr["USRDOC_FOLHA"];
                pUsrdoc_termo = dr["USRDOC_TERMO"];
                pUsrdoc_subdistrict = dr["USRDOC_SUBDISTRICT"];
                pUsrdoc_circ = dr["USRDOC_CIRC"];
                pUsrdoc_city = dr["USRDOC_CITY"];

                // Only ST_CODE turns DBNull into null; the other copied columns are passed as
                // read, DBNull included.
                insert.Fields.Add(UserDocumentsTd._ST_CODE.Name, (onlyStCodeByUsr == DBNull.Value ? null : onlyStCodeByUsr), ItemType.Text);

                insert.Fields.Add(UserDocumentsTd._USRDOC_EMISSIONDATE.Name, onlyEmissionDateByUsr, ItemType.Date);
        
                insert.Fields.Add(UserDocumentsTd._USRDOC_INSTITUTION.Name, pUsrdoc_institution, ItemType.Text);
      
                insert.Fields.Add(UserDocumentsTd._USRDOC_LIVRO.Name, pUsrdoc_livro, ItemType.Text);
         
                insert.Fields.Add(UserDocumentsTd._USRDOC_COMPLEMENT.Name, pUsrdoc_complement, ItemType.Text);
           
                insert.Fields.Add(UserDocumentsTd._USRDOC_FOLHA.Name, pUsrdoc_folha, ItemType.Text);
            
                insert.Fields.Add(UserDocumentsTd._USRDOC_TERMO.Name, pUsrdoc_termo, ItemType.Text);
          
                insert.Fields.Add(UserDocumentsTd._USRDOC_SUBDISTRICT.Name, pUsrdoc_subdistrict, ItemType.Text);
           
                insert.Fields.Add(UserDocumentsTd._USRDOC_CIRC.Name, pUsrdoc_circ, ItemType.Text);
          
                insert.Fields.Add(UserDocumentsTd._USRDOC_CITY.Name, pUsrdoc_city, ItemType.Text);
            }

            insert.Execute(pTransaction);

            if (!useLocalTransaction)
              pTransaction.Commit();
          }
          catch (Exception ex)
          {
            // Rolls back in both cases, then wraps the cause in a general Exception.
            pTransaction.Rollback();
            throw new Exception("Erro ao inserir novo documento para um Usuário", ex);
          }
        }

        public void AddEmails(decimal pEMT_ID, string pUSREM_ACCOUNT)
        {
          // Forwards with a null transaction argument.
          AddEmails(pEMT_ID, pUSREM_ACCOUNT, null);
        }
    }
}
