/*
 * Reads the CTY_ID of a card template inside the caller's transaction and returns it as a decimal
 * in an OperationResult.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    #region classe CardTemplateBr
    /// <summary>
    /// Business Rules for CardTemplate
    /// </summary>
    public static class CardTemplateBr
    {
        public static OperationResult ReturnCtyIdByCteId(Transaction pTransaction, decimal pCteId)
        {
            OperationResult oResult = new OperationResult();
            try
            {
                SelectCommand lSelectCommand = new SelectCommand(CardTemplateQd.qCardTemplatesByCteId);
                lSelectCommand.Fields.Add(CardTemplateTd._CTE_ID.Name, pCteId, ItemType.Decimal);
                System.Data.DataTable lDtCardTemplates = lSelectCommand.ReturnData(pTransaction);
                // A null table or a DBNull CTY_ID is reported as an error result with no
                // ReturnObject. An empty table throws on Rows[0] and lands in the catch, so each
                // of these cases surfaces through OperationException.
                if (lDtCardTemplates == null ||
                    lDtCardTemplates.Rows[0][CardTemplateTd._CTY_ID.Name] == System.DBNull.Value)
                    oResult.OperationException = new SerializableException(
                        new Exception("Erro ao consultar CTY_ID na tabela CARDTEMPLATES."));
                else
                    oResult.ReturnObject = System.Convert.ToDecimal(
                        lDtCardTemplates.Rows[0][CardTemplateTd._CTY_ID.Name]);
            }
            catch (System.Exception err)
            {
                oResult.OperationException = new SerializableException(err);
            }
            return oResult;
        }
    }
    #endregion classe CardTemplateBr
}
