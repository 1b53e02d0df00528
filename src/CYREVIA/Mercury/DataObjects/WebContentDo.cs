/*
 * Writes rows of the web content table through generic InsertCommand and UpdateCommand objects
 * instead of stored procedures. Both methods copy only keys that the table definition lists, so
 * other entries in pValues are dropped. Both run on the caller's transaction and wrap exceptions
 * into the returned OperationResult.
 */
using System;
using System.Data.OracleClient;
using CYREVIA.Framework.DataBase;
using t = CYREVIA.Mercury.DataObjects.TableDefinitions.WebContentTd;
using our = CYREVIA.Mercury.DataObjects.TableDefinitions.WebContentTd;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Objeto de Dados da tabela WADM_WEB_CONTENT
    /// </summary>
    public static class WebContentDo
    {
        /// <summary>
        /// Inserts the recognised fields, and on success returns the WC_ID that was read from
        /// pValues.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult vResult = new OperationResult(TableDefinitions.WebContentTd.TableName, "WebContent");

            if (vResult.IsValid)
            {
                try
                {
                    var vCommand = new InsertCommand(TableDefinitions.WebContentTd.TableName);

                    foreach (var item in pValues.Keys)
                    {
                        if (TableDefinitions.WebContentTd.TableFields.Contains(item))
                        {
                            // WC_TEXT is added with an explicit String item type, while other
                            // columns use whatever default Fields.Add applies.
                            if (item.Name == t._WC_TEXT.Name)
                                vCommand.Fields.Add(item.Name,
                                                    pValues[item],
                                                    ItemType.String
                                                   );
                            else
                                vCommand.Fields.Add(item.Name,
                                                    pValues[item]);
                        }
                    }

                    vResult.Trace("WebContentDo: Executando o Insert");

                    vCommand.Execute(pTransaction);
                    // The id is read from the input values, not from the database, so it must be
                    // present in pValues for the insert to report it.
                    vResult.ReturnObject = pValues[our._WC_ID].DBToDecimal();
                }
                catch (Exception ex)
                {
                    vResult.OperationException = new SerializableException(ex);
                }
            }

            return vResult;
        }

        /// <summary>
        /// Updates one row: primary-key values go into the conditions and the other known columns
        /// become the fields to set.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            var vResult = new OperationResult(t.TableName, "WebContent");

            if (vResult.IsValid)
            {
                try
                {
                    var vCommand = new UpdateCommand(t.TableName);

                    // The WHERE text names WC_ID, and the key values themselves are added to
                    // Conditions in the loop below.
                    vCommand.Condition = $" WHERE {t._WC_ID.Name} = <<{t._WC_ID.Name} ";
                    foreach (var item in pValues.Keys)
                    {
                        // Keys listed in neither PKFields nor TableFields are ignored, and each
                        // value's item type is cast from the field's DBType.
                        if (t.PKFields.Contains(item))
                        {
                            vCommand.Conditions.Add(item.Name, pValues[item], (ItemType) item.DBType);
                        }
                        else if (t.TableFields.Contains(item))
                        {
                            vCommand.Fields.Add(item.Name,
                                                pValues[item],
                                                (ItemType) item.DBType);
                        }
                    }

                    vResult.Trace("WebContentDo: Executando o Update");

                    vCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    vResult.OperationException = new SerializableException(ex);
                }
            }

            return vResult;
        }
    }
}
