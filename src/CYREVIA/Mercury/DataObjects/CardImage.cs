/*
 * Looks up a decimal identifier for a user inside the caller's transaction and returns it in an
 * OperationResult. It falls back to 1 when there is no value, and it reports any failure through
 * OperationException rather than throwing.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;

namespace CYREVIA.Mercury.DataObjects
{
    public static class CardImage
    {
        #region Métodos

        public static OperationResult ReturnCiIdByUsrId(Transaction pTransaction, decimal pUsrId)
        {
            OperationResult lopoResult = new OperationResult();
            try
            {
                var loscData = new SelectCommand(CardImageQd.qNextCiIdByUsrId);
                loscData.Fields.Add(CardImageTd._USR_ID.Name, pUsrId);

                var ltbData = loscData.ReturnData(pTransaction);
                // A null table or a DBNull in the first row's CI_ID column yields 1. Otherwise the
                // stored value goes through its string form to a decimal, so a stored 5 comes back
                // as 5m.
                if(ltbData == null || ltbData.Rows[0][CardImageTd._CI_ID.Name] == DBNull.Value)
                    lopoResult.ReturnObject = 1;
                else
                    lopoResult.ReturnObject = 
                        Convert.ToDecimal(ltbData.Rows[0][CardImageTd._CI_ID.Name].ToString());

            }
            catch (Exception ex)
            {
                lopoResult.OperationException = new SerializableException(ex);
            }

            return lopoResult;
        }

        #endregion
    }
}
