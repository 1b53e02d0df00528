/*
 * Static entry points for links between security objects and a provider condition: Save runs the
 * data-object save in its own transaction and reports through an OperationResult, while List hands
 * the filter straight to the data object.
 */
using System;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    /// <summary>
    /// Security objects linked to a provider condition: list and save of the links.
    /// </summary>
    [Serializable]
    public static class SecurityObjectsXProviderCond
    {
        /// <summary>
        /// Saves the links of one provider condition (pList: the security object ids) in one transaction.
        /// </summary>
        public static OperationResult Save(ConnectionInfo pConnInfo, DataFieldCollection pValues, string pList)
        {
            OperationResult vResultado = new OperationResult();
            CYREVIA.Framework.DataBase.Transaction vTransaction = null;
            try
            {
                vTransaction = new CYREVIA.Framework.DataBase.Transaction(Instance.CreateDatabase(pConnInfo));
                // The data-object result is kept as the only child result, so index 0 below refers
                // to it.
                vResultado.ChildOperationResults.Add(SecurityObjectsXProviderCondDo.Save(pValues, vTransaction, pList));
                if (vResultado.IsValid)
                {
                    vTransaction.Commit();
                    vResultado.AddOperationMessage("SaveSuccessfully");
                    vResultado.ReturnObject = vResultado.ChildOperationResults[0].ReturnObject;
                }
                else
                {
                    // Nothing is written and no success message is added when the result is not
                    // valid.
                    vTransaction.Rollback();
                }
            }
            catch (Exception ex)
            {
                // The null check covers a failure while creating the transaction, before there is
                // anything to roll back.
                if (vTransaction != null) vTransaction.Rollback();
                // Errors are not rethrown; callers find them in OperationException of the returned
                // result.
                vResultado.OperationException = new SerializableException(ex);
            }
            return vResultado;
        }

        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            return SecurityObjectsXProviderCondDo.List(pConnInfo, pFilterValues);
        }
    }
}
