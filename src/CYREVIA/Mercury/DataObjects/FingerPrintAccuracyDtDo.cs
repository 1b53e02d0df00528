/*
 * Updates and inserts rows of the table named by FingerPrintAccuracyDtTd.TableName within a
 * transaction the caller supplies, never committing or rolling back. Update keys each row on
 * FPAD_ID, and Insert draws a new FPAD_ID through DataBaseSequence.GetNext and hands it back in
 * the result. Both methods store a caught exception in the OperationResult instead of rethrowing.
 */
using System;
using System.Linq;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
namespace CYREVIA.Mercury.DataObjects
{
    public class FingerPrintAccuracyDtDo
    {

        /// <summary>
        /// The caller owns pTransaction and must check the result before committing, since failures
        /// are only recorded.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            //Iniciando o objeto de retorno
            OperationResult vResult = new OperationResult(FingerPrintAccuracyDtTd.TableName, "FingerPrintAccuracyDt");
            UpdateCommand vUpdateCommand;

            if (vResult.IsValid)
            {
                try
                {
                    vUpdateCommand = new UpdateCommand(FingerPrintAccuracyDtTd.TableName);
                    // FPAD_ID from pValues supplies the <<FPAD_ID value. For example, FPAD_ID 4
                    // plus one other table column updates that column on row 4. Columns outside
                    // PKFields and TableFields are skipped.
                    vUpdateCommand.Condition = String.Format(" WHERE {0} = <<{0} ",
                        FingerPrintAccuracyDtTd._FPAD_ID.Name);

                    foreach (DataField column in pValues.Keys)
                    {
                        if (FingerPrintAccuracyDtTd.PKFields.Contains(column))
                        {
                            vUpdateCommand.Conditions.Add(column.Name, pValues[column],
                                (ItemType)(int)column.DBType);
                        }
                        else if (FingerPrintAccuracyDtTd.TableFields.Contains(column))
                        {
                            vUpdateCommand.Fields.Add(column.Name, pValues[column],
                                (ItemType)(int)column.DBType);
                        }
                    }

                    vResult.Trace("Executando o Update");
                    vUpdateCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    vResult.OperationException = new SerializableException(ex);
                }
            }

            return vResult;
        }

        /// <summary>
        /// The new FPAD_ID comes from the SEQUENCESCONTROL counter of that name, through pConnInfo,
        /// and it is returned in ReturnObject.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {

            // No required-field validation runs, so pValues is inserted as given apart from the
            // added id.
            InsertCommand vInsertCommand;

            //Iniciando o objeto de retorno
            OperationResult vResult = new OperationResult(FingerPrintAccuracyDtTd.TableName, "FingerPrintAccuracyDt");

            if (vResult.IsValid)
            {
                try
                {
                    vInsertCommand = new InsertCommand(FingerPrintAccuracyDtTd.TableName);




                    vResult.Trace("FingerPrintAccuracyDt: Pegando Sequence");

                    // The counter starts after the highest FPAD_ID and hands out each value once,
                    // so concurrent inserts get different ids.
                    decimal vMaxId = DataBaseSequence.GetNext(FingerPrintAccuracyDtTd.TableName,
                        FingerPrintAccuracyDtTd._FPAD_ID.Name, pConnInfo, null, FingerPrintAccuracyDtTd._FPAD_ID.Name);


                    vResult.Trace("FingerPrintAccuracyDt: Adicionando campos ao objeto de insert");
                    // The caller's collection gains FPAD_ID, the same value later placed in
                    // ReturnObject.
                    pValues.Add(FingerPrintAccuracyDtTd._FPAD_ID, vMaxId);

                    foreach (DataField column in pValues.Keys)
                    {
                        // Values go in without an ItemType, and any column missing from
                        // TableFields is left out.
                        if (FingerPrintAccuracyDtTd.TableFields.Contains(column))
                            vInsertCommand.Fields.Add(column.Name, pValues[column]);
                    }

                    vResult.Trace("FingerPrintAccuracyDtTd: Executando o Insert");
                    vInsertCommand.Execute(pTransaction);

                    // Set only when Execute returned normally. After an exception the drawn id is
                    // not reported.
                    vResult.ReturnObject = vMaxId;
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
