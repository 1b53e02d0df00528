/*
 * Inserts and updates recharge staff rows. Insert validates the fields and, when no transaction is
 * passed, opens its own on a DataBase built from pConnInfo. It then adds _RISTF_ID to pValues and
 * inserts every key. Update runs inside a caller-supplied transaction and never commits or rolls
 * back. Both methods return failures inside the OperationResult rather than throwing.
 */
namespace CYREVIA.Mercury.DataObjects
{
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.DataObjects.TableDefinitions;
    using System;

    public static class RechargeInfoStaffsDo
    {
        private static void ValidateInsert(DataFieldCollection pValues, OperationResult pResult) {
            GenericDataObject.ValidateConversion (pValues, pResult);
			// Required-field checks run only after conversion succeeds, so a conversion error is
			// reported without the required-field errors.
			if (pResult.IsValid)
			{
				GenericDataObject.ValidateRequired(RechargeInfoStaffsTd._RISTF_NAME , pValues, pResult);
                GenericDataObject.ValidateRequired(RechargeInfoStaffsTd._RISTF_STATUS, pValues, pResult);
                GenericDataObject.ValidateRequired(RechargeInfoStaffsTd._RISTF_REGDATE, pValues, pResult);
                GenericDataObject.ValidateRequired(RechargeInfoStaffsTd._RISTF_REGUSER, pValues, pResult);
            }
        }

        public static OperationResult Insert(DataFieldCollection pValues, Transaction pTransaction, ConnectionInfo pConnInfo)
        {
            bool localTransaction = (pTransaction == null);
            InsertCommand pInsertCommand;

            OperationResult result = new OperationResult(RechargeInfoStaffsTd.TableName, "RechargeInfoStaffsDo");

            ValidateInsert(pValues, result);
            if (result.IsValid)
            {
                try
                {
                    //Criando o DataBase e Transaction...
                    if (localTransaction)
                    {
                        result.Trace("RechargeInfoStaffsDo: Transação local, instanciando banco...");
                        // pConnInfo is used only here; when a caller transaction is passed, it is
                        // ignored.
                        pTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));
                    }

                    pInsertCommand = new InsertCommand(RechargeInfoStaffsTd.TableName);
                    result.Trace("RechargeInfoStaffsDo: Adicionando campos ao objeto de insert");
                    // pValues is changed in place: _RISTF_ID is added with the value 1, and the
                    // loop then copies every key into the insert.
                    pValues.Add(RechargeInfoStaffsTd._RISTF_ID, 1);
                    foreach (DataField fld in pValues.Keys) {
                        pInsertCommand.Fields.Add(fld.Name, pValues[fld], (ItemType)fld.DBType);
                    }

                    result.Trace("RechargeInfoStaffsDo: Executando o Insert");
                    pInsertCommand.Execute(pTransaction);

                }
                catch (Exception x)
                {
                    // An exception is stored on the result, which steers a local transaction into
                    // the rollback branch.
                    result.OperationException = new SerializableException(x);
                }
            }

            // This block sits outside the IsValid check. After a failed validation, a local call
            // still has a null pTransaction, so nothing is committed or rolled back.
            if (localTransaction && pTransaction != null)
            {
                if (result.IsValid)
                {
                    result.Trace("RechargeInfoStaffsDo: Insert finalizado, executando commit");
                    pTransaction.Commit();
                }
                else
                {
                    result.Trace("RechargeInfoStaffsDo: Insert realizado com erros, executando rollback");
                    pTransaction.Rollback();
                }
            }
            return result;
        }

        /// <summary>
        /// There is no local-transaction branch, so the caller supplies pTransaction and decides on
        /// commit or rollback.
        /// </summary>
        public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
        {
			UpdateCommand pUpdateCommand;
			OperationResult result = new OperationResult(RechargeInfoStaffsTd.TableName, "RechargeInfoStaffs");

			if (result.IsValid)
			{
				try
				{
					pUpdateCommand = new UpdateCommand(RechargeInfoStaffsTd.TableName);
					// Besides the _RI_ID marker, the condition appends a literal 'A' comparison on
					// the status field, so only rows meeting it are changed.
					pUpdateCommand.Condition =  string.Format(" WHERE {0} = <<{0} ", RechargeInfoStaffsTd._RI_ID.Name ) 
                                            +   " AND " + RechargeInfoStaffsTd._RISTF_STATUS + " = 'A'";
					foreach (DataField fld in pValues.Keys)
					{
						// Keys found in neither PKFields nor TableFields are skipped without error
						// rather than sent to the database.
						if (RechargeInfoStaffsTd.PKFields.Contains(fld))
						{
							pUpdateCommand.Conditions.Add(fld.Name, pValues[fld], (ItemType)fld.DBType);
						}
						else if (RechargeInfoStaffsTd.TableFields.Contains(fld))
						{
							pUpdateCommand.Fields.Add(fld.Name, pValues[fld], (ItemType)fld.DBType);
						}
					}

					result.Trace("RechargeInfoStaffsDo: Executando o Update");
					pUpdateCommand.Execute(pTransaction);

				}
				catch (Exception x)
				{
					// Failures are returned on the result; the caller's transaction is left
					// untouched.
					result.OperationException = new SerializableException(x);
				}
			}
            return result;        
        }
    }
}
