/*
 * Static insert and update helpers for the RechargeProductsXApplications table, each running
 * inside the caller's transaction and returning an OperationResult. Insert checks the value
 * conversions first and then writes every supplied field. Update filters the supplied fields into
 * key conditions and SET columns. Exceptions are stored on the result instead of being thrown.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Data.OracleClient;


namespace CYREVIA.Mercury.DataObjects
{
    public class RechargeProductsXApplicationsDo
    {

        #region Insert
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult(RechargeProductsXApplicationsTd.TableName, PosProductsXCardActionsTd.TableName);

            // Validation problems are recorded on lResult, and the IsValid check below then skips
            // the insert entirely.
            GenericDataObject.ValidateConversion(pValues, lResult);

            if (lResult.IsValid)
            {
                try
                {
                    InsertCommand lCommand = new InsertCommand(RechargeProductsXApplicationsTd.TableName);

                    lResult.Trace("RchargeProductsXApplications: Adicionando campos ao objeto de insert");

                    // Every key is written with no TableFields filter, so pValues must hold only
                    // columns of this table; the ItemType cast assumes numeric parity with DBType.
                    foreach (DataField lField in pValues.Keys)
                    {
                        lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)((int)lField.DBType));
                    }

                    lResult.Trace("RchargeProductsXApplications: Executando o Insert");

                    // No ReturnObject is set on success, so callers can only tell the outcome from
                    // OperationException and IsValid.
                    lCommand.Execute(pTransaction);


                }
                catch (Exception ex)
                {
                    lResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
                }
            }
            return lResult;

        }
        #endregion

        #region Update
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult(RechargeProductsXApplicationsTd.TableName, "RechargeProductsXApplications");

            if (lResult.IsValid)
            {
                try
                {
                    UpdateCommand lCommand = new UpdateCommand(RechargeProductsXApplicationsTd.TableName);

                    // The WHERE text names only PP_CODE, and its "<<" placeholder is matched by
                    // name to the value added to Conditions in the loop.
                    lCommand.Condition = string.Format(" WHERE {0} = <<{0} ", RechargeProductsXApplicationsTd._PP_CODE.Name);

                    foreach (DataField lField in pValues.Keys)
                    {
                        // Key fields supply the condition values; other table columns become SET
                        // fields; keys in neither list are ignored.
                        if (RechargeProductsXApplicationsTd.PKFields.Contains(lField))
                        {
                            lCommand.Conditions.Add(lField.Name, pValues[lField], (ItemType)((int)lField.DBType));
                        }
                        else if (RechargeProductsXApplicationsTd.TableFields.Contains(lField))
                        {
                            lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)((int)lField.DBType));
                        }
                    }

                    lResult.Trace("PosProductsDo: Executando o Update");
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
                }
            }

            return lResult;
        }
        #endregion

    }
}
