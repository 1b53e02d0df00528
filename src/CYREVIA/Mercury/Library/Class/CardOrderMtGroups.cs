/*
 * Expands card-order group rows into one card-order detail row per card, all inside a single
 * database transaction. ProcessToCardOrderDt reads pending group rows through
 * CardOrderdt.ListToProcessCardUsers. For each group it inserts as many detail rows as the group
 * quantity, numbering them with a running sequence per order. Every insert result is gathered
 * under one OperationResult, and the transaction commits only if that result is valid; otherwise
 * it rolls back. Log messages mark the start, the end, an empty batch and zero-quantity groups.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using System.Data;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    public sealed class CardOrderMtGroups : Base.Object
    {
        public CardOrderMtGroups()
        {
        }

        public void ProcessToCardOrderDt(CYREVIA.Framework.DataBase.DataBase pDataBase, RunningServicesExec pLogRunningServicesExec, string pRegUser)
        {
            // The sequence numbers details within one COM_ID and restarts at 1 when COM_ID changes
            // from the previous row. Rows must therefore arrive grouped by COM_ID. Example: rows
            // (COM_ID 7, qty 2), (7, qty 1), (9, qty 2) give sequences 1, 2, 3 for order 7, then
            // 1, 2 for order 9.
            decimal lNumSeq = 1;
            // Starting at 0 forces a reset on the first row, which is harmless because lNumSeq
            // already begins at 1.
            decimal lCOM_ID_prev = 0;

            CYREVIA.Mercury.Library.Class.CardOrderdt lCardOrderdt = new CardOrderdt();

            Transaction lTransaction = null;
            DataTable lDataTable;
            
            try
            {
                pLogRunningServicesExec.AddLogMessage(DateTime.Now, "Início da rotina de alimentação da tabela CARDORDERDT a partir da CARDORDERMTGROUPS.");

                lTransaction = new CYREVIA.Framework.DataBase.Transaction(pDataBase);

                lDataTable = lCardOrderdt.ListToProcessCardUsers(lTransaction);

                // An empty batch is only logged; execution still runs through the empty loop to
                // the commit-or-rollback step.
                if (lDataTable.Rows.Count == 0)
                {
                    pLogRunningServicesExec.AddLogMessage(DateTime.Now, "Não há pedidos para grupo de cartões a serem processados.");
                }

                Int16 lQuantity;
                DataFieldCollection lFields;
                OperationResult lOperationResult = new OperationResult();
                
                foreach (DataRow lDataRow in lDataTable.Rows)
                {
                    // Convert.ToInt16 rounds fractional values and throws OverflowException above
                    // 32767. That exception reaches the catch, which rolls back the whole batch.
                    lQuantity = Convert.ToInt16(lDataRow[TableDefinitions.CardOrderMtGroupTd._COMGRP_QUANTITY.Name].DBToDecimal());
                    if(lCOM_ID_prev != lDataRow[TableDefinitions.CardOrderMtGroupTd._COM_ID.Name].DBToDecimal())
                        lNumSeq = 1;

                    // A zero quantity is logged and inserts nothing. A negative quantity also
                    // inserts nothing, since the loop never runs, but it is not logged.
                    if (lQuantity == 0)
                    {
                        pLogRunningServicesExec.AddLogMessage(DateTime.Now, string.Format("Pedido {0} de grupo de cartão possui quantidade zerada de cartões.", 
                                                                                          lDataRow[TableDefinitions.CardOrderMtGroupTd._COMGRP_ID.Name].ToString()));
                    }

                    for(int lIndex = 1; lIndex <= lQuantity ; lIndex++)
                    {
                        lFields = new DataFieldCollection();

                        lFields.Add(TableDefinitions.CardOrderDtTd._COMGRP_ID, lDataRow[TableDefinitions.CardOrderMtGroupTd._COMGRP_ID.Name].DBToDecimal());
                        lFields.Add(TableDefinitions.CardOrderDtTd._COM_ID, lDataRow[TableDefinitions.CardOrderMtGroupTd._COM_ID.Name].DBToDecimal());
                        lFields.Add(TableDefinitions.CardOrderDtTd._COD_SEQNBR, lNumSeq);
                        lFields.Add(TableDefinitions.CardOrderDtTd._COD_VALUE, lDataRow[TableDefinitions.CardOrderMtGroupTd._COMGRP_CARDVALUE.Name].DBToDecimal());
                        lFields.Add(TableDefinitions.CardOrderDtTd._CTE_ID, lDataRow[TableDefinitions.CardOrderMtGroupTd._CTE_ID.Name].DBToDecimal());
                        lFields.Add(TableDefinitions.CardOrderDtTd._CD_ID, lDataRow[TableDefinitions.CardOrderMtGroupTd._CD_ID.Name].DBToDecimal());
                        lFields.Add(TableDefinitions.CardOrderDtTd._UT_ID, lDataRow[TableDefinitions.CardOrderMtGroupTd._UT_ID.Name].DBToDecimal());
                        lFields.Add(TableDefinitions.CardOrderDtTd._COD_STATUS, Convert.ToChar(CardOrderdt.RodStatus.Waiting));
                        lFields.Add(TableDefinitions.CardOrderDtTd._COD_REGDATE, DateTime.Now);
                        lFields.Add(TableDefinitions.CardOrderDtTd._COD_REGUSER, pRegUser);

                        // Insert results are collected rather than checked one by one, so a failed
                        // insert does not stop later inserts. The single decision happens after
                        // the loop.
                        lOperationResult.ChildOperationResults.Add(CardOrderDtDo.Insert(pDataBase, lTransaction, lFields));

                        lNumSeq++;
                    }

                    lCOM_ID_prev = lDataRow[TableDefinitions.CardOrderMtGroupTd._COM_ID.Name].DBToDecimal();
                }

                // One invalid child result discards every detail row from every group in this run.
                if (lOperationResult.IsValid) lTransaction.Commit();
                else lTransaction.Rollback();

                pLogRunningServicesExec.AddLogMessage(DateTime.Now, "Fim da rotina de alimentação da tabela CARDORDERDT a partir da CARDORDERMTGROUPS.");
            }
            catch(Exception pException)
            {
                // The null check covers a failure before the transaction was created.
                if (lTransaction != null) lTransaction.Rollback(); 
                throw new Exception("Erro ao alimentar tabela CARDORDERDT a partir da CARDORDERMTGROUPS.", pException);
            }
        }
    }
}
