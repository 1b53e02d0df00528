/*
 * Writes rows of the line connection table inside a caller's transaction. Insert draws a new id
 * from the table's database sequence, puts it into the caller's value collection and sends only
 * the fields that the table definition lists. Update splits the same kind of collection into key
 * fields for the WHERE parameters and other table fields for the SET list. Exceptions raised while
 * building or running either command are caught and wrapped in the returned OperationResult, so
 * callers must inspect it rather than expect a throw.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class LineConnectionDo
    {
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult operResult = new OperationResult(LineConnectionTd.TableName, "LineConnectionDo");
            if (operResult.IsValid)
            {
                try
                {
                    InsertCommand ins = new InsertCommand(LineConnectionTd.TableName);

                    operResult.Trace("LineConnectionDo: Pegando Sequence");
                    decimal vLCO_ID = DataBaseSequence.GetNext(pConnInfo, LineConnectionTd.SequenceName);

                    operResult.Trace("LineConnectionDo: Adicionando campos ao objeto de insert");
                    // The new id is added to pValues itself, so the caller's collection holds it
                    // after the call; this Insert puts nothing in ReturnObject.
                    pValues.Add(LineConnectionTd._LCO_ID, vLCO_ID);
                    // Keys that the table definition does not list are skipped without error.
                    foreach (DataField dbField in pValues.Keys)
                    {
                        if (LineConnectionTd.TableFields.Contains(dbField))
                            ins.Fields.Add(dbField.Name, pValues[dbField]);
                    }

                    operResult.Trace("LineConnectionDo: Executando o Insert");
                    ins.Execute(pTransaction);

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
            OperationResult operResult = new OperationResult(LineConnectionTd.TableName, "LineConnectionDo");
            if (operResult.IsValid)
            {
                try
                {
                    UpdateCommand upd = new UpdateCommand(LineConnectionTd.TableName);
                    upd.Condition = string.Format(" WHERE {0} = <<{0} ", LineConnectionTd._LCO_ID.Name);

                    foreach (DataField dbField in pValues.Keys)
                    {
                        // Key fields become WHERE parameters and the rest become SET values; the
                        // DBType to ItemType cast goes by numeric value, so both enums must keep
                        // the same numbering.
                        if (LineConnectionTd.PKFields.Contains(dbField))
                        {
                            upd.Conditions.Add(dbField.Name, pValues[dbField],
                                               (ItemType)((int)dbField.DBType));
                        }
                        else if (LineConnectionTd.TableFields.Contains(dbField))
                        {
                            upd.Fields.Add(dbField.Name, pValues[dbField],
                                           (ItemType)((int)dbField.DBType));
                        }
                    }

                    operResult.Trace("LineConnectionDo: Executando o Update");
                    upd.Execute(pTransaction);

                }
                catch (Exception ex)
                {
                    operResult.OperationException = new SerializableException(ex);
                }
            }
            return operResult;
        }
    }
}
