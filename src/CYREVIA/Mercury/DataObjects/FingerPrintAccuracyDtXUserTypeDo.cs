/*
 * Writes rows of the FingerPrintAccuracyDtXUserType table with three static methods. Each method
 * builds one framework command, runs it inside the caller's transaction and reports back through
 * an OperationResult. Each method first checks the new result's IsValid and does nothing else when
 * it is false. Exceptions are caught and stored in OperationException instead of being thrown, so
 * callers must inspect the result. Insert alone returns data: the new FPADUT_ID in ReturnObject.
 */
namespace CYREVIA.Mercury.DataObjects {
    public class FingerPrintAccuracyDtXUserTypeDo {
        public static OperationResult Update(CYREVIA.Framework.DataBase.Transaction pTransaction, DataFieldCollection pValues) {
            OperationResult loReturn = new OperationResult(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd.TableName, "FingerPrintAccuracyDtXUserType");
            if (loReturn.IsValid) {
                try {
                    CYREVIA.Framework.DataBase.UpdateCommand cmd = new Framework.DataBase.UpdateCommand(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd.TableName);
                    // The WHERE text names a <<FPADUT_ID placeholder whose value comes from the
                    // matching Conditions entry added in the loop below, so pValues must carry
                    // that key field for the update to target a row.
                    cmd.Condition = string.Format(" WHERE {0} = <<{0} ", TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_ID.Name);
                    // Fields split three ways: primary key fields become condition values, other
                    // listed table columns become SET values, and anything the table definition
                    // does not list is skipped. DBType reaches ItemType through an int cast, so
                    // the mapping is by numeric value.
                    foreach (DataField df in pValues.Keys)
                    if (TableDefinitions.FingerPrintAccuracyDtXUserTypeTd.PKFields.Contains(df)) {
                        cmd.Conditions.Add(df.Name, pValues[df],(Framework.DataBase.ItemType)(int)df.DBType);
                    } else if (TableDefinitions.FingerPrintAccuracyDtXUserTypeTd.TableFields.Contains(df)) {
                        cmd.Fields.Add(df.Name, pValues[df], (Framework.DataBase.ItemType)(int)df.DBType);
                    }

                    loReturn.Trace("Executando o Update");
                    cmd.Execute(pTransaction);
                } catch (System.Exception ex) {
                    loReturn.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
                }
            }
            return loReturn;
        }
        public static OperationResult Inactive(CYREVIA.Framework.DataBase.Transaction pTransaction, decimal pFPAD_ID, decimal pUT_ID) {
            OperationResult loReturn = new OperationResult(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd.TableName, "FingerPrintAccuracyDtXUserType");
            if (loReturn.IsValid) {
                try {
                    CYREVIA.Framework.DataBase.UpdateCommand cmd = new Framework.DataBase.UpdateCommand(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd.TableName);
                    // A positive pUT_ID narrows the change to one FPAD_ID and user type pair. Zero
                    // or a negative value affects every row of that FPAD_ID, so pFPAD_ID 5 with
                    // pUT_ID 0 inactivates all user types linked to 5.
                    if (pUT_ID > 0) {
                        cmd.Condition = string.Format(" WHERE {0} = <<{0} AND {1} = <<{1} ", TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPAD_ID.Name, TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._UT_ID.Name);
                        cmd.Conditions.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPAD_ID.Name, pFPAD_ID, (Framework.DataBase.ItemType)(int)TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPAD_ID.DBType);
                        cmd.Conditions.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._UT_ID.Name, pUT_ID, (Framework.DataBase.ItemType)(int)TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._UT_ID.DBType);
                    } else {
                        cmd.Condition = string.Format(" WHERE {0} = <<{0} ", TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPAD_ID.Name);
                        cmd.Conditions.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPAD_ID.Name, pFPAD_ID, (Framework.DataBase.ItemType)(int)TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPAD_ID.DBType);
                    }
                    // Only the status column is written and no row is deleted, so inactivated
                    // links stay in the table with status I.
                    cmd.Fields.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_STATUS.Name, "I", (Framework.DataBase.ItemType)(int)TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_STATUS.DBType);
                    loReturn.Trace("Executando o Update");
                    cmd.Execute(pTransaction);
                } catch (System.Exception ex) {
                    loReturn.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
                }
            }
            return loReturn;
        }
        /// <summary>
        /// The id is fetched with pConnInfo and not with pTransaction, while the row itself is
        /// written inside pTransaction.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, CYREVIA.Framework.DataBase.Transaction pTransaction, ConnectionInfo pConnInfo) {
            OperationResult loReturn = new OperationResult(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd.TableName, "FingerPrintAccuracyDtXUserType");
            if (loReturn.IsValid) {
                try {
                    CYREVIA.Framework.DataBase.InsertCommand cmd = new Framework.DataBase.InsertCommand(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd.TableName);
                    loReturn.Trace("FingerPrintAccuracyDtXUserTypeDo: Pegando Sequence");
                    // The new id comes from the SEQUENCESCONTROL counter FPADUT_ID, which starts
                    // after the highest id and hands out each value once, so two concurrent
                    // inserts get different ids.
                    decimal maxValue = CYREVIA.Mercury.DataObjects.DataBaseSequence.GetNext(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd.TableName, TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_ID.Name, pConnInfo, null, TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_ID.Name);

                    loReturn.Trace("FingerPrintAccuracyDtXUserTypeDo: Adicionando campos ao objeto de insert");
                    // The new id is added to the caller's own pValues, so the collection still
                    // carries FPADUT_ID after the call.
                    pValues.Add(TableDefinitions.FingerPrintAccuracyDtXUserTypeTd._FPADUT_ID, maxValue);
                    foreach (DataField df in pValues.Keys)
                    if (TableDefinitions.FingerPrintAccuracyDtXUserTypeTd.TableFields.Contains(df)) {
                        // Unlike Update, values are added here without an explicit ItemType.
                        cmd.Fields.Add(df.Name, pValues[df]);
                    }
                    loReturn.Trace("FingerPrintAccuracyDtXUserTypeDo: Executando o Insert");
                    cmd.Execute(pTransaction);

                    // ReturnObject is set only after Execute returns, so a failed insert leaves it
                    // unset and fills OperationException.
                    loReturn.ReturnObject = maxValue;
                } catch (System.Exception ex) {
                    loReturn.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
                }
            }
            return loReturn;
        }
    }
}
