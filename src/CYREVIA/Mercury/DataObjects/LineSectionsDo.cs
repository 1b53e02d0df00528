/*
 * Writes line section rows inside a caller's transaction: Insert copies the table's own fields
 * from a field collection into an insert command, and Update splits the same kind of collection
 * into key conditions and updated columns. Both return an OperationResult whose ReturnObject is
 * the section id as a string, taken from the supplied values. Both record any exception on that
 * result instead of throwing it.
 */
using System;
using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class LineSectionsDo
    {
        /// <summary>
        /// No id is generated here, so pValues must already hold _LS_ID; that supplied value is
        /// what ends up in ReturnObject.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            OperationResult result = new OperationResult(LineSectionsTd.TableName, "LineSectionsDo");
            InsertCommand command;

            if (result.IsValid)
            {
                try
                {
                    command = new InsertCommand(LineSectionsTd.TableName);

                    result.Trace("LineSectionsDo: Pegando Sequence");
                    result.Trace("LineSectionsDo: Adicionando campos ao objeto de insert");

                    // Keys not listed in TableFields are skipped, so extra entries in pValues
                    // never reach the insert.
                    foreach (DataField field in pValues.Keys)
                        if (LineSectionsTd.TableFields.Contains(field))
                            command.Fields.Add(field.Name, pValues[field]);

                    result.Trace("LineSectionsDo: Executando o Insert");
                    command.Execute(pTransaction);

                    result.ReturnObject = pValues[LineSectionsTd._LS_ID].ToString();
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
            OperationResult result = new OperationResult(LineSectionsTd.TableName, "LineSectionsDo");
            UpdateCommand command;

            if (result.IsValid)
            {
                try
                {
                    command = new UpdateCommand(LineSectionsTd.TableName);
                    // The row is matched on both _LD_ID and _LS_ID. The <<name placeholders carry
                    // the same names as the entries added to Conditions below, so both key values
                    // must be present in pValues.
                    command.Condition = string.Format(" WHERE {0} = <<{0} AND {1} = <<{1}", LineSectionsTd._LD_ID.Name, LineSectionsTd._LS_ID.Name);

                    // Because of the else-if, a key field goes only into Conditions and never into
                    // Fields, so the keys themselves are not rewritten.
                    foreach (DataField field in pValues.Keys)
                        if (LineSectionsTd.PKFields.Contains(field))
                            command.Conditions.Add(field.Name, pValues[field], (ItemType)field.DBType);
                        else if (LineSectionsTd.TableFields.Contains(field))
                            command.Fields.Add(field.Name, pValues[field], (ItemType)field.DBType);

                    result.Trace("LineSectionsDo: Executando o Update");
                    command.Execute(pTransaction);

                    result.ReturnObject = pValues[LineSectionsTd._LS_ID].ToString();
                }
                catch (Exception e)
                {
                    result.OperationException = new SerializableException(e);
                }
            }

            return result;
        }
    }
}
