/*
 * Builds the Oracle queries and stored-procedure calls behind the order release screen. GetOrders
 * appends literal filter conditions to a stored base query, then pages the result and returns the
 * conditions it built through an out parameter. IsSortExpression checks any caller-given ORDER BY
 * text before it is appended. GetOrderPayList filters by provider and transaction through named
 * fields instead of literals. UpdateReleaseStatus sends the release filters to
 * WADM_UPD_ROM_RELEASESTATUS and turns its result code into an OperationResult, and
 * UpdateOrderCard writes card and application ids onto one order detail row in its own
 * transaction.
 */
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
namespace CYREVIA.Mercury.Library.Class
{
    using Base;
    using DataObjects;
    using Framework.DataBase;
    using System;
    using System.Collections.Generic;
    using System.Data;
	using System.Data.OracleClient;
    using System.Text.RegularExpressions;
    using DataBase = CYREVIA.Mercury.Library.DataBase;

    public sealed partial class Order : Base.Object
    {
        #region Methods

        /// <summary>
        /// Returns a page of orders built from gQUERYORDERFORRELEASELIST plus the filters present
        /// in pFilterValues. The filter text is also passed out through pConditions, without the
        /// ORDER BY, so the caller can reuse the same conditions.
        /// </summary>
        public static Framework.DataBase.Data GetOrders(DataFieldCollection pFilterValues, string pSortExpression, int pPage, int pNumberOfRegisters, out string pConditions)
        {
            // The out parameter must be set on every path, and the first filter below assigns
            // rather than appends, so a missing provider filter leaves this empty start in place.
            pConditions = string.Empty;

            string queryText = gQUERYORDERFORRELEASELIST;

            // Each value is turned into a quoted literal after doubling its single quotes. For
            // example, provider 7 and receipt 12 with the setting below not 1 give " AND
            // ROM.<provider column> = '7' AND ROM.<receipt column> = '12' AND ROM.ROM_STATUS =
            // 'P'".
            if (pFilterValues.ContainsKey(TableDefinitions.RechargeOrderMtTd._PRV_ID)) pConditions = " AND ROM." + TableDefinitions.RechargeOrderMtTd._PRV_ID.Name + " = '" + pFilterValues[TableDefinitions.RechargeOrderMtTd._PRV_ID].ToString().Replace("'", "''") + "'";
            if (pFilterValues.ContainsKey(TableDefinitions.RechargeOrderMtTd._ROM_RECEIPTNBR)) pConditions += " AND ROM." + TableDefinitions.RechargeOrderMtTd._ROM_RECEIPTNBR.Name + " = '" + pFilterValues[TableDefinitions.RechargeOrderMtTd._ROM_RECEIPTNBR].ToString().Replace("'", "''") + "'";
            if (pFilterValues.ContainsKey(TableDefinitions.RechargeProviderPaymentDetailsTd._PM_CODE)) pConditions += " AND RPPD.PM_CODE = '" + pFilterValues[TableDefinitions.RechargeProviderPaymentDetailsTd._PM_CODE].ToString().Replace("'", "''") + "'";

            // Any setting value other than "1", including an empty one, limits the list to status
            // 'P'. Only "1" lets the caller choose a status, and with no status given it lists
            // both 'N' and 'P'.
            if (Settings.ReturnSPValue("RELEASEORDERNOTPAID") != "1")
            {
                pConditions += " AND ROM.ROM_STATUS = 'P'";
            }
            else
            {
                if (pFilterValues.ContainsKey(TableDefinitions.RechargeOrderMtTd._ROM_STATUS)) pConditions += " AND ROM.ROM_STATUS = '" + pFilterValues[TableDefinitions.RechargeOrderMtTd._ROM_STATUS].ToString().Replace("'", "''") + "'";
                else pConditions += " AND ROM.ROM_STATUS IN('N','P')";
            }

            // Both date bounds are inclusive and compare whole days, because TRUNC drops the time
            // part. The text must be in DD/MM/YYYY form or Oracle rejects it when the query runs.
            if (pFilterValues.ContainsKey(TableDefinitions.RechargeOrderMtTd._ROM_REMOTEORDERDATE_INITIAL)) pConditions += " AND TRUNC(ROM.ROM_REMOTEORDERDATE) >= TO_DATE('" + pFilterValues[TableDefinitions.RechargeOrderMtTd._ROM_REMOTEORDERDATE_INITIAL].ToString().Replace("'", "''") + "', 'DD/MM/YYYY')";
            if (pFilterValues.ContainsKey(TableDefinitions.RechargeOrderMtTd._ROM_REMOTEORDERDATE_FINAL)) pConditions += " AND TRUNC(ROM.ROM_REMOTEORDERDATE) <= TO_DATE('" + pFilterValues[TableDefinitions.RechargeOrderMtTd._ROM_REMOTEORDERDATE_FINAL].ToString().Replace("'", "''") + "', 'DD/MM/YYYY')";

            queryText += pConditions;

            // With no sort given, orders are grouped by provider and transaction, with the highest
            // receipt number first inside each group.
            if (String.IsNullOrEmpty(pSortExpression))
            {
                queryText += @" ORDER BY ROM.PRV_ID ASC,
                                                       ROM.ROM_TRANID ASC,
                                                       ROM.ROM_RECEIPTNBR DESC";
            }
            else
            {
                // The check runs before concatenation, so any sort text that does not fit the
                // column-list pattern throws instead of reaching the database.
                if (!IsSortExpression(pSortExpression)) throw new ArgumentException("Invalid sort expression.", "pSortExpression");
                queryText += "ORDER BY " + pSortExpression;
            }

            SelectCommand loSelect = new SelectCommand(queryText);
            // The page number and page size are handed to ReturnData along with a new database
            // from DataBase.Instance.
            return loSelect.ReturnData(DataBase.Instance.CreateDatabase(), pPage, pNumberOfRegisters);
        }

