/*
 * Inserts a report demand after making sure a report-system user exists for the provider in
 * pProviderValues. The user is looked up by the login "PRV" plus the provider id; if no row comes
 * back, one is built from provider fields and inserted through RCSystemUserDo.Insert, otherwise
 * the id of the first row found is used. That user id replaces SYSTEMUSERID in pValues, the demand
 * row is inserted, and the highest RCREPORTDEMANDID is returned. The lookup, the user insert and
 * the demand insert all share one transaction, so a local transaction commits or rolls back them
 * together.
 */
#region

using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

#endregion

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    ///     Classe que representa o objeto de dados para RCReportDemand
    /// </summary>
    public static class RCReportTDemandDo
    {
        #region Methods

        /// <summary>
        ///     Insere RCReportDemand e seus filhos na respectiva base de dados
        /// </summary>
        /// <param name="pValues">Objeto de dados RCReportDemand</param>
        /// <param name="pTransaction">Transação para ser utilizada e ser(ão) persistido(s)</param>
        public static OperationResult Insert(DataFieldCollection pValues, DataFieldCollection pProviderValues, DataBase pDataBase, Transaction pTransaction)
        {
            bool llocalTrans = (pTransaction == null);
            OperationResult lreturn = new OperationResult(ProviderTd.TableName, "RCReportDemand");
            // Stays 0 only when the user insert fails, and then the demand insert below is
            // skipped.
            decimal RCSystemUserID = 0;
            if (lreturn.IsValid)
            {
                try
                {
                    if (llocalTrans)
                    {
                        lreturn.Trace("RCReportDemand: Transação local, instanciando banco...");
                        pTransaction = new Transaction(pDataBase);
                    }

                    DataFieldCollection zCollection = new DataFieldCollection();
                    // For provider id 12345 the login is "PRV12345". pProviderValues must carry
                    // keys from several table definitions: ProviderTd PRV_ID and PRV_DESC,
                    // ProviderEmailTd PRVEM_ACCOUNT, SystemUserTd SU_PASSWORD and RCSystemUserTd
                    // RCSYSTEMUSERGRPID.
                    zCollection.Add(RCSystemUserTd._LOGIN, "PRV" + pProviderValues[ProviderTd._PRV_ID].ToString());

                    DataTable ldtSystemUser = Select.TableFrom(RCSystemUserQd.qSystemUserByLoginAndEmail, zCollection, pTransaction);

                    if (ldtSystemUser.Rows.Count == 0)
                    {
                        zCollection = new DataFieldCollection();
                        zCollection.Add(RCSystemUserTd._NAME, pProviderValues[ProviderTd._PRV_DESC].ToString());
                        zCollection.Add(RCSystemUserTd._EMAIL, pProviderValues[ProviderEmailTd._PRVEM_ACCOUNT].ToString());
						// The new login is cut to its first 20 characters. For example, an
						// 18-digit id gives 21 characters and is truncated to 20.
						if (("PRV" + pProviderValues[ProviderTd._PRV_ID].ToString()).Length > 20)
							zCollection.Add(RCSystemUserTd._LOGIN, ("PRV" + pProviderValues[ProviderTd._PRV_ID].ToString()).Substring(0, 20));
						else
							zCollection.Add(RCSystemUserTd._LOGIN, "PRV" + pProviderValues[ProviderTd._PRV_ID].ToString());
                        zCollection.Add(RCSystemUserTd._PASSWORD, pProviderValues[SystemUserTd._SU_PASSWORD].ToString());
                        zCollection.Add(RCSystemUserTd._STATUS, "A");
                        zCollection.Add(RCSystemUserTd._CREATED, System.DateTime.Now);
                        zCollection.Add(RCSystemUserTd._UPDATED, System.DateTime.Now);
                        zCollection.Add(RCSystemUserTd._RCSYSTEMUSERGRPID, pProviderValues[RCSystemUserTd._RCSYSTEMUSERGRPID].DBToDecimal());

                        // lreturn is replaced by the user insert's result, so its validity now
                        // decides whether the demand is inserted and whether the local transaction
                        // commits.
                        lreturn = RCSystemUserDo.Insert(zCollection, pDataBase, pTransaction);

                        if (lreturn.IsValid)
                            RCSystemUserID = lreturn.ReturnObject.DBToDecimal();
                    }
                    else
                    {
                        RCSystemUserID = ldtSystemUser.Rows[0][RCSystemUserTd._RCSYSTEMUSERID.Name].DBToDecimal();
                    }


                    if (lreturn.IsValid)
                    {
                        InsertCommand zCommand = new InsertCommand(RCReportDemandTd.TableName);
                        // The user id is written only when pValues already has the key; without
                        // it, no SYSTEMUSERID column is added.
                        if (pValues.ContainsKey(RCReportDemandTd._SYSTEMUSERID))
                        {
                            pValues.Remove(RCReportDemandTd._SYSTEMUSERID);
                            pValues.Add(RCReportDemandTd._SYSTEMUSERID, RCSystemUserID);
                        }
                        foreach (DataField zField in pValues.Keys)
                        {
                            zCommand.Fields.Add(zField.Name, pValues[zField], (ItemType)zField.DBType);
                        }

                        decimal lreturnId = -1;

                        lreturn.Trace("RCReportDemand: Executando o Insert");
                        zCommand.Execute(pTransaction);

                        // The returned id is the column's maximum read inside the same transaction
                        // after the insert, not a value produced by the insert itself.
                        lreturnId = DataBaseSequence.GetMaxValueField(RCReportDemandTd.TableName, RCReportDemandTd._RCREPORTDEMANDID.Name, pTransaction);
                        lreturn.ReturnObject = lreturnId;
                    }

                }
                catch (System.Exception ex)
                {
                    lreturn.OperationException = new SerializableException(ex);
                }

                if (llocalTrans)
                {
                    if (lreturn.IsValid)
                    {
                        lreturn.Trace("RCReportDemand: Insert finalizado, executando commit");
                        pTransaction.Commit();
                    }
                    else
                    {
                        lreturn.Trace("RCReportDemand: Insert com erros, executando rollback");
                        pTransaction.Rollback();
                    }
                }
            }
            return lreturn;
        }

        #endregion

    }
}
