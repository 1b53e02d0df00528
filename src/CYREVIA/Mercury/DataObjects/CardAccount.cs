/*
 * Runs card-account and recharge-order database work and reports every outcome through an
 * OperationResult. The two list methods build a paged SelectCommand from a stored query and bind
 * each entry of the parameter collection by name. The insert and update methods hand the work to
 * CardAccountDo or RechargeOrderDtDo. List failures are stored as OperationException, while insert
 * and update failures only add the exception message to ErrorMessages, so callers need to check
 * both.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Upload;

using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.DataObjects
{
    public static class CardAccount
    {
        public static OperationResult ListOpenRequest(ConnectionInfo pConnInfo, DataFieldCollection pParameters, int pPage, int pRowCount)
        {
            OperationResult lReturn = new OperationResult();

            try
            {
                CYREVIA.Framework.DataBase.DataBase lDataBase = Instance.CreateDatabase(pConnInfo);

                SelectCommand lSelectCommand;

                // Oracle gets its own query text. Every other database type, not just SQL Server,
                // gets the SQL Server text.
                if (lDataBase.DataBaseType == DataBaseType.Oracle)
                {
                    lSelectCommand = new SelectCommand(CardAccountQD.qGetOpenRequest);

                }
                else
                    lSelectCommand = new SelectCommand(CardAccountQD.qGetOpenRequest_SQLServer);

                // Each key becomes a bound field under its own name, with its DBType cast to
                // ItemType, so the parameter names must match the markers in the chosen query. An
                // empty collection binds nothing.
                foreach (DataField lDataField in pParameters.Keys)
                {
                    lSelectCommand.Fields.Add(lDataField.Name, pParameters[lDataField], (ItemType)lDataField.DBType);
                }

                lReturn.ReturnObject = lSelectCommand.ReturnData(lDataBase, pPage, pRowCount);
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }

            return lReturn;
        }

        public static OperationResult ListAllRequestByCard(ConnectionInfo pConnInfo, DataFieldCollection pParameters, int pPage, int pRowCount)
        {
            OperationResult lReturn = new OperationResult();

            try
            {
                CYREVIA.Framework.DataBase.DataBase lDataBase = Instance.CreateDatabase(pConnInfo);

                // Unlike ListOpenRequest, one query text serves every database type.
                string lQuery = CardAccountQD.qGetAllRequestByCard;
                
                SelectCommand lSelectCommand = new SelectCommand(lQuery);
                
                foreach (DataField lDataField in pParameters.Keys)
                {
                    lSelectCommand.Fields.Add(lDataField.Name, pParameters[lDataField], (CYREVIA.Framework.DataBase.ItemType)lDataField.DBType);
                }

                lReturn.ReturnObject = lSelectCommand.ReturnData(lDataBase, pPage, pRowCount);
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }

            return lReturn;
        }

        public static OperationResult InsertCardAccount(ConnectionInfo pConnInfo, DataFieldCollection pParameters)
        {
            OperationResult lReturn = new OperationResult();
            try
            {
                // The result from CardAccountDo replaces the fresh one. If the call throws, the
                // fresh result created above is returned, carrying only the message.
                lReturn = CardAccountDo.Insert(pConnInfo, pParameters);
            }
            catch (Exception ex)
            {
                lReturn.ErrorMessages.Add(ex.Message);
            }
            return lReturn;
        }        

        public static OperationResult InsertRechargeOrderDT(ConnectionInfo pConnInfo, DataFieldCollection pParameters)
        {
            OperationResult lReturn = new OperationResult();
            try
            {
                // A database object is created here and passed with null as the second argument,
                // whereas the CardAccountDo calls receive the connection info itself.
                lReturn = RechargeOrderDtDo.Insert(Instance.CreateDatabase(pConnInfo), null, pParameters);
            }
            catch (Exception ex)
            {
                lReturn.ErrorMessages.Add(ex.Message);
            }
            return lReturn;
        }

        public static OperationResult UpdateCardAccount(ConnectionInfo pConnInfo, DataFieldCollection pParameters, DataFieldCollection pCondition)
        {
            OperationResult lReturn = new OperationResult();
            try
            {
                // pParameters and pCondition pass through unchanged as the values and the
                // condition of the update.
                lReturn = CardAccountDo.Update(pConnInfo, null, pParameters, pCondition);
            }
            catch (Exception ex)
            {
                lReturn.ErrorMessages.Add(ex.Message);
            }
            return lReturn;
        }

        public static OperationResult UpdateRechargeOrderDT(ConnectionInfo pConnInfo, DataFieldCollection pParameters)
        {
            OperationResult lReturn = new OperationResult();
            try
            {
                // Unlike UpdateCardAccount, no separate condition collection is taken here, only
                // pParameters.
                lReturn = RechargeOrderDtDo.Update(Instance.CreateDatabase(pConnInfo), null, pParameters);
            }
            catch (Exception ex)
            {
                lReturn.ErrorMessages.Add(ex.Message);
            }
            return lReturn;
        }
    }
}
