using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    /// <summary>
    /// Data object for ProviderGroup. This class only should be used in the business objects
    /// </summary>
    public static class ProviderGroupDo
    {
        /// <summary>
        /// Shared by Insert and Update, so updates must also carry provider, status, registration
        /// date and user.
        /// </summary>
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateRequired(ProviderGroupTd._PRV_ID, pValues, pResult);
            GenericDataObject.ValidateRequired(ProviderGroupTd._PRVGRP_STATUS, pValues, pResult);
            GenericDataObject.ValidateRequired(ProviderGroupTd._PRVGRP_REGDATE, pValues, pResult);
            GenericDataObject.ValidateRequired(ProviderGroupTd._PRVGRP_REGUSER, pValues, pResult);
        }

        /// <summary>
        /// Valida se o grupo já existe. Se status I, pode inserir de novo
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pResult"></param>
        /// <param name="pTransaction"></param>
        public static void ValidateGroupExists(DataFieldCollection pValues, OperationResult pResult, Transaction pTransaction)
        {
            var oQuery = new SqlQuery(pTransaction, ProviderGroupQd.qCheckGroupExists);

            oQuery.AddParameter(ProviderGroupTd._PRVGRP_DESC.Name, pValues[ProviderGroupTd._PRVGRP_DESC]);
            oQuery.AddParameter(ProviderGroupTd._PRVGRP_STATUS.Name, "A");
            oQuery.AddParameter(ProviderGroupTd._PRV_ID.Name, pValues[ProviderGroupTd._PRV_ID]);

            // ExecuteScalar may return null or DBNull; a non-numeric result is treated as no
            // duplicate found.
            object value = oQuery.ExecuteScalar();
            int nReturnValue;

            if (value != null && Int32.TryParse(value.ToString(), out nReturnValue))
            {
                // Any count above zero marks the description as taken, e.g. one active group named
                // the same under the same provider gives 1 and fails.
                if (nReturnValue > 0)
                {
                    // Já existe um Grupo com o mesmo nome
                    pResult.InvalidField(ProviderGroupTd._PRVGRP_DESC.Name, "Already_Exists", null);
                }
            }
        }

        /// <summary>
        /// Insert a ProviderGroup
        /// </summary>
        /// <param name="pValues">ProviderGroup fields values</param>
        /// <param name="pInfo"></param>
        /// <returns>A OperationResult with the ProviderGroup information</returns>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Insert(Instance.CreateDatabase(pInfo), pValues);
        }

        /// <summary>
        /// Insert a ProviderGroup
        /// </summary>
        /// <param name="pDataBase">DataBase object</param>
        /// <param name="pValues">ProviderGroup fields values</param>
        /// <returns>A OperationResult with the ProviderGroup information</returns>
        public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pValues)
        {
            if (pDataBase != null)
                return Insert(pDataBase, null, pValues);
            else
                throw new System.Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Insert a ProviderGroup
        /// </summary>
        /// <param name="pTransaction">Transaction object</param>
        /// <param name="pValues">ProviderGroup fields values</param>
        /// <returns>A OperationResult with the ProviderGroup information</returns>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
                return Insert(null, pTransaction, pValues);
            else
                throw new System.Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Insert a ProviderGroup
        /// </summary>
        /// <param name="pDataBase">DataBase object</param>
        /// <param name="pTransaction">Transaction object</param>
        /// <param name="pValues">ProviderGroup fields values</param>
        /// <returns>A OperationResult with the ProviderGroup information</returns>
        public static OperationResult Insert(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool newTransaction = pTransaction == null;
            InsertCommand oInsert;
            OperationResult oReturn = new OperationResult(ProviderGroupTd.TableName, "ProviderGroups");

            Validate(pValues, oReturn);
            GenericDataObject.ValidateConversion(pValues, oReturn);
            if (oReturn.IsValid)
            {
                try
                {
                    if (newTransaction)
                    {
                        oReturn.Trace("ProviderGroups: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }
                    // Validar se o grupo já existe. Não poderá ser repetido.
                    ValidateGroupExists(pValues, oReturn, pTransaction);
                    if (oReturn.IsValid)
                    {
                        oInsert = new InsertCommand(ProviderGroupTd.TableName);

                        oReturn.Trace("ProviderGroups: Pegando Sequence");
                        var filtro = new System.Collections.Generic.List<DBItem>();
                        filtro.Add(new DBItem(ProviderGroupTd._PRV_ID.Name, pValues[ProviderGroupTd._PRV_ID]));
                        // The sequence number is computed per provider: the filter on PRV_ID
                        // scopes PRVGRP_SEQNBR to that provider's groups.
                        decimal prv_seqnbr = DataBaseSequence.GetNext(ProviderGroupTd.TableName, ProviderGroupTd._PRVGRP_SEQNBR.Name, pDataBase, filtro);
                        oReturn.Trace("ProviderGroups: Adicionando campos ao objeto de insert");
                        // The generated sequence number is added to the caller's collection, so
                        // calling Insert twice with the same collection adds the field again.
                        pValues.Add(ProviderGroupTd._PRVGRP_SEQNBR, prv_seqnbr);
                        foreach (DataField oField in pValues.Keys)
                        {
                            oInsert.Fields.Add(oField.Name, pValues[oField], (ItemType)oField.DBType);
                        }

                        oReturn.Trace("ProviderGroups: Executando o Insert");
                        oInsert.Execute(pTransaction);
                    }
                }
                catch (System.Exception oException)
                {
                    oReturn.OperationException = new SerializableException(oException);
                }
            }
            // Commit or rollback of a local transaction, once created, runs whether the group
            // already existed or an exception was caught.
            if (newTransaction && pTransaction != null)
            {
                if (oReturn.IsValid)
                {
                    oReturn.Trace("ProviderGroups: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    oReturn.Trace("ProviderGroups: Insert com erro, executando rollback");
                    pTransaction.Rollback();
                }
            }
            return oReturn;
        }

        /// <summary>
        /// Update a ProviderGroups
        /// </summary>
        /// <param name="pProviderGroupsValues">ProviderGroups fields values</param>
        /// <param name="pDataBase">DataBase</param>
        /// <returns>A OperationResult withthe ProviderGroups information</returns>
        public static OperationResult Update(DataFieldCollection pProviderGroupsValues, DataBase pDataBase)
        {
            if (pDataBase != null)
                return Update(pProviderGroupsValues, pDataBase, null);
            else
                throw new System.Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        public static OperationResult Update(DataFieldCollection pProviderGroupsValues, ConnectionInfo pInfo)
        {
            return Update(pProviderGroupsValues, Instance.CreateDatabase(pInfo));
        }

        /// <summary>
        /// Update a ProviderGroups
        /// </summary>
        /// <param name="pProviderGroupsValues">ProviderGroups fields values</param>
        /// <param name="pDataBase">DataBase</param>
        /// <param name="pTransaction">Transaction object</param>
        /// <returns>A OperationResult withthe ProviderGroups information</returns>
        public static OperationResult Update(DataFieldCollection pProviderGroupsValues, DataBase pDataBase, Transaction pTransaction)
        {
            bool newTransaction = pTransaction == null;
            UpdateCommand oUpdate;
            OperationResult oReturn = new OperationResult(ProviderGroupTd.TableName, "ProviderGroups");

            Validate(pProviderGroupsValues, oReturn);
            GenericDataObject.ValidateConversion(pProviderGroupsValues, oReturn);
            if (oReturn.IsValid)
            {
                try
                {
                    if (newTransaction)
                    {
                        oReturn.Trace("ProviderGroups: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    //Monta o comando de para o update
                    oUpdate = new UpdateCommand(ProviderGroupTd.TableName);

                    oReturn.Trace("ProviderGroups: Adicionando campos ao objeto de update");
                    foreach (DataField oField in pProviderGroupsValues.Keys)
                    {
                        oUpdate.Fields.Add(oField.Name, pProviderGroupsValues[oField], (ItemType)oField.DBType);
                    }
                    // The condition filters on PRV_ID and PRVGRP_SEQNBR, so only the identified
                    // group receives the field values.
                    oUpdate.Condition = string.Format("{0} = <<{0} AND {1} = <<{1}", ProviderGroupTd._PRV_ID.Name, ProviderGroupTd._PRVGRP_SEQNBR.Name);
                    oUpdate.Conditions.Add(ProviderGroupTd._PRV_ID.Name, pProviderGroupsValues[ProviderGroupTd._PRV_ID].DBToDecimal());
                    oUpdate.Conditions.Add(ProviderGroupTd._PRVGRP_SEQNBR.Name, pProviderGroupsValues[ProviderGroupTd._PRVGRP_SEQNBR].DBToDecimal());

                    oReturn.Trace("ProviderGroups: Executando o Update");
                    oUpdate.Execute(pTransaction);
                    // A local transaction is committed here, or rolled back if the result is
                    // invalid.
                    if (newTransaction)
                    {
                        if (oReturn.IsValid)
                        {
                            oReturn.Trace("ProviderGroups: Update finalizado, executando commit");
                            pTransaction.Commit();
                        }
                        else
                        {
                            pTransaction.Rollback();
                        }
                    }
                }
                catch (System.Exception oException)
                {
                    oReturn.OperationException = new SerializableException(oException);
                    //Essa operação irar realizar o rollback no banco de dados
                    if (newTransaction)
                        pTransaction.Rollback();
                }

            }
            return oReturn;
        }


        /// <summary>
        /// Inativa um de ProviderGroup
        /// </summary>
        /// <param name="pValues">ProviderGroups fields values</param>
        /// <param name="pInfo">Connection information</param>
        /// <returns>A OperationResult withthe ProviderGroups information</returns>
        public static OperationResult Delete(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            return Delete(Instance.CreateDatabase(pInfo), pValues);
        }

        public static OperationResult Delete(DataBase pDataBase, DataFieldCollection pValues)
        {
            if(pDataBase != null)
                return Delete(pDataBase, null, pValues);
            else
                throw new System.Exception(ErrorCodes.DataBase_CannotBeNull);
        }
        
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pValues)
        {
            if (pTransaction != null)
                return Delete(null, pTransaction, pValues);
            else
                throw new System.Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Inativa um de ProviderGroup
        /// </summary>
        /// <param name="pDataBase">DataBase</param>
        /// <param name="pTransaction">DataBase Transaction</param>
        /// <param name="pValues">ProviderGroups fields values</param>
        /// <returns>A OperationResult withthe ProviderGroups information</returns>
        public static OperationResult Delete(DataBase pDataBase, Transaction pTransaction, DataFieldCollection pValues)
        {
            bool newTransaction = pTransaction == null;
            SqlQuery oQuery;
            OperationResult oReturn = new OperationResult(ProviderGroupTd.TableName, "ProviderGroupDo");

            // A freshly created result is always valid here, so the body always runs; no fields
            // are validated before the update.
            if (oReturn.IsValid)
            {
                try
                {
                    if (newTransaction)
                    {
                        oReturn.Trace("ProviderGroups: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    // The group is identified by provider plus its per-provider sequence number,
                    // so both must be in pValues.
                    oQuery = new SqlQuery(pTransaction, String.Format("UPDATE " + ProviderGroupTd.TableName + " SET " + ProviderGroupTd._PRVGRP_STATUS.Name + " = 'I' " + " WHERE {0} = >>{0} AND {1} = >>{1}", ProviderGroupTd._PRV_ID.Name, ProviderGroupTd._PRVGRP_SEQNBR.Name));
                    oQuery.AddParameter(ProviderGroupTd._PRV_ID.Name, pValues[ProviderGroupTd._PRV_ID]);
                    oQuery.AddParameter(ProviderGroupTd._PRVGRP_SEQNBR.Name, pValues[ProviderGroupTd._PRVGRP_SEQNBR]);

                    oReturn.Trace("ProviderGroups: Executando o Delete");
                    oQuery.ExecuteNonQuery();
                }
                catch (System.Exception oException)
                {
                    oReturn.OperationException = new SerializableException(oException);
                }

                if (newTransaction)
                {
                    if (oReturn.IsValid)
                    {
                        oReturn.Trace("ProviderGroups: Update finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        oReturn.Trace("ProviderGroups: Update com erros, executando rollback");
                        pTransaction.Rollback();
                    }

                }
            }

            return oReturn;
        }

    }

}
