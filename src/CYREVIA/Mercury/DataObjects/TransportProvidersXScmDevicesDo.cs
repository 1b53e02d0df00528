/*
 * Inserts, updates and deletes rows of TransportProvidersXScm_Devices within a caller-supplied
 * transaction, each method returning an OperationResult that carries the outcome or the caught
 * exception. Insert first runs conversion checks, then takes a new key from DataBaseSequence and
 * writes it into the caller's pValues. It then copies the listed table fields into an
 * InsertCommand and returns the key. Update splits pValues into key conditions and SET fields, and
 * Delete hands the values to a raw SqlQuery. No method commits or rolls back pTransaction.
 */
using System;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// DO do objeto TransportProvidersXScm_Devices 
    /// </summary>
    public static class TransportProvidersXScmDevicesDo
    {
        #region Validações

        /// <summary>
        /// Records conversion checks on pResult ahead of any database work; Insert tests IsValid
        /// only after this has run.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
           GenericDataObject.ValidateConversion(pValues, pResult);
            
        }
        #endregion

        #region metodos

        #region Insert
        /// <summary>
        /// Método de insert do objeto TransportProvidersXScm_Devices
        /// </summary>   
        /// <param name="pValues">Campos e valores do objeto TransportProvidersXScm_Devices a serem inseridos </param>
        /// <param name="pTransaction">Transação com o banco de dados</param>
        /// <param name="pConnInfo">Informações de conexção com o banco de dados</param>
        /// <returns>Retorna o resultado da operação</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            // The key comes from the SEQUENCESCONTROL counter TPSD_ID, through pConnInfo.
            OperationResult vOperationResult = new OperationResult(TableDefinitions.TransportProvidersXScmDevicesTd.TableName, "TransportProvidersXScm_Devices");

            // Runs before the IsValid test so that whatever the conversion checks record on the
            // result can stop the insert.
            ValidateInsert(pValues, vOperationResult);

            if (vOperationResult.IsValid)
            {
                try
                {
                    InsertCommand vInsertCommand = new InsertCommand(TableDefinitions.TransportProvidersXScmDevicesTd.TableName);

                    // The sequence is read with pConnInfo rather than pTransaction, so getting the
                    // key is a separate call from the insert that uses it.
                    vOperationResult.Trace("TransportProvidersXScmDevicesDo: Pegando Sequence");
                    // Example: if the highest _TPSD_ID is 41 the counter starts at 42. It hands
                    // out each value once, so two transactions inserting at once get different keys.
                    decimal vID =
                        DataBaseSequence.GetNext(TableDefinitions.TransportProvidersXScmDevicesTd.TableName,
                                TableDefinitions.TransportProvidersXScmDevicesTd._TPSD_ID.Name, pConnInfo, null, TableDefinitions.TransportProvidersXScmDevicesTd._TPSD_ID.Name);


                    vOperationResult.Trace(
                        "TransportProvidersXScmDevicesDo: Adicionando campos ao objeto de insert");

                    // The generated key is added to pValues, the collection the caller passed in,
                    // before the copy loop, so the loop can copy it along with the other fields.
                    pValues.Add(TableDefinitions.TransportProvidersXScmDevicesTd._TPSD_ID, vID);

                    foreach (DataField vField in pValues.Keys)
                    {
                        if (TableDefinitions.TransportProvidersXScmDevicesTd.TableFields.Contains(vField))
                            vInsertCommand.Fields.Add(vField.Name, pValues[vField]);
                    }
                    
                    vOperationResult.Trace("TransportProvidersXScmDevicesDo: Executando o Insert");
                    vInsertCommand.Execute(pTransaction);

                    // The returned key is the sequence value itself, not anything read back from
                    // the database.
                    vOperationResult.ReturnObject = vID;
                }
                catch (System.Exception exception)
                {
                    vOperationResult.OperationException = new SerializableException(exception);
                }
            }

            return vOperationResult;
        }

        #endregion

        #region Update
        /// <summary>
        /// Método de update do objeto TransportProvidersXScm_Devices
        /// </summary>
        /// <param name="pValues">Campos e valores do objeto TransportProvidersXScm_Devices a serem atualizados </param>
        /// <param name="pTransaction">Transação com o banco de dados</param>
        /// <returns>Retorna o resultado da operação</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult vOperationResult = new OperationResult(TableDefinitions.TransportProvidersXScmDevicesTd.TableName, "Pos_DeviceXPaymentModes");

            if (vOperationResult.IsValid)
            {
                try
                {
                    UpdateCommand vUpdateCommand = new UpdateCommand(TableDefinitions.TransportProvidersXScmDevicesTd.TableName);

                    // Condition names only the key _TPSD_ID; the loop below supplies its value
                    // through Conditions under the same name.
                    vUpdateCommand.Condition = string.Format(" WHERE {0} = <<{0} ", TableDefinitions.TransportProvidersXScmDevicesTd._TPSD_ID.Name);

                    foreach (DataField vField in pValues.Keys)
                    {
                        // Key fields become WHERE values and other listed table fields become SET
                        // values; anything else in pValues is dropped.
                        if (TableDefinitions.TransportProvidersXScmDevicesTd.PKFields.Contains(vField))
                        {
                            vUpdateCommand.Conditions.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                        }
                        else if (TableDefinitions.TransportProvidersXScmDevicesTd.TableFields.Contains(vField))
                            vUpdateCommand.Fields.Add(vField.Name, pValues[vField], (ItemType)vField.DBType);
                    }

                    vOperationResult.Trace("TransportProvidersXScmDevicesDo: Executando o Update");
                    vUpdateCommand.Execute(pTransaction);
                }
                catch (System.Exception exception)
                {
                    // As in Insert, failures are captured on the result rather than thrown.
                    vOperationResult.OperationException = new SerializableException(exception);
                }
            }

            return vOperationResult;
        }

        #endregion

        #region Delete

        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pTransportProvidersXScmDevicesValues)
        {
            OperationResult vOperationResult = new OperationResult(TableDefinitions.TransportProvidersXScmDevicesTd.TableName, "Pos_DeviceXDeviceConditions");

            // Unlike Insert and Update, Delete runs no IsValid check before executing.
            try
            {
                // The statement's own condition is always true, so which rows are removed rests
                // entirely on what AddParameter does with pTransportProvidersXScmDevicesValues.
                var querySql = new SqlQuery(pTransaction, "DELETE FROM TRANSPORTPROVIDERSXSCM_DEVICES TPSD WHERE 1 = 1");

                querySql.AddParameter(pTransportProvidersXScmDevicesValues);

                vOperationResult.Trace("TransportProvidersXScmDevicesDo: Executando o Delete");
                querySql.ExecuteNonQuery();

            }
            catch (System.Exception exception)
            {
                vOperationResult.OperationException = new SerializableException(exception);
            }

            return vOperationResult;
        }

        #endregion

        #endregion
    }
}
