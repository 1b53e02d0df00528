/*
 * Fetches the application rows linked to a card template within the caller's transaction and hands
 * back the query's DataTable in an OperationResult.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    #region Class CardTemplateXApplicationBr
    /// <summary>
    /// Business Rules for CardTemplateXApplicationBr.
    /// </summary>
    public static class CardTemplateXApplicationBr
    {
        public static OperationResult ReturnCardTemplateXApplicationsByCteId(Transaction pTransaction, decimal pCteId)
        {
            OperationResult oResult = new OperationResult();
            try
            {
                SelectCommand lSelectCommand = new SelectCommand(CardTemplateXApplicationQd.qCardTemplatesXApplicationsByCteId);
                lSelectCommand.Fields.Add(TableDefinitions.CardTemplateXApplicationTd._CTE_ID.Name, pCteId, ItemType.Decimal);
                // No row checks are made: whatever ReturnData yields, including an empty or null
                // table, goes straight to ReturnObject, and only a thrown exception sets
                // OperationException.
                oResult.ReturnObject = lSelectCommand.ReturnData(pTransaction);
            }
            catch (System.Exception err)
            {
                oResult.OperationException = new SerializableException(err);
            }
            return oResult;
        }
    }
    #endregion Class CardTemplateXApplicationBr
}
