/*
 * Searches ExternalRecordCardMt rows by any mix of column filters, newest first. It also applies a
 * rejection treatment chosen by the ERJFT_ID and ERJT_ID values the caller supplies. The internal
 * Extensions class adds DBToString, which List uses to turn text filter values into strings.
 * TreatRejection checks conversion and required fields first, then opens a transaction only in the
 * branches that write. One branch clears a user's export date and moves an A UserExport row to R;
 * the other moves an ExternalRecordCardDt row from E to R. Database errors come back in the
 * OperationResult rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.GarvaRo;
using CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;


/// <summary>
/// Extension methods visible only inside this assembly.
/// </summary>
internal static class Extensions
{
    /// <summary>
    /// Faz a conversão de um conteúdo de um DataField para String... 
    /// </summary>
    /// <param name="pValue">Valores retornados do Reader</param>
    /// <returns>Retorna a string com os valores tratados.</returns>
    public static string DBToString(this object pValue)
    {
        string ret;

        // Both database null and a CLR null become an empty string, so callers can call string
        // methods on the result without checking for null.
        if ((pValue == System.DBNull.Value || pValue == null))
        {
            ret = string.Empty;
        }
        else
        {
            // Convert.ToString formats numbers and dates with the current culture, so a decimal
            // 1.5 may become "1,5" under a Portuguese culture.
            ret = Convert.ToString(pValue);
        }
        return ret;
    }
}

/// <summary>
/// Descrição resumida de ExternalRecordCardMt
/// </summary>
/// 
namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class ExternalRecordCardMt
    {
        /// <summary>
        /// Builds one AND clause per key of pERCM_Values and binds each value as a named parameter.
        /// It then returns the requested page ordered by ERCM_DATE and ERCM_ID, both descending.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pERCM_Values, int pPage, int pRowCount)
        {
            DataBase db;
            SelectCommand cmd;
            FieldList fields = new FieldList();
            string query;
            OperationResult pResult = new OperationResult();

            try
            {
                db = Mercury.DataObjects.Instance.CreateDatabase(pConnInfo);
                // The WHERE 1 = 1 stub lets every filter start with AND. With an empty collection
                // no filter is added and every grouped row qualifies.
                query = QueryDictionaries.GarvaRo.ExternalRecordCardMtQd.qExternalRecordCardMtGroupByErcmId + " WHERE 1 = 1 ";

                // Column names go into the SQL text from DataField.Name, while values are bound
                // through fields under that same name. For example, a Number key ERCM_ID with
                // value 7 adds " AND ERCM.ERCM_ID =  >>ERCM_ID" and binds 7 as ERCM_ID.
                foreach (DataField df in pERCM_Values.Keys)
                {
                    if (df.DBType == DataFieldType.Number)
                    {
                        query += " AND ERCM." + df.Name + " = " + " >>" + df.Name;
                        fields.Add(df.Name, pERCM_Values[df]);
                    }
                    else if (df.DBType == DataFieldType.Date)
                    {
                        // Both sides pass through trunc, so a stored date with a time part still
                        // matches a filter date on the same day.
                        query += " AND trunc(ERCM." + df.Name + ") = " + " Trunc( >>" + df.Name + " ) ";
                        fields.Add(df.Name, pERCM_Values[df]);
                    }
                    else
                    {
                        query += " AND ERCM." + df.Name + " = " + " >>" + df.Name;
                        // Any other type is compared as text: null becomes an empty string, and
                        // the value is upper-cased before binding.
                        fields.Add(df.Name, pERCM_Values[df].DBToString().ToUpper());
                    }
                }

                query += " ORDER BY ERCM_DATE DESC, ERCM_ID DESC";

                cmd = new SelectCommand(query);
                cmd.Fields.AddRange(fields);

                pResult.ReturnObject = cmd.ReturnData(db, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                pResult.OperationException = new SerializableException(ex);
            }

            return pResult;
        }

        /// <summary>
        /// Validates the rejection input, then acts only for ERJFT_ID 1 with ERJT_ID 45, or for
        /// ERJFT_ID 3. Any other combination passes validation and returns a valid result without
        /// touching the database.
        /// </summary>
        public static OperationResult TreatRejection(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult ret = new OperationResult();
            DateTime dtNow = System.DateTime.Now;
            Transaction tran = null;
            List<DataField> reqPK1 = new List<DataField> { TableDefinitions.ExternalRejectCardTd._ERJFT_ID, TableDefinitions.ExternalRejectCardTd._ERJT_ID };
            List<DataField> reqPK2 = new List<DataField> { TableDefinitions.ExternalRejectCardTd._ISS_ID, TableDefinitions.ExternalRejectCardTd._CD_ID, TableDefinitions.ExternalRejectCardTd._CRD_SNR };
            List<DataField> reqPK3 = new List<DataField> { TableDefinitions.ExternalRejectCardTd._USR_ID };

            DataFieldCollection vlUSR = null;
            DataFieldCollection vlfilter = null;
            string errorMsg = string.Empty;

            //Valida a conversão de todos os campos
            GenericDataObject.ValidateConversion(pValues, ret);

            // Conversion and required-field failures here are thrown before any transaction
            // exists, so there is nothing to roll back.
            if (!ret.IsValid)
            {
                errorMsg = "Erro na conversão do(s) campo(s): " + ret.GetFullInvalidField().ToString();
                throw new Exception(errorMsg);
            }

            //Validando os campos obrigatórios
            foreach (DataField df in reqPK1)
            {
                GenericDataObject.ValidateRequired(df, pValues, ret);
            }

            if (!ret.IsValid)
            {
                errorMsg = "Campo(s) requerido(s): " + ret.GetFullInvalidField().ToString();
                throw new Exception(errorMsg);
            }

            try
            {
                // The ids are compared as their ToString text, so they must convert to exactly
                // "1", "45" or "3". A value such as "01" takes no branch.
                if (pValues[TableDefinitions.ExternalRejectCardTd._ERJFT_ID].ToString() == "1")
                {
                    if (pValues[TableDefinitions.ExternalRejectCardTd._ERJT_ID].ToString() == "45")
                    {
                        // This branch also needs the user id and the UserExport row id. Its
                        // failures are thrown inside the try, so the catch turns them into
                        // OperationException, with tran still null.
                        GenericDataObject.ValidateRequired(TableDefinitions.ExternalRejectCardTd._USR_ID, pValues, ret);
                        GenericDataObject.ValidateRequired(TableDefinitions.UserExportTd._USRE_ID, pValues, ret);

                        if (!ret.IsValid)
                        {
                            errorMsg = "Campo(s) requerido(s): " + ret.GetFullInvalidField().ToString();
                            throw new Exception(errorMsg);
                        }


                        ret.Trace("Abrir transação ...");
                        tran = new Transaction(Instance.CreateDatabase(pConnInfo));
                        vlUSR = new DataFieldCollection();

                        // The user's export date is set to null. The register date and register
                        // user are stamped from the current time and USRE_REGUSER.
                        vlUSR.Add(TableDefinitions.UserTd._USR_ID, pValues[ExternalRejectCardTd._USR_ID]);
                        vlUSR.Add(TableDefinitions.UserTd._USR_EXPORTDATE, null);
                        vlUSR.Add(TableDefinitions.UserTd._USR_REGDATE, dtNow);
                        vlUSR.Add(TableDefinitions.UserTd._USR_REGUSER, pValues[TableDefinitions.UserExportTd._USRE_REGUSER]);
                        ret.ChildOperationResults.Add(UserDo.Update(tran, vlUSR));

                        if (!ret.IsValid)
                        {
                            errorMsg = "Erro atualizando User.";
                            ret.OperationException = new SerializableException(new Exception(errorMsg));
                            tran.Rollback();
                            return ret;
                        }

                        // Fresh collections are needed because the next update sets different
                        // columns and uses its own filter.
                        vlUSR = new DataFieldCollection();
                        vlfilter = new DataFieldCollection();

                        vlfilter.Add(TableDefinitions.UserExportTd._USRE_ID, pValues[UserExportTd._USRE_ID]);
                        // The filter includes USRE_RECSTATUS A, so only a row still in that status
                        // moves to R; a row already changed is left as it is.
                        vlfilter.Add(TableDefinitions.UserExportTd._USRE_RECSTATUS, "A");
                        vlUSR.Add(TableDefinitions.UserExportTd._USRE_RECSTATUS, "R");
                        vlUSR.Add(TableDefinitions.UserExportTd._USRE_REGDATE, dtNow);
                        vlUSR.Add(TableDefinitions.UserExportTd._USRE_REGUSER, pValues[UserExportTd._USRE_REGUSER]);
                        ret.ChildOperationResults.Add(UserExportDo.Update(pConnInfo, tran, vlUSR, vlfilter));

                        if (!ret.IsValid)
                        {
                            errorMsg = "Erro atualizando UserExport.";
                            ret.OperationException = new SerializableException(new Exception(errorMsg));
                            tran.Rollback();
                            return ret;
                        }
                    }
                }
                else if (pValues[TableDefinitions.ExternalRejectCardTd._ERJFT_ID].ToString() == "3")
                {
                    // These are also thrown inside the try, so a missing ERCD_ID or card key
                    // reaches the caller as OperationException before any transaction is opened.
                    GenericDataObject.ValidateRequired(TableDefinitions.ExternalRecordCardDtTd._ERCD_ID, pValues, ret);
                    GenericDataObject.ValidateRequired(TableDefinitions.CardStockTd._ISS_ID, pValues, ret);
                    GenericDataObject.ValidateRequired(TableDefinitions.CardStockTd._CD_ID, pValues, ret);
                    GenericDataObject.ValidateRequired(TableDefinitions.CardStockTd._CRD_SNR, pValues, ret);

                    if (!ret.IsValid)
                    {
                        errorMsg = "Campo(s) requerido(s): " + ret.GetFullInvalidField().ToString();
                        throw new Exception(errorMsg);
                    }

                    ret.Trace("Abrir transação ...");
                    tran = new Transaction(Instance.CreateDatabase(pConnInfo));
                    vlUSR = new DataFieldCollection();
                    vlfilter = new DataFieldCollection();

                    vlfilter.Add(ExternalRecordCardDtTd._ERCD_ID, pValues[ExternalRecordCardDtTd._ERCD_ID]);
                    // Only a detail row currently in status E is changed to R.
                    vlfilter.Add(ExternalRecordCardDtTd._ERCD_STATUS, "E");
                    vlUSR.Add(ExternalRecordCardDtTd._ERCD_STATUS, "R");
                    vlUSR.Add(ExternalRecordCardDtTd._ERCD_REGDATE, dtNow);
                    vlUSR.Add(ExternalRecordCardDtTd._ERCD_REGUSER, pValues[ExternalRecordCardDtTd._ERCD_REGUSER]);
                    ret.ChildOperationResults.Add(ExternalRecordCardDtDo.Update(pConnInfo, tran, vlUSR, vlfilter));

                    if (!ret.IsValid)
                    {
                        errorMsg = "Erro atualizando UserExport.";
                        ret.OperationException = new SerializableException(new Exception(errorMsg));
                        tran.Rollback();
                        return ret;
                    }
                }

                // tran stays null when no branch wrote anything, so there is nothing to commit.
                // Both write branches reach this point only after each of their updates left ret
                // valid.
                if (tran != null)
                {
                    if (ret.IsValid) { tran.Commit(); } else { tran.Rollback(); }
                }
            }
            catch (Exception ex)
            {
                // Rollback is skipped when the failure happened before a transaction was opened.
                if (tran != null) tran.Rollback();
                ret.OperationException = new SerializableException(ex);
            }
            return ret;
        }
    }
}
