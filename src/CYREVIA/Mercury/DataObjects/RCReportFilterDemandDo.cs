namespace CYREVIA.Mercury.DataObjects
{
    using System;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;

    /// <summary>
    /// Classe que representa o objeto de dados para RCReportDemand
    /// </summary>
    public static class RCReportFilterDemandDo
    {
        #region Methods

        /// <summary>
        /// Insere RCReportDemand e seus filhos na respectiva base de dados
        /// </summary>
        /// <param name="pValues">Objeto de dados RCReportDemand</param>
        /// <param name="pInfo">Informações de conexão</param>
        public static OperationResult Insert(DataFieldCollection pValues, ConnectionInfo pInfo)
        {
            // The argument order differs from ProvidersXProviderTypesDo: values come first, then
            // the database or transaction.
            return RCReportFilterDemandDo.Insert(pValues, Instance.CreateDatabase(pInfo));
        }

        /// <summary>
        /// Insere RCReportDemand e seus filhos na respectiva base de dados
        /// </summary>
        /// <param name="pValues">Objeto de dados RCReportDemand</param>
        /// <param name="pDataBase">Base utilizada</param>
        public static OperationResult Insert(DataFieldCollection pValues, DataBase pDataBase)
        {
            if (pDataBase != null)
                return RCReportFilterDemandDo.Insert(pValues, pDataBase, null);
            throw new Exception(ErrorCodes.DataBase_CannotBeNull);
        }

        /// <summary>
        /// Insere RCReportDemand e seus filhos na respectiva base de dados
        /// </summary>
        /// <param name="pValues">Objeto de dados RCReportDemand</param>
        /// <param name="pTransaction">Transação para ser utilizada e ser(ão) persistido(s)</param>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction)
        {
            if (pTransaction != null)
                return RCReportFilterDemandDo.Insert(pValues, null, pTransaction);
            throw new Exception(ErrorCodes.Transaction_CannotBeNull);
        }

        /// <summary>
        /// Insere RCReportDemand e seus filhos na respectiva base de dados
        /// </summary>
        /// <param name="pValues">Objeto de dados RCReportDemand</param>
        /// <param name="pDataBase">Base utilizada</param>
        /// <param name="pTransaction">Transação para ser utilizada e ser(ão) persistido(s)</param>
        public static OperationResult Insert(DataFieldCollection pValues, DataBase pDataBase, Transaction pTransaction)
        {
            // A null transaction makes this call own a new transaction on pDataBase, which is
            // committed or rolled back below.
            bool llocalTrans = (pTransaction == null);
            InsertCommand zCommand;
            OperationResult lreturn = new OperationResult(ProviderTd.TableName, "RCReportFilterDemand");

            if (lreturn.IsValid)
            {
                try
                {
                    if (llocalTrans)
                    {
                        lreturn.Trace("RCReportFilterDemand: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    zCommand = new InsertCommand(RCReportFilterDemandTd.TableName);
                    
                    // No sequence is read here, so any key column must already be in pValues.
                    lreturn.Trace("RCReportFilterDemand: Pegando Sequence");
                    
                    lreturn.Trace("RCReportFilterDemand: Adicionando campos ao objeto de insert");
                    foreach (DataField zField in pValues.Keys)
                    {
                        zCommand.Fields.Add(zField.Name, pValues[zField], (ItemType)zField.DBType);
                    }

                    // The return object is always -1, because no generated id is read back after
                    // the insert.
                    decimal lreturnId = -1;

                    lreturn.Trace("RCReportFilterDemand: Executando o Insert");
                    zCommand.Execute(pTransaction);

                    lreturn.ReturnObject = lreturnId;

                }
                catch (Exception ex)
                {
                    lreturn.OperationException = new SerializableException(ex);
                }

                // A rolled-back local transaction discards the insert, and the -1 already set as
                // the return object is not cleared.
                if (llocalTrans)
                {
                    if (lreturn.IsValid)
                    {
                        lreturn.Trace("RCReportFilterDemand: Insert finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        lreturn.Trace("RCReportFilterDemand: Insert com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return lreturn;
        }

        #endregion
    }
}
