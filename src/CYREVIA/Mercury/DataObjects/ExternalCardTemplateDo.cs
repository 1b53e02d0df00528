/*
 * Inserts rows into the table named by ExternalCardTemplateTd.TableName, giving each a new ECTE_ID
 * from the sequence ExternalCardTemplateTd.SequenceName. Three overloads reach the three-argument
 * Insert: by ConnectionInfo, by DataBase with a local transaction, or by a caller's Transaction
 * with no DataBase. The core method validates outside its try and builds and runs the insert
 * inside it. It then decides after the try whether to commit or roll back a transaction it opened.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions2;
using CYREVIA.Mercury.DataObjects.TableDefinitions2;
using CYREVIA.Mercury.DataObjects.TableDefinitions2;
using CYREVIA.Mercury.DataObjects.TableDefinitions2;
using CYREVIA.Mercury.DataObjects.TableDefinitions2;
using CYREVIA.Mercury.DataObjects.TableDefinitions2;
using CYREVIA.Mercury.DataObjects.TableDefinitions2;
using CYREVIA.Mercury.DataObjects.TableDefinitions2;
using CYREVIA.Mercury.DataObjects.TableDefinitions2;
namespace CYREVIA.Mercury.DataObjects
{
    public static class ExternalCardTemplateDo
    {
        #region Metodos Estaticos

        /// <summary>
        /// CTE_ID, ISS_ID, APP_ID and ECTE_VERSION must be present once conversion has passed.
        /// ECTE_ID is not checked, because Insert adds it itself.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(ExternalCardTemplateTd._CTE_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalCardTemplateTd._ISS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalCardTemplateTd._APP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalCardTemplateTd._ECTE_VERSION, pValues, pResult);
            }
        }

        /// <summary>
        /// Here the values come first, then the connection, unlike the other overloads.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// With a caller's transaction the DataBase stays null. The core method reads everything it
        /// needs from pTransaction.DataBase, and the caller must commit.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool vLocalTransaction = (pTransaction == null);
            InsertCommand vInsertCommand;

            OperationResult vResult = new OperationResult(ExternalCardTemplateTd.TableName, "ExternalCardTemplateDo");

            // Outside the try, so an exception from validation reaches the caller instead of
            // vResult.
            ValidateInsert(pValues, vResult);

            if (vResult.IsValid)
            {
                try
                {
                    // Nao esta participando de transacao...instanciando
                    if (vLocalTransaction)
                    {
                        vResult.Trace("ExternalCardTemplateDo: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }


                    vInsertCommand = new InsertCommand(ExternalCardTemplateTd.TableName);
                    vResult.Trace("ExternalCardTemplateDo: Pegando Sequence");

                    // The sequence is read on a DataBase of its own: pDataBase is null on the
                    // Insert(Transaction, ...) path, and a read on the transaction's DataBase would
                    // take its connection.
                    decimal vNewId = DataBaseSequence.GetNext(new DataBase(pTransaction.DataBase.DataBaseType, pTransaction.DataBase.ConnectionString), ExternalCardTemplateTd.SequenceName);

                    vResult.Trace("ExternalCardTemplateDo: Adicionando campos ao objeto de insert");
                    // The caller's pValues gains ECTE_ID, so the collection still holds the new id
                    // after the call returns.
                    pValues.Add(ExternalCardTemplateTd._ECTE_ID, vNewId);


                    // The loop includes the ECTE_ID just added, with every DBType cast through int
                    // to ItemType.
                    foreach (DataField column in pValues.Keys)
                    {
                        vInsertCommand.Fields.Add( column.Name, pValues[column],
                            (ItemType)(int)column.DBType );
                    }


                    vResult.Trace("ExternalCardTemplateDo: Executando o Insert");
                    vInsertCommand.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    vResult.OperationException = new SerializableException(ex);
                }
            }

            // Runs after the try, so an exception thrown by Commit is not caught here and reaches
            // the caller. When validation failed, pTransaction is still null, hence the guard
            // before Rollback.
            if (vLocalTransaction)
            {
                if (vResult.IsValid)
                {
                    vResult.Trace("ExternalCardTemplateDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    vResult.Trace("ExternalCardTemplateDo: Insert realizado com erros, executando rollback");
                    if (pTransaction != null)
                        pTransaction.Rollback();
                }

            }

            return vResult;
        }
        #endregion
    }

}
