/*
 * Static data-access helpers for the Pos_DeviceXReceipt table that insert, update and delete rows
 * inside a transaction the caller supplies. Each method builds an OperationResult, runs a
 * framework command or a SQL query, and returns that result. Database errors are caught and stored
 * in OperationException rather than rethrown, so callers must inspect the result. Insert checks
 * values before writing. Update splits the given values into key conditions and SET columns.
 * Delete removes rows by receipt type code.
 */
using System;
using System.Data.OracleClient;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects
{
    public static class ReceiptDeviceDo
    {
        /// <summary>
        /// Hands the check to GenericDataObject.ValidateConversion, which records problems on
        /// pResult; Insert then reads IsValid to decide whether to write.
        /// </summary>
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }

        #region Methods
        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {

            OperationResult lResult = new OperationResult(PosDeviceXReceiptTd.TableName, "ReceiptDevice");

            ValidateInsert(pValues, lResult);
            // If validation marked the result invalid, nothing reaches the database and the result
            // is returned as is.
            if (lResult.IsValid)
            {
                try
                {
                    InsertCommand lCommand = new InsertCommand(PosDeviceXReceiptTd.TableName);

                    lResult.Trace("ReceiptDeviceDo: Adicionando campos ao objeto de insert");

                    foreach (DataField lField in pValues.Keys)
                    {
                        // Keys that are not columns of this table are skipped, so a collection
                        // holding values for other tables can be passed whole.
                        if (PosDeviceXReceiptTd.TableFields.Contains(lField))
                            lCommand.Fields.Add(lField.Name, pValues[lField]);
                    }

                    lResult.Trace("ReceiptDeviceDo: Executando o Insert");

                    // Runs within the caller's transaction; committing or rolling back stays with
                    // the caller.
                    lCommand.Execute(pTransaction);

                    // Set only after Execute returns; on an exception the catch records it and
                    // ReturnObject is left unset.
                    lResult.ReturnObject = true;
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
            string lWhere = string.Empty;

            OperationResult lResult = new OperationResult(PosDeviceXReceiptTd.TableName, "Pos_ReceiptTypes");

            if (lResult.IsValid)
            {
                try
                {
                    UpdateCommand lCommand = new UpdateCommand(PosDeviceXReceiptTd.TableName);

                    foreach (DataField lField in pValues.Keys)
                    {
                        // Primary-key entries become WHERE conditions; every other entry becomes a
                        // SET column.
                        if (PosDeviceXReceiptTd.PKFields.Contains(lField))
                        {
                            if (string.IsNullOrEmpty(lWhere))
                                lWhere = lField.Name + " = >>" + lField.Name;
                            else
                                lWhere += " AND " + lField.Name + " = >>" + lField.Name;

                            // The key value is converted to decimal, so it must be numeric; a
                            // failed conversion throws and lands in the catch below.
                            lCommand.Conditions.Add(lField.Name, pValues[lField].DBToDecimal());
                        }
                        else
                        {
                            // Unlike Insert, nothing filters against TableFields here, so every
                            // non-key entry must be a real column; the ItemType cast assumes its
                            // numeric values line up with DBType's.
                            lCommand.Fields.Add(lField.Name, pValues[lField], (ItemType)((int)lField.DBType));
                        }
                    }

                    lResult.Trace("ReceiptDeviceDo: Executando o Update");
                    lCommand.Execute(pTransaction);
                }
                catch (Exception ex)
                {
                    lResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
                }
            }

            return lResult;
        }


        public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pReceiptDeviceValues)
        {

            OperationResult lResult = new OperationResult(PosDeviceXReceiptTd.TableName, "Pos_ReceiptTypes");

            try
            {
              
                // Deletes every row whose PRT_CODE matches, across all devices; the ">>" name in
                // the text is the placeholder that AddParameter below binds by the same name.
                SqlQuery lCmd = new SqlQuery(pTransaction,

                                             @"
                                                      DELETE FROM 
                                                          Pos_DeviceXReceipt
                                                      WHERE
                                                          " + PosDeviceXReceiptTd._PRT_CODE.Name + @" = >>" + PosDeviceXReceiptTd._PRT_CODE.Name + @"
					                                  ");

              
                // The code is bound as a string, whatever its stored type.
                lCmd.AddParameter(PosDeviceXReceiptTd._PRT_CODE.Name, pReceiptDeviceValues[PosDeviceXReceiptTd._PRT_CODE].DBToString());
                

                lResult.Trace("ReceiptDeviceDo: Executando o Delete");

                lCmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                lResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
            }

            return lResult;
        }

        #endregion

    }
}
