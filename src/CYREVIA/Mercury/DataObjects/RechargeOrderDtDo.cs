/*
 * Inserts and updates rows of RECHARGEORDERDT, where each detail row is identified by PRV_ID,
 * ROM_TRANID, ROM_SEQNBR and its own ROD_SEQNBR. Insert validates the three parent keys, reads the
 * highest ROD_SEQNBR for that parent inside the same transaction, adds one, puts the number into
 * the values and writes every field. Update sends the four key columns to the WHERE conditions and
 * every other value to the SET list. Both writers either use the caller's transaction or open
 * their own from a DataBase and finish it themselves, reporting the outcome through an
 * OperationResult.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Data;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects {
    /// <summary>
    /// Data Object from "RECHARGEORDERDT":
    /// </summary>
    public static class RechargeOrderDtDo {

        #region Create SQL Queries

        /// <summary>
        /// Returns one row holding the highest ROD_SEQNBR under a single PRV_ID, ROM_TRANID and
        /// ROM_SEQNBR parent; when the parent has no details, MAX yields NULL rather than no row.
        /// </summary>
        private const String gQueryNextRodSeqNbr = @"
                                                    SELECT
                                                        MAX(ROD_SEQNBR) as ROD_SEQNBR
                                                    FROM
                                                        RECHARGEORDERDT
                                                    WHERE
                                                            PRV_ID      = >>PRV_ID
                                                        AND ROM_TRANID  = >>ROM_TRANID
                                                        AND ROM_SEQNBR  = >>ROM_SEQNBR                                                    
                                                    ";

        #endregion

        #region Validations

        /// <summary>
        /// Validates the Insert methods.
        /// </summary>
        /// <param name="pValues">Values passed.</param>
        /// <param name="pResult">Result instance</param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult, Transaction pTransaction) {
            // Required checks run only after every value has converted to its field type, so a
            // conversion error is reported without extra required-field messages.
            GenericDataObject.ValidateConversion(pValues, pResult);
            if(pResult.IsValid) {
                GenericDataObject.ValidateRequired(RechargeOrderDtTd._PRV_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(RechargeOrderDtTd._ROM_TRANID, pValues, pResult);
                GenericDataObject.ValidateRequired(RechargeOrderDtTd._ROM_SEQNBR, pValues, pResult);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the next ROD sequence value.
        /// </summary>
        /// <param name="pDataBase">Database connection</param>
        /// <param name="pValues">Values object instance</param>
        /// <returns>Return a Decimal.</returns>
        private static Decimal GetNextRodSeqNbr(DataBase pDataBase, DataFieldCollection pValues) {
            Decimal mResult = 0;
            try {
                DataTable mTable = default(DataTable);

                // Runs the lookup on the DataBase connection rather than inside a transaction;
                // Insert uses the Transaction overload instead.
                SqlQuery mQuery = new SqlQuery(pDataBase, RechargeOrderDtDo.gQueryNextRodSeqNbr);
                mQuery.AddParameter(RechargeOrderDtTd._ROM_TRANID.Name, pValues[RechargeOrderDtTd._ROM_TRANID].DBToDecimal());
                mQuery.AddParameter(RechargeOrderDtTd._ROM_SEQNBR.Name, pValues[RechargeOrderDtTd._ROM_SEQNBR].DBToDecimal());
                mQuery.AddParameter(RechargeOrderDtTd._PRV_ID.Name, pValues[RechargeOrderDtTd._PRV_ID].DBToDecimal()); 

                mTable = mQuery.ExecuteDataTable();

                // The checks are ordered so that Convert.ToDecimal never receives the DBNull that
                // MAX returns for an empty parent: no row, or an empty value, falls through to 1.
                // Example: existing details 1, 2 and 4 give MAX 4, so the result is 5; a maximum
                // of 0 or below also restarts at 1.
                if (mTable.Rows.Count > 0 && !string.IsNullOrEmpty(mTable.Rows[0][RechargeOrderDtTd._ROD_SEQNBR.Name].ToString()) && Convert.ToDecimal(mTable.Rows[0][RechargeOrderDtTd._ROD_SEQNBR.Name]) > 0) {
                    mResult = mTable.Rows[0][RechargeOrderDtTd._ROD_SEQNBR.Name].DBToDecimal() + 1;
                } else {
                    mResult = 1;
                }
            } catch (Exception ex) {
                throw ex;
            }

            return mResult;
        }

        /// <summary>
        /// Gets the next ROD sequence value.
        /// </summary>
        /// <param name="pTransaction">Transaction for database manipulation.</param>
        /// <param name="pValues">Values object instance</param>
        /// <returns>Return a Decimal.</returns>
        private static Decimal GetNextRodSeqNbr(Transaction pTransaction, DataFieldCollection pValues) {
            Decimal mResult = 0;
            try {
                DataTable mTable = default(DataTable);

                // This is the overload Insert calls, so the read of the maximum and the following
                // insert run in the same transaction.
                SqlQuery mQuery = new SqlQuery(pTransaction, RechargeOrderDtDo.gQueryNextRodSeqNbr);
                mQuery.AddParameter(RechargeOrderDtTd._ROM_TRANID.Name, pValues[RechargeOrderDtTd._ROM_TRANID].DBToDecimal());
                mQuery.AddParameter(RechargeOrderDtTd._ROM_SEQNBR.Name, pValues[RechargeOrderDtTd._ROM_SEQNBR].DBToDecimal());
                mQuery.AddParameter(RechargeOrderDtTd._PRV_ID.Name, pValues[RechargeOrderDtTd._PRV_ID].DBToDecimal());

                mTable = mQuery.ExecuteDataTable();

                if (mTable.Rows.Count > 0 && !string.IsNullOrEmpty(mTable.Rows[0][RechargeOrderDtTd._ROD_SEQNBR.Name].ToString()) && Convert.ToDecimal(mTable.Rows[0][RechargeOrderDtTd._ROD_SEQNBR.Name]) > 0) {
                    mResult = mTable.Rows[0][RechargeOrderDtTd._ROD_SEQNBR.Name].DBToDecimal() + 1;
                } else {
                    mResult = 1;
                }
            } catch (Exception ex) {
                throw ex;
            }

            return mResult;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Insert new data on RECHARGEORDERDT.
        /// </summary>
        /// <param name="pTransaction">Transaction for database manipulation.</param>
        /// <param name="pValues">Field values to be included in Database Query.</param>
        /// <returns>Operation Results</returns>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues) {
            // A null transaction is rejected because this overload passes no DataBase, and the
            // three-argument Insert would then try to open a local transaction from null.
            if(pTransaction != null) {
                return Insert(null, pTransaction, pValues);
            } else {
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
            }
        }

        /// <summary>
        /// Insert new data on RECHARGEORDERDT.
        /// </summary>
        /// <param name="pDataBase">DataBase instance for database connection.</param>
        /// <param name="pTransaction">Transaction for database manipulation.</param>
        /// <param name="pValues">Field values to be included in Database Query.</param>
        /// <returns>Operation Results</returns>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues) {
            // With no transaction from the caller, this method creates one from pDataBase and must
            // commit or roll it back itself; a caller's transaction is left for the caller to
            // finish.
            Boolean mLocalTransaction = (pTransaction == null);
            InsertCommand mCommand;
            OperationResult mResult = new OperationResult(RechargeOrderDtTd.TableName, "RechargeOrderDtDo");
            // Validation runs before any transaction is created, so invalid values never open a
            // local transaction.
            ValidateInsert(pValues, mResult, pTransaction);
            if(mResult.IsValid) {
                try {
                    if(mLocalTransaction) {
                        mResult.Trace("RechargeOrderDtDo: Transação local, instanciando banco...");
                        //O objeto de conexão não poderá ser null!
                        pTransaction = new Transaction(pDataBase);
                    }

                    mResult.Trace("RechargeOrderDtDo: Pegando Sequence");
                    // The number is computed per parent key, so different parents each have their
                    // own sequence starting at 1.
                    Decimal mNextSeqRod = RechargeOrderDtDo.GetNextRodSeqNbr(pTransaction, pValues);
                    //Adiciona o código de sequencia na classe de retorno.
                    mResult.ReturnObject = mNextSeqRod;

                    mResult.Trace("RechargeOrderDtDo: Adicionando campos ao objeto de insert");
                    mCommand = new InsertCommand(RechargeOrderDtTd.TableName);
                    // The number is added before the loop so that ROD_SEQNBR is written with the
                    // parent keys; every key in pValues becomes an insert column, typed by casting
                    // its DBType to ItemType.
                    pValues.Add(RechargeOrderDtTd._ROD_SEQNBR, mNextSeqRod);
                    foreach(DataField mKey in pValues.Keys) {
                        mCommand.Fields.Add(mKey.Name, pValues[mKey], (ItemType)mKey.DBType);
                    }

                    mResult.Trace("RechargeOrderDtDo: Executando o Insert");
                    mCommand.Execute(pTransaction);
                } catch(Exception mEx) {
                    // The exception is stored on the result instead of being rethrown; the
                    // commit-or-rollback step below decides by IsValid.
                    mResult.OperationException = new SerializableException(mEx);
                }
            }

            if(mLocalTransaction) {
                if(mResult.IsValid) {
                    mResult.Trace("RechargeOrderDtDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                } else {
                    mResult.Trace("RechargeOrderDtDo: Insert realizado com erros, executando rollback");
                    // On the local path a failed validation leaves pTransaction null because none
                    // was created, which is why the rollback is guarded.
                    if(pTransaction != null)
                        pTransaction.Rollback();
                }
            }

            return mResult;
        }
        
        /// <summary>
        /// Update new data on RECHARGEORDERDT.
        /// </summary>
        /// <param name="pDataBase">DataBase instance for database connection.</param>
        /// <param name="pTransaction">Transaction for database manipulation.</param>
        /// <param name="pValues">Field values to be included in Database Query.</param>
        /// <returns>Operation Results</returns>
        public static OperationResult Update(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues) {
            // Same ownership rule as Insert: only a transaction created here is committed or
            // rolled back here.
            Boolean mLocalTransaction = (pTransaction == null);
            UpdateCommand mCommand;
            OperationResult mResult = new OperationResult(RechargeOrderDtTd.TableName, "RechargeOrderDtDo");
            // Only conversions are checked; unlike Insert, no key value is marked required.
            GenericDataObject.ValidateConversion(pValues, mResult);
            if(mResult.IsValid) {
                try {
                    if(mLocalTransaction) {
                        mResult.Trace("RechargeOrderDtDo: Transação local, instanciando banco...");
                        //O objeto de conexão não poderá ser null!
                        pTransaction = new Transaction(pDataBase);
                    }

                    mCommand = new UpdateCommand(RechargeOrderDtTd.TableName);
                    mResult.Trace("RechargeOrderDtDo: Adicionando campos ao objeto de update");
                    foreach(DataField mKey in pValues.Keys) {
                        // The four key columns become WHERE values and everything else becomes a
                        // SET field. Example: PRV_ID, ROM_TRANID, ROM_SEQNBR, ROD_SEQNBR plus one
                        // other column give one SET field and four condition values.
                        if(mKey != RechargeOrderDtTd._PRV_ID && mKey != RechargeOrderDtTd._ROM_TRANID  && mKey != RechargeOrderDtTd._ROM_SEQNBR && mKey != RechargeOrderDtTd._ROD_SEQNBR)
                            mCommand.Fields.Add(mKey.Name, pValues[mKey], (ItemType)mKey.DBType);
                        else
                            mCommand.Conditions.Add(mKey.Name, pValues[mKey]);
                    }
                    //Adiciona as condições ao comando
                    mCommand.Condition = String.Format("WHERE {0} = <<{0} AND {1} = <<{1}  AND {2} = <<{2}  AND {3} = <<{3} ", RechargeOrderDtTd._PRV_ID.Name, RechargeOrderDtTd._ROM_TRANID.Name, RechargeOrderDtTd._ROM_SEQNBR.Name, RechargeOrderDtTd._ROD_SEQNBR.Name);

                    // The WHERE clause names all four key columns, so the update targets a single
                    // detail row and needs all four key values in pValues.
                    mResult.Trace("RechargeOrderDtDo: Executando o Update");
                    mCommand.Execute(pTransaction);

                    // Commit happens only when this method opened the transaction. On failure a
                    // local transaction is rolled back in the catch below.
                    if(mLocalTransaction) {
                        if(mResult.IsValid) {
                            mResult.Trace("RechargeOrderDtDo: Update finalizado, executando commit");
                            pTransaction.Commit();
                        }
                    }
                } catch(Exception mEx) {
                    // The failure is recorded on the result rather than thrown, so callers learn
                    // of it through the returned OperationResult.
                    mResult.OperationException = new SerializableException(mEx);
                    // Unlike Insert, the rollback happens inside the catch, so a local transaction
                    // is released as soon as the update fails.
                    if(mLocalTransaction && pTransaction != null)
                        pTransaction.Rollback();
                }
            }

            return mResult;
        }
        #endregion

    }
}
