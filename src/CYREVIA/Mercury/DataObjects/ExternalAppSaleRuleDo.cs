/*
 * Validates external application sale rule records and writes them through Oracle stored
 * procedures, and reads them back as a table. Insert and Update each run a private validator that
 * adds messages to the same OperationResult they later return. They call their procedure only when
 * that result is still valid, and both run inside a Transaction supplied by the caller. List opens
 * its own database from a ConnectionInfo instead. Every procedure call starts with the same three
 * parameters: a version input, a numeric result code and a result message, and the code reads
 * those outputs back by position. Exceptions raised inside the try blocks are wrapped into the
 * returned result rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Stateless: it declares no fields, so each call depends only on its arguments and the
    /// database. The two validators are private and run only through Insert and Update.
    /// </summary>
    public static class ExternalAppSaleRuleDo
    {
        #region Validations
        /// <summary>
        /// Adds error messages to pResult for an insert payload and returns nothing, so the caller
        /// must read pResult.IsValid afterwards. A failed conversion pass stops every later check,
        /// so a payload with a badly typed value reports only that problem.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Runs before the comparisons below, which convert values with DBToDecimal and
            // DBToDateTime. Whatever this pass reports is recorded before those conversions run.
            GenericDataObject.ValidateConversion(pValues, pResult);

            // Gates all remaining checks. If the conversion pass left pResult invalid, nothing
            // below runs.
            if (pResult.IsValid)
            {
                // Thirteen fields are required unconditionally on insert. EASR_ID is not among
                // them because the insert procedure returns it. Each call is made regardless of
                // earlier failures, so several required-field problems can be recorded in one
                // pass.
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._APP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._ISS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_PRICE, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_STARTTYPEVALIDITY, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_MAXSELLQTY, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_MINSELLQTY, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_SALEENDDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_SALESTARTDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_VALENDDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_VALSTARTDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_REGUSER, pValues, pResult);

                // Future price, credit allowance, travel quantity and auto-reload quantity each
                // make extra fields required only when the key is present and its value is greater
                // than zero. For example, FUTUREPRICE 5 makes FUTUREDATE required. FUTUREPRICE 0,
                // a negative value or an absent key leaves it optional.
                if (pValues.ContainsKey(ExternalAppSaleRuleTd._EASR_FUTUREPRICE))
                {
                    // The comparison is strict, so zero turns the dependent requirement off.
                    if (Extensions.DBToDecimal(pValues[ExternalAppSaleRuleTd._EASR_FUTUREPRICE]) > 0)
                    {
                        GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_FUTUREDATE, pValues, pResult);
                    }
                }
                // A positive credit allowance makes both credit bounds required. Only their
                // presence is demanded here, not any relation between them.
                if (pValues.ContainsKey(ExternalAppSaleRuleTd._EASR_CREDITALLOWS))
                {
                    if (Extensions.DBToDecimal(pValues[ExternalAppSaleRuleTd._EASR_CREDITALLOWS]) > 0)
                    {
                        GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_MINCREDITQTY, pValues, pResult);
                        GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_MAXCREDITQTY, pValues, pResult);
                    }
                }
                // A positive travel quantity makes a travel period required.
                if (pValues.ContainsKey(ExternalAppSaleRuleTd._EASR_TRAVELQTY))
                {
                    if (Extensions.DBToDecimal(pValues[ExternalAppSaleRuleTd._EASR_TRAVELQTY]) > 0)
                    {
                        GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_TRAVELPERIOD, pValues, pResult);
                    }
                }
                // A positive auto-reload quantity makes both a period and a time group required.
                // ValidateUpdate applies this same rule.
                if (pValues.ContainsKey(ExternalAppSaleRuleTd._EASR_AUTORELOADQTY))
                {
                    if (Extensions.DBToDecimal(pValues[ExternalAppSaleRuleTd._EASR_AUTORELOADQTY]) > 0)
                    {
                        GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_AUTORELOADPERIOD, pValues, pResult);
                        GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_TIMEGROUP, pValues, pResult);
                    }
                }

                // Both date keys are tested again with ContainsKey because the required checks
                // above only record errors and do not stop execution. The comparison therefore
                // runs only when both values exist.
                if (pValues.ContainsKey(ExternalAppSaleRuleTd._EASR_VALSTARTDATE) && pValues.ContainsKey(ExternalAppSaleRuleTd._EASR_VALENDDATE))
                {
                    // Start must be strictly before end. CompareTo returns 0 for equal dates,
                    // which fails the < 0 test. So a validity window that starts and ends at the
                    // same instant gets the same message as a reversed one.
                    if (!(Extensions.DBToDateTime(pValues[ExternalAppSaleRuleTd._EASR_VALSTARTDATE])
                        .CompareTo(Extensions.DBToDateTime(pValues[ExternalAppSaleRuleTd._EASR_VALENDDATE])) < 0))
                        pResult.AddErrorMessage("VALSTARTDATE_GREATERTHAN_VALENDDATE");
                }

                // The sale window follows the same strict ordering. Callers matching on this
                // message key must use its text exactly as written.
                if (pValues.ContainsKey(ExternalAppSaleRuleTd._EASR_SALESTARTDATE) && pValues.ContainsKey(ExternalAppSaleRuleTd._EASR_SALEENDDATE))
                {
                    if (!(Extensions.DBToDateTime(pValues[ExternalAppSaleRuleTd._EASR_SALESTARTDATE])
                        .CompareTo(Extensions.DBToDateTime(pValues[ExternalAppSaleRuleTd._EASR_SALEENDDATE])) < 0))
                        pResult.AddErrorMessage("SALESTARTDATE_GREATERTHAN_SALESENDDATE");
                }
            }
        }

        /// <summary>
        /// Update counterpart of ValidateInsert: the same conversion gate, the same required fields
        /// plus EASR_ID, and the same two window-ordering rules. Of the conditional rules it
        /// applies only the auto-reload one. A positive future price, credit allowance or travel
        /// quantity therefore does not make its dependent fields required on update.
        /// </summary>
        private static void ValidateUpdate(DataFieldCollection pValues, OperationResult pResult)
        {
            // Conversion problems are recorded first and suppress every check below.
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
                // EASR_ID names the row the procedure changes, so it is required here even though
                // ValidateInsert never asks for it.
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._APP_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._ISS_ID, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_REGUSER, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_PRICE, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_STARTTYPEVALIDITY, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_MAXSELLQTY, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_MINSELLQTY, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_SALEENDDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_SALESTARTDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_VALENDDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_VALSTARTDATE, pValues, pResult);
                // Same strict ordering as on insert: equal start and end dates fail.
                if (pValues.ContainsKey(ExternalAppSaleRuleTd._EASR_VALSTARTDATE) && pValues.ContainsKey(ExternalAppSaleRuleTd._EASR_VALENDDATE))
                {
                    if (!(Extensions.DBToDateTime(pValues[ExternalAppSaleRuleTd._EASR_VALSTARTDATE])
                        .CompareTo(Extensions.DBToDateTime(pValues[ExternalAppSaleRuleTd._EASR_VALENDDATE])) < 0))
                        pResult.AddErrorMessage("VALSTARTDATE_GREATERTHAN_VALENDDATE");
                }

                if (pValues.ContainsKey(ExternalAppSaleRuleTd._EASR_SALESTARTDATE) && pValues.ContainsKey(ExternalAppSaleRuleTd._EASR_SALEENDDATE))
                {
                    if (!(Extensions.DBToDateTime(pValues[ExternalAppSaleRuleTd._EASR_SALESTARTDATE])
                        .CompareTo(Extensions.DBToDateTime(pValues[ExternalAppSaleRuleTd._EASR_SALEENDDATE])) < 0))
                        pResult.AddErrorMessage("SALESTARTDATE_GREATERTHAN_SALESENDDATE");
                }
                // The only conditional requirement checked on update. A positive AUTORELOADQTY
                // makes both AUTORELOADPERIOD and TIMEGROUP required.
                if (pValues.ContainsKey(ExternalAppSaleRuleTd._EASR_AUTORELOADQTY))
                {
                    if (Extensions.DBToDecimal(pValues[ExternalAppSaleRuleTd._EASR_AUTORELOADQTY]) > 0)
                    {
                        GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_AUTORELOADPERIOD, pValues, pResult);
                        GenericDataObject.ValidateRequired(ExternalAppSaleRuleTd._EASR_TIMEGROUP, pValues, pResult);
                    }
                }
            }
        }

        #endregion

        #region DataBase

        /// <summary>
        /// Validates pFieldValues, then calls INS_EXTERNALAPPSALERULE within pTransaction. The
        /// returned OperationResult holds validation or procedure errors, a captured exception, or
        /// a success message. On success it writes the generated EASR_ID back into pFieldValues, so
        /// the caller's collection changes. It neither commits nor rolls back; that is left to
        /// whoever owns pTransaction.
        /// </summary>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pFieldValues)
        {
            // Created outside the try so that the validator, the result-code check and the catch
            // block all write into this one object.
            OperationResult lResult = new OperationResult();

            // Parameters are collected here and attached in one AddRange. Their order matters
            // because the outputs are later read by index.
            List<IDataParameter> lParameters = new List<IDataParameter>();

            try
            {
                // A validation failure leaves the result invalid and skips the database call
                // entirely. The method still returns normally, carrying the validation messages.
                ValidateInsert(pFieldValues, lResult);
                if (lResult.IsValid)
                {
                    // The query is built from the caller's transaction, so the procedure runs
                    // within it.
                    SqlQuery lSql = new SqlQuery(pTransaction, "INS_EXTERNALAPPSALERULE");

                    IDataParameter lParam;

                    // Index 0. Insert and Update send the integer 11002 as the version input; List
                    // sends the same digits as a string.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_PROC_VERSION";
                    lParam.Direction = ParameterDirection.Input;
                    lParam.Value = 11002;
                    lParameters.Add(lParam);

                    // Index 1, the procedure's result code. After execution, any value other than
                    // 0 is treated as failure.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.Int32;
                    lParam.ParameterName = "P_RESULT";
                    lParam.Direction = ParameterDirection.Output;
                    lParam.Value = 0;
                    lParameters.Add(lParam);

                    // Index 2 carries the error text back. Size 1000 sets the length the provider
                    // allows for this output string.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParam).Size = 1000;
                    lParam.ParameterName = "P_RESULT_MSG";
                    lParam.Direction = ParameterDirection.Output;
                    lParam.Value = String.Empty;
                    lParameters.Add(lParam);

                    // Index 3 receives the new row's id. It is read back only when the result code
                    // is 0.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_ID";
                    lParam.Direction = ParameterDirection.Output;
                    lParam.Value = 0;
                    lParameters.Add(lParam);

                    // The input parameters from here on follow one pattern. A present key is
                    // converted with DBToDecimal or DBToDateTime; an absent key is sent as
                    // DBNull.Value. The parameter names must match the procedure's parameters.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_ISS_ID";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._ISS_ID))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._ISS_ID]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_APP_ID";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._APP_ID))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._APP_ID]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    // When present, the four window dates have already passed the strict ordering
                    // check in ValidateInsert. Absent ones are sent as DBNull.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_EASR_VALSTARTDATE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_VALSTARTDATE))
                        lParam.Value = Extensions.DBToDateTime(pFieldValues[ExternalAppSaleRuleTd._EASR_VALSTARTDATE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_EASR_VALENDDATE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_VALENDDATE))
                        lParam.Value = Extensions.DBToDateTime(pFieldValues[ExternalAppSaleRuleTd._EASR_VALENDDATE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_EASR_SALESTARTDATE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_SALESTARTDATE))
                        lParam.Value = Extensions.DBToDateTime(pFieldValues[ExternalAppSaleRuleTd._EASR_SALESTARTDATE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_EASR_SALEENDDATE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_SALEENDDATE))
                        lParam.Value = Extensions.DBToDateTime(pFieldValues[ExternalAppSaleRuleTd._EASR_SALEENDDATE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    // STARTTYPEVALIDITY is required on both insert and update and is sent as a
                    // number.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_STARTTYPEVALIDITY";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_STARTTYPEVALIDITY))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_STARTTYPEVALIDITY]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    // Sent whatever its sign. The validator used only the positive case, to demand
                    // FUTUREDATE.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_FUTUREPRICE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_FUTUREPRICE))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_FUTUREPRICE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    // Sent as DBNull when absent. Validation required it only for a positive
                    // future price.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_EASR_FUTUREDATE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_FUTUREDATE))
                        lParam.Value = Extensions.DBToDateTime(pFieldValues[ExternalAppSaleRuleTd._EASR_FUTUREDATE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    // The credit bounds are sent as given. Their presence was demanded only when
                    // CREDITALLOWS is positive.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_MINCREDITQTY";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_MINCREDITQTY))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_MINCREDITQTY]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_MAXCREDITQTY";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_MAXCREDITQTY))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_MAXCREDITQTY]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    // CREDITALLOWS is sent as its converted value. The validator used it only to
                    // decide whether the credit bounds are required.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_CREDITALLOWS";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_CREDITALLOWS))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_CREDITALLOWS]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    // AUTORELOADQTY, AUTORELOADPERIOD and TIMEGROUP go together: a positive
                    // quantity made the other two required.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_AUTORELOADQTY";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_AUTORELOADQTY))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_AUTORELOADQTY]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_AUTORELOADPERIOD";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_AUTORELOADPERIOD))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_AUTORELOADPERIOD]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    // CREDITEXTRACTION and CREDITTRANSFER have no validation rule here, so their
                    // converted value, or DBNull, goes straight to the procedure.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_CREDITEXTRACTION";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_CREDITEXTRACTION))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_CREDITEXTRACTION]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_CREDITTRANSFER";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_CREDITTRANSFER))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_CREDITTRANSFER]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    // The sell quantities were required but are passed through with no comparison
                    // between minimum and maximum in this code.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_MINSELLQTY";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_MINSELLQTY))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_MINSELLQTY]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_MAXSELLQTY";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_MAXSELLQTY))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_MAXSELLQTY]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_PRICE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_PRICE))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_PRICE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    // DISCOUNT has no validation rule here; an absent key is sent as DBNull.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_DISCOUNT";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_DISCOUNT))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_DISCOUNT]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    // TIMEGROUP is demanded only together with a positive AUTORELOADQTY.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_TIMEGROUP";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_TIMEGROUP))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_TIMEGROUP]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_TRAVELQTY";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_TRAVELQTY))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_TRAVELQTY]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_TRAVELPERIOD";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_TRAVELPERIOD))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_TRAVELPERIOD]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    // STATUS and REGUSER differ from the other inputs: they are sent as ToString()
                    // text, and an absent key becomes String.Empty rather than DBNull.Value.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.Char;
                    lParam.ParameterName = "P_EASR_STATUS";
                    lParam.Direction = ParameterDirection.Input;
                    // ToString() is called on the stored value directly. A null stored under this
                    // key would raise an exception, which the catch block below captures.
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_STATUS))
                        lParam.Value = pFieldValues[ExternalAppSaleRuleTd._EASR_STATUS].ToString();
                    else
                        lParam.Value = String.Empty;
                    lParameters.Add(lParam);

                    // REGDATE comes from the payload; nothing here generates a timestamp.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_EASR_REGDATE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_REGDATE))
                        lParam.Value = Extensions.DBToDateTime(pFieldValues[ExternalAppSaleRuleTd._EASR_REGDATE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    lParam.ParameterName = "P_EASR_REGUSER";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_REGUSER))
                        lParam.Value = pFieldValues[ExternalAppSaleRuleTd._EASR_REGUSER].ToString();
                    else
                        lParam.Value = String.Empty;
                    lParameters.Add(lParam);

                    // This is the last input. APPCHECKVALDATE has no validation rule and is
                    // converted as a number like the other UInt32 fields.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_APPCHECKVALDATE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_APPCHECKVALDATE))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_APPCHECKVALDATE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    // Attaching in this order fixes the indexes read after execution: 1 is
                    // P_RESULT, 2 is P_RESULT_MSG and 3 is P_EASR_ID. Adding or moving a parameter
                    // before index 4 shifts these and changes what the reads below see.
                    lSql.Parameters.AddRange(lParameters);
                    // Runs the procedure. An exception from the provider or the procedure jumps to
                    // the catch block, so the result gets an OperationException and no message.
                    lSql.ExecuteNonQueryProc();

                    // The result code is compared as text. A code of -1 or 2 both turn the
                    // procedure's message into an error; only exactly "0" counts as success.
                    if (lSql.Parameters[1].Value.ToString() != "0")
                        lResult.AddErrorMessage(lSql.Parameters[2].Value.ToString());
                    else
                    {
                        // Writes the generated id into the caller's collection so the caller has
                        // it without re-reading the row. This happens only on success.
                        pFieldValues.Add(ExternalAppSaleRuleTd._EASR_ID, Extensions.DBToDecimal(lSql.Parameters[3].Value));
                        // Success message key, returned as written.
                        lResult.AddOperationMessage("INSERT_SUCCESFULLY");
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception in validation, parameter building, execution or the id write-back
                // is stored here rather than thrown. Callers must inspect OperationException as
                // well as the messages.
                lResult.OperationException = new SerializableException(ex);
            }

            // The same object is returned on every path through the try.
            return lResult;
        }

        /// <summary>
        /// Same flow as Insert but against UPD_EXTERNALAPPSALERULE: validate, build the parameters,
        /// execute within pTransaction and map the result code to a message. P_EASR_ID is an input
        /// here, naming the row to change. So Update reads back only the result code and message
        /// and leaves pFieldValues unchanged.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pFieldValues)
        {
            OperationResult lResult = new OperationResult();

            List<IDataParameter> lParameters = new List<IDataParameter>();

            try
            {
                // Uses ValidateUpdate, whose conditional rules differ from ValidateInsert's.
                ValidateUpdate(pFieldValues, lResult);
                if (lResult.IsValid)
                {
                    // Runs inside the caller's transaction; committing is left to the caller.
                    SqlQuery lSql = new SqlQuery(pTransaction, "UPD_EXTERNALAPPSALERULE");

                    IDataParameter lParam;

                    // Indexes 0 to 2 use the same layout as in Insert, and the check after
                    // execution depends on it.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_PROC_VERSION";
                    lParam.Direction = ParameterDirection.Input;
                    lParam.Value = 11002;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.Int32;
                    lParam.ParameterName = "P_RESULT";
                    lParam.Direction = ParameterDirection.Output;
                    lParam.Value = 0;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    ((OracleParameter)lParam).Size = 1000;
                    lParam.ParameterName = "P_RESULT_MSG";
                    lParam.Direction = ParameterDirection.Output;
                    lParam.Value = String.Empty;
                    lParameters.Add(lParam);

                    // Index 3 is an input here, which is where Update's parameter list departs
                    // from Insert's. Every later parameter has the same name, type and order as in
                    // Insert.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_ID";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_ID)) 
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_ID]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_ISS_ID";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._ISS_ID))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._ISS_ID]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_APP_ID";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._APP_ID))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._APP_ID]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_EASR_VALSTARTDATE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_VALSTARTDATE))
                        lParam.Value = Extensions.DBToDateTime(pFieldValues[ExternalAppSaleRuleTd._EASR_VALSTARTDATE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_EASR_VALENDDATE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_VALENDDATE))
                        lParam.Value = Extensions.DBToDateTime(pFieldValues[ExternalAppSaleRuleTd._EASR_VALENDDATE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_EASR_SALESTARTDATE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_SALESTARTDATE))
                        lParam.Value = Extensions.DBToDateTime(pFieldValues[ExternalAppSaleRuleTd._EASR_SALESTARTDATE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_EASR_SALEENDDATE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_SALEENDDATE))
                        lParam.Value = Extensions.DBToDateTime(pFieldValues[ExternalAppSaleRuleTd._EASR_SALEENDDATE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_STARTTYPEVALIDITY";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_STARTTYPEVALIDITY))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_STARTTYPEVALIDITY]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_FUTUREPRICE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_FUTUREPRICE))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_FUTUREPRICE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_EASR_FUTUREDATE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_FUTUREDATE))
                        lParam.Value = Extensions.DBToDateTime(pFieldValues[ExternalAppSaleRuleTd._EASR_FUTUREDATE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_MINCREDITQTY";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_MINCREDITQTY))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_MINCREDITQTY]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_MAXCREDITQTY";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_MAXCREDITQTY))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_MAXCREDITQTY]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_CREDITALLOWS";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_CREDITALLOWS))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_CREDITALLOWS]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_AUTORELOADQTY";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_AUTORELOADQTY))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_AUTORELOADQTY]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_AUTORELOADPERIOD";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_AUTORELOADPERIOD))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_AUTORELOADPERIOD]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_CREDITEXTRACTION";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_CREDITEXTRACTION))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_CREDITEXTRACTION]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_CREDITTRANSFER";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_CREDITTRANSFER))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_CREDITTRANSFER]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_MINSELLQTY";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_MINSELLQTY))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_MINSELLQTY]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_MAXSELLQTY";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_MAXSELLQTY))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_MAXSELLQTY]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_PRICE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_PRICE))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_PRICE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_DISCOUNT";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_DISCOUNT))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_DISCOUNT]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_TIMEGROUP";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_TIMEGROUP))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_TIMEGROUP]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_TRAVELQTY";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_TRAVELQTY))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_TRAVELQTY]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_TRAVELPERIOD";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_TRAVELPERIOD))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_TRAVELPERIOD]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    // As in Insert, status and user are sent as text, with String.Empty for an
                    // absent key.
                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.Char;
                    lParam.ParameterName = "P_EASR_STATUS";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_STATUS))
                        lParam.Value = pFieldValues[ExternalAppSaleRuleTd._EASR_STATUS].ToString();
                    else
                        lParam.Value = String.Empty;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.DateTime;
                    lParam.ParameterName = "P_EASR_REGDATE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_REGDATE))
                        lParam.Value = Extensions.DBToDateTime(pFieldValues[ExternalAppSaleRuleTd._EASR_REGDATE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                    lParam.ParameterName = "P_EASR_REGUSER";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_REGUSER))
                        lParam.Value = pFieldValues[ExternalAppSaleRuleTd._EASR_REGUSER].ToString();
                    else
                        lParam.Value = String.Empty;
                    lParameters.Add(lParam);

                    lParam = lSql.DataBase.CreateParameter();
                    ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                    lParam.ParameterName = "P_EASR_APPCHECKVALDATE";
                    lParam.Direction = ParameterDirection.Input;
                    if (pFieldValues.ContainsKey(ExternalAppSaleRuleTd._EASR_APPCHECKVALDATE))
                        lParam.Value = Extensions.DBToDecimal(pFieldValues[ExternalAppSaleRuleTd._EASR_APPCHECKVALDATE]);
                    else
                        lParam.Value = DBNull.Value;
                    lParameters.Add(lParam);

                    // Attaching in this order keeps P_RESULT at index 1 and P_RESULT_MSG at index
                    // 2.
                    lSql.Parameters.AddRange(lParameters);
                    // A failure inside the procedure surfaces either as an exception, caught
                    // below, or as a non-zero result code.
                    lSql.ExecuteNonQueryProc();

                    // Same rule as Insert: any result code other than "0" turns the procedure's
                    // message into an error.
                    if (lSql.Parameters[1].Value.ToString() != "0")
                        lResult.AddErrorMessage(lSql.Parameters[2].Value.ToString());
                    else
                        lResult.AddOperationMessage("UPDATE_SUCCESFULLY");

                }
            }
            catch (Exception ex)
            {
                // Captured rather than thrown, so a failed update is reported only through the
                // result.
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        /// <summary>
        /// Reads sale rules through WADM_SEL_EXTERNALAPPSALERULE, optionally filtered by ISS_ID and
        /// APP_ID, and returns the cursor rows as a DataTable in ReturnObject. It runs outside any
        /// transaction and does no validation. Absent filter keys are sent as DBNull, and what a
        /// null filter selects is decided in the database.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult();

            List<IDataParameter> lParameters = new List<IDataParameter>();

            DataTable lTable = null;

            // Creates its own database object from pConnInfo. Because this happens before the try,
            // a failure here reaches the caller as an exception instead of landing in
            // OperationException.
            DataBase lDataBase = Instance.CreateDatabase(pConnInfo);

            try
            {
                // Built on the database object rather than a Transaction, unlike the queries in
                // Insert and Update.
                SqlQuery lSql = new SqlQuery(lDataBase, "WADM_SEL_EXTERNALAPPSALERULE");

                IDataParameter lParam;

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_PROC_VERSION";
                lParam.Direction = ParameterDirection.Input;
                // Here the version is assigned as the string "11002" while the parameter type
                // stays UInt32.
                lParam.Value = "11002";
                lParameters.Add(lParam);

                // Index 1. Here it is declared UInt32, where Insert and Update use Int32.
                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_RESULT";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = 0;
                lParameters.Add(lParam);

                // Index 2, with the same 1000-character output limit as the other methods.
                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.VarChar;
                ((OracleParameter)lParam).Size = 1000;
                lParam.ParameterName = "P_RESULT_MSG";
                lParam.Direction = ParameterDirection.Output;
                lParam.Value = String.Empty;
                lParameters.Add(lParam);

                // Optional filters: each is DBNull when its key is absent, so an empty pValues
                // sends both filters as DBNull.
                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_ISS_ID";
                lParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(ExternalAppSaleRuleTd._ISS_ID))
                    lParam.Value = Extensions.DBToDecimal(pValues[ExternalAppSaleRuleTd._ISS_ID]);
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.UInt32;
                lParam.ParameterName = "P_APP_ID";
                lParam.Direction = ParameterDirection.Input;
                if (pValues.ContainsKey(ExternalAppSaleRuleTd._APP_ID))
                    lParam.Value = Extensions.DBToDecimal(pValues[ExternalAppSaleRuleTd._APP_ID]);
                else
                    lParam.Value = DBNull.Value;
                lParameters.Add(lParam);

                // Oracle ref cursor output that carries the selected rows back.
                lParam = lSql.DataBase.CreateParameter();
                ((OracleParameter)lParam).OracleType = OracleType.Cursor;
                lParam.ParameterName = "P_CUR";
                lParam.Direction = ParameterDirection.Output;
                // lTable is still null at this point, so the cursor parameter starts with no
                // value.
                lParam.Value = lTable;
                lParameters.Add(lParam);

                lSql.Parameters.AddRange(lParameters);
                // Runs the procedure and takes the table it returns. If this call throws, lTable
                // stays null and ReturnObject is never assigned by this method.
                lTable = lSql.ExecuteDataTableProc();
                // Assigned before the result code is checked, so callers get the table even when
                // an error message is added below.
                lResult.ReturnObject = lTable;

                // Here only a result code of exactly "1" is treated as failure, unlike the
                // any-non-zero rule in Insert and Update. A code of 2, for example, returns the
                // table with no error message.
                if (lSql.Parameters[1].Value.ToString() == "1")
                    lResult.AddErrorMessage(lSql.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // Captured into the result. Any ReturnObject already assigned is left in place.
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }
        #endregion

    }
}
