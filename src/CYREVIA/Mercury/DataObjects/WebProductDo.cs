/*
 * Inserts and updates rows of the table named by WebProductTd, copying from a caller-built
 * DataFieldCollection only the columns the table definition lists. Insert draws the new key from a
 * sequence and returns it; Update splits the collection into key conditions and set columns. Both
 * run inside the caller's transaction and report failures through the returned OperationResult
 * rather than by throwing.
 */
using System;
using System.Linq;
using CYREVIA.Framework;
using DataBase = CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class WebProductDo
    {
        public static OperationResult Insert(DataFieldCollection pValues, DataBase.Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult __OpResult = new OperationResult(WebProductTd.TableName, "WebProduct");
            // If the result is not valid from construction, nothing runs and it is returned as is.
            if (__OpResult.IsValid)
            {
                try
                {
                    var cmd = new DataBase.InsertCommand(WebProductTd.TableName);
                    __OpResult.Trace("WebProductDo: Pegando Sequence");
                    // The key comes from the sequence through pConnInfo, not through pTransaction,
                    // and is written into the caller's pValues before the copy loop so the loop
                    // picks it up.
                    decimal pWPD_ID = DataBaseSequence.GetNext(pConnInfo, WebProductTd.SequenceName);
                    __OpResult.Trace("WebProductDo: Adicionando campos ao objeto de insert");
                    pValues.Add(WebProductTd._WPD_ID, pWPD_ID);
                    // Keys not in TableFields are skipped without error.
                    foreach(DataField f in pValues.Keys){
                        if (WebProductTd.TableFields.Contains(f))
                            cmd.Fields.Add(f.Name, pValues[f]);
                    }
                    __OpResult.Trace("WebProductDo: Executando o Insert");
                    cmd.Execute(pTransaction);
                    __OpResult.ReturnObject = pWPD_ID;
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
            OperationResult __OpResult = new OperationResult(WebProductTd.TableName, "WebProduct");
            if (__OpResult.IsValid)
            {
                try
                {
                    var cmd = new DataBase.UpdateCommand(WebProductTd.TableName);
                    // The <<WPD_ID placeholder is bound from Conditions, so pValues must carry the
                    // primary key; key fields go to the WHERE clause and other table fields to the
                    // SET list.
                    cmd.Condition = string.Format(" WHERE {0} = <<{0} ", WebProductTd._WPD_ID.Name);
                    foreach(DataField f in pValues.Keys){
                        if (WebProductTd.PKFields.Contains(f))
                            cmd.Conditions.Add(f.Name, pValues[f], (DataBase.ItemType)f.DBType);
                        else if (WebProductTd.TableFields.Contains(f))
                            cmd.Fields.Add(f.Name, pValues[f], (DataBase.ItemType)f.DBType);
                    }
                    __OpResult.Trace("WebProductDo: Executando o Update");
                    cmd.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    __OpResult.OperationException = new SerializableException(ex);
                }
            }
            return __OpResult;
        }
    }
}
