/*
 * Inserts, updates and deletes SCM device rows within a caller's transaction. Insert first runs
 * the conversion check, then draws a new id from a database sequence and adds it to the caller's
 * value collection. It then copies the table's fields into an insert command and returns the new
 * id as a decimal. Update matches on the id alone, and Delete issues a parameterized DELETE by id.
 * Each reports exceptions from its database work through the returned OperationResult rather than
 * throwing.
 */
using System;
using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class ScmDevicesDo
    {
        /// <summary>
        /// Insert checks result.IsValid right after this call, so the insert runs only if the
        /// result is still valid once ValidateConversion has seen the values.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult result = new OperationResult(ScmDevicesTd.TableName, "Scm_Devices");
            InsertCommand command;

            ValidateInsert(pValues, result);

            if (result.IsValid)
            {
                try
                {
                    command = new InsertCommand(ScmDevicesTd.TableName);

                    result.Trace("ScmDevicesDo: Pegando Sequence");
                     // The id is drawn through pConnInfo, not through pTransaction, so it is
                     // obtained before and apart from the insert itself.
                     decimal _SD_ID = DataBaseSequence.GetNext(pConnInfo, ScmDevicesTd.SequenceName);
                    result.Trace("ScmDevicesDo: Adicionando campos ao objeto de insert");
                    // This changes the caller's collection: after Insert returns, pValues holds
                    // the generated _SD_ID.
                    pValues.Add(ScmDevicesTd._SD_ID, _SD_ID);

                    foreach (DataField field in pValues.Keys)
                        if (ScmDevicesTd.TableFields.Contains(field))
                            command.Fields.Add(field.Name, pValues[field]);

                    result.Trace("ScmDevicesDo: Executando o Insert");
                    command.Execute(pTransaction);

                    result.ReturnObject = _SD_ID;
                }
                catch (Exception e)
                {
                    result.OperationException = new SerializableException(e);
                }
            }

            return result;
        }

        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult result = new OperationResult(ScmDevicesTd.TableName, "Scm_Devices");
            UpdateCommand command;

            if (result.IsValid)
            {
                try
                {
                    command = new UpdateCommand(ScmDevicesTd.TableName);
                    // Only _SD_ID is matched. The else-if below sends key fields to Conditions and
                    // other table fields to Fields. Unlike Insert, this method leaves ReturnObject
                    // unset.
                    command.Condition = string.Format(" WHERE {0} = <<{0} ", ScmDevicesTd._SD_ID.Name);

                    foreach (DataField field in pValues.Keys)
                        if (ScmDevicesTd.PKFields.Contains(field))
                            command.Conditions.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        else if (ScmDevicesTd.TableFields.Contains(field))
                            command.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);

                    result.Trace("ScmDevicesDo: Executando o Update");
                    command.Execute(pTransaction);
                }
                catch (Exception e)
                {
                    result.OperationException = new SerializableException(e);
                }
            }

            return result;
        }

        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pScmDevicesValues)
        {
            OperationResult result = new OperationResult(ScmDevicesTd.TableName, "Scm_Device");
      
            // Delete skips the IsValid check and needs _SD_ID in pScmDevicesValues. That id is
            // sent as a string parameter.
            try
            {
                // The always-true 1 = 1 leaves the id comparison as the only filter, so only rows
                // whose id matches are removed.
                SqlQuery query = new SqlQuery(pTransaction, string.Format(@"
                                                      DELETE FROM 
                                                          SCM_DEVICES
                                                      WHERE
                                                          1 = 1
                                                          AND {0} = >>{0}
					                                  ", ScmDevicesTd._SD_ID.Name));
                query.AddParameter(ScmDevicesTd._SD_ID.Name, pScmDevicesValues[ScmDevicesTd._SD_ID].ToString());
      
                result.Trace("ScmDevicesDo: Executando o Delete");
                query.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                result.OperationException = new SerializableException(e);
            }

            return result;
        }
    }
}
