/*
 * Maintains rows linking POS devices to device conditions inside a caller's transaction. Insert
 * validates conversions and writes the table-listed fields, returning true in ReturnObject. Update
 * builds its WHERE clause from whichever key fields the caller passes. Delete hands the whole
 * value collection to the query as parameters. Exceptions from the database work are caught into
 * the returned OperationResult rather than thrown.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class PosDeviceXDeviceConditionsDo
    {
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult operResult = new OperationResult(PosDeviceXDeviceConditionsTd.TableName, "Pos_DeviceXDeviceConditions");
            // If validation marks the result invalid, no insert is attempted and the result is
            // returned with whatever validation recorded.
            ValidateInsert(pValues, operResult);

            if (operResult.IsValid)
            {
                try
                {
                    InsertCommand ins = new InsertCommand(PosDeviceXDeviceConditionsTd.TableName);
                    operResult.Trace("PosDeviceXDeviceConditionsDo: Adicionando campos ao objeto de insert");
                    foreach (DataField dbField in pValues.Keys)
                    {
                        if (PosDeviceXDeviceConditionsTd.TableFields.Contains(dbField))
                        {
                            ins.Fields.Add(dbField.Name, pValues[dbField]);
                        }
                    }
                    operResult.Trace("PosDeviceXDeviceConditionsDo: Executando o Insert");
                    ins.Execute(pTransaction);
                    operResult.ReturnObject = true;
                }
                catch (Exception ex)
                {
                    operResult.OperationException = new SerializableException(ex);
                }
            }
            return operResult;
        }

        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            UpdateCommand upd = null;
            // Starts empty so the first key field is written without a leading AND.
            string vCondition = string.Empty;
            OperationResult lResult = new OperationResult(PosDeviceXDeviceConditionsTd.TableName, "Pos_DeviceXDeviceConditions");

            if (lResult.IsValid)
            {
                try
                {
                    upd = new UpdateCommand(PosDeviceXDeviceConditionsTd.TableName);
                    foreach (DataField dbField in pValues.Keys)
                    {
                        if (PosDeviceXDeviceConditionsTd.PKFields.Contains(dbField))
                        {
                            // Each key adds a 'name = >>name' term; with two keys A and B the
                            // condition becomes 'A = >>A AND B = >>B'. If no key field is
                            // supplied, the condition stays empty.
                            if (string.IsNullOrEmpty(vCondition))
                                vCondition = dbField.Name + " = >>" + dbField.Name;
                            else
                                vCondition += " AND " + dbField.Name + " = >>" + dbField.Name;

                            // Key values are converted to decimal, so every key column here is
                            // handled as numeric.
                            upd.Conditions.Add(dbField.Name, pValues[dbField].DBToDecimal()
                                );
                        }
                        else
                        {
                            // Any key not in PKFields goes to the SET list; there is no
                            // TableFields check in this method, so every non-key entry in pValues
                            // is sent as a column.
                            upd.Fields.Add(dbField.Name, pValues[dbField],
                                           (ItemType)((int)dbField.DBType));
                        }
                    }
                    // Assigned after the loop because the text is only complete once all keys have
                    // been seen.
                    upd.Condition = vCondition;

                    lResult.Trace("PosDeviceXDeviceConditionsDo: Executando o Update");
                    upd.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                }
            }
            return lResult;
        }

        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosDeviceXDeviceConditionsValues)
        {
            OperationResult operResult = new OperationResult(PosDeviceXDeviceConditionsTd.TableName, "Pos_DeviceXDeviceConditions");
            try
            {
                // The SQL text itself has only WHERE 1=1; no column filter appears in it, and the
                // values reach the query only through AddParameter.
                SqlQuery lQuery = new SqlQuery(pTransaction, @"DELETE FROM POS_DEVICEXDEVICECONDITIONS WHERE 1=1");
                lQuery.AddParameter(pPosDeviceXDeviceConditionsValues);

                operResult.Trace("PosDeviceXDeviceConditionsDo: Executando o Delete");
                lQuery.ExecuteNonQuery();
            }
            catch (Exception vEx)
            {
                operResult.OperationException = new SerializableException(vEx);
            }

            return operResult;
        }
    }
}
