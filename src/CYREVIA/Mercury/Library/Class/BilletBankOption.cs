namespace CYREVIA.Mercury.Library.Class
{
    using System;
    using CYREVIA.Mercury.DataObjects;
    using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

    /// <summary>
    /// Helpers that resolve scheduled payments and the bank/payee pairs used when printing payment
    /// slips.
    /// </summary>
    public static class BilletBankOption
    {
        /// <summary>
        /// Busca os agendamentos de acordo com os parametros e retorna o sp_id do mesmo.
        /// </summary>
        public static OperationResult SearchScheduledPayment(DataFieldCollection pFieldScheduled, ConnectionInfo pConnInfo)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            OperationResult opRes = new OperationResult();

            try
            {
                // The result of this call replaces the local OperationResult, so its validity and
                // exception carry through to the caller.
                opRes = ScheduledPayments.GetScheduledPayment(pFieldScheduled, pConnInfo);

                if (opRes.IsValid)
                {
                    // On success the table is replaced by a scalar: the first row's SP_ID, or 0
                    // when nothing matches. Callers must treat 0 as "not found".
                    dt = (System.Data.DataTable)opRes.ReturnObject;
                    if (dt.Rows.Count > 0)
                        opRes.ReturnObject = dt.Rows[0][TableDefinitions.ScheduledPaymentTd._SP_ID.Name];
                    else
                        opRes.ReturnObject = 0;
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions are not rethrown. They are reported through OperationException, which
                // makes IsValid false.
                opRes.OperationException = new SerializableException(ex);
            }

            return opRes;
        }

        /// <summary>
        /// Busca todas as opções de banco cadastradas nos parametros do sistema.
        /// Esta opção é utilizada na impressão de boleto de pedido de cartão.
        /// </summary>
        /// <param name="pSpType">Tipo da impressao</param>
        /// <param name="pConnInfo">ConnectionInfo</param>
        /// <param name="pOdtId">Order template id para verificar se é card order ou billet order</param>
        public static OperationResult SearchBankOption(string pSpType, ConnectionInfo pConnInfo, decimal pOdtId)
        {
            System.Data.DataTable dtBank = new System.Data.DataTable();
            System.Data.DataTable dtBankTotal = null;
            DataFieldCollection pBankParams = new DataFieldCollection();
            OperationResult opRes = new OperationResult();
            try
            {
                string pBankUsed = string.Empty;
                string pCedenteBoletos = string.Empty;

                // Passa por aqui a primeira vez na impressão do pedido de cartão para pegar a lista única de cedentes e bancos separado por ','
                // Depois é executado em um foreach para trazer cada banco/cedente
                if (System.Convert.ToInt16(pOdtId) == 2)
                {
                    pBankUsed = Settings.ReturnSPValue("BANKUSEDCARDORDER", pSpType);
                    pCedenteBoletos = Settings.ReturnSPValue("CEDENTEBOLETOCARDORD", pSpType);
                }
                else
                {
                    pBankUsed = Settings.ReturnSPValue("BANKUSED", pSpType);
                    pCedenteBoletos = Settings.ReturnSPValue("CEDENTEBOLETOS", pSpType);
                }

                // Both checks run before IsValid is tested. When both parameters are empty, the
                // second message overwrites the first.
                if (pBankUsed.Trim() == String.Empty) opRes.OperationException = new SerializableException(new Exception("SYSTEMPARAMETER_BANKUSED_NOTDEFINED"));
                if (pCedenteBoletos.Trim() == String.Empty) opRes.OperationException = new SerializableException(new Exception("SYSTEMPARAMETER_CEDENTEBOLETOS_NOTDEFINED"));
                if (opRes.IsValid)
                {
                    // montar array dos cedentes e de titularidades
                    //Obs: Caso seja acrescentado um novo parametro CEDENTEBOLETOS1, deve refazer o método para montar a array de cedentes
                    string[] Banks = pBankUsed.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    // The two lists are matched by position, so BANKUSED and CEDENTEBOLETOS must
                    // hold the same number of entries in the same order, for example "1,2" with
                    // "10,20" pairs bank 1 with payee 10. Empty items are dropped before pairing,
                    // so ",2" shifts positions. If there are fewer payees than banks,
                    // cedenteBoletos[i] throws and the catch below reports it.
                    string[] cedenteBoletos = pCedenteBoletos.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 0; i < Banks.Length; i++)
                    {
                        pBankParams.Clear();
                        pBankParams.Add(TableDefinitions.BankTd._BK_ID, Banks[i]);
                        pBankParams.Add(TableDefinitions.CedenteTd._CED_ID, cedenteBoletos[i]);
                        // Each iteration replaces opRes. The loop stops at the first pair that is
                        // missing or whose lookup fails, so that exception reaches the caller.
                        opRes = Bank.ReturnBank(pBankParams, pConnInfo);

                        if (opRes.IsValid)
                        {
                            dtBank = (System.Data.DataTable)opRes.ReturnObject;

                            // Adiciona dtBank em dtBankTotal
                            if (dtBankTotal == null)
                                dtBankTotal = dtBank.Clone();

                            // Only the first matching row for each pair is added. The clone of the
                            // first returned table defines the schema for all rows.
                            if (dtBank.Rows.Count > 0)
                                dtBankTotal.ImportRow(dtBank.Rows[0]);
                            else
                                opRes.OperationException = new SerializableException(new Exception("CEDENTEBANK_NOTFOUND"));
                        }

                        if (!opRes.IsValid)
                            break;
                    }

                    // If no bank table is ever returned, this is null.
                    opRes.ReturnObject = dtBankTotal;
                }
            }
            catch (System.Exception ex)
            {
                opRes.OperationException = new SerializableException(ex);
            }

            return opRes;
        }
    } // End of class
} // End of namespace
