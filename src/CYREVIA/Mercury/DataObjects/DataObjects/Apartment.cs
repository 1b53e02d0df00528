/*
 * Apartment data access: Save validates a field collection, then writes it through ApartmentDo
 * inside a transaction it opens, commits or rolls back, and returns the stored id. List and GetRow
 * pass reads to ApartmentDo. Every method returns an OperationResult. Exceptions are caught and
 * stored on that result as a SerializableException instead of being thrown, so callers check the
 * result, not a try block. Whether a Save is an insert or an update depends only on whether the
 * collection has an AP_ID key.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;



namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    [Serializable()]
    public static class Apartment
    {
        /// <summary>
        /// Validação
        /// </summary>
        /// <param name="pValues">Valores</param>
        /// <param name="pResult">Result</param>
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
            try
            {
                // Conversion is checked first; the required-field checks run only if every value
                // converted, so a bad value never also produces "required" errors.
                GenericDataObject.ValidateConversion(pValues, pResult);
                // Se está tudo convertido, então validar
                if (pResult.IsValid)
                {
                    //Se é inclusão (if AP_ID is null...)
                    if (!pValues.ContainsKey(ApartmentTd._AP_ID))
                    {
                        // No AP_ID key means a new row, so only then must CND_ID, apartment number
                        // and freight flag be present; an update may leave them out.
                        GenericDataObject.ValidateRequired(ApartmentTd._CND_ID, pValues, pResult);
                        GenericDataObject.ValidateRequired(ApartmentTd._AP_APARTMENTNUMBER, pValues, pResult);
                        GenericDataObject.ValidateRequired(ApartmentTd._AP_FREIGHTENABLED, pValues, pResult);
                    }
                    // Status and registration date and user are required on both insert and
                    // update.
                    GenericDataObject.ValidateRequired(ApartmentTd._AP_STATUS, pValues, pResult);
                    GenericDataObject.ValidateRequired(ApartmentTd._AP_REGDATE, pValues, pResult);
                    GenericDataObject.ValidateRequired(ApartmentTd._AP_REGUSER, pValues, pResult);
                }
            }
            catch (Exception ex)
            {
                // A validation crash is recorded on pResult, not rethrown, so Save reads it
                // through the same result object it checks for validity.
                pResult.OperationException = new SerializableException(ex);
            }
        }

        /// <summary>
        /// The transaction is opened only after validation passes, so invalid input never touches
        /// the database.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues)
        {
            Transaction tTransaction = null;
            OperationResult vResult = new OperationResult();
            try
            {
                Validate(pValues, vResult);
                if (vResult.IsValid)
                //Alteração e Inserção na tabela [Apartment]
                {
                    //Abrindo a Conexão.
                    tTransaction = new Transaction(Instance.CreateDatabase(pConnInfo));

                    // The child result from ApartmentDo.Save is added before IsValid is tested
                    // again, and the commit or rollback depends on that second test.
                    vResult.ChildOperationResults.Add(ApartmentDo.Save(pValues, tTransaction));

                    if (vResult.IsValid)
                    {
                        // After the commit, the last child result's ReturnObject is converted to
                        // decimal and returned as the apartment id. The message chosen (insert or
                        // update) follows the same AP_ID test as Validate.
                        tTransaction.Commit();
                        //Verificando se é uma inserção ou uma alteração
                        if (!pValues.ContainsKey(ApartmentTd._AP_ID))
                            vResult.AddOperationMessage("INSERT_SUCCESSFULLY");
                        else
                            vResult.AddOperationMessage("UPDATE_SUCCESSFULLY");

                        //Retornando o codigo
                        vResult.ReturnObject = Convert.ToDecimal(vResult.ChildOperationResults[vResult.ChildOperationResults.Count - 1].ReturnObject);
                    }
                    else
                    {
                        //caso algum erro rolar, cancelar as operações realizadas
                        tTransaction.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                // tTransaction is still null if the failure came during validation, so there is
                // nothing to roll back.
                if (tTransaction != null)
                    tTransaction.Rollback();
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }

        /// <summary>
        /// The paged list passes ApartmentDo's result through unchanged; the fresh result is
        /// returned only when that call throws.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pPage, int pRowCount)
        {

            OperationResult vResult = new OperationResult();
            try
            {
                vResult = ApartmentDo.List(pConnInfo, pFilterValues, pPage, pRowCount);
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }

        /// <summary>
        /// The same as the paged overload, but with no page limits.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {

            OperationResult vResult = new OperationResult();
            try
            {
                vResult = ApartmentDo.List(pConnInfo, pFilterValues);
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }
            return vResult;
        }

        /// <summary>
        /// Whatever happens, ReturnObject is replaced by ReturnRow, so the caller gets a DataRow or
        /// null. Null comes from no match, an invalid list result or an exception. For example, an
        /// id with two matching rows returns only the first.
        /// </summary>
        public static OperationResult GetRow(ConnectionInfo pConnInfo, int pAP_ID)
        {
            DataBase vDataBase;
            OperationResult vResult = new OperationResult();
            DataRow ReturnRow = null;
            try
            {
                vDataBase = Instance.CreateDatabase(pConnInfo);
                vResult = ApartmentDo.List(pConnInfo, pAP_ID);
                if (vResult.IsValid)
                {
                    DataTable data = (DataTable)vResult.ReturnObject;
                    if (data.Rows.Count > 0)
                        ReturnRow = data.Rows[0];
                }
            }
            catch (Exception ex)
            {
                vResult.OperationException = new SerializableException(ex);
            }
            vResult.ReturnObject = ReturnRow;
            return vResult;
        }
    }
}
