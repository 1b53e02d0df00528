/*
 * Saves, soft-deletes and lists rows that link a recharge info to a usage-plan application, and
 * every public call returns an OperationResult instead of throwing. SaveRegister opens a
 * Transaction and chooses Update or Insert by whether pValues already holds _RIUPAPP_ID. It
 * commits only when the result is valid and rolls back otherwise. Insert draws the next key from
 * DataBaseSequence before validating, so the generated value meets ValidateInsert's required-id
 * check. The five-argument SaveRegister first looks up the usage-plan application and the current
 * bonus record, and for prepaid applications it adds a next-closure date before inserting.
 */
namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    using System;
    using CYREVIA.Framework.DataBase;
    using TD = CYREVIA.Mercury.DataObjects.TableDefinitions;
    using QD = CYREVIA.Mercury.DataObjects.QueryDictionaries;
    using newTD = CYREVIA.Mercury.DataObjects.TableDefinitions;
    using System.Collections.Generic;
    using System.Data;
    
    [Serializable]
    public static class RechargeInfoXUsagePlanApp
    {
        #region Private Methods

        private static void ValidateRegister(DataFieldCollection pValues, OperationResult pResult)
        {
        }

        /// <summary>
        /// Conversion is checked first, and the required-field checks run only when conversion
        /// passed, so a value that fails conversion reports only that error.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TD.RechargeInfoXUsagePlanAppTd._RIUPAPP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TD.RechargeInfoXUsagePlanAppTd._RIUPAPP_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(TD.RechargeInfoXUsagePlanAppTd._RIUPAPP_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TD.RechargeInfoXUsagePlanAppTd._RIUPAPP_REGUSER, pValues, pResult);
            }
        }


        /// <summary>
        /// Status is not among the required fields here, unlike in ValidateInsert, so an update can
        /// be sent without it.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                GenericDataObject.ValidateRequired(TD.RechargeInfoXUsagePlanAppTd._RIUPAPP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(TD.RechargeInfoXUsagePlanAppTd._RIUPAPP_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(TD.RechargeInfoXUsagePlanAppTd._RIUPAPP_REGUSER, pValues, pResult);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Adds to pValues the matching usage-plan application id and the current bonus record id
        /// before saving; a new prepaid row also gets its next closure date from system parameters.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues, string pRegUser, string pSystemParametersType, Boolean pUserPrePay)
        {
            SqlQuery lSqlQuery;
            DateTime lEffectiveDate = DateTime.MinValue;
            Transaction lTransaction = null;
            OperationResult lOperationResult = null;

            try
            {
                lOperationResult = new OperationResult();

                ValidateRegister(pValues, lOperationResult);

                if (lOperationResult.IsValid)
                {
                    lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));

                    // Looks up the usage-plan application row that matches the _ISS_ID, _APP_ID
                    // and _UP_ID values in pValues.
                    lSqlQuery = new SqlQuery(Instance.CreateDatabase(pConnInfo), QD.WebAdminExternalInterfaces.UsagePlanXApplicationQd.qGetUsagePlanApplication);

                    lSqlQuery.AddParameter(TD.UsagePlanXApplicationTd._ISS_ID.Name, pValues[TD.UsagePlanXApplicationTd._ISS_ID]);
                    lSqlQuery.AddParameter(TD.UsagePlanXApplicationTd._APP_ID.Name, pValues[TD.UsagePlanXApplicationTd._APP_ID]);
                    lSqlQuery.AddParameter(TD.UsagePlanXApplicationTd._UP_ID.Name, pValues[TD.UsagePlanXApplicationTd._UP_ID]);

                    DataTable lDataTable = lSqlQuery.ExecuteDataTable();

                    // The first matching row supplies _UPAPP_ID; when nothing matches, the key is
                    // not added.
                    if (lDataTable.Rows.Count > 0)
                        pValues.Add(TD.RechargeInfoXUsagePlanAppTd._UPAPP_ID, lDataTable.Rows[0][TD.RechargeInfoXUsagePlanAppTd._UPAPP_ID.Name].DBToDecimal());

                    // This runs after _UPAPP_ID is added, so that key is already in pValues when
                    // the collection is passed here.
                    DataTable lDtUsagePlan = Select.TableFrom(QD.WebAdminExternalInterfaces.UsagePlanBonusQd.qGetCurrentUsagePlanMt, pValues, pConnInfo);

                    if (lDtUsagePlan.Rows.Count > 0)
                        pValues.Add(TD.RechargeInfoXUsagePlanAppTd._UPBMT_ID, lDtUsagePlan.Rows[0][TD.RechargeInfoXUsagePlanAppTd._UPBMT_ID.Name].DBToDecimal());

                    // An existing _RIUPAPP_ID means the row is already stored and is updated;
                    // otherwise a new row is inserted with a generated key.
                    if (pValues.ContainsKey(TD.RechargeInfoXUsagePlanAppTd._RIUPAPP_ID))
                    {
                        lOperationResult = Update(lTransaction, pValues);
                    }
                    else
                    {
                        string sAppPrePay = Select.SystemParameter(pSystemParametersType, "APP_ID_PREPAY", pConnInfo).ReturnObject.ToString();
                        string sAppPosPay = Select.SystemParameter(pSystemParametersType, "APP_ID_POSTPAY", pConnInfo).ReturnObject.ToString();
                        string sClousureDay = Select.SystemParameter(pSystemParametersType, "CLOSUREDAYPREPAID", pConnInfo).ReturnObject.ToString();
                        string sQtyDayStartClousure = Select.SystemParameter(pSystemParametersType, "QTYDAYSTARTCLOSURE", pConnInfo).ReturnObject.ToString();

                        // Compares the string form of the _APP_ID column in the first lookup row
                        // with the APP_ID_PREPAY system parameter.
                        if (lDataTable.Rows[0][TD.UsagePlanXApplicationTd._APP_ID.Name].ToString() == sAppPrePay)
                        {
                            // Calculando o período que considera como um pós.
                            int iClousureDay = Convert.ToInt32(sClousureDay);

                            DateTime lMonth;
                            // If the closure day is still ahead this month, the closure falls in
                            // the current month; otherwise it falls in the next month. With
                            // closure day 10, today the 5th gives the 10th of this month, and
                            // today the 10th or later gives the 10th of next month.
                            if (iClousureDay > DateTime.Now.Day)
                                lMonth = DateTime.Now;
                            else
                                lMonth = DateTime.Now.AddMonths(1);
                            // Math.Min clamps the day to the month's length, so closure day 31 in
                            // a 30-day month becomes the 30th; AddMonths above already rolls
                            // December into January of the next year.
                            lEffectiveDate = new DateTime(lMonth.Year, lMonth.Month, Math.Min(iClousureDay, DateTime.DaysInMonth(lMonth.Year, lMonth.Month)));

                            pValues.Add(TD.RechargeInfoXUsagePlanAppTd._RIUPAPP_NEXTCLOSUREPROCESS, lEffectiveDate);
                        }

                        lOperationResult = Insert(pConnInfo, lTransaction, pValues);
                    }

                    // Insert and Update only write through the transaction, so the commit or
                    // rollback decision is made here.
                    if (lOperationResult.IsValid)
                        lTransaction.Commit();
                    else
                        lTransaction.Rollback();
                }
            }
            catch (Exception e)
            {
                // lTransaction is still null when the failure comes before it is created, and the
                // rollback is skipped in that case.
                if (lTransaction != null)
                    lTransaction.Rollback();

                lOperationResult.OperationException = new SerializableException(e);
            }

            return lOperationResult;
        }


        /// <summary>
        /// Uses the same insert-or-update flow as the overload above, but with no lookups and no
        /// closure date, so pValues is saved as given.
        /// </summary>
        public static OperationResult SaveRegister(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction lTransaction = null;
            OperationResult lOperationResult = null;

            try
            {
                lOperationResult = new OperationResult();

                ValidateRegister(pValues, lOperationResult);

                if (lOperationResult.IsValid)
                {
                    lTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));

                    if (pValues.ContainsKey(TD.RechargeInfoXUsagePlanAppTd._RIUPAPP_ID))
                    {
                        lOperationResult = Update(lTransaction, pValues);
                    }
                    else
                    {
                        lOperationResult = Insert(pConnInfo, lTransaction, pValues);
                    }

                    if (lOperationResult.IsValid)
                        lTransaction.Commit();
                    else
                        lTransaction.Rollback();
                }
            }
            catch (Exception e)
            {
                if (lTransaction != null)
                lTransaction.Rollback();

                lOperationResult.OperationException = new SerializableException(e);
            }

            return lOperationResult;
        }

        /// <summary>
        /// Soft delete: sets _RIUPAPP_STATUS to RegStatus.Inactive and writes through
        /// RechargeInfoXUsagePlanAppDo.Update directly, so ValidateUpdate's required-field checks
        /// do not apply here.
        /// </summary>
        public static OperationResult Delete(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lOperationResult = null;
            Transaction lTransaction = null;

            try
            {
                lOperationResult = new OperationResult();
                DataBase lDataBase = Instance.CreateDatabase(pConnInfo);
                lTransaction = new Transaction(lDataBase);
                pValues.Add(TD.RechargeInfoXUsagePlanAppTd._RIUPAPP_STATUS, RegStatus.Inactive);
                lOperationResult.ChildOperationResults.Add(RechargeInfoXUsagePlanAppDo.Update(lTransaction, pValues));

                // The commit and the DELETE_SUCCESSFUL message both depend on
                // lOperationResult.IsValid after the child result is attached.
                if (lOperationResult.IsValid)
                {
                    lOperationResult.AddOperationMessage("DELETE_SUCCESSFUL");
                    lTransaction.Commit();
                }
                else
                    lTransaction.Rollback();
            }
            catch (Exception e)
            {
                if (lTransaction != null)
                    lTransaction.Rollback();

                lOperationResult.OperationException = new SerializableException(e);
            }

            return lOperationResult;
        }

        /// <summary>
        /// The caller owns pTransaction and must commit or roll it back; this method only writes
        /// through it.
        /// </summary>
        internal static OperationResult Insert(ConnectionInfo pConnInfo, Transaction pTransaction, DataFieldCollection pValues)
        {
            decimal lKeyValue = 0;
            OperationResult lOperationResult = null;

            try
            {
                lOperationResult = new OperationResult();
                // The new key is one more than the value DataBaseSequence.GetNext returns; a
                // sequence value of 41 gives _RIUPAPP_ID 42.
                decimal lNextIndex = 1;
                lNextIndex += DataBaseSequence.GetNext(pConnInfo, TD.RechargeInfoXUsagePlanAppTd._RIUPAPP_ID.Name);
                // Added before ValidateInsert so that the required _RIUPAPP_ID check passes.
                pValues.Add(TD.RechargeInfoXUsagePlanAppTd._RIUPAPP_ID, lNextIndex);
               

                ValidateInsert(pValues, lOperationResult);

                if (lOperationResult.IsValid)
                {
                    lOperationResult.ChildOperationResults.Add(RechargeInfoXUsagePlanAppDo.Insert(pValues, pTransaction, pConnInfo));
                    // The key comes from the ReturnObject of the last child result, which is the
                    // data-object insert just added, and not from lNextIndex.
                    lKeyValue = Convert.ToDecimal(lOperationResult.ChildOperationResults[lOperationResult.ChildOperationResults.Count - 1].ReturnObject);

                    if (lOperationResult.IsValid)
                        lOperationResult.AddOperationMessage("InsertSucessfuly");
                }

                // Stays 0 when validation fails, so a zero ReturnObject means no row was inserted.
                lOperationResult.ReturnObject = lKeyValue;

            }
            catch (Exception e)
            {
                lOperationResult.OperationException = new SerializableException(e);
            }

            return lOperationResult;
        }

        /// <summary>
        /// Like Insert, this never commits; the returned key is read back from pValues instead of
        /// from the data-object result.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            decimal lKeyValue = 0;

            OperationResult lOperationResult = new OperationResult();

            try
            {
                ValidateUpdate(pValues, lOperationResult);

                if (lOperationResult.IsValid)
                {
                    lOperationResult.ChildOperationResults.Add(RechargeInfoXUsagePlanAppDo.Update(pTransaction, pValues));
                    lKeyValue = pValues[TD.RechargeInfoXUsagePlanAppTd._RIUPAPP_ID].DBToDecimal();

                    if (lOperationResult.IsValid)
                        lOperationResult.AddOperationMessage("UpdateSucessfuly");

                }

                lOperationResult.ReturnObject = lKeyValue;

            }
            catch (Exception e)
            {
                lOperationResult.OperationException = new SerializableException(e);
            }


            return lOperationResult;
        }

        /// <summary>
        /// Returns a DataTable of link rows filtered only by _RI_ID from pFilterValues; any other
        /// entries in the collection are ignored.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            DataBase lDataBase;
            SqlQuery lSqlQuery;

            OperationResult lOperationResult = new OperationResult();

            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                lSqlQuery = new SqlQuery(lDataBase, QD.WebAdminExternalInterfaces.RechargeInfoXUsagePlanAppQd.qGetRechargeInfoXUsagePlanApp);

                lSqlQuery.AddParameter(TD.RechargeInfoTd._RI_ID.Name, pFilterValues[TD.RechargeInfoTd._RI_ID]);

                lOperationResult.ReturnObject = lSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }



            return lOperationResult;
        }
        #endregion

    }
}
