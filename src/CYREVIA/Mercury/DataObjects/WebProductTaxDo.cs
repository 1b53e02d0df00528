/*
 * Inserts and updates rows of the tax table described by WebProductTaxTd within the caller's
 * transaction, using the same field filtering as the other web product data objects. The key
 * _WPDT_ID is supplied by the caller; Insert returns it and Update uses it alone as the WHERE
 * condition.
 */
using System;
using System.Linq;
using CYREVIA.Framework;
using DataBase = CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class WebProductTaxDo
    {
        #region WebProductTaxDo

        public static OperationResult Insert(DataFieldCollection pValues, DataBase.Transaction pTransaction)
        {
            OperationResult __OpResult = new OperationResult(WebProductTaxTd.TableName, "WebProductTax");
            if (__OpResult.IsValid)
            {
                try
                {
                    var cmd = new DataBase.InsertCommand(WebProductTaxTd.TableName);
                    foreach(DataField f in pValues.Keys){
                        // Entries of pValues outside TableFields are left out of the INSERT.
                        if (WebProductTaxTd.TableFields.Contains(f))
                            cmd.Fields.Add(f.Name, pValues[f]);
                    }
                    __OpResult.Trace("WebProductTaxDo: Executando o Insert");
                    cmd.Execute(pTransaction);
                    // ReturnObject echoes the caller's _WPDT_ID converted with DBToDecimal; no
                    // sequence is read here.
                    __OpResult.ReturnObject = pValues[WebProductTaxTd._WPDT_ID].DBToDecimal();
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
            OperationResult __OpResult = new OperationResult(WebProductTaxTd.TableName, "WebProductTax");
            if (__OpResult.IsValid)
            {
                try
                {
                    var cmd = new DataBase.UpdateCommand(WebProductTaxTd.TableName);
                    cmd.Condition = string.Format(" WHERE {0} = <<{0}", WebProductTaxTd._WPDT_ID.Name);
                    foreach(DataField f in pValues.Keys){
                        // Fields in PKFields become WHERE bindings and never reach the SET list,
                        // so this method cannot change a row's key.
                        if (WebProductTaxTd.PKFields.Contains(f))
                            cmd.Conditions.Add(f.Name, pValues[f], (DataBase.ItemType)f.DBType);
                        else if (WebProductTaxTd.TableFields.Contains(f))
                            cmd.Fields.Add(f.Name, pValues[f], (DataBase.ItemType)f.DBType);
                    }
                    __OpResult.Trace("WebProductTaxDo: Executando o Update");
                    cmd.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    // A failure in building or executing the command is kept in OperationException
                    // and the method still returns normally.
                    __OpResult.OperationException = new SerializableException(ex);
                }
            }
            return __OpResult;
        }
        #endregion
    }
}
