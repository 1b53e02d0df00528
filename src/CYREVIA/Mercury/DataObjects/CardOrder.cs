/*
 * Runs read-only lookups for card orders and related data against the database that a
 * ConnectionInfo describes. Each method builds its query from a query-dictionary constant and
 * binds parameters taken from the caller's DataFieldCollection. It then places the resulting
 * DataTable in ReturnObject. No method lets an exception escape: any exception is wrapped in a
 * SerializableException on OperationException. Callers must therefore check that property before
 * they trust ReturnObject.
 */
using System;
using System.Data;
using System.Net.Mail;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;


namespace CYREVIA.Mercury.DataObjects
{
    public static class CardOrder
    {
        #region

        /// <summary>
        /// The user id is read from lFieldUser under UserTd._USR_ID and bound as the only parameter
        /// of the related-products query.
        /// </summary>
        public static OperationResult GetRelatedProduct(DataFieldCollection lFieldUser, ConnectionInfo pConnInfo)
        {
            DataTable ldtbResult;
            DataBase lclsInformix;
            OperationResult lOoprResult = new OperationResult();

            try
            {
                lclsInformix = Instance.CreateDatabase(pConnInfo);

                //SELEÇÃO DE PRODUTOS QUE VINCULADOS AO USUÁRIO
                SqlQuery luqrySqlProduct = new SqlQuery(lclsInformix, ExternalUsersQd.qReturnRelatedProductsWithoutCardCreated);
                luqrySqlProduct.AddParameter(UserTd._USR_ID.Name, lFieldUser[UserTd._USR_ID]);

                ldtbResult = luqrySqlProduct.ExecuteDataTable();
                lOoprResult.ReturnObject = ldtbResult;
                // An empty result is reported as a failure with the message WebProductNotFound,
                // but the empty table stays in ReturnObject. A caller that checks
                // OperationException sees an error, while one that reads only ReturnObject just
                // gets zero rows.
                if (((DataTable)lOoprResult.ReturnObject).Rows.Count == 0)
                    lOoprResult.OperationException = new SerializableException(new Exception("WebProductNotFound"));
            }
            catch (Exception ex)
            {
                lOoprResult.OperationException = new SerializableException(ex);
            }

            return lOoprResult;
        }

        public static OperationResult ReturnHotListHeason(DataFieldCollection lFieldHotListHeason, ConnectionInfo pConnInfo)
        {
            DataTable ldtbHotListHeason;
            OperationResult lotprResult = new OperationResult();
            try
            {
                // The whole lFieldHotListHeason collection goes to Select.TableFrom as the
                // parameter set, so it has to carry the fields the query dictionary's hot-list
                // reason query refers to.
                ldtbHotListHeason = Select.TableFrom(QueryDictionaries.HotListReasonQd.qReturnHotListReasonByType, lFieldHotListHeason, pConnInfo);

                lotprResult.ReturnObject = ldtbHotListHeason;
            }
            catch (Exception ex)
            {
                lotprResult.OperationException = new SerializableException(ex);
            }

            return lotprResult;
        }

        /// <summary>
        /// Binds the user id from pFieldUser under UserTd._USR_ID. An empty table means no orders
        /// matched and is not flagged as an error.
        /// </summary>
        public static OperationResult ReturnCardOrderByUser(DataFieldCollection pFieldUser, ConnectionInfo pConnInfo)
        {
            DataTable ldtbCardOrder;
            DataBase lclsInformix;
            OperationResult lOopsResult = new OperationResult();
            try
            {
                lclsInformix = Instance.CreateDatabase(pConnInfo);

                SqlQuery luqrySqlCardOrder = new SqlQuery(lclsInformix, OrderMtQd.qCardOrderMtByUserId);
                luqrySqlCardOrder.AddParameter(UserTd._USR_ID.Name, pFieldUser[UserTd._USR_ID]);

                ldtbCardOrder = luqrySqlCardOrder.ExecuteDataTable();

                lOopsResult.ReturnObject = ldtbCardOrder;
            }
            catch (Exception lexcException)
            {
                lOopsResult.OperationException = new SerializableException(lexcException);
            }

            return lOopsResult;
        }

        public static OperationResult ReturnCardOrderByUserAndApp(DataFieldCollection pFieldUser, DataFieldCollection pFieldApplication, ConnectionInfo pConnInfo)
        {
            DataTable ldtbCardOrder;
            DataBase lclsInformix;
            OperationResult lOopsResult = new OperationResult();
            try
            {
                lclsInformix = Instance.CreateDatabase(pConnInfo);

                SqlQuery luqrySqlCardOrder = new SqlQuery(lclsInformix, OrderMtQd.qCardOrderMtByUserIdAndApp);
                luqrySqlCardOrder.AddParameter(UserTd._USR_ID.Name, pFieldUser[UserTd._USR_ID]);
                // The issuer and application ids come from pFieldApplication under the
                // CardOrderMtTd keys, while the user id still comes from pFieldUser. This narrows
                // the user's orders to one application.
                luqrySqlCardOrder.AddParameter(CardOrderMtTd._APP_ISS_ID.Name, pFieldApplication[CardOrderMtTd._APP_ISS_ID]);
                luqrySqlCardOrder.AddParameter(CardOrderMtTd._APP_ID.Name, pFieldApplication[CardOrderMtTd._APP_ID]);

                ldtbCardOrder = luqrySqlCardOrder.ExecuteDataTable();

                lOopsResult.ReturnObject = ldtbCardOrder;
            }
            catch (Exception lexcException)
            {
                lOopsResult.OperationException = new SerializableException(lexcException);
            }

            return lOopsResult;
        }

        #endregion
    }
}
