using System;
using System.Linq;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static data access for the device-to-payment-mode link table, keyed by PD_CODE and PPM_CODE;
    /// there is no sequence, so the caller supplies the keys.
    /// </summary>
    public static class PosDeviceXPaymentModesDo
    {
        /// <summary>
        /// Validate field Conversion for Insert
        /// </summary>
        /// <param name="pValues">DataFieldCollection struct</param>
        /// <param name="pResult">OperationResult struct</param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Checks only that values convert; the two key codes are not checked for presence.
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        /// <summary>
        /// Insert Opertation In PosDeviceXPaymentModes
        /// </summary>
        /// <param name="pValues">DataFieldCollection struct</param>
        /// <param name="pConnInfo">ConnectionInfo struct</param>
        /// <returns>Retorna o result com ID deste Registro</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            // Inicializando o InsertCommand
            InsertCommand lCommand;

            // Monta o resultado com a Classe e Método atuais
            OperationResult lResult = new OperationResult(PosDeviceXPaymentModesTd.TableName, "Pos_DeviceXPaymentModes");

            // Validando o preenchimento dos Requireds
            ValidateInsert(pValues, lResult);

            // Se naõ existir nenhum erro graças ao  validador
            if (lResult.IsValid)
            {
                // Insert errors are stored on the result rather than thrown, so callers must check
                // it.
                try
                {
                    lCommand = new InsertCommand(PosDeviceXPaymentModesTd.TableName);

                    lResult.Trace("PosDeviceXPaymentModesDo: Adicionando campos ao objeto de insert");
                    // Field types are not passed here, unlike Update, so the command decides the
                    // database type of each value.
                    foreach (DataField lField in pValues.Keys)
                    {
                        if (PosDeviceXPaymentModesTd.TableFields.Contains(lField))
                            lCommand.Fields.Add(lField.Name, pValues[lField]);
                    }

                    lResult.Trace("PosDeviceXPaymentModesDo: Executando o Insert");
                    lCommand.Execute(pTransaction);

                    // There is no generated id, so success is reported as true.
                    lResult.ReturnObject = true;
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            // Retorna o resultado da Operação
            return lResult;
        }

        /// <summary>
        /// Update Operation In PosDeviceXPaymentModes
        /// </summary>
        /// <param name="pValues">DataFieldCollection struct</param>
        /// <returns>Retorna o result Operação</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Inicializando o UpdateCommand
            UpdateCommand lCommand;

            // Monta o resultado com a Classe e Método atuais
            OperationResult lResult = new OperationResult(PosDeviceXPaymentModesTd.TableName, "Pos_DeviceXPaymentModes");

            // Se naõ existir nenhum erro graças ao  validador
            if (lResult.IsValid)
            {
                // Failures are caught and stored on the result.
                try
                {
                    // Both key codes must be present in pValues, because the condition refers to
                    // both.
                    lCommand = new UpdateCommand(PosDeviceXPaymentModesTd.TableName);

                    // Montando o Where
                    lCommand.Condition = " WHERE "
                                            + PosDeviceXPaymentModesTd._PD_CODE.Name + " = <<" + PosDeviceXPaymentModesTd._PD_CODE.Name
                                            + " AND " + PosDeviceXPaymentModesTd._PPM_CODE.Name + " = <<" + PosDeviceXPaymentModesTd._PPM_CODE.Name + " ";

                    foreach (DataField lField in pValues.Keys)
                    {
                        // Key fields become conditions; they are never updated.
                        if (PosDeviceXPaymentModesTd.PKFields.Contains(lField))
                        {
                            lCommand.Conditions.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                        }
                        else if (PosDeviceXPaymentModesTd.TableFields.Contains(lField))
                        {
                            lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                        }
                    }

                    lResult.Trace("PosDeviceXPaymentModesDo: Executando o Update");
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new SerializableException(ex);
                }
            }

            // Retorna o resultado da Operação
            return lResult;
        }

        /// <summary>
        /// Metodo para deletar registro
        /// </summary>
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosDeviceXPaymentModesValues)
        {
            // Monta o resultado com a Classe e Método atuais
            OperationResult lResult = new OperationResult(PosDeviceXPaymentModesTd.TableName, "Pos_DeviceXPaymentModes");

            // Deletion uses a stored query; which rows it removes depends on the parameters built
            // from the collection.
            try
            {
                SqlQuery lQuery = new SqlQuery(pTransaction, PosDeviceXPaymentModesQd.qDeleteWithoutFilter);
                // Every entry in the collection is passed on as a parameter.
                lQuery.AddParameter(pPosDeviceXPaymentModesValues);

                // Executa o Delete
                lResult.Trace("PosDeviceXPaymentModesDo: Executando o Delete");
                lQuery.ExecuteNonQuery();
            }
            catch (Exception lEx)
            {
                // Errors are returned on the result, not thrown.
                lResult.OperationException = new SerializableException(lEx);
            }

            // Retorna o resultado da Query
            return lResult;
        }
    }
}
