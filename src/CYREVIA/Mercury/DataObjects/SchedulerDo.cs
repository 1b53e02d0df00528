/*
 * Static insert and update helpers for the scheduler table. Insert takes a new id from a database
 * sequence and adds it to the caller's value collection. It then writes the row and, on success,
 * returns the id in ReturnObject. The command text is a format string that receives a schedule
 * name built from a prefix and that id. Update matches rows on SCH_ID, and both methods store
 * exceptions on the result rather than throwing.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public static class SchedulerDo
    {
        #region Methods
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo, string pPrefixScheduleName)
        {
            OperationResult lResult = new OperationResult(SchedulerTd.TableName, "SchedulerDo");

            if (lResult.IsValid)
            {
                try
                {
                    // Only an exactly empty prefix is defaulted; a null prefix is left as is and
                    // then adds nothing when concatenated with the id.
                    if (pPrefixScheduleName == string.Empty)
                        pPrefixScheduleName = "EODSCH_";

                    InsertCommand lCommand = new InsertCommand(SchedulerTd.TableName);

                    lResult.Trace("SchedulerDo: Pegando Sequence");

                    // The id comes from the sequence through pConnInfo, before the insert runs in
                    // pTransaction.
                    decimal lCpeId = DataBaseSequence.GetNextValue(pConnInfo, SchedulerTd.SequenceName);

                    lResult.Trace("SchedulerDo: Adicionando campos ao objeto de insert");

                    // This mutates the caller's collection, so the new SCH_ID is still in pValues
                    // after the call.
                    pValues.Add(SchedulerTd._SCH_ID, lCpeId);

                    foreach (DataField lField in pValues.Keys)
                    {
                        if (SchedulerTd.TableFields.Contains(lField))
                        {
                            // The command is used as a format string with {0} set to prefix+id,
                            // and then ".bat prefix+id" is cut back to ".bat id". For example,
                            // "run.bat {0}" with prefix EODSCH_ and id 42 formats to "run.bat
                            // EODSCH_42" and ends as "run.bat 42". Any other stray brace throws
                            // FormatException, which the catch records.
                            if (lField == SchedulerTd._SCH_COMMAND)
                                lCommand.Fields.Add(lField.Name, string.Format(pValues[lField].ToString(), pPrefixScheduleName + lCpeId.ToString()).Replace(".bat " + pPrefixScheduleName + lCpeId.ToString(), ".bat " + lCpeId.ToString()));
                            else
                                lCommand.Fields.Add(lField.Name, pValues[lField]);
                        }
                    }

                    lResult.Trace("SchedulerDo: Executando o Insert");

                    lCommand.Execute(pTransaction);

                    // The new id is returned only when Execute succeeds, so the caller can refer
                    // to the schedule afterwards.
                    lResult.ReturnObject = lCpeId;
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
                }
            }
            return lResult;

        }

        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            OperationResult lResult = new OperationResult(SchedulerTd.TableName, "SchedulerDo");

            if (lResult.IsValid)
            {
                try
                {
                    UpdateCommand lCommand = new UpdateCommand(SchedulerTd.TableName);

                    // The WHERE text binds SCH_ID by name through the "<<" placeholder; the
                    // matching value must come in pValues and is added to Conditions by the loop.
                    lCommand.Condition = string.Format(" WHERE {0} = <<{0} ", SchedulerTd._SCH_ID.Name);

                    foreach (DataField lField in pValues.Keys)
                    {
                        // Key fields go to Conditions and other table columns to SET fields;
                        // entries in neither list are dropped.
                        if (SchedulerTd.PKFields.Contains(lField))
                        {
                            lCommand.Conditions.Add(lField.Name, pValues[lField], (ItemType)((int)lField.DBType));
                        }
                        else if (SchedulerTd.TableFields.Contains(lField))
                        {
                            lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)((int)lField.DBType));
                        }
                    }

                    lResult.Trace("SchedulerDo: Executando o Update");

                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
                }
            }
            return lResult;
        }

        #endregion

        }
}
