/*
 * Validates, saves, deletes, lists and looks up rows that link a value and a date to several IDs,
 * including the ID from the ClrControl records. SaveRegister and Delete each open their own
 * Transaction, run the ClrExternalCheckingAccountDo call, and commit only on a valid result. The
 * private Insert and the public Update validate first and return the affected row ID in
 * ReturnObject. List and GetRow read through ClrExternalCheckingAccountQd queries. Errors are
 * returned in OperationException rather than thrown.
 */
using System;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;
using DataBase = CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;


namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class ClrExternalCheckingAccount
    {


        /// <summary>
        /// Conversion is checked first. The five required fields are checked only if every
        /// conversion succeeded.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {

            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {

                GenericDataObject.ValidateRequired(ClrExternalCheckingAccountTd._CLRC_ID, pValues, pResult);

                GenericDataObject.ValidateRequired(ClrExternalCheckingAccountTd._TP_ID, pValues, pResult);

                GenericDataObject.ValidateRequired(ClrExternalCheckingAccountTd._CLRCAT_ID, pValues, pResult);

                GenericDataObject.ValidateRequired(ClrExternalCheckingAccountTd._CLRECA_DATE, pValues, pResult);

                GenericDataObject.ValidateRequired(ClrExternalCheckingAccountTd._CLRECA_VALUE, pValues, pResult);


            }
        }


        /// <summary>
        /// Same checks as ValidateInsert plus the row's own ID, which an update needs to find the
        /// existing row. There is no date or value range check here.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {

            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {

                GenericDataObject.ValidateRequired(ClrExternalCheckingAccountTd._CLRECA_ID, pValues, pResult);

                GenericDataObject.ValidateRequired(ClrExternalCheckingAccountTd._CLRC_ID, pValues, pResult);

                GenericDataObject.ValidateRequired(ClrExternalCheckingAccountTd._TP_ID, pValues, pResult);

                GenericDataObject.ValidateRequired(ClrExternalCheckingAccountTd._CLRCAT_ID, pValues, pResult);

                GenericDataObject.ValidateRequired(ClrExternalCheckingAccountTd._CLRECA_DATE, pValues, pResult);

                GenericDataObject.ValidateRequired(ClrExternalCheckingAccountTd._CLRECA_VALUE, pValues, pResult);


            }
        }

  


        /// <summary>
        /// The _CLRECA_ID key decides between Update and Insert. Both run in a transaction created
        /// here and committed only when the result is valid.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {

            Transaction tr = null;
            OperationResult result = null;

            try
            {
                result = new OperationResult();

                if (result.IsValid)
                {

                    tr = new Transaction(Instance.CreateDatabase(pConnInfo));
                    // Only presence of the key is tested. A present but empty ID still goes to
                    // Update, where ValidateUpdate checks it.
                    if (pValues.ContainsKey(ClrExternalCheckingAccountTd._CLRECA_ID))
                        result = Update(tr, pValues);
                    else
                        result = Insert(pConnInfo, tr, pValues);

                    if (result.IsValid)
                        tr.Commit();
                    else
                        tr.Rollback();


                }//end if

            }
            catch (Exception exc)
            {
                if (tr != null)
                    tr.Rollback();

                result.OperationException = new SerializableException(exc);

            }

            return result;

        }


        /// <summary>
        /// Validates, writes through ClrExternalCheckingAccountDo.Insert in the caller's
        /// transaction, and returns the new ID or 0.
        /// </summary>
        private static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {

            Decimal lRsId = 0;

            OperationResult result = null;

            try
            {

                result = new OperationResult();

                ValidateInsert(pValues, result);

                if (result.IsValid)
                {
                    result.ChildOperationResults.Add(ClrExternalCheckingAccountDo.Insert(pValues, pTransaction, pConnInfo));

                    // The new ID is the ReturnObject of the child result just added, converted to
                    // decimal.
                    lRsId = Convert.ToDecimal(result.ChildOperationResults[result.ChildOperationResults.Count - 1].ReturnObject);

                    if (result.IsValid)
                        result.AddOperationMessage("InsertSucessfuly");

                }
                result.ReturnObject = lRsId;

            }
            catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;

        }


        /// <summary>
        /// The caller's transaction is used without committing it. The ID returned is taken from
        /// pValues, because updates keep the same key.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {

            Decimal lRsId = 0;

            OperationResult result = new OperationResult();

            try
            {
                ValidateUpdate(pValues, result);

                if (result.IsValid)
                {
                    result.ChildOperationResults.Add(ClrExternalCheckingAccountDo.Update(pTransaction, pValues));

                    // Runs only after validation passed, so the ID field is known to be present.
                    lRsId = pValues[ClrExternalCheckingAccountTd._CLRECA_ID].DBToDecimal();

                    if (result.IsValid)
                        result.AddOperationMessage("UpdateSucessfuly");

                }
                result.ReturnObject = lRsId;

            }
            catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;

        }

        /// <summary>
        /// No validation runs before the delete. The method commits when the Do result is valid and
        /// rolls back otherwise, adding "DELETE_SUCCESSFUL" on success.
        /// </summary>
        public static OperationResult Delete(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            OperationResult lOperationResult = null;
            Transaction lTransaction = null;
            try
            {
                lOperationResult = new OperationResult();

                DataBase.DataBase lDB = Instance.CreateDatabase(pConnInfo);
                lTransaction = new Transaction(lDB);
                // The Do result becomes a child, and the check below reads
                // lOperationResult.IsValid after it is added.
                lOperationResult.ChildOperationResults.Add(ClrExternalCheckingAccountDo.Delete(lTransaction, pValues));
                if (lOperationResult.IsValid)
                {
                    lOperationResult.AddOperationMessage("DELETE_SUCCESSFUL");
                    lTransaction.Commit();
                }
                else
                {
                    lTransaction.Rollback();

                }
            }
            catch (Exception exc)
            {
                // Rolls back only if the transaction was created before the exception.
                if (lTransaction != null)
                    lTransaction.Rollback();
                lOperationResult.OperationException = new SerializableException(exc);
            }
            return lOperationResult;
        }



        /// <summary>
        /// Starts from the base list query and appends an AND condition for each of the four
        /// optional filters present. The SQL is then ordered, and one page is returned.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {

            DataBase.DataBase cdb;
            SelectCommand cmd;
            FieldList cmdParameters = new FieldList();
            String sSql;

            OperationResult result = new OperationResult();

            try
            {

                cdb = Instance.CreateDatabase(pConnInfo);

                sSql = ClrExternalCheckingAccountQd.qList;

                if (pFilterValues.ContainsKey(ClrExternalCheckingAccountTd._CLRC_ID))
                {

                    // Column names are prefixed with TableAlias, while the >> parameter names stay
                    // unprefixed and match the cmdParameters entries.
                    sSql = sSql + " AND " + ClrExternalCheckingAccountTd.TableAlias + "." + ClrExternalCheckingAccountTd._CLRC_ID.Name + " = >>" + ClrExternalCheckingAccountTd._CLRC_ID.Name;
                    cmdParameters.Add(ClrExternalCheckingAccountTd._CLRC_ID.Name, pFilterValues[ClrExternalCheckingAccountTd._CLRC_ID].DBToDecimal());

                }

                if (pFilterValues.ContainsKey(ClrExternalCheckingAccountTd._TP_ID))
                {

                    sSql = sSql + " AND " + ClrExternalCheckingAccountTd.TableAlias + "." + ClrExternalCheckingAccountTd._TP_ID.Name + " = >>" + ClrExternalCheckingAccountTd._TP_ID.Name;
                    cmdParameters.Add(ClrExternalCheckingAccountTd._TP_ID.Name, pFilterValues[ClrExternalCheckingAccountTd._TP_ID].DBToDecimal());

                }

                if (pFilterValues.ContainsKey(ClrExternalCheckingAccountTd._CLRECA_DATE))
                {

                    sSql = sSql + " AND " + ClrExternalCheckingAccountTd.TableAlias + "." + ClrExternalCheckingAccountTd._CLRECA_DATE.Name + " = >>" + ClrExternalCheckingAccountTd._CLRECA_DATE.Name;
                    // The date filter is an exact equality on the converted DateTime value, not a
                    // range.
                    cmdParameters.Add(ClrExternalCheckingAccountTd._CLRECA_DATE.Name, pFilterValues[ClrExternalCheckingAccountTd._CLRECA_DATE].DBToDateTime());

                }

                if (pFilterValues.ContainsKey(ClrExternalCheckingAccountTd._CLRCAT_ID))
                {

                    sSql = sSql + " AND " + ClrExternalCheckingAccountTd.TableAlias + "." + ClrExternalCheckingAccountTd._CLRCAT_ID.Name + " = >>" + ClrExternalCheckingAccountTd._CLRCAT_ID.Name;
                    cmdParameters.Add(ClrExternalCheckingAccountTd._CLRCAT_ID.Name, pFilterValues[ClrExternalCheckingAccountTd._CLRCAT_ID].DBToDecimal());

                }

                // Sorts by the three columns in the order listed. The ORDER BY column names carry
                // no table alias, unlike the filters.
                sSql = sSql + " ORDER BY " + ClrExternalCheckingAccountTd._CLRC_ID.Name + ", "+ ClrExternalCheckingAccountTd._TP_ID.Name + ", " + ClrExternalCheckingAccountTd._CLRECA_DATE.Name + " ASC";
                    
                cmd = new SelectCommand(sSql);
                cmd.Fields.AddRange(cmdParameters);

                // pPage and pRowCount go unchanged to ReturnData for paging.
                result.ReturnObject = cmd.ReturnData(cdb, pPage, pRowCount);

            }
            catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;

        }


        /// <summary>
        /// Looks up a single row by the decimal ID passed in as PClrCatId.
        /// </summary>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, decimal PClrCatId)
        {
            OperationResult result = new OperationResult();

            try
            {

                DataBase.DataBase cdb = Instance.CreateDatabase(pConnInfo);
                var cmd = new SqlQuery(cdb, ClrExternalCheckingAccountQd.qGetRow);

                // The argument is bound to the _CLRECA_ID parameter name of
                // ClrExternalCheckingAccountQd.qGetRow.
                cmd.AddParameter(ClrExternalCheckingAccountTd._CLRECA_ID.Name, PClrCatId);
              
                // Only the first row is returned. An empty result throws, and that exception ends
                // up in OperationException.
                result.ReturnObject = cmd.ExecuteDataTable().Rows[0];

            }
            catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;
        }




    }
}
