/*
 * Pages through the UserExport rows of one export batch in USRE_ID order. It also resets one
 * ExternalFileImportDt line to status W with an empty error text. List wraps any failure into the
 * returned OperationResult. TreatProcessLineError throws when conversion or the EFID_ID
 * requirement fails. Otherwise it performs its single update in a transaction that is committed
 * only while the result stays valid.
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
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

/// <summary>
/// Descrição resumida de UserExport
/// </summary>
/// 
namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class UserExport
    {
        #region [Métodos Liberados]
        /// <summary>
        /// Binds pUSREB_ID under the USREB_ID column name for the dictionary query. Paging is left
        /// to SelectCommand.ReturnData with pPage and pRowCount.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, string pUSREB_ID, int pPage, int pRowCount)
        {
            DataBase db;
            SelectCommand cmd;
            FieldList fields = new FieldList();
            string query;
            OperationResult pResult = new OperationResult();
            try
            {
                db = Mercury.DataObjects.Instance.CreateDatabase(pConnInfo);
                query = QueryDictionaries.UserExportQd.qUserExportByUserExportBatch;

                fields.Add(TableDefinitions.UserExportTd._USREB_ID.Name, pUSREB_ID);

                // This is raw text after the dictionary query, so that query has to end where
                // ORDER BY may follow. A fixed order keeps page boundaries consistent between
                // calls.
                query += " ORDER BY USRE_ID";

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
        #endregion

        #region [Métodos Críticos]

        /// <summary>
        /// Performs the same ExternalFileImportDt reset as ExternalRecordCardDt: EFID_ID picks the
        /// row, the status becomes W, the error text is cleared, and the current time and
        /// EFID_REGUSER are stamped.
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

            // These failures are thrown, not returned, before any database work, so callers must
            // catch them.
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

                vlfilter.Add(ExternalFileImportDtTd._EFID_ID, pValues[ExternalFileImportDtTd._EFID_ID]);
                vl.Add(ExternalFileImportDtTd._EFID_STATUS, "W");
                vl.Add(ExternalFileImportDtTd._EFID_ERROR, "");
                vl.Add(ExternalFileImportDtTd._EFID_REGDATE, dtNow);
                vl.Add(ExternalFileImportDtTd._EFID_REGUSER, pValues[ExternalFileImportDtTd._EFID_REGUSER]);
                ret.ChildOperationResults.Add(ExternalFileImportDtDo.Update(tran, vl, vlfilter));

                // When the update result made ret invalid, the transaction is rolled back and an
                // exception is attached before returning early.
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
                // tran is null if creating the database or opening the transaction failed, so
                // there is nothing to roll back.
                if (tran != null) tran.Rollback();
                ret.OperationException = new SerializableException(ex);
            }
            return ret;
        }
        #endregion
    }
}
