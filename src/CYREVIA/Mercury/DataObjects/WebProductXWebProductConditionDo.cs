/*
 * Inserts and updates rows of the link table described by WebProductxWebProductConditionTd, which
 * joins a web product to a web product condition, inside the caller's transaction. Insert copies
 * listed columns from pValues and returns the caller's _WPDC_ID; Update selects rows by the
 * three-part key WPD_ID, WPDC_ID and WPDWPDC_SEQNBR. Errors are captured into the OperationResult
 * rather than thrown.
 */
using System;
using System.Linq;
using CYREVIA.Framework;
using DataBase = CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class WebProductXWebProductConditionDo
    {
        #region WebProductxWebProductConditionDo

        public static OperationResult Insert(DataFieldCollection pValues, DataBase.Transaction pTransaction)
        {
            OperationResult __OpResult = new OperationResult(WebProductxWebProductConditionTd.TableName, "WebProductXWebProductCondition");
            if (__OpResult.IsValid)
            {
                try
                {
                    var cmd = new DataBase.InsertCommand(WebProductxWebProductConditionTd.TableName);
                    foreach(DataField f in pValues.Keys){
                        if (WebProductxWebProductConditionTd.TableFields.Contains(f))
                            cmd.Fields.Add(f.Name, pValues[f]);
                    }
                    __OpResult.Trace("WebProductXWebProductConditionDo: Executando o Insert");
                    cmd.Execute(pTransaction);
                    // The value returned is only the condition id, one of the three key parts, so
                    // callers needing the full key must keep WPD_ID and WPDWPDC_SEQNBR from their
                    // own pValues.
                    __OpResult.ReturnObject = pValues[WebProductxWebProductConditionTd._WPDC_ID].DBToDecimal();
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
            OperationResult __OpResult = new OperationResult(WebProductxWebProductConditionTd.TableName, "WebProductxWebProductCondition");
            if (__OpResult.IsValid)
            {
                try
                {
                    var cmd = new DataBase.UpdateCommand(WebProductxWebProductConditionTd.TableName);
                    // All three placeholders are bound from Conditions, so pValues must hold each
                    // key field; with WPD_ID 5, WPDC_ID 9 and WPDWPDC_SEQNBR 1, only rows matching
                    // all three values are updated.
                    cmd.Condition = string.Format(" WHERE {0} = <<{0} AND {1} = <<{1} AND {2} = <<{2}",
                        WebProductxWebProductConditionTd._WPD_ID.Name,
                        WebProductxWebProductConditionTd._WPDC_ID.Name,
                        WebProductxWebProductConditionTd._WPDWPDC_SEQNBR.Name
                    );
                    foreach(DataField f in pValues.Keys){
                        // Key fields go only to the WHERE bindings; remaining table fields become
                        // SET columns and unknown fields are ignored.
                        if (WebProductxWebProductConditionTd.PKFields.Contains(f))
                            cmd.Conditions.Add(f.Name, pValues[f], (DataBase.ItemType)f.DBType);
                        else if (WebProductxWebProductConditionTd.TableFields.Contains(f))
                            cmd.Fields.Add(f.Name, pValues[f], (DataBase.ItemType)f.DBType);
                    }
                    __OpResult.Trace("WebProductxWebProductConditionDo: Executando o Update");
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
