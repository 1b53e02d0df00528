using System;
using System.Linq;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Data access for the location-to-product link table; unlike the other classes here it is not
    /// static, but all its members are.
    /// </summary>
    public class PosLocationsXProductsDo
    {

        /// <summary>
        /// Método de exclusão de registros de Pos_LocationsXProducts
        /// </summary>
        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPos_LocationsValues)
        {
            // Monta o resultado com a Classe e Método atuais
            OperationResult lResult = new OperationResult(PosLocationsXPosProductsTd.TableName, "Pos_LocationsXProducts");

            // The DELETE text is fixed to "1 = 1", and AddParameter receives the whole collection
            // as its filters.
            try
            {
                SqlQuery lQuery = new SqlQuery(pTransaction,
                    @"
                                                      DELETE FROM 
                                                          POS_LOCATIONSXPRODUCTS
                                                      WHERE
                                                          1 = 1
					                                  ");
                // The collection becomes the parameter set; any filtering therefore depends on
                // what AddParameter does with it.
                lQuery.AddParameter(pPos_LocationsValues);

                // Executa o Delete
                lResult.Trace("PosLocationsXProductsDo: Executando o Delete");
                lQuery.ExecuteNonQuery();
            }
            catch (Exception lEx)
            {
                // Failures are captured on the result; the caller decides whether to roll back.
                lResult.OperationException = new SerializableException(lEx);
            }

            // Retorna o resultado da Query
            return lResult;
        }

        /// <summary>
        /// Insert Opertation em PosLocationsXProducts
        /// </summary>
        /// <param name="pTransaction">Transaction is not null;</param>
        /// <param name="pValues">DataFieldCollection struct</param>
        /// <returns>Retorna o result Operação</returns>
        public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
        {
            // Inicializando o InsertCommand
            InsertCommand lCommand;

            // Monta o resultado com a Classe e Método atuais
            OperationResult lResult = new OperationResult(PosLocationsXProductsTd.TableName, PosLocationsXProductsTd.TableName);

            // Validando o preenchimento dos Requireds
            GenericDataObject.ValidateConversion(pValues, lResult);

            // Se naõ existir nenhum erro graças ao  validador
            if (lResult.IsValid)
            {
                // Insert exceptions go onto the result rather than propagating.
                try
                {
                    lCommand = new InsertCommand(PosLocationsXProductsTd.TableName);
                    
                    lResult.Trace("PosLocationsXProductsDo: Adicionando campos ao objeto de insert");
                    // No table field filter is applied, so every key in pValues becomes an insert
                    // column, and a foreign key makes the statement fail.
                    foreach (DataField lField in pValues.Keys)
                    {
                        lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                    }

                    lResult.Trace("PosLocationsXProductsDo: Executando o Insert");
                    // No id is generated or returned; ReturnObject stays unset.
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
        /// Update Operation em PosLocationsXProducts
        /// </summary>
        /// <param name="pTransaction">Transaction is not null;</param>
        /// <param name="pValues">DataFieldCollection struct</param>
        /// <returns>Retorna o result Operação</returns>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            // The WHERE clause is built from whichever key fields are present, in the order of the
            // collection's keys.
            string lsSqlWhere = string.Empty;
            // Inicializando o UpdateCommand
            UpdateCommand lCommand;

            OperationResult lResult = new OperationResult(PosLocationsXProductsTd.TableName, "PosLocationsXProductsDo");

            // Se naõ existir nenhum erro graças ao validador
            if (lResult.IsValid)
            {
                // Errors are caught and put on the result.
                try
                {
                    lCommand = new UpdateCommand(PosLocationsXProductsTd.TableName);

                    lResult.Trace("PosLocationsXProductsDo: Adicionando campos ao objeto de update");
                    foreach (DataField lField in pValues.Keys)
                    {
                        // Key values are converted to decimal, so every key of this table must be
                        // numeric.
                        if (PosLocationsXProductsTd.PKFields.Contains(lField))
                        {
                            // The first key starts the clause and later ones are joined with AND;
                            // with no key present the condition stays empty.
                            if (string.IsNullOrEmpty(lsSqlWhere)) lsSqlWhere = lField.Name + " = >>" + lField.Name;
                            else lsSqlWhere += " AND " + lField.Name + " = >>" + lField.Name;
                            lCommand.Conditions.Add(lField.Name, pValues[lField].DBToDecimal());
                        }
                        else
                        {
                            // Every field that is not a key becomes a SET column, including fields
                            // from other tables.
                            lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)lField.DBType);
                        }
                    }
                    // Montando o Where
                    lCommand.Condition = lsSqlWhere;
                    lResult.Trace("PosLocationsXProductsDo: Executando o Update");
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
    }
}
