/*
 * Reads and updates the detail lines of an imported external file. List selects the lines that
 * belong to one imported file, chosen by EFI_ID, and returns one page of them.
 * TreatProcessLineError validates its input and then, in one transaction, resets a single line
 * chosen by EFID_ID to status "W" with an empty error text and a new registration date and user.
 * Database failures come back in the returned OperationResult, but TreatProcessLineError throws to
 * the caller when input validation fails.
 */
using System;
using CYREVIA.Framework.DataBase;
using DataBase = CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects.GarvaRo;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.GarvaRo;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class ExternalFileImportDt
    {
        /// <summary>
        /// Method that return the records in ExternalFileImportDt Table of an imported file
        /// </summary>
        /// <param name="pConnInfo">Connection info</param>
        /// <param name="pEFI_ID">Imported file id</param>
        /// <param name="pPage">Page of grid</param>
        /// <param name="pRowCount">Rows of grid</param>
        /// <returns>DataTable with retuned values</returns>
        public static OperationResult List(ConnectionInfo pConnInfo, string pEFI_ID, Int32 pPage, Int32 pRowCount)
        {
            // The database handle is created inside the try, so a connection failure is also
            // returned as an OperationException rather than escaping the method.
            DataBase.DataBase db = null;
            SelectCommand cmd;
            FieldList fieldList = new FieldList();
            string query;
            OperationResult returnOR = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);

                query = ExternalFileImportDtQd.qExternalFileImportDtByEFI_ID;

                // The file id is passed as a named field value in the command's Fields, not
                // written into the query text.
                fieldList.Add(ExternalFileImportDtTd._EFI_ID.Name, pEFI_ID);

                // Lines are returned in EFID_ID order on every page.
                query += " ORDER BY EFID_ID";

                cmd = new SelectCommand(query);
                cmd.Fields.AddRange(fieldList);

                returnOR.ReturnObject = cmd.ReturnData(db, pPage, pRowCount);
            }
            catch (Exception e)
            {
                // On any failure ReturnObject stays unset and the exception is returned in
                // OperationException; nothing is thrown.
                returnOR.OperationException = new SerializableException(e);
            }

            return returnOR;
        }

        /// <summary>
        /// Method that sets an ExternalFileImportDt line back to waiting and clears its error
        /// </summary>
        /// <param name="pConnInfo">Connection info</param>
        /// <param name="pValues">Line values</param>
        /// <returns>Result of the operation</returns>
        public static OperationResult TreatProcessLineError(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            OperationResult returnOR = new OperationResult();
            DateTime regDate = DateTime.Now;
            DataBase.Transaction trans = null;			

            List<DataField> mandatoryUserExportBatch = new List<DataField>() { ExternalFileImportDtTd._EFID_ID };            

            DataFieldCollection auxValues = null;
            DataFieldCollection auxFiltro = null;

            string msg = string.Empty;

            // The conversion and required-field checks run before the try block, so a failure
            // throws a plain Exception to the caller instead of being stored in the result.
            // EFID_ID is the only required field.
            GenericDataObject.ValidateConversion(pValues, returnOR);

            if (!returnOR.IsValid)
            {
                msg = "Erro na conversão do(s) campo(s): " + returnOR.GetFullInvalidField().ToString();
                throw new Exception(msg);
            }

            foreach (DataField df in mandatoryUserExportBatch)
            {
                GenericDataObject.ValidateRequired(df, pValues, returnOR);
            }

            if (!returnOR.IsValid)
            {
                msg = "Campo(s) requerido(s): " + returnOR.GetFullInvalidField().ToString();
                throw new Exception(msg);
            }

            try
            {
                returnOR.Trace("Abrir transação ...");
                trans = new DataBase.Transaction(Instance.CreateDatabase(pConnInfo));

                auxValues = new DataFieldCollection();
                auxFiltro = new DataFieldCollection();

                // Only the row whose EFID_ID equals the input value is updated.
                auxFiltro.Add(ExternalFileImportDtTd._EFID_ID, pValues[ExternalFileImportDtTd._EFID_ID]);

				// The line goes back to status "W", its error text becomes an empty string, and
				// the caller's EFID_REGUSER is recorded as the acting user.
				auxValues.Add(ExternalFileImportDtTd._EFID_STATUS, "W");
                auxValues.Add(ExternalFileImportDtTd._EFID_ERROR, "");				
				auxValues.Add(ExternalFileImportDtTd._EFID_REGDATE, regDate);
				auxValues.Add(ExternalFileImportDtTd._EFID_REGUSER, pValues[ExternalFileImportDtTd._EFID_REGUSER]);
				

				returnOR.ChildOperationResults.Add(ExternalFileImportDtDo.Update(trans, auxValues, auxFiltro));

                // IsValid is read right after the child result is attached. On failure the
                // transaction is rolled back and an error message is stored before the method
                // returns.
                if (returnOR.IsValid == false)
                {
                    msg = "Erro atualizando ExternalFileImportDt.";
                    returnOR.OperationException = new SerializableException(new Exception(msg));
			        trans.Rollback();
                    return returnOR;
                }

                if (returnOR.IsValid)
                    trans.Commit();
                else
                    trans.Rollback();

            }
            catch (Exception e)
            {
                // trans is still null if CreateDatabase or the Transaction constructor threw, so a
                // rollback is attempted only once a transaction exists.
                if (trans != null)
                    trans.Rollback();
                returnOR.OperationException = new SerializableException(e);
            }

            return returnOR;
        }
    }
}
