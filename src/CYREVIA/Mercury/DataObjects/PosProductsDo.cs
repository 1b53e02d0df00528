using System;
using System.Linq;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Static data access for the product list; new product codes come from a database sequence.
    /// </summary>
    public static class PosProductsDo
    {
        /// <summary>
        /// Validate field Conversion for Insert
        /// </summary>
        /// <param name="pValues">DataFieldCollection struct</param>
        /// <param name="pResult">OperationResult struct</param>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            // Only type conversion is checked; PP_CODE is assigned by Insert.
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        /// <summary>
        /// Insert Opertation In PosProducts
        /// </summary>
        /// <param name="pValues">DataFieldCollection struct</param>
        /// <param name="pConnInfo">ConnectionInfo struct</param>
        /// <returns>Retorna o result com ID deste Registro</returns>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            // Inicializando o InsertCommand
            InsertCommand lCommand;

            // Monta o resultado com a Classe e Método atuais
            OperationResult lResult = new OperationResult(PosProductsTd.TableName, "Pos_Products");

            // Validando o preenchimento dos Requireds
            ValidateInsert(pValues, lResult);

            // Se naõ existir nenhum erro graças ao  validador
            if (lResult.IsValid)
            {
                // Errors from the sequence or the insert are stored on the result.
                try
                {
                    lCommand = new InsertCommand(PosProductsTd.TableName);

                    lResult.Trace("PosProductsDo: Pegando Sequence");
                    // The sequence is read through pConnInfo, outside pTransaction, so a rollback
                    // still uses up the code.
                    decimal lfrd_id = DataBaseSequence.GetNext(pConnInfo, PosProductsTd.SequenceName);

                    lResult.Trace("PosProductsDo: Adicionando campos ao objeto de insert");
                    // The generated code is added to the caller's collection; a collection that
                    // already holds PP_CODE makes this Add behave according to
                    // DataFieldCollection.
                    pValues.Add(PosProductsTd._PP_CODE, lfrd_id);
                    foreach (DataField lField in pValues.Keys)
                    {
                        if (PosProductsTd.TableFields.Contains(lField))
                            lCommand.Fields.Add(lField.Name, pValues[lField]);
                    }

                    lResult.Trace("PosProductsDo: Executando o Insert");
                    lCommand.Execute(pTransaction);

                    // The new product code is returned to the caller.
                    lResult.ReturnObject = lfrd_id;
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
        /// Update Operation In PosProducts
        /// </summary>
        /// <param name="pValues">DataFieldCollection struct</param>
        /// <returns>Retorna o result Operação</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Inicializando o UpdateCommand
            UpdateCommand lCommand;

            // Monta o resultado com a Classe e Método atuais
            OperationResult lResult = new OperationResult(ScmDeviceTypesTd.TableName, "Pos_Products");

            // Se naõ existir nenhum erro graças ao  validador
            if (lResult.IsValid)
            {
                // Update failures are captured on the result.
                try
                {
                    // The row is matched by PP_CODE, which must be present in pValues.
                    lCommand = new UpdateCommand(PosProductsTd.TableName);

                    // Montando o Where
                    lCommand.Condition = " WHERE " + PosProductsTd._PP_CODE.Name + " = <<" + PosProductsTd._PP_CODE.Name + " ";

                    foreach (DataField lField in pValues.Keys)
                    {
                        // Key fields are conditions only and are never updated.
                        if (PosProductsTd.PKFields.Contains(lField))
                        {
                            lCommand.Conditions.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                        }
                        else if (PosProductsTd.TableFields.Contains(lField))
                        {
                            lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                        }
                    }

                    lResult.Trace("PosProductsDo: Executando o Update");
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
        /// Método de exclusão de registros de POS_PRODUCTS
        /// </summary>
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPosProductsValues)
        {
            // Monta o resultado com a Classe e Método atuais
            OperationResult lResult = new OperationResult(ScmDeviceTypesTd.TableName, PosProductsTd.TableName);

            // Exactly one product is deleted, matched by PP_CODE.
            try
            {
                SqlQuery lQuery = new SqlQuery(pTransaction,
                    @"
                                                      DELETE FROM 
                                                          " + PosProductsTd.TableName + @" WHERE 1 = 1"
                    + " AND " + PosProductsTd._PP_CODE.Name + " = >>" + PosProductsTd._PP_CODE.Name);
                // PP_CODE must be in the collection; it is passed as a string parameter.
                lQuery.AddParameter(PosProductsTd._PP_CODE.Name,(pPosProductsValues[PosProductsTd._PP_CODE]).DBToString());

                // Executa o Delete
                lResult.Trace("PosProductsDo: Executando o Delete");
                lQuery.ExecuteNonQuery();
            }
            catch (Exception lEx)
            {
                // Errors come back on the result; no row count is checked.
                lResult.OperationException = new SerializableException(lEx);
            }

            // Retorna o resultado da Query
            return lResult;
        }


    }
}