        /// <summary>
        /// Accepts one or more comma-separated terms, each a column name with an optional ASC or
        /// DESC. Letters, digits, underscore, $, # and dots are allowed after the first character,
        /// so "ROM.PRV_ID ASC, ROM_TRANID" passes. "PRV_ID; X" fails because ';' matches no term,
        /// and so does an empty string.
        /// </summary>
        private static bool IsSortExpression(string pSortExpression)
        {
            const string term = @"\s*[A-Za-z_][A-Za-z0-9_$#.]*(\s+(ASC|DESC))?\s*";
            return Regex.IsMatch(pSortExpression, "^" + term + "(," + term + ")*$", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Unlike GetOrders, this filters by named fields held in loFields rather than inline
        /// literals, and it returns the whole result without paging.
        /// </summary>
        public static DataTable GetOrderPayList(string pPRV_ID, string pROM_TRANID)
        {
            string queryText = gQUERYORDERDETPAYLIST;
            FieldList loFields = new FieldList();

            // Null, empty and "-1" all mean no filter, so "-1" can serve as an "all" choice and
            // the method then returns every row of the base query.
            if (!String.IsNullOrEmpty(pPRV_ID) && pPRV_ID != "-1")
            {
                // The placeholder text ends with the column name, which is the same key the value
                // is stored under in loFields on the next line.
                queryText += " AND ROM." + TableDefinitions.RechargeOrderMtTd._PRV_ID.Name + " = >>" + TableDefinitions.RechargeOrderMtTd._PRV_ID.Name;
                loFields.Add(TableDefinitions.RechargeOrderMtTd._PRV_ID.Name, pPRV_ID);
            }

            if (!String.IsNullOrEmpty(pROM_TRANID) && pROM_TRANID != "-1")
            {
                queryText += " AND ROM." + TableDefinitions.RechargeOrderMtTd._ROM_TRANID.Name + " = >>" + TableDefinitions.RechargeOrderMtTd._ROM_TRANID.Name;
                loFields.Add(TableDefinitions.RechargeOrderMtTd._ROM_TRANID.Name, pROM_TRANID);
            }

            queryText += @" ORDER BY ROM.PRV_ID ASC,
                                                   ROM.ROM_TRANID ASC,
                                                   ROM.ROM_RECEIPTNBR DESC";

            SelectCommand loSelect = new SelectCommand(queryText);
            // The fields must be attached before ReturnData so the placeholders added above have
            // values to bind.
            loSelect.Fields = loFields;
            return loSelect.ReturnData(DataBase.Instance.CreateDatabase());
        }

        //-----BOLETO-----BEGIN
        #region UpdateReleaseStatus
        public static OperationResult UpdateReleaseStatus(string pPRV_ID, string pROM_RECEIPTNBR, string pPM_CODE, string pROM_STATUS, int pReleaseAll, string pSelectedOrders, string pROM_INITIALDATE, string pROM_FINALDATE, string P_Rom_ReleaseUser)
        {
            // Errors are gathered in this result rather than thrown, so callers must check it to
            // learn whether the release worked.
            OperationResult foResult = new OperationResult();
            IDataParameter parameter;
            System.Collections.Generic.List<IDataParameter> loParameters = new System.Collections.Generic.List<IDataParameter>();

            try
            {
                SqlQuery proc = new SqlQuery(DataBase.Instance.CreateDatabase(), "WADM_UPD_ROM_RELEASESTATUS");

                // Parameters are built in a fixed order, and the read-back after execution depends
                // on P_RESULT and P_RESULT_MSG being second and third in this list.
                parameter = proc.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = 13001;
                loParameters.Add(parameter);

                parameter = proc.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                loParameters.Add(parameter);

                parameter = proc.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 2000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                loParameters.Add(parameter);

                parameter = proc.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRV_ID";
                parameter.Direction = ParameterDirection.Input;
                // Empty or null text becomes DBNull, so the procedure gets NULL for a filter that
                // was not given rather than an empty string.
                if (!String.IsNullOrEmpty(pPRV_ID)) parameter.Value = pPRV_ID;
                else parameter.Value = DBNull.Value;
                loParameters.Add(parameter);

                parameter = proc.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_ROM_RECEIPTNBR";
                parameter.Direction = ParameterDirection.Input;
                if (!String.IsNullOrEmpty(pROM_RECEIPTNBR)) parameter.Value = pROM_RECEIPTNBR;
                else parameter.Value = DBNull.Value;
                loParameters.Add(parameter);

                parameter = proc.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                ((OracleParameter)parameter).Size = 10;
                parameter.ParameterName = "P_PM_CODE";
                parameter.Direction = ParameterDirection.Input;
                if (!String.IsNullOrEmpty(pPM_CODE)) parameter.Value = pPM_CODE;
                else parameter.Value = DBNull.Value;
                loParameters.Add(parameter);

                parameter = proc.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_ROM_STATUS";
                parameter.Direction = ParameterDirection.Input;
                if (!String.IsNullOrEmpty(pROM_STATUS)) parameter.Value = pROM_STATUS;
                else parameter.Value = DBNull.Value;
                loParameters.Add(parameter);

                parameter = proc.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_RELEASE_ALL";
                parameter.Direction = ParameterDirection.Input;
                // This is an int, so it is always sent as a value and never as NULL.
                parameter.Value = pReleaseAll;
                loParameters.Add(parameter);

                parameter = proc.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_SELECTED_ORDERS";
                parameter.Direction = ParameterDirection.Input;
                if (!String.IsNullOrEmpty(pSelectedOrders)) parameter.Value = pSelectedOrders;
                else parameter.Value = DBNull.Value;
                loParameters.Add(parameter);

                parameter = proc.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                parameter.ParameterName = "P_ROM_INITIALDATE";
                parameter.Direction = ParameterDirection.Input;
                // Non-empty date text is converted with DBToDateTime before binding. Text it
                // cannot convert throws, and the catch below turns that into an error message.
                if (!String.IsNullOrEmpty(pROM_INITIALDATE)) parameter.Value = pROM_INITIALDATE.DBToDateTime();
                else parameter.Value = DBNull.Value;
                loParameters.Add(parameter);

                parameter = proc.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.DateTime;
                parameter.ParameterName = "P_ROM_FINALDATE";
                parameter.Direction = ParameterDirection.Input;
                if (!String.IsNullOrEmpty(pROM_FINALDATE)) parameter.Value = pROM_FINALDATE.DBToDateTime();
                else parameter.Value = DBNull.Value;
                loParameters.Add(parameter);

                parameter = proc.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_ROM_RELEASEUSER";
                parameter.Direction = ParameterDirection.Input;
                if (!String.IsNullOrEmpty(P_Rom_ReleaseUser)) parameter.Value = P_Rom_ReleaseUser;
                else parameter.Value = DBNull.Value;
                loParameters.Add(parameter);

                proc.Parameters.AddRange(loParameters);
                proc.ExecuteNonQueryProc();
                // A result code other than "0" counts as failure, and the procedure's own message
                // becomes the error text. Indexes 1 and 2 point to P_RESULT and P_RESULT_MSG only
                // while they keep their place in loParameters.
                if (proc.Parameters[1].Value.ToString() != "0") foResult.AddErrorMessage(proc.Parameters[2].Value.ToString());
            }
            catch (Exception Ex)
            {
                // Any exception, whether from building parameters, connecting or running the
                // procedure, ends up as a message here, and the method still returns normally.
                foResult.AddErrorMessage(Ex.Message);
            }
            return foResult;
        }
        //-----BOLETO-----END
        #endregion UpdateReleaseStatus
        


        public void UpdateOrderCard(Card pCard, Application pApplication, int pPrvId, int pRomTranId, int pRomSeqNbr, int pRodSeqNbr)
        {
            // Sets the card issuer, design, serial number and application on one RECHARGEORDERDT
            // row, which is found by provider, transaction, order sequence and detail sequence. It
            // uses only its arguments and no instance state, and a card with a null Issuer or
            // Design throws before any database work.
            Transaction loTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            UpdateCommand loUpdate = new UpdateCommand("RECHARGEORDERDT");

            loUpdate.Fields.Add("ISS_ID", pCard.Issuer.ISS_ID);
            loUpdate.Fields.Add("CD_ID", pCard.Design.CD_ID);
            loUpdate.Fields.Add("CRD_SNR", pCard.CRD_SNR);
            loUpdate.Fields.Add("APP_ID", pApplication.APP_ID);
            // APP_ISS_ID is taken from the card's issuer, the same value written to ISS_ID, and
            // not from the application.
            loUpdate.Fields.Add("APP_ISS_ID", pCard.Issuer.ISS_ID);

            loUpdate.Conditions.Add("PRV_ID", pPrvId);
            loUpdate.Conditions.Add("ROM_TRANID", pRomTranId);
            loUpdate.Conditions.Add("ROM_SEQNBR", pRomSeqNbr);
            loUpdate.Conditions.Add("ROD_SEQNBR", pRodSeqNbr);

            // All four key parts are required, so the update should touch at most the one detail
            // row named by them.
            loUpdate.Condition = "WHERE " +
                "PRV_ID = <<PRV_ID" +
                " AND " +
                "ROM_TRANID = >>ROM_TRANID" +
                " AND " +
                "ROM_SEQNBR = >>ROM_SEQNBR" +
                " AND " +
                "ROD_SEQNBR = >>ROD_SEQNBR";

            loUpdate.Execute(loTransaction);
            // Commit runs only after Execute returns, so if the update throws, the commit is never
            // reached.
            loTransaction.Commit();
        }
        #endregion
    }
}
