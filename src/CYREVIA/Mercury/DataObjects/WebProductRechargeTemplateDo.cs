/*
 * Inserts and updates rows of the recharge-template table described by
 * WebProductRechargeTemplateTd, inside the caller's transaction. Neither method generates keys:
 * Insert copies the listed table columns from pValues and returns the caller-supplied
 * _WPDRT_SEQNBR as a decimal. Update targets rows by the pair WPD_ID and WPDRT_SEQNBR. Exceptions
 * are stored in the OperationResult instead of thrown, so callers must inspect it.
 */
using System;
using System.Linq;
using CYREVIA.Framework;
using DataBase = CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class WebProductRechargeTemplateDo
    {
        #region WebProductRechargeTemplateDo

        public static OperationResult Insert(DataFieldCollection pValues, DataBase.Transaction pTransaction)
        {
            OperationResult __OpResult = new OperationResult(WebProductRechargeTemplateTd.TableName, "WebProductRechargeTemplate");
            if (__OpResult.IsValid)
            {
                try
                {
                    var cmd = new DataBase.InsertCommand(WebProductRechargeTemplateTd.TableName);
                    foreach(DataField f in pValues.Keys){
                        // Only fields present in the table definition are inserted; any other
                        // entries in pValues are ignored.
                        if (WebProductRechargeTemplateTd.TableFields.Contains(f))
                            cmd.Fields.Add(f.Name, pValues[f]);
                    }
                    __OpResult.Trace("WebProductRechargeTemplateDo: Executando o Insert");
                    cmd.Execute(pTransaction);
                    // The returned value is the caller's _WPDRT_SEQNBR, not anything produced by
                    // the database.
                    __OpResult.ReturnObject = pValues[WebProductRechargeTemplateTd._WPDRT_SEQNBR].DBToDecimal();
                }
                catch (Exception ex)
                {
                    __OpResult.OperationException = new SerializableException(ex);
                }
            }
            return __OpResult;
        }
        public static OperationResult Update(DataBase.Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult __OpResult = new OperationResult(WebProductRechargeTemplateTd.TableName, "WebProductRechargeTemplate");
            if (__OpResult.IsValid)
            {
                try
                {
                    var cmd = new DataBase.UpdateCommand(WebProductRechargeTemplateTd.TableName);
                    // Both key columns are placeholders bound from Conditions, so pValues must
                    // contain WPD_ID and WPDRT_SEQNBR for them to be filled; each field is passed
                    // with its DBType cast to the framework's item type.
                    cmd.Condition = string.Format(" WHERE {0} = <<{0} AND {1} = <<{1}",
                        WebProductRechargeTemplateTd._WPD_ID.Name,
                        WebProductRechargeTemplateTd._WPDRT_SEQNBR.Name
                    );
                    foreach(DataField f in pValues.Keys){
                        if (WebProductRechargeTemplateTd.PKFields.Contains(f))
                            cmd.Conditions.Add(f.Name, pValues[f], (DataBase.ItemType)f.DBType);
                        else if (WebProductRechargeTemplateTd.TableFields.Contains(f))
                            cmd.Fields.Add(f.Name, pValues[f], (DataBase.ItemType)f.DBType);
                    }
                    __OpResult.Trace("WebProductRechargeTemplateDo: Executando o Update");
                    cmd.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    __OpResult.OperationException = new SerializableException(ex);
                }
            }
            return __OpResult;
        }
        #endregion
    }
}
