/*

Esta classe representa o Objeto de Negócio da entidade Handicapped da camada BASE/Mercury

*/
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;


namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    [Serializable]
    public static class Handicapped
    {
        #region [Métodos para validar os campos de entrada dos métodos de save]
        /// <summary>
        /// The outcome is whatever ValidateConversion records in pResult; nothing else is checked
        /// here.
        /// </summary>
        private static void ValidateSave(DataFieldCollection pValues, OperationResult pResult)
        {
            //Valida a conversão de todos os campos
            GenericDataObject.ValidateConversion(pValues, pResult);

            if (pResult.IsValid)
            {
            }

            if (pResult.IsValid)
            {
            }
        }
        #endregion

        #region [Insert]

        /// <summary>
        /// Inserts one Handicapped row through HandicappedDo inside its own transaction. It commits
        /// when ret stays valid after the child result is added and rolls back otherwise. No input
        /// validation runs before the insert.
        /// </summary>
        public static OperationResult Insert(ConnectionInfo pConnInfo, string pStatus, int pUserId, DateTime pRenewDate, string pRegUser)
        {
            Transaction tran = null;
            OperationResult ret = new OperationResult();

            try
            {
                if (ret.IsValid)
                {
                    tran = new Transaction(Instance.CreateDatabase(pConnInfo));
                    ret.ChildOperationResults.Add(HandicappedDo.Insert(tran, pStatus, pUserId, pRenewDate,pRegUser));

                    if (ret.IsValid) { tran.Commit(); }
                    else { tran.Rollback(); }
                }
            }
            catch (Exception ex)
            {
                // Rollback is skipped when the transaction was never opened, for example when the
                // connection failed.
                if (tran != null) tran.Rollback();
                ret.OperationException = new SerializableException(ex);
            }

            return ret;
        }
        #endregion

        /// <summary>
        /// Passes straight through to HandicappedDo.List. The argument order here is rows per page
        /// before page number, the reverse of the List methods that take the page first.
        /// </summary>
        public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues, int pRowCount, int pPage, out int pTotalCountOut)
        {
            // An out parameter must be assigned before return; the callee then assigns its own
            // value in place of this 0.
            pTotalCountOut = 0;
            return HandicappedDo.List(pConnInfo, pFilterValues, pRowCount, pPage, out  pTotalCountOut);
        }

        public static OperationResult ListHistory(ConnectionInfo pConnInfo, DataFieldCollection pFilterValues)
        {
            // No transaction or validation happens here; filtering is left entirely to
            // HandicappedDo.ListHistory.
            return HandicappedDo.ListHistory(pConnInfo, pFilterValues);
        }
    }
}
