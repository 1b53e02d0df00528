/*
 * Writes and queries the FingerPrintAccuracyMt table with static methods that return an
 * OperationResult instead of throwing. Update and Insert check IsValid, build one command from the
 * listed table fields, run it in the caller's transaction and keep any exception in
 * OperationException. VerifyExistPermission runs a scalar count query on a database built from
 * connection info.
 */
namespace CYREVIA.Mercury.DataObjects {
    public class FingerPrintAccuracyMtDo {
        public static OperationResult Update(CYREVIA.Framework.DataBase.Transaction pTransaction, DataFieldCollection pValues) {
            OperationResult loReturn = new OperationResult(TableDefinitions.FingerPrintAccuracyMtTd.TableName, "FingerPrintAccuracyMt");
            if (loReturn.IsValid) {
                try {
                    CYREVIA.Framework.DataBase.UpdateCommand cmd = new Framework.DataBase.UpdateCommand(TableDefinitions.FingerPrintAccuracyMtTd.TableName);
                    // Only FPAM_ID is named in the WHERE text, so its value must be among the
                    // pValues keys found in PKFields. Other listed columns become SET values, and
                    // unlisted fields are ignored.
                    cmd.Condition = string.Format(" WHERE {0} = <<{0} ", TableDefinitions.FingerPrintAccuracyMtTd._FPAM_ID.Name);
                    foreach (DataField df in pValues.Keys)
                    if (TableDefinitions.FingerPrintAccuracyMtTd.PKFields.Contains(df)) {
                        cmd.Conditions.Add(df.Name, pValues[df],(Framework.DataBase.ItemType)(int)df.DBType);
                    } else if (TableDefinitions.FingerPrintAccuracyMtTd.TableFields.Contains(df)) {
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
        public static OperationResult Insert(DataFieldCollection pValues, CYREVIA.Framework.DataBase.Transaction pTransaction, ConnectionInfo pConnInfo) {
            OperationResult loReturn = new OperationResult(TableDefinitions.FingerPrintAccuracyMtTd.TableName, "FingerPrintAccuracyMt");
            if (loReturn.IsValid) {
                try {
                    CYREVIA.Framework.DataBase.InsertCommand cmd = new Framework.DataBase.InsertCommand(TableDefinitions.FingerPrintAccuracyMtTd.TableName);
                    loReturn.Trace("FingerPrintAccuracyMtTd: Pegando Sequence");
                    // The new id is the highest FPAM_ID read inside pTransaction plus one. For
                    // example, a table whose largest id is 41 gets row 42.
                    decimal maxValue = CYREVIA.Mercury.DataObjects.DataBaseSequence.GetMaxValueField(TableDefinitions.FingerPrintAccuracyMtTd.TableName, TableDefinitions.FingerPrintAccuracyMtTd._FPAM_ID.Name, pTransaction);
                    maxValue++;

                    loReturn.Trace("FingerPrintAccuracyMtTd: Adicionando campos ao objeto de insert");
                    // The id is added to the caller's own pValues before its table fields are
                    // copied into the insert.
                    pValues.Add(TableDefinitions.FingerPrintAccuracyMtTd._FPAM_ID, maxValue);
                    foreach (DataField df in pValues.Keys)
                    if (TableDefinitions.FingerPrintAccuracyMtTd.TableFields.Contains(df)) {
                        cmd.Fields.Add(df.Name, pValues[df]);
                    }
                    loReturn.Trace("FingerPrintAccuracyMtTd: Executando o Insert");
                    cmd.Execute(pTransaction);

                    loReturn.ReturnObject = maxValue;
                } catch (System.Exception ex) {
                    loReturn.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
                }
            }
            return loReturn;
        }
        /// <summary>
        /// Unlike the other methods, this one skips the IsValid check and takes no transaction.
        /// </summary>
        public static OperationResult VerifyExistPermission(decimal pFPAM_ID, ConnectionInfo pConnInfo) {
            OperationResult loReturn = new OperationResult();
            decimal user = 899;
            try {
                decimal qtd = 0;
                CYREVIA.Framework.DataBase.SelectCommand cmd = new Framework.DataBase.SelectCommand(CYREVIA.Mercury.DataObjects.QueryDictionaries.Base.FingerPrintAccuracyMtQd.qVerifyExistPermission);
                // SO_OBJECTID always gets the fixed value held in user, and SRD_ITEM gets the id
                // being checked.
                cmd.Fields.Add("SO_OBJECTID", user);
                cmd.Fields.Add("SRD_ITEM", pFPAM_ID);
                // A positive count is returned as ReturnObject, while zero or less becomes -1, so
                // callers test for -1 rather than zero.
                qtd = global::CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(cmd.ReturnScalar(Instance.CreateDatabase(pConnInfo)));
                if (qtd > 0) loReturn.ReturnObject = qtd;
                else
                loReturn.ReturnObject = -1;

            } catch (System.Exception ex) {
                loReturn.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
            }
            return loReturn;
        }
    }
}
