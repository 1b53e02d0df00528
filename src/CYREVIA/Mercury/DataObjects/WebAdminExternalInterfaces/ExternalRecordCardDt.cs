/*
 * Reads card detail rows that belong to one ERCM_ID, one page at a time in ERCD_ID order. It also
 * resets one ExternalFileImportDt line so it can be processed again. Both methods report database
 * failures in the OperationResult they return instead of throwing. TreatProcessLineError validates
 * its input first and throws if that fails. It then runs its single update inside its own
 * transaction and commits only while the result stays valid.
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
/// Descrição resumida de ExternalRecordCardDt
/// </summary>
/// 
namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class ExternalRecordCardDt
    {
        #region [Métodos Críticas]
        /// <summary>
        /// Returns the requested page of rows whose ERCM_ID equals pERCM_ID. pPage and pRowCount
        /// are passed unchanged to SelectCommand.ReturnData, which does the paging.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, string pERCM_ID, int pPage, int pRowCount)
        {
            DataBase db;
            SelectCommand cmd;
            FieldList fields = new FieldList();
            string query;
            OperationResult pResult = new OperationResult();

            try
            {
                db = Mercury.DataObjects.Instance.CreateDatabase(pConnInfo);
                query = QueryDictionaries.ExternalRecordCardDtQd.qExternalRecordCardDtByErcmId;

                // Only the value is bound here, under the ERCM_ID column name, so the dictionary
                // query has to refer to its parameter by that same name.
                fields.Add(TableDefinitions.ExternalRecordCardDtTd._ERCM_ID.Name, pERCM_ID);
                // This is appended as raw text right after the dictionary query, so that query
                // must end where an ORDER BY clause is allowed.
                query += " ORDER BY ERCD_ID";
                cmd = new SelectCommand(query);
                cmd.Fields.AddRange(fields);
                pResult.ReturnObject = cmd.ReturnData(db, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                // Any failure, including a bad connection, is wrapped so it can travel back to the
                // caller. In that case this method does not assign ReturnObject.
                pResult.OperationException = new SerializableException(ex);
            }

            return pResult;
        }

        /// <summary>
        /// Sets one ExternalFileImportDt row, picked by EFID_ID, back to status W with an empty
        /// error text. It stamps the current time and the caller's EFID_REGUSER.
        /// </summary>
        public static OperationResult TreatProcessLineError(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult ret = new OperationResult();
            DateTime dtNow = System.DateTime.Now;
            Transaction tran = null;
            List<DataField> reqPK = new List<DataField> { TableDefinitions.ExternalFileImportDtTd._EFID_ID };

            DataFieldCollection vl = null;
            DataFieldCollection vlfilter = null;
            string errorMsg = string.Empty;

            //Valida a conversão de todos os campos
            GenericDataObject.ValidateConversion(pValues, ret);

            // Validation failures are thrown, not returned, so callers must catch them; nothing
            // has touched the database at this point.
            if (!ret.IsValid)
            {
                errorMsg = "Erro na conversão do(s) campo(s): " + ret.GetFullInvalidField().ToString();
                throw new Exception(errorMsg);
            }

            //Validando os campos obrigatórios
            foreach (DataField df in reqPK)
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
                ret.Trace("Abrir transação ...");
                tran = new Transaction(Instance.CreateDatabase(pConnInfo));
                vl = new DataFieldCollection();
                vlfilter = new DataFieldCollection();

                // The filter holds only EFID_ID, so the update targets rows with that key alone.
                vlfilter.Add(ExternalFileImportDtTd._EFID_ID, pValues[ExternalFileImportDtTd._EFID_ID]);
                vl.Add(ExternalFileImportDtTd._EFID_STATUS, "W");
                vl.Add(ExternalFileImportDtTd._EFID_ERROR, "");
                vl.Add(ExternalFileImportDtTd._EFID_REGDATE, dtNow);
                vl.Add(ExternalFileImportDtTd._EFID_REGUSER, pValues[ExternalFileImportDtTd._EFID_REGUSER]);
                ret.ChildOperationResults.Add(ExternalFileImportDtDo.Update(tran, vl, vlfilter));

                // When the update result made ret invalid, the transaction is rolled back and an
                // explanatory exception is attached before the early return.
                if (!ret.IsValid)
                {
                    errorMsg = "Erro atualizando ExternalFileImportDt.";
                    ret.OperationException = new SerializableException(new Exception(errorMsg));
                    tran.Rollback();
                    return ret;
                }
                if (ret.IsValid) { tran.Commit(); } else { tran.Rollback(); }
            }
            catch (Exception ex)
            {
                // tran is still null when creating the database or the transaction itself failed,
                // so rollback is skipped in that case.
                if (tran != null) tran.Rollback();
                ret.OperationException = new SerializableException(ex);
            }
            return ret;
        }
        #endregion
    }
}
