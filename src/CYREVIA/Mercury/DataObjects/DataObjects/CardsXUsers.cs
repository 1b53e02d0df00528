/*
 * Sits between callers and CardsxUsersDo. Each public method first checks that pValues converts to
 * its field types. Only if that passes does it call the data method, whose OperationResult then
 * replaces the local one. Both list methods call the same ListCardsAppbyUsr, so they return the
 * same data for the same input.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    [Serializable]
    public static class CardsXUsers
    {
        
        #region Delete
        public static OperationResult InactiveStudentCards(Transaction pTransaction, DataFieldCollection pValues, string pUser, out int pQtdRows)
        {
            OperationResult result = null;
            // An out parameter must be set on every path, so it stays 0 when validation fails or
            // an exception is thrown.
            pQtdRows = 0;

            try
            {
                result = new OperationResult();
                Validate(pValues, result);
                if (result.IsValid)
                {
                    // This result replaces the validated one, and pQtdRows now holds the count the
                    // data method reports.
                    result = CardsxUsersDo.InactiveStudentCards(pTransaction, pValues, pUser, out pQtdRows);
                    
                }
            }
            catch (Exception ex)
            {
                // On any exception the caller's transaction is rolled back here, not left to the
                // caller.
                if (pTransaction != null)
                    pTransaction.Rollback();

                result.OperationException = new SerializableException(ex);                
            }            
            return result;
        }
        #endregion

    
        public static OperationResult GetListCardByUsr(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            OperationResult result = null;
            try
            {
                result = new OperationResult();
                Validate(pValues, result);
                if (result.IsValid)
                {
                    result = CardsxUsersDo.ListCardsAppbyUsr(pConnInfo, pValues);
                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }



        public static OperationResult GetListCardAppByUsr(DataFieldCollection pValues, ConnectionInfo pConnInfo)
        {
            OperationResult result = null;
            try
            {
                result = new OperationResult();
                Validate(pValues, result);
                if (result.IsValid)
                {
                    result = CardsxUsersDo.ListCardsAppbyUsr(pConnInfo, pValues);
                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }
            return result;
        }
        /// <summary>
        /// ValidateConversion records conversion failures on pResult, and the callers read them
        /// through IsValid before touching the database.
        /// </summary>
        private static void Validate(DataFieldCollection pValues, OperationResult pResult)
        {
            GenericDataObject.ValidateConversion(pValues, pResult);
        }
    }
}
