/*
 * Updates, deactivates and inserts rows of the table named by
 * FingerPrintAccDtXConditionTd.TableName inside a transaction the caller supplies; no method here
 * opens, commits or rolls one back. Update and Inactive build an UpdateCommand keyed on
 * FPAFPAC_ID, or on FPAD_ID with an optional FPAC_ID. Insert draws a new FPAFPAC_ID through
 * DataBaseSequence.GetNext and returns it. Each method stores a caught exception in its
 * OperationResult rather than rethrowing, so callers must inspect the result before committing.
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
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
namespace CYREVIA.Mercury.DataObjects
{
    public class FingerPrintAccDtXConditionDo
    {

        /// <summary>
        /// The condition is fixed to FPAFPAC_ID = &lt;&lt;FPAFPAC_ID. Pairs whose column is in
        /// PKFields become condition values, and other table columns are written. Columns found in
        /// neither list are ignored without error.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
            //Iniciando o objeto de retorno
            OperationResult vResult = new OperationResult(FingerPrintAccDtXConditionTd.TableName, "FingerPrintAccDtXCondition");
            UpdateCommand vUpdateCommand;

            if (vResult.IsValid)
            {
                try
                {
                    vUpdateCommand = new UpdateCommand(FingerPrintAccDtXConditionTd.TableName);
                    vUpdateCommand.Condition = String.Format(" WHERE {0} = <<{0} ",
                        FingerPrintAccDtXConditionTd._FPAFPAC_ID.Name);

                    foreach (DataField column in pValues.Keys)
                    {
                        if (FingerPrintAccDtXConditionTd.PKFields.Contains(column))
                        {
                            vUpdateCommand.Conditions.Add(column.Name, pValues[column],
                                (ItemType)(int)column.DBType);
                        }
                        else if (FingerPrintAccDtXConditionTd.TableFields.Contains(column))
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
        /// Sets FPAFPAC_STATUS to "I". A positive pFPAC_ID narrows the match: Inactive(t, 10, 3)
        /// marks only rows with FPAD_ID 10 and FPAC_ID 3. Inactive(t, 10, 0), or a negative second
        /// id, marks every row with FPAD_ID 10.
        /// </summary>
        public static OperationResult Inactive(Transaction pTransaction, decimal pFPAD_ID, decimal pFPAC_ID)
        {
            //Iniciando o objeto de retorno
            OperationResult vResult = new OperationResult(FingerPrintAccDtXConditionTd.TableName, "FingerPrintAccDtXCondition");
            UpdateCommand vUpdateCommand;

            if (vResult.IsValid)
            {
                try
                {
                    vUpdateCommand = new UpdateCommand(FingerPrintAccDtXConditionTd.TableName);
                    if (pFPAC_ID > 0)
                    {
                        vUpdateCommand.Condition = String.Format(" WHERE {0} = <<{0} AND {1} = <<{1} ",
                            FingerPrintAccDtXConditionTd._FPAD_ID.Name, FingerPrintAccDtXConditionTd._FPAC_ID.Name);
                        vUpdateCommand.Conditions.Add(FingerPrintAccDtXConditionTd._FPAD_ID.Name, pFPAD_ID,
                            (ItemType)(int)FingerPrintAccDtXConditionTd._FPAD_ID.DBType);
                        vUpdateCommand.Conditions.Add(FingerPrintAccDtXConditionTd._FPAC_ID.Name, pFPAC_ID,
                            (ItemType)(int)FingerPrintAccDtXConditionTd._FPAC_ID.DBType);
                    }
                    else
                    {
                        vUpdateCommand.Condition = String.Format(" WHERE {0} = <<{0} ",
                            FingerPrintAccDtXConditionTd._FPAD_ID.Name);
                        vUpdateCommand.Conditions.Add(FingerPrintAccDtXConditionTd._FPAD_ID.Name, pFPAD_ID,
                            (ItemType)(int)FingerPrintAccDtXConditionTd._FPAD_ID.DBType);
                    }
                    
                    // The status is the only column changed, in both branches.
                    vUpdateCommand.Fields.Add(FingerPrintAccDtXConditionTd._FPAFPAC_STATUS.Name, "I",
                        (ItemType)(int)FingerPrintAccDtXConditionTd._FPAFPAC_STATUS.DBType);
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
        /// Takes the new FPAFPAC_ID from the SEQUENCESCONTROL counter of that name, through
        /// pConnInfo, and returns it in ReturnObject.
        /// </summary>
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            
            // Nothing is validated before inserting. The id is drawn through pConnInfo, while the
            // insert itself runs on pTransaction.
            InsertCommand vInsertCommand;

            //Iniciando o objeto de retorno
            OperationResult vResult = new OperationResult(FingerPrintAccDtXConditionTd.TableName, "FingerPrintAccDtXCondition");

            if (vResult.IsValid)
            {
                try
                {
                    vInsertCommand = new InsertCommand(FingerPrintAccDtXConditionTd.TableName);


                    

                    vResult.Trace("FingerPrintAccDtXConditionDo: Pegando Sequence");

                    // The counter starts after the highest FPAFPAC_ID and hands out each value
                    // once, so two sessions inserting at once get different ids.
                    decimal vMaxId = DataBaseSequence.GetNext(FingerPrintAccDtXConditionTd.TableName,
                        FingerPrintAccDtXConditionTd._FPAFPAC_ID.Name, pConnInfo, null, FingerPrintAccDtXConditionTd._FPAFPAC_ID.Name);


                    vResult.Trace("FingerPrintAccDtXConditionDo: Adicionando campos ao objeto de insert");
                    // The caller's pValues gains FPAFPAC_ID. The same value is what ReturnObject
                    // carries.
                    pValues.Add(FingerPrintAccDtXConditionTd._FPAFPAC_ID, vMaxId);

                    foreach (DataField column in pValues.Keys)
                    {
                        // Unlike Update, values are added without an ItemType, and columns outside
                        // TableFields are dropped.
                        if (FingerPrintAccDtXConditionTd.TableFields.Contains(column))
                            vInsertCommand.Fields.Add(column.Name, pValues[column]);
                    }

                    vResult.Trace("FingerPrintAccDtXConditionDo: Executando o Insert");
                    vInsertCommand.Execute(pTransaction);

                    // Assigned only after Execute returns, so a failed insert does not assign
                    // ReturnObject even though an id was already drawn.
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
