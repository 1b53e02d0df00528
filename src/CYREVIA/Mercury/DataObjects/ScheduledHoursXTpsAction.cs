 /*
  * Static data access for the rows that link a scheduled hour (SHO_ID) to TPS actions (TPSA_ID)
  * with a maximum quantity. Exists looks up one pair by substituting placeholders in a stored
  * query. List returns the actions with their quantities for one scheduled hour. Save inserts or
  * updates one row per dictionary entry inside a single transaction, calling Exists for each entry
  * to choose between insert and update, and commits only when the result is valid.
  */
 using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;


namespace CYREVIA.Mercury.DataObjects
{
    public class ScheduledHoursXTpsAction
    {
        private void SaveValidade(Transaction pTransaction, DataFieldCollection pActionValues, OperationResult pOperationResult)
        {
            decimal valNewSeqnbr = 0;
            DataRow rowMaxSeqnbr;

            SqlQuery query = new SqlQuery(pTransaction, ScheduledHoursQd.qGetScheduledHoursByShoHour);

            rowMaxSeqnbr = query.ExecuteDataRow();

        }


        /// <summary>
        /// Each "&gt;&gt;" followed by a column name in the query text is replaced by the value
        /// from pActionQtyValues, written as a decimal number. The result is true when the query
        /// returns at least one row.
        /// </summary>
        public static Boolean Exists(DataBase pDataBase, DataFieldCollection pActionQtyValues)
        {
            Boolean Exists = false;

            SqlQuery query = new SqlQuery(pDataBase, ScheduledHoursxTpsActionQd.qScheduledHoursxTpsActionByShoIdAndTpsaId);
            query.Query = query.Query.Replace(">>" + TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID.Name, pActionQtyValues[TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID].DBToDecimal().ToString());
            query.Query = query.Query.Replace(">>" + TableDefinitions.ScheduledHoursxTpsActionTd._TPSA_ID.Name, pActionQtyValues[TableDefinitions.ScheduledHoursxTpsActionTd._TPSA_ID].DBToDecimal().ToString());
            if (query.ExecuteDataTable().Rows.Count > 0)
                Exists = true;

            return Exists;
        }
        
        /// <summary>
        /// Failures are not thrown: the exception is wrapped in OperationException on the returned
        /// result, and ReturnObjectDataTable is not filled.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pActionValues)
        {
            DataBase lDataBase;
            SelectCommand selectCommand;


            FieldList fieldList = new FieldList();
            string lQuery;
            OperationResult oOperationResult = new OperationResult();
            try
            {


                lDataBase = Instance.CreateDatabase(pConnInfo);
                lQuery = ScheduledHoursxTpsActionQd.qTpsActionListWithQty;
                selectCommand = new SelectCommand(lQuery);
                // SHO_ID is the only filter passed to the query.
                selectCommand.Fields.Add(TableDefinitions.ScheduledHoursTd._SHO_ID.Name, pActionValues[TableDefinitions.ScheduledHoursTd._SHO_ID].DBToDecimal());

                oOperationResult.ReturnObjectDataTable = selectCommand.ReturnData(lDataBase);
            }
            catch (Exception ex)
            {
                oOperationResult.OperationException = new SerializableException(ex);
            }

            return oOperationResult;
        }

        /// <summary>
        /// pActionForUpdate maps each TPSA_ID (key) to its maximum quantity (value); pActionValues
        /// supplies SHO_ID and TPSSHO_REGUSER, which every row shares.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConnInfo, Dictionary<decimal, decimal> pActionForUpdate, DataFieldCollection pActionValues)
        {
            DataFieldCollection TpsActionsValues = null;
            OperationResult lOperationResult = new OperationResult();
            DataRow rowMaxSeqnbr;
            decimal valNewSeqnbr = 0;
            Transaction lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));

            if (lOperationResult.IsValid)
            {
                try
                {
                    //Insert and Updade
                    foreach (KeyValuePair<decimal, decimal> TpsAction in pActionForUpdate)
                    {
                        TpsActionsValues = new DataFieldCollection();
                        TpsActionsValues.Add(TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID, pActionValues[TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID].DBToDecimal());
                        TpsActionsValues.Add(TableDefinitions.ScheduledHoursxTpsActionTd._TPSA_ID, TpsAction.Key);
                        TpsActionsValues.Add(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_QTYMAX, TpsAction.Value);
                        // Both new and updated rows are written as active ("A"), with the current
                        // time as the registration date.
                        TpsActionsValues.Add(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_STATUS, "A");
                        TpsActionsValues.Add(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_REGDATE, DateTime.Now);
                        TpsActionsValues.Add(TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_REGUSER, pActionValues[TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_REGUSER].ToString());

                        // Exists runs on the transaction's database and matches only SHO_ID and
                        // TPSA_ID, not status.
                        if (!Exists(lTransaction.DataBase, TpsActionsValues))
                        {
                            // A pair with no row starts at sequence number 1, and the first
                            // invalid insert stops the loop.
                            valNewSeqnbr = 1;
                            TpsActionsValues.Add(TableDefinitions.ScheduledHoursxTpsActionTd._TPSASHO_SEQNBR, valNewSeqnbr);

                            lOperationResult.ChildOperationResults.Add(ScheduledHoursxTpsActionDo.Insert(lTransaction, TpsActionsValues));

                            if (!lOperationResult.IsValid)
                            {
                                break;
                            }

                        }
                        else
                        {
                            // For an existing pair, the active row's TPSASHO_SEQNBR is read so the
                            // update keeps it; the filter values are decimals written straight
                            // into the SQL text.
                            SqlQuery query = new SqlQuery(lTransaction.DataBase, ScheduledHoursxTpsActionQd.qScheduledHoursxTpsActionList);
                            query.Query = query.Query + " WHERE " +TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID.Name + " = " + pActionValues[TableDefinitions.ScheduledHoursxTpsActionTd._SHO_ID].DBToDecimal().ToString();
                            query.Query = query.Query + " AND " +TableDefinitions.ScheduledHoursxTpsActionTd._TPSA_ID.Name + " = " + TpsAction.Key.ToString();
                            query.Query = query.Query + " AND " +TableDefinitions.ScheduledHoursxTpsActionTd._TPSSHO_STATUS.Name +  " =  'A' ";


                            rowMaxSeqnbr = query.ExecuteDataRow();

                            valNewSeqnbr = rowMaxSeqnbr[TableDefinitions.ScheduledHoursxTpsActionTd._TPSASHO_SEQNBR.Name].DBToDecimal();
                            TpsActionsValues.Add(TableDefinitions.ScheduledHoursxTpsActionTd._TPSASHO_SEQNBR, valNewSeqnbr);

                            // Unlike an insert, an invalid update does not stop the loop; the
                            // validity check after the loop catches it.
                            lOperationResult.ChildOperationResults.Add(ScheduledHoursxTpsActionDo.Update(lTransaction.DataBase, lTransaction, TpsActionsValues));
                        }
                    }
                    // All rows are committed or rolled back together; an empty dictionary runs no
                    // statements and reaches this check directly.
                    if (lOperationResult.IsValid)
                    {
                        lTransaction.Commit();
                        lOperationResult.AddOperationMessage("SaveSucesfully");

                    }
                    else
                    {
                        lTransaction.Rollback();
                        lOperationResult.AddErrorMessage("SaveError");
                    }

                }
                catch (Exception e)
                {
                    // Any exception, including one from the lookups, rolls back every change, and
                    // its message becomes the error.
                    lTransaction.Rollback();
                    lOperationResult.AddErrorMessage(e.Message);
                }
            }

            return lOperationResult;
        }


    }
}
