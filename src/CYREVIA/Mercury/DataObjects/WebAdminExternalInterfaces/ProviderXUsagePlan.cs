using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Upload;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System;
using System.Collections.Generic;
using System.Data;


namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// Classe com os métodos de negócio das ocorrências de Relação de Provedores com Planos Tarifários e Aplicações.
    /// </summary>
    [Serializable()]
    public static class ProviderXUsagePlan
    {

        /// <summary>
        /// Valida os tipos dos dados a serem inseridos
        /// </summary>
        /// <param name="pValues"></param>
        /// <param name="pResult"></param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(ProviderXUsagePlanTd._PRVUP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ProviderXUsagePlanTd._PRV_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ProviderXUsagePlanTd._UPAPP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ProviderXUsagePlanTd._PRVUP_PAYLIMITDAY, pValues, pResult);
                GenericDataObject.ValidateRequired(ProviderXUsagePlanTd._PRVUP_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(ProviderXUsagePlanTd._PRVUP_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ProviderXUsagePlanTd._PRVUP_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Applies the same rules as ValidateInsert. PRVUP_ID is required here because Update has
        /// no way to generate it.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(ProviderXUsagePlanTd._PRVUP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ProviderXUsagePlanTd._PRV_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ProviderXUsagePlanTd._UPAPP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ProviderXUsagePlanTd._PRVUP_PAYLIMITDAY, pValues, pResult);
                GenericDataObject.ValidateRequired(ProviderXUsagePlanTd._PRVUP_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(ProviderXUsagePlanTd._PRVUP_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ProviderXUsagePlanTd._PRVUP_REGUSER, pValues, pResult);
            }
        }

        /// <summary>
        /// Realiza o salvamento dos dados no banco.
        /// </summary>
        /// <param name="pConnInfo">Informações da Conexão com o Banco de dados.</param>
        /// <param name="pValues">Valores a serem salvos.</param>
        /// <param name="pRegUser">Usuário que realiza o cadastro.</param>
        /// <returns></returns>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues, string pRegUser)
        {
            // Saves a provider-to-tariff-plan link, then marks the provider's card type and
            // rewrites its recharge-plan records. The steps share one transaction, and the
            // transaction is committed only if every step leaves result valid.
            Transaction tran = null;
            OperationResult result = null;
            SqlQuery pCommand;
            double diasPagamento;
            DateTime dtDataUltimoFaturamento;
            DateTime dtDataPagamento;
            TimeSpan qtdDiasPagSimulado;
            DataFieldCollection pDataField = new DataFieldCollection();
            DataTable getRechargeInfoXUsagePlanAppTable;

            try
            {
                result = new OperationResult();

                // The result was just created, so this check is always true.
                if (result.IsValid)
                {
                    tran = new Transaction(Instance.CreateDatabase(pConnInfo));

                    //Faz a verificação se o UPAPP_ID já está cadastrado
                    pCommand = new SqlQuery(Instance.CreateDatabase(pConnInfo), UsagePlanXApplicationQd.qGetUsagePlanApplication);
                    pCommand.AddParameter(UsagePlanXApplicationTd._ISS_ID.Name, pValues[UsagePlanXApplicationTd._ISS_ID]);
                    pCommand.AddParameter(UsagePlanXApplicationTd._APP_ID.Name, pValues[UsagePlanXApplicationTd._APP_ID]);
                    pCommand.AddParameter(UsagePlanXApplicationTd._UP_ID.Name, pValues[UsagePlanTd._UP_ID]);

                    DataTable dtRetorno = pCommand.ExecuteDataTable();
                    // When no usage-plan application matches, UPAPP_ID keeps whatever the caller
                    // supplied, or stays absent.
                    if (dtRetorno.Rows.Count > 0)
                    {
                        pValues.Add(ProviderXUsagePlanTd._UPAPP_ID, dtRetorno.Rows[0][ProviderXUsagePlanTd._UPAPP_ID.Name].DBToDecimal());
                    }

                    if (result.IsValid)
                    {
                        // The pay-limit day is moved back by this many days to get the purchase
                        // date.
                        diasPagamento = Convert.ToDouble(Select.SystemParameter("VTWEB", "QTYDAYSTARTCLOSURE", pConnInfo).ReturnObject);

                        // Update and insert are told apart only by whether PRVUP_ID is present;
                        // Insert adds it itself.
                        if (pValues.ContainsKey(ProviderXUsagePlanTd._PRVUP_ID)) // se for update
                        {
                            //atualizar em caso de mudança de data para poder atualizar o status da recarga quando chegar na data
                            if (pValues[ProviderXUsagePlanTd._PRVUP_PAYLIMITDAY].DBToDecimal() > 0)
                            {

                                // The stored next-bill date supplies only the year and month; the
                                // day is replaced by the pay-limit day. GetRow throws, caught
                                // below, when no row matches.
                                DataRow row = (DataRow)GetRow(pConnInfo, pValues[ProviderXUsagePlanTd._PRVUP_ID].DBToDecimal()).ReturnObject;

                                dtDataUltimoFaturamento = row[ProviderXUsagePlanTd._PRVUP_NEXTBILLPROCESS.Name].DBToDateTime();
                                // A pay-limit day past the end of that month is capped at its
                                // last day. For example, day 31 becomes the 30th in April.
                                dtDataUltimoFaturamento = new DateTime(dtDataUltimoFaturamento.Year, dtDataUltimoFaturamento.Month, Math.Min((int)pValues[ProviderXUsagePlanTd._PRVUP_PAYLIMITDAY].DBToUInt16(), DateTime.DaysInMonth(dtDataUltimoFaturamento.Year, dtDataUltimoFaturamento.Month)));

                                //Recupera a próxima data de pagamento, com base nos dias de antecedência no parametro
                                dtDataPagamento = dtDataUltimoFaturamento.AddDays(diasPagamento * -1);
                                // se o dia da próxima compra for menor que a data atual, a data é atribuida para o mês seguinte, para o cliente poder comprar
                                if (dtDataPagamento <= DateTime.Now)
                                    dtDataPagamento = dtDataPagamento.AddMonths(1);

                                //Verificação caso o Plano Tarifário come o mês, esta função evitar de fazer o saldo zerado
                                qtdDiasPagSimulado = dtDataPagamento - DateTime.Now;

                                // With 3 days' notice, a pay day of 20 and today being the 10th,
                                // the 17th is only 7 days away, so the 17th of next month is used.
                                // Lead times under 28 days are pushed one more month, giving
                                // roughly a full cycle.
                                if (qtdDiasPagSimulado.Days >= 28)
                                    pValues.Add(ProviderXUsagePlanTd._PRVUP_NEXTBILLPROCESS, dtDataPagamento);
                                else
                                    pValues.Add(ProviderXUsagePlanTd._PRVUP_NEXTBILLPROCESS, dtDataPagamento.AddMonths(1));

                            }

                            // When the pay-limit day is zero or less, NEXTBILLPROCESS is not set
                            // here. The recharge records below then read it from pValues as the
                            // caller left it.
                            result = Update(tran, pValues);
                        }
                        else
                        {
                            //fazer isso apenas em caso de insert
                            if (pValues[ProviderXUsagePlanTd._PRVUP_PAYLIMITDAY].DBToDecimal() > 0)
                            {

                                dtDataUltimoFaturamento = DateTime.Now;
                                // Uses the current month with the pay-limit day. A day past the
                                // end of this month is capped at its last day, just as in the update branch.
                                dtDataUltimoFaturamento = new DateTime(dtDataUltimoFaturamento.Year, dtDataUltimoFaturamento.Month, Math.Min((int)pValues[ProviderXUsagePlanTd._PRVUP_PAYLIMITDAY].DBToUInt16(), DateTime.DaysInMonth(dtDataUltimoFaturamento.Year, dtDataUltimoFaturamento.Month)));

                                //Recupera a próxima data de pagamento
                                dtDataPagamento = dtDataUltimoFaturamento.AddDays(diasPagamento * -1);

                                if (dtDataPagamento <= DateTime.Now)
                                    dtDataPagamento = dtDataPagamento.AddMonths(1);

                                //Verificação caso o Plano Tarifário come o mês, esta função evitar de fazer o saldo zerado
                                qtdDiasPagSimulado = dtDataPagamento - DateTime.Now;

                                if (qtdDiasPagSimulado.Days >= 28)
                                    pValues.Add(ProviderXUsagePlanTd._PRVUP_NEXTBILLPROCESS, dtDataPagamento);
                                else
                                    pValues.Add(ProviderXUsagePlanTd._PRVUP_NEXTBILLPROCESS, dtDataPagamento.AddMonths(1));
                            }


                            // The sequence value plus one becomes PRVUP_ID inside Insert.
                            result = Insert(pConnInfo, tran, pValues);
                        }
                    }
                    
                    // Update dos Providers 
                    pDataField = new DataFieldCollection();
                    pDataField.Add(ProviderTd._PRV_ID, pValues[ProviderXUsagePlanTd._PRV_ID]);
                    // Card type "3" is written for the provider every time a link is saved, on
                    // both insert and update.
                    pDataField.Add(ProviderTd._PRV_CARDTYPE, "3");
                    if (result.IsValid)
                        result = ProviderDo.Update(pDataField, Instance.CreateDatabase(pConnInfo), tran);

                    //Atualiza o RechargeInfoXUsagePlanApp com PrvId e UPAPPID
                    if (result.IsValid)
                    {
                        
                        //Select para retornar lista de informações de recarga a partir do ID
                        pCommand = new SqlQuery(Instance.CreateDatabase(pConnInfo), RechargeInfoQd.qGetRechargeInfoXUsagePlanApp);
                        pCommand.AddParameter(RechargeInfoTd._PRV_ID.Name, pValues[ProviderXUsagePlanTd._PRV_ID]);
                        getRechargeInfoXUsagePlanAppTable = pCommand.ExecuteDataTable();


                        // Every recharge-info row of the provider is rebound to this UPAPP_ID and
                        // next closure date. When there are no rows, result stays as the provider
                        // update left it.
                        foreach (DataRow row in getRechargeInfoXUsagePlanAppTable.Rows)
                        {

                            pDataField.Clear();
                            // A null RIUPAPP_ID leaves the id out, so a new record is inserted
                            // below instead of updating an existing one.
                            if (row[RechargeInfoXUsagePlanAppTd._RIUPAPP_ID.Name] != DBNull.Value)
                                pDataField.Add(RechargeInfoXUsagePlanAppTd._RIUPAPP_ID, row[RechargeInfoXUsagePlanAppTd._RIUPAPP_ID.Name].DBToDecimal());
                            pDataField.Add(RechargeInfoXUsagePlanAppTd._RI_ID, row[RechargeInfoTd._RI_ID.Name].DBToDecimal());
                            pDataField.Add(RechargeInfoXUsagePlanAppTd._UPAPP_ID, pValues[ProviderXUsagePlanTd._UPAPP_ID].DBToDecimal());
                            if (pValues.ContainsKey(ProviderXUsagePlanTd._UPBMT_ID))
                                pDataField.Add(RechargeInfoXUsagePlanAppTd._UPBMT_ID, pValues[ProviderXUsagePlanTd._UPBMT_ID].DBToDecimal());
                            pDataField.Add(RechargeInfoXUsagePlanAppTd._RIUPAPP_NEXTCLOSUREPROCESS, pValues[ProviderXUsagePlanTd._PRVUP_NEXTBILLPROCESS]);
                            pDataField.Add(RechargeInfoXUsagePlanAppTd._RIUPAPP_STATUS, "A");
                            pDataField.Add(RechargeInfoXUsagePlanAppTd._RIUPAPP_REGDATE, DateTime.Now);
                            pDataField.Add(RechargeInfoXUsagePlanAppTd._RIUPAPP_REGUSER, pValues[ProviderXUsagePlanTd._PRVUP_REGUSER]);

                            // Saved in tran, so a failed row stops the loop and the rollback below
                            // also undoes the rows saved before it.
                            if (pDataField.ContainsKey(RechargeInfoXUsagePlanAppTd._RIUPAPP_ID))
                                result = RechargeInfoXUsagePlanApp.Update(tran, pDataField);
                            else
                                result = RechargeInfoXUsagePlanApp.Insert(pConnInfo, tran, pDataField);
                            if (!result.IsValid)
                                break;
                        } // End foreach

                        
                        
                    } // final do if

                    if (result.IsValid)
                        tran.Commit();
                    else
                        tran.Rollback();

                } // Fim do if se o resultado é válido

            }
            catch (Exception e)
            {
                // result is always set before anything that can throw, so this write cannot hit a
                // null.
                if (tran != null)
                    tran.Rollback();
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

        /// <summary>
        /// Inativa uma relação de provedor com plano tarifário.
        /// </summary>
        /// <param name="pConnInfo">Informações da conexão com o banco.</param>
        /// <param name="pValues">Campos da tabela ProviderXUsagePlan.</param>
        /// <returns>Resultado da inativação</returns>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult result = null;
            Transaction tran = null;
            try
            {
                result = new OperationResult();
                DataBase pDataBase = Instance.CreateDatabase(pConnInfo);
                tran = new Transaction(pDataBase);

                // pValues must already hold PRVUP_ID. The caller's collection is modified in
                // place.
                pValues.Add(ProviderXUsagePlanTd._PRVUP_STATUS, RegStatus.Inactive);

                result.ChildOperationResults.Add(ProviderXUsagePlanDo.Update(tran, pValues));

                if (result.IsValid)
                {
                    result.AddOperationMessage("DELETE_SUCCESSFUL");
                    tran.Commit();
                }
                else
                    tran.Rollback();

            }
            catch (Exception e)
            {
                if (tran != null)
                    tran.Rollback();
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

        /// <summary>
        /// Insere os dados no banco.
        /// </summary>
        /// <param name="pTransaction">Transação criada para fazer o insert.</param>
        /// <param name="pValues">Valores a serem inseridos.</param>
        /// <returns></returns>
        private static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            decimal upAppId = 0;
            OperationResult result = null;
            try
            {
                result = new OperationResult();

                decimal nextUpAppId = 1;

                // The id is the sequence's next value plus one. For example, a sequence value of
                // 41 stores 42.
                nextUpAppId += DataBaseSequence.GetNextValue(pConnInfo, ProviderXUsagePlanTd.SequenceName);

                // This adds PRVUP_ID to the caller's pValues, so the caller sees the id after the
                // call.
                pValues.Add(ProviderXUsagePlanTd._PRVUP_ID, nextUpAppId);

                ValidateInsert(pValues, result);

                if (result.IsValid)
                {
                    result.ChildOperationResults.Add(ProviderXUsagePlanDo.Insert(pValues, pTransaction, pConnInfo));
                    // The insert's outcome is the last child result; its ReturnObject becomes this
                    // method's return value.
                    upAppId = Convert.ToDecimal(result.ChildOperationResults[result.ChildOperationResults.Count - 1].ReturnObject);

                    if (result.IsValid)
                        result.AddOperationMessage("InsertSucessfuly");
                }

                result.ReturnObject = upAppId;
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

        /// <summary>
        /// Atualiza os dados no banco.
        /// </summary>
        /// <param name="pTransaction">Transação criada para fazer o update.</param>
        /// <param name="pValues">Valores a serem alterados.</param>
        /// <returns></returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            decimal upAppId = 0;
            OperationResult result = new OperationResult();
            try
            {

                ValidateUpdate(pValues, result);

                if (result.IsValid)
                {
                    result.ChildOperationResults.Add(ProviderXUsagePlanDo.Update(pTransaction, pValues));
                    upAppId = pValues[ProviderXUsagePlanTd._PRVUP_ID].DBToDecimal();

                    if (result.IsValid)
                        result.AddOperationMessage("UpdateSucessfuly");

                }
                result.ReturnObject = upAppId;
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }

        /// <summary>
        /// Realiza a listagem com base nos filtros.
        /// </summary>
        /// <param name="pConnInfo">Informações da conexão com o banco.</param>
        /// <param name="pFilterValues">Campos da tabela ProviderXUsagePlan.</param>
        /// <returns>Lista de relações do provedor com planos tarifários</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            OperationResult result = new OperationResult();
            DataBase pDataBase;
            SqlQuery pCommand;

            try
            {
                pDataBase = Instance.CreateDatabase(pConnInfo);

                pCommand = new SqlQuery(pDataBase, ProviderXUsagePlanQd.qGetProviderXUsagePlanQd);

                pCommand.AddParameter(ProviderXUsagePlanTd._PRV_ID.Name, pFilterValues[ProviderXUsagePlanTd._PRV_ID]);

                result.ReturnObject = pCommand.ExecuteDataTable();
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }


        /// <summary>
        /// Realiza a busca de uma linha a partir do PRVUP_ID
        /// </summary>
        /// <param name="pConnInfo">Informações da conexão com o banco.</param>
        /// <param name="pPrvUpId">variável com identificador</param>
        /// <returns>Linha de um PRVUP</returns>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal pPrvUpId)
        {
            OperationResult result = new OperationResult();
            DataBase pDataBase;
            SqlQuery pCommand;

            try
            {
                pDataBase = Instance.CreateDatabase(pConnInfo);

                pCommand = new SqlQuery(pDataBase, ProviderXUsagePlanQd.qGetProviderXUsagePlanRowQd);

                pCommand.AddParameter(ProviderXUsagePlanTd._PRVUP_ID.Name, pPrvUpId);

                // The first row is taken, so PRVUP_ID is expected to identify at most one row.
                result.ReturnObject = pCommand.ExecuteDataTable().Rows[0];
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }
            return result;
        }


    }

   

}
