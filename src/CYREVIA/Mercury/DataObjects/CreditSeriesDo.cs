/*
 * Writes to the CreditSeries table. Insert adds a row whose key is drawn from a database sequence,
 * and UpdateIncrementCRS_CSAMTRANNBR raises one row's counter column by one. Both follow the same
 * steps. They validate the field values, open a local transaction when the caller gives none,
 * build and run the statement and keep any exception on the OperationResult. They then commit or
 * roll back only that local transaction. The Insert overloads taking connection info or a database
 * end in the local case, while the one taking a transaction joins the caller's.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects
{
    public static class CreditSeriesDo
    {
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            // A null database is refused with an exception; otherwise the insert runs in its own
            // transaction on that database.
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Passes a null database, so the caller's transaction carries the insert and is not
            // committed here.
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool lControlled = (pTransaction == null);

            OperationResult lResult = new OperationResult(CreditSeriesTd.TableName, "CreditSeriesDo");

            lResult.Trace("CreditSeriesDo: Iniciar insert ...");

            ValidateInsert(pValues, lResult);

            if (lResult.IsValid)
            {
                try
                {
                    if (lControlled)
                    {
                        lResult.Trace("CreditSeriesDo: Transação local, instanciar banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    InsertCommand lCommand = new InsertCommand(CreditSeriesTd.TableName);

                    lResult.Trace("CreditSeriesDo: Obter sequence " + CreditSeriesTd.SequenceName + "...");
                    // The new key is read from the sequence named by CreditSeriesTd.SequenceName
                    // through pDataBase, before any row is written.
                    decimal lNewID = DataBaseSequence.GetNext(pDataBase, CreditSeriesTd.SequenceName);

                    lResult.Trace("CreditSeriesDo: Montar comando insert...");
                    // The generated key is added to the caller's pValues, so the collection is
                    // changed by this call and the key is inserted with the other fields.
                    pValues.Add(CreditSeriesTd._CRS_ID, lNewID);

                    foreach (DataField lDataField in pValues.Keys)
                    {
                        lCommand.Fields.Add(lDataField.Name, pValues[lDataField], (ItemType)lDataField.DBType);
                    }

                    lResult.Trace("CreditSeriesDo: Executar comando insert...");
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lResult.Trace("Erro ao executar comando insert na tabela CreditSeries...");
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            // Ends only a local transaction: it commits on success, and on failure the null check
            // matters because failed validation leaves no transaction to roll back.
            if (lControlled)
            {
                if (lResult.IsValid)
                {
                    lResult.Trace("CreditSeriesDo: Insert finalizado, executar commit...");
                    pTransaction.Commit();
                }
                else
                {
                    lResult.Trace("CreditSeriesDo: Insert realizado com erros, executar rollback...");
                    if (pTransaction != null)
                        pTransaction.Rollback();
                }
            }

            lResult.Trace("CreditSeriesDo: Fim do insert.");
            return lResult;
        }

        /// <summary>
        /// Adds one to _CRS_CSAMTRANNBR on the row whose _CRS_ID is given in pValues, with the same
        /// local-or-caller transaction handling as Insert; the incremented number stays in the
        /// database and is not set on the result.
        /// </summary>
        public static OperationResult UpdateIncrementCRS_CSAMTRANNBR(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool lControlled = (pTransaction == null);

            SqlQuery lSQLQuery;
            string lSQL = string.Empty;
            OperationResult lResult = new OperationResult(CreditSeriesTd.TableName, "CreditSeriesDo");


            GenericDataObject.ValidateConversion(pValues, lResult);

            if (lResult.IsValid)
            {
                try
                {
                    if (lControlled)
                    {
                        lResult.Trace("CreditSeries: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    // NVL treats a missing counter as zero, so a null counter becomes 1 and a
                    // counter of 4 becomes 5, in one statement rather than a read followed by a
                    // write; the row is picked by the >>-prefixed _CRS_ID parameter.
                    lSQL += string.Format(@" UPDATE {0} 
                                             SET {1} = NVL({1},0) + 1 
                                             WHERE {2} = >>{2} ",
                                                CreditSeriesTd.TableName,
                                                CreditSeriesTd._CRS_CSAMTRANNBR.Name,
                                                CreditSeriesTd._CRS_ID.Name);

                    lResult.Trace("CreditSeries: Adicionando condicao ao objeto de update");
                    lSQLQuery = new SqlQuery(pTransaction, lSQL);
                    // Only keys whose name follows ">>" in the SQL are bound; with pValues holding
                    // _CRS_ID and other fields, only _CRS_ID is passed and the rest are ignored.
                    foreach (var lItem in pValues.Keys)
                    {
                        if (lSQL.Contains(">>" + lItem.Name))
                            lSQLQuery.AddParameter(lItem.Name, pValues[lItem]);
                    }

                    lResult.Trace("CreditSeries: Executando o Update");
                    lSQLQuery.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    // The error is stored on the result, and the commit or rollback below is
                    // decided from that result.
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            if (lControlled)
            {
                if (lResult.IsValid)
                {
                    lResult.Trace("CardsXUsersXApplications: Update finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    lResult.Trace("CardsXUsersXApplications: Update realizado com erros, executando rollback");
                    if (pTransaction != null)
                        pTransaction.Rollback();
                }
            }
            return lResult;
        }
    }
}
