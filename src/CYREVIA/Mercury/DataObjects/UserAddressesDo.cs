/*
 * Writes rows of the user-addresses table through InsertCommand and UpdateCommand. Each write
 * first checks a DataFieldCollection with ValidateConversion and ValidateRequired, and stops at
 * the first invalid OperationResult. Insert numbers a user's addresses with a sequence that
 * DataBaseSequence.GetNext scopes to USR_ID. The obsolete Insert chains into
 * ReturnNextUsrEmSeqnbr, which runs the condition-based Update to set the status of the user's
 * matching active rows before it takes that number. When a method receives a null transaction, it
 * builds its own from the connection info and commits or rolls back itself; otherwise the caller
 * owns the commit.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class UserAddressesDo
    {
        #region ReturnNextQtd
        /// <summary>
        /// Retorna a proxima sequencia de UserAddresses e inativa os registros antigos
        /// </summary>
        /// <param name="pConnInfo">Informações de conexão</param>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Coleção de itens (campo, valor)</param>
        [Obsolete("O método Return Próxima sequência deve apenas retornar a próxima sequência do registro e não inativar os registros existentes.")]
        private static OperationResult ReturnNextUsrEmSeqnbr(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult opResult = new OperationResult(UserAddressesTd.TableName, "UserEmails");
            List<DBItem> cList = new List<DBItem>();

            // These are the fields this path requires in place of the table's PKFields. No
            // sequence number is among them, because the sequence number is what this method
            // produces.
            List<DataField> cPK = new List<DataField>() { UserAddressesTd._USR_ID, UserAddressesTd._AT_ID, UserAddressesTd._USRADD_REGUSER, UserAddressesTd._USRADD_REGDATE};

            // On top of these keys, ValidateInsert always requires status, registration date and
            // registration user.
            ValidateInsert(pValues, opResult, cPK);

            if (opResult.IsValid)
            {
                try
                {
                    // These values become the WHERE side of the update: rows of this USR_ID and
                    // AT_ID whose status is "A". The caller's pValues, for example with status
                    // "I", supplies the SET side.
                    DataFieldCollection pDeleteValues = new DataFieldCollection();
                    pDeleteValues.Add(UserAddressesTd._USR_ID, pValues[UserAddressesTd._USR_ID].ToString());
                    pDeleteValues.Add(UserAddressesTd._AT_ID, pValues[UserAddressesTd._AT_ID].ToString());
                    pDeleteValues.Add(UserAddressesTd._USRADD_STATUS, "A");

                    // pValues supplies the new column values and pDeleteValues the WHERE
                    // conditions.
                    OperationResult pOpResult = Update(null, pTransaction, pValues, pDeleteValues);
                    // A failed update returns its own result, so no sequence number is taken after
                    // it.
                    if (!pOpResult.IsValid) return pOpResult;

                    cList.Add(new DBItem(UserAddressesTd._USR_ID.Name, pValues[UserAddressesTd._USR_ID]));

                    // The single DBItem on USR_ID scopes the sequence to one user, so each user's
                    // addresses are numbered on their own. The next number comes back through
                    // ReturnObject as a decimal.
                    decimal lUSREM_SEQNBR = DataBaseSequence.GetNext(UserAddressesTd.TableName, UserAddressesTd._USRADD_SEQNBR.Name, pConnInfo, cList);
                    opResult.ReturnObject = lUSREM_SEQNBR;
                }
                catch (Exception ex)
                {
                    opResult.OperationException = new SerializableException(ex);
                }
            }
            return opResult;
        }
        #endregion

		#region ValidateInsert
		/// <summary>
		/// The plain form validates against the table's full PKFields.
		/// </summary>
		private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
		{
            ValidateInsert(pValues, pResult, UserAddressesTd.PKFields);
		}

        /// <summary>
        /// The required-field checks run only if every value passed the conversion check first.
        /// This keeps conversion errors from mixing with missing-field errors.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult, List<DataField> pPkFields)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                foreach (DataField dataField in pPkFields)
                {
                    GenericDataObject.ValidateRequired(dataField, pValues, pResult);
                }
                GenericDataObject.ValidateRequired(UserAddressesTd._USRADD_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(UserAddressesTd._USRADD_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(UserAddressesTd._USRADD_REGUSER, pValues, pResult);         
            }
        }

        #endregion

		#region ValidateUpdate
        /// <summary>
        /// This delegates to ValidateInsert and not to the three-argument ValidateUpdate. So
        /// besides the PK fields, it also requires status, registration date and registration user.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            ValidateInsert(pValues, pResult, UserAddressesTd.PKFields);
        }

        /// <summary>
        /// This only checks conversion and the keys given. Passing an empty list checks conversion
        /// alone, which is how the condition-based Update validates its SET values.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult, List<DataField> pPkFields)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                foreach (DataField dataField in pPkFields)
                {
                    GenericDataObject.ValidateRequired(dataField, pValues, pResult);
                }
            }
        }
        #endregion

		#region Insert
        /// <summary>
        /// Realiza a inserção de um registro em USERADDRESSES
        /// </summary>
        /// <param name="pTransaction">Transação a ser utilizada (independente de local)</param>
        /// <param name="pValues">Coleção de itens (campo, valor)</param>
        /// <returns>Objeto OperationResult contendo os resultados da operação</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            // A sequence of 0 tells the full overload to fetch the next number from the database.
            return Insert(pValues, pTransaction, pConnInfo, 0);
        }
		
		/// <summary>
		/// Realiza a inserção de um registro em USERADDRESSES
		/// </summary>
		/// <param name="pTransaction">Transação a ser utilizada (independente de local)</param>
		/// <param name="pValues">Coleção de itens (campo, valor)</param>
		/// <returns>Objeto OperationResult contendo os resultados da operação</returns>
		public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo, decimal pSeqAddress)
		{
            decimal nextSeqNbr;
            InsertCommand cInsert;
            OperationResult opResult = new OperationResult(UserAddressesTd.TableName, "UserAddresses");
            List<DBItem> cList = new List<DBItem>();
	
			try
			{
				cInsert = new InsertCommand(UserAddressesTd.TableName);

                cList.Add(new DBItem(UserAddressesTd._USR_ID.Name, pValues[UserAddressesTd._USR_ID]));

				opResult.Trace("UserAddressesDo: Pegando NextValue para USRUT_SEQNBR");

                // Any non-zero pSeqAddress is used as it stands, with no sequence call. For
                // example, 3 inserts sequence 3 and 0 fetches the next one for this USR_ID.
                if (pSeqAddress == 0)
                {
                    nextSeqNbr = DataBaseSequence.GetNext(UserAddressesTd.TableName, UserAddressesTd._USRADD_SEQNBR.Name, pConnInfo, cList);
                }
                else
                    nextSeqNbr = pSeqAddress;

                // This writes into the caller's own collection, so pValues leaves this call
                // holding the sequence number. Validation comes after this step so that the
                // sequence number counts toward the PK check.
                pValues.Add(UserAddressesTd._USRADD_SEQNBR, nextSeqNbr);

				// The sequence number has already been fetched at this point, so a failed
				// validation still uses up a number.
				ValidateInsert(pValues, opResult);

                if (opResult.IsValid)
				{
                    opResult.Trace("UserAddressesDo: Adicionando campos ao objeto de insert");
					foreach (DataField f in pValues.Keys)
					{
						// Any exception here, including one from Execute, is caught below and
						// recorded in OperationException rather than rethrown. No commit or
						// rollback happens, because the transaction belongs to the caller.
						cInsert.Fields.Add(f.Name, pValues[f]);
					}

					opResult.Trace("UserAddressesDo: Executando o Insert");
					// executa o query
					cInsert.Execute(pTransaction);
				}
			}
			catch(Exception e)
			{
				opResult.OperationException = new SerializableException(e);
			}
			return opResult;
		}


        # region Metodo Obsoleto



        /// <summary>
        /// Insere registro em USERADDRESSES e inativa o que já havia
        /// </summary>
        /// <param name="pTransaction">Transação</param>
        /// <param name="pValues">Coleção de itens (campo, valor)</param>
        [Obsolete("O método Insert deve fazer apenas a inserção do registro e não a inativação dos registros existente.")]
        public static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            // A null transaction means this call owns the transaction and must finish it with a
            // commit or rollback itself.
            bool localTransaction = (pTransaction == null);

            List<DBItem> cList = new List<DBItem>();

            InsertCommand cInsert;
            OperationResult opResult = new OperationResult(UserAddressesTd.TableName, UserAddressesTd.TableName);

            // This first check uses PKFieldsMinimum because the sequence number may still be
            // missing. The full PKFields check comes after the sequence is settled.
            ValidateInsert(pValues, opResult, UserAddressesTd.PKFieldsMinimum);

            if (opResult.IsValid)
            {
                try
                {
                    if (localTransaction)
                    {
                        opResult.Trace("UserAddressesDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }
                    opResult.Trace("UserAddressesDo: Adicionando campos ao objeto de insert");

                    // The deactivation and sequence lookup run only when the caller gave no
                    // sequence number. A caller-supplied number is inserted as it stands, and
                    // existing rows are left alone.
                    if (!pValues.ContainsKey(UserAddressesTd._USRADD_SEQNBR))
                    {
                        DataFieldCollection pDeleteValues = new DataFieldCollection();
                        pDeleteValues.Add(UserAddressesTd._USR_ID, pValues[UserAddressesTd._USR_ID].ToString());
                        pDeleteValues.Add(UserAddressesTd._AT_ID, pValues[UserAddressesTd._AT_ID].ToString());
                        pDeleteValues.Add(UserAddressesTd._USRADD_REGDATE, pValues[UserAddressesTd._USRADD_REGDATE].ToString());
                        pDeleteValues.Add(UserAddressesTd._USRADD_REGUSER, pValues[UserAddressesTd._USRADD_REGUSER].ToString());
                        // This collection becomes the SET side of ReturnNextUsrEmSeqnbr's update.
                        // The user's rows with status "A" for this AT_ID are set to "I", with this
                        // call's registration date and user.
                        pDeleteValues.Add(UserAddressesTd._USRADD_STATUS, "I");

                        // It passes the same transaction, so the deactivation and the insert
                        // commit or roll back together.
                        OperationResult opResultSeq = ReturnNextUsrEmSeqnbr(pConnInfo, pTransaction, pDeleteValues);

                        if (!opResultSeq.IsValid)
                        {
                            throw new Exception("Erro ao pesquisar lUSREM_SEQNBR");
                        }

                        // The exception thrown above lands in this method's own catch, so the
                        // result turns invalid and a local transaction rolls back.
                        decimal lnUSREM_SEQNBR = (decimal)opResultSeq.ReturnObject;

                        pValues.Add(UserAddressesTd._USRADD_SEQNBR, lnUSREM_SEQNBR);
                    }

                    // This second validation runs with the full PKFields, now that the sequence
                    // number is in pValues.
                    ValidateInsert(pValues, opResult);

                    if (opResult.IsValid)
                    {
                        cInsert = new InsertCommand(UserAddressesTd.TableName);
                        foreach (DataField f in pValues.Keys)
                        {
                            cInsert.Fields.Add(f.Name, pValues[f], (ItemType)f.DBType);
                        }

                        opResult.Trace("UserAddressesDo: Executando o Insert");
                        cInsert.Execute(pTransaction);
                    }
                }
                catch (Exception e)
                {
                    opResult.OperationException = new SerializableException(e);
                }
            }

            // This runs even when validation failed before any transaction was created.
            if (localTransaction)
            {
                if (opResult.IsValid)
                {
                    opResult.Trace("UserAddressesDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    opResult.Trace("UserAddressesDo: Insert realizado com erros, executando rollback");
                    // The null check covers the case where the first validation failed. In that
                    // case the local transaction was never created, so there is nothing to roll
                    // back.
                    if (pTransaction != null)
                        pTransaction.Rollback();
                }
            }

            return opResult;
        }
        #endregion
        #endregion

        #region Update
        /// <summary>
        ///  Realiza a atualização de um registro em USERADDRESSES
        /// </summary>
        /// <param name="pTransaction">Transação a ser utilizada (independente de local)</param>
        /// <param name="pValues">Coleção de itens (campo, valor)</param>
        /// <returns>Objeto OperationResult contendo os resultados da operação</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            UpdateCommand cUpdate;
            OperationResult opResult = new OperationResult(UserAddressesTd.TableName, "UserAddresses");
            ValidateUpdate(pValues, opResult);
            
            if (opResult.IsValid)
            {
                try
                {
                    cUpdate = new UpdateCommand(UserAddressesTd.TableName);

                    opResult.Trace("UserAddressesDo: Adicionando campos ao objeto de update");

                    foreach (DataField f in pValues.Keys)
                    {
                        // The three key fields are kept out of the SET list and used only in the
                        // WHERE clause. So this method can change a row's other columns but never
                        // its identity.
                        if (f != UserAddressesTd._USR_ID &&
                            f != UserAddressesTd._AT_ID &&
                            f != UserAddressesTd._USRADD_SEQNBR)
                        {
                            cUpdate.Fields.Add(f.Name, pValues[f], (ItemType)f.DBType);
                        }
                    }

                    // For example, values with USR_ID, AT_ID, sequence number and status update
                    // only the status, on the single row matching those three keys.
                    cUpdate.Condition = string.Format("WHERE {0} = <<{0} AND {1} = <<{1} AND {2} = <<{2} "
                                                    , UserAddressesTd._USR_ID.Name
                                                    , UserAddressesTd._AT_ID.Name
                                                    , UserAddressesTd._USRADD_SEQNBR.Name);

                    cUpdate.Conditions.Add(UserAddressesTd._USR_ID.Name, pValues[UserAddressesTd._USR_ID]);
                    cUpdate.Conditions.Add(UserAddressesTd._AT_ID.Name, pValues[UserAddressesTd._AT_ID]);
                    cUpdate.Conditions.Add(UserAddressesTd._USRADD_SEQNBR.Name, pValues[UserAddressesTd._USRADD_SEQNBR]);
                    opResult.Trace("UserAddressesDo: Executando o Update");
                    cUpdate.Execute(pTransaction);
                }
                catch (Exception e)
                {
                    opResult.OperationException = new SerializableException(e);
                }
            }
            return opResult;
        }
        /// <summary>
        ///  Realiza a atualização de um registro em USERADDRESSES
        /// </summary>
        /// <param name="pTransaction">Transação a ser utilizada (independente de local)</param>
        /// <param name="pValues">Coleção de itens (campo, valor)</param>
        /// <returns>Objeto OperationResult contendo os resultados da operação</returns>
        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit)
        {
            // An empty extra-key list means only PKFieldsMinimum must be present in the
            // conditions.
            return Update(pConnInfo, pTransaction, pValues, pCondit, new List<DataField>());
        }

        public static OperationResult Update(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues, DataFieldCollection pCondit, List<DataField> pListFields)
        {
            // The caller owns the commit when it passes a transaction. This method commits only a
            // transaction it created itself.
            bool localTransaction = (pTransaction == null);
            UpdateCommand cUpdate;
            OperationResult opResult = new OperationResult(UserAddressesTd.TableName, "UserAddressesDo");

            List<List<DataField>> listPK = new List<List<DataField>>();

            try
            {
                // The conditions must carry both PKFieldsMinimum and any extra keys the caller
                // names. Each list is checked against pCondit in turn.
                listPK.Add(UserAddressesTd.PKFieldsMinimum);
                if (pListFields == null)
                    pListFields = new List<DataField>();
                listPK.Add(pListFields);

                // The SET values are checked only for conversion, so any subset of columns can be
                // updated.
                ValidateUpdate(pValues, opResult, new List<DataField>());
                foreach (List<DataField> PK in listPK)
                {
                    ValidateUpdate(pCondit, opResult, PK);
                }

                if (opResult.IsValid)
                {
                    // The transaction is created only after validation passes. An invalid request
                    // therefore never opens one.
                    if (localTransaction)
                    {
                        opResult.Trace("UserAddressesDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    cUpdate = new UpdateCommand(UserAddressesTd.TableName);

                    opResult.Trace("UserAddressesDo: Adicionando campos ao objeto de update");
                    foreach (DataField f in pValues.Keys)
                    {
                        // Fields in the full PKFields are dropped from the SET list even when
                        // pValues carries them. They can still match in the WHERE clause through
                        // pCondit.
                        if (!UserAddressesTd.PKFields.Contains(f))
                        {
                            cUpdate.Fields.Add(f.Name, pValues[f], (ItemType)f.DBType);
                        }
                    }

                    //Adiciona as Chaves Primarias
                    string vCondition = " WHERE 1=1 ";
                    // The clause starts from " WHERE 1=1 " so that each condition can be appended
                    // uniformly with " AND ". It narrows only as far as the keys in pCondit.
                    foreach (DataField f in pCondit.Keys)
                    {
                        if (pValues.ContainsKey(f))
                        {
                            // When a field is both SET and matched, its condition parameter gets
                            // the suffix _2 so it does not clash with the SET parameter of the
                            // same name. For example, status set to "I" where status is "A" binds
                            // "A" to the status name plus "_2".
                            vCondition += string.Format(" AND {0} = >>{1} ", f.Name, f.Name + "_2");
                            cUpdate.Conditions.Add(f.Name + "_2", pCondit[f], (ItemType)f.DBType);
                        }
                        else
                        {
                            vCondition += string.Format(" AND {0} = >>{0} ", f.Name);
                            cUpdate.Conditions.Add(f.Name, pCondit[f], (ItemType)f.DBType);
                        }
                    }

                    cUpdate.Condition = vCondition;

                    opResult.Trace("UserAddressesDo: Executando o Update");
                    cUpdate.Execute(pTransaction);

                    // A caller-owned transaction is never committed here, even on success.
                    if (localTransaction && opResult.IsValid)
                    {
                        opResult.Trace("UserAddressesDo: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                }
            }
            catch (Exception e)
            {
                // Only a local transaction is rolled back, and only if it was created. A caller's
                // transaction is left for the caller to roll back after reading the invalid
                // result.
                if (localTransaction)
                {
                    if (pTransaction != null)
                        pTransaction.Rollback();
                }
                opResult.OperationException = new SerializableException(e);
            }
            return opResult;
        } 
        #endregion
    }


}
