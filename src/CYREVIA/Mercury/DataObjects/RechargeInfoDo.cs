/*
 * Inserts one RechargeInfo row and returns its new RI_ID in ReturnObject. Input is checked for
 * conversion errors first, then for four required fields. A new id comes from the sequence control
 * reached through pConnInfo and is added to pValues before every field is copied into the insert.
 * When no transaction is passed, one is opened on a database built from pConnInfo and is committed
 * or rolled back here depending on the result.
 */
namespace CYREVIA.Mercury.DataObjects
{
    #region using
    using System;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;
    #endregion

    /// <summary>
    /// Classe que representa o objeto de dados para RechargeInfo
    /// </summary>
    public static class RechargeInfoDo
    {
        #region Methods

        /// <summary>
        /// The required-field checks run only when conversion succeeded, so a conversion error is
        /// reported without the missing-field errors.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(RechargeInfoTd._PRV_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(RechargeInfoTd._RI_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(RechargeInfoTd._RI_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(RechargeInfoTd._RI_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Insere RechargeInfo e seus filhos na respectiva base de dados
        /// </summary>
        /// <param name="pTransaction">Transação para ser utilizada e ser(ão) persistido(s)</param>
        /// <param name="pValues">Objeto de dados RechargeInfo</param>
        /// <param name="pConnInfo">Informacoes de conexao com a base</param>
        #region Insert
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            bool llocalTrans = (pTransaction == null);
            InsertCommand zCommand;
            OperationResult lreturn = new OperationResult(RechargeInfoTd.TableName, "RechargeInfoDo");
            DataFieldCollection zvalues = new DataFieldCollection();
            ValidateInsert(pValues, lreturn);
            if (lreturn.IsValid)
            {
                try
                {
                    if (llocalTrans)
                    {
                        lreturn.Trace("RechargeInfoDo: Transação local, instanciando banco...");
                        // The local transaction is built from pConnInfo, so this overload needs
                        // connection info even though it takes no database argument.
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    zCommand = new InsertCommand(RechargeInfoTd.TableName);
                    
                    lreturn.Trace("RechargeInfoDo: Pegando Sequence");
                    zvalues.Add(UserXUserTypesTd._USR_ID, pValues[RechargeInfoTd._USR_ID]);
                    zvalues.Add(UserXUserTypesTd._UT_ID, pValues[RechargeInfoTd._UT_ID]);
                    // The id is taken through pConnInfo even when a transaction is passed, so
                    // callers must supply connection info in both cases.
                    decimal lreturnId = DataBaseSequence.GetNextSequencesControl(pConnInfo, RechargeInfoTd._RI_ID.Name);
                    // Set before the insert runs: if Execute throws, ReturnObject still holds the
                    // id while OperationException records the failure.
                    lreturn.ReturnObject = lreturnId;

                    lreturn.Trace("RechargeInfoDo: Adicionando campos ao objeto de insert");
                    // This changes the caller's pValues, which gains the RI_ID entry.
                    pValues.Add(RechargeInfoTd._RI_ID, lreturnId);
                    foreach (DataField zField in pValues.Keys)
                    {
                        zCommand.Fields.Add(zField.Name, pValues[zField], (ItemType)zField.DBType);
                    }
                    
                    lreturn.Trace("RechargeInfoDo: Executando o Insert");
                    zCommand.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    lreturn.OperationException = new SerializableException(ex);
                }
            }
            // Sits outside the validity block: when validation fails, no transaction was created,
            // and the null test skips commit and rollback.
            if (llocalTrans && pTransaction != null)
            {
                if (lreturn.IsValid)
                {
                    lreturn.Trace("RechargeInfoDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    lreturn.Trace("RechargeInfoDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }
            return lreturn;
        }
        #endregion
        #endregion
    }
}
