/*
 * Service layer for user card operations. Every public method except LoadComboCardBatch forwards
 * to one UserDo method and returns an OperationResult. Any thrown exception is stored on that
 * result as a SerializableException instead of being rethrown. The methods share no state.
 * Inserting preview cards, receiving a batch, registering a batch and receiving a single card each
 * run inside a Transaction built here from the connection info and passed to UserDo. That
 * transaction is committed when the returned result is valid and rolled back otherwise.
 */
using System;

namespace CYREVIA.Mercury.DataObjects.DataObjects
{
    /// <summary>
    /// Class that represents the User object 
    /// </summary>
    [Serializable]
    public static class User
    {
        /// <summary>
        /// Retorna os usuarios que estarao aptos a prévia
        /// </summary>
        /// <param name="pConnInfo">Connection Information</param>
        /// <param name="pTranType">Tipo ID Tradicional|CNPJ</param>
        /// <param name="pCitId">Cidade ID</param>
        /// <param name="pBeginPeriod">Data Início da Previa</param>
        /// <param name="pEndPeriod">Data Fim da Previa</param>
        /// <param name="pLetters">Letras</param>
        /// <param name="pUserTypeId">Tipo de Usuario (Estudante, Professor..)</param>
        public static OperationResult PreviewBatch(ConnectionInfo pConnInfo, string pTranType, int? pCitId, DateTime? pBeginPeriod, DateTime? pEndPeriod, string pLetters, int pUserTypeId, int? pPrlId)
        {
            // Only InsertPreviewCards, ReceiveCardBatch, RegisterCardBatch and ReceiveCard open a
            // transaction and pass it down. The preview reads through UserDo's own connection.
            OperationResult myResult = null;
            try
            {
                // The new result is replaced by UserDo's. It survives only when the call throws,
                // and then it is the object the catch writes the exception to.
                myResult = new OperationResult();
                myResult = UserDo.PreviewBatch(pConnInfo, pTranType, pCitId, pBeginPeriod, pEndPeriod, pLetters, pUserTypeId, pPrlId);
            }
            catch (Exception exc)
            {
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }

        public static OperationResult DeliveryProtocolStudent(ConnectionInfo pConnInfo, string pUsrIds)
        {
            OperationResult myResult = null;
            try
            {
                myResult = new OperationResult();
                // The ids travel as one string and are not parsed or checked here.
                myResult = UserDo.DeliveryProtocolStudent(pConnInfo, pUsrIds);
            }
            catch (Exception exc)
            {
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }

        public static OperationResult InsertPreviewCards(ConnectionInfo pConnInfo, string pTranType, int? pCitId, DateTime? pBeginPeriod, DateTime? pEndPeriod, string pLetters, int? pHotListReasonId, int pUserTypeId, string pUsrIds, string pRegUser, int? pPrlId)
        {
            CYREVIA.Framework.DataBase.Transaction myTransaction = null;
            OperationResult myResult = null;
            try
            {
                myResult = new OperationResult();
                // The transaction is built on a new database instance created from pConnInfo and
                // handed to UserDo, so UserDo's work runs inside it.
                myTransaction = new CYREVIA.Framework.DataBase.Transaction(Instance.CreateDatabase(pConnInfo));
                myResult = UserDo.InsertPreviewCards(myTransaction, pTranType, pCitId, pBeginPeriod, pEndPeriod, pLetters, pHotListReasonId, pUserTypeId, pUsrIds, pRegUser, pPrlId);
                // Commit happens only on a valid result. An invalid result is rolled back, so its
                // writes are discarded.
                if (myResult.IsValid) myTransaction.Commit(); else myTransaction.Rollback();
            }
            catch (Exception exc)
            {
                // The null check covers a failure while creating the database or the transaction,
                // when there is nothing to roll back.
                if (myTransaction != null) myTransaction.Rollback();
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }

        public static OperationResult GenerateCardBatch(ConnectionInfo pConnInfo, string pTranType, int? pCitId, DateTime? pBeginPeriod, DateTime? pEndPeriod, string pLetters, int? pHotListReasonId, int pUserTypeId, string pUsrIds, string pRegUser, string pComment, int pPrvID, int pPrvIDB, int pPrvIDA, int pPrvIDJ, int pPrvIDM, int pPrvIDMA, int pPrvIDE, int pPrlIDB, int pPrlIDA, int pPrlIDJ, int pPrlIDM, int pPrlIDMA, int pPrlIDE, int? pPrlId, decimal pSuId, out int pBatchId, out int pCountCards, out string psUsrIds)
        {
            OperationResult myResult = null;

            // Out parameters must be assigned on every return path, including the catch path, so
            // they start at 0 and empty before the call.
            pBatchId = 0;
            pCountCards = 0;
            psUsrIds = string.Empty;

            try
            {
                myResult = new OperationResult();
                // The batch is generated with pConnInfo, so nothing here commits or rolls back its
                // writes.
                myResult = UserDo.GenerateCardBatch(pConnInfo, pTranType, pCitId, pBeginPeriod, pEndPeriod, pLetters, pHotListReasonId, pUserTypeId, pUsrIds, pRegUser, pComment, pPrvID, pPrvIDB, pPrvIDA, pPrvIDJ, pPrvIDM, pPrvIDMA, pPrvIDE, pPrlIDB, pPrlIDA, pPrlIDJ, pPrlIDM, pPrlIDMA, pPrlIDE, pPrlId, pSuId, out pBatchId, out pCountCards, out psUsrIds);
            }
            catch (Exception exc)
            {
                // The out parameters are passed by reference, so after an exception they hold
                // whatever they held when it was thrown. That is 0 and empty unless UserDo had
                // already written them.
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }

        public static OperationResult FilterReceiveCard(ConnectionInfo pConnInfo, int pIdBeggin, int pIdEnd, DateTime pDtBegin, DateTime pDtEnd, string pStatus, int pProviderId, int pRowCount, int pPageStart, out int pTotalCount)
        {
            OperationResult myResult = null;

            // Zero is the total the caller sees if the call throws before assigning it.
            pTotalCount = 0;

            try
            {
                myResult = new OperationResult();
                myResult = UserDo.FilterReceiveCard(pConnInfo, pIdBeggin, pIdEnd, pDtBegin, pDtEnd, pStatus, pProviderId, pRowCount, pPageStart, out pTotalCount);
            }
            catch (Exception exc)
            {
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }

        public static OperationResult ListCardBatch(
            ConnectionInfo pConnInfo,
            int pBatchId,
            int pRowCount,
            int pPageStart,
            out int pTotalCount
        )
        {
            OperationResult myResult = null;

            // Set for the same reason as in FilterReceiveCard, so the out value exists on the
            // exception path.
            pTotalCount = 0;

            try
            {
                myResult = new OperationResult();
                myResult = UserDo.ListCardBatch(pConnInfo, pBatchId, pRowCount, pPageStart, out pTotalCount);
            }
            catch (Exception exc)
            {
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }

        public static OperationResult LoadComboCardBatch(ConnectionInfo pConnInfo, int pUtId)
        {
            CYREVIA.Framework.DataBase.DataBase myDatabase;
            CYREVIA.Framework.DataBase.SelectCommand mySelectCommand;
            // Unlike the other methods, the result is created before the try and the SQL text is
            // built here rather than in UserDo.
            OperationResult myResult = new OperationResult();
            string mySql = QueryDictionaries.Base.UserQd.qLoadComboCardBatch;

            try
            {
                // A positive user type id narrows the list, while 0 or a negative id leaves it
                // unfiltered. pUtId is an int, so for 3 the text grows by AND RPCB_FILTER_UT_ID =
                // 3, joined to whatever condition the base query ends with.
                if (pUtId > 0) mySql += " AND " + "RPCB_FILTER_UT_ID" + " = " + pUtId;

                // This is appended after any filter because ORDER BY must close the statement. The
                // highest batch ids come first.
                mySql += " ORDER BY RPCB_ID DESC";

                myDatabase = Instance.CreateDatabase(pConnInfo);
                mySelectCommand = new CYREVIA.Framework.DataBase.SelectCommand(mySql);
                // The finished text runs as is, with no bound parameters, and ReturnObject holds
                // what ReturnData yields.
                myResult.ReturnObject = mySelectCommand.ReturnData(myDatabase);
            }
            catch (Exception exc)
            {
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }

        public static OperationResult ReceiveCardBatch(ConnectionInfo pConnInfo, int pBatchId, string pRegUser, string pDeliveryUser, DateTime pRegDate)
        {
            CYREVIA.Framework.DataBase.Transaction myTransaction = null;
            OperationResult myResult = null;
            try
            {
                myResult = new OperationResult();
                myTransaction = new CYREVIA.Framework.DataBase.Transaction(Instance.CreateDatabase(pConnInfo));
                myResult = UserDo.ReceiveCardBatch(myTransaction, pBatchId, pRegUser, pDeliveryUser, pRegDate);
                // Same commit-on-valid rule as InsertPreviewCards. Everything UserDo does in this
                // call is kept or dropped together.
                if (myResult.IsValid) myTransaction.Commit(); else myTransaction.Rollback();
            }
            catch (Exception exc)
            {
                if (myTransaction != null) myTransaction.Rollback();
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }

        public static OperationResult RegisterCardBatch(ConnectionInfo pConnInfo, int pBatchId, int pTransDeliveryId, DateTime pDeliveryDate, int pStatus, string pRegUser)
        {
            CYREVIA.Framework.DataBase.Transaction myTransaction = null;
            OperationResult myResult = null;
            try
            {
                myResult = new OperationResult();
                myTransaction = new CYREVIA.Framework.DataBase.Transaction(Instance.CreateDatabase(pConnInfo));
                // Delivery id, date and status are not checked here before UserDo runs.
                myResult = UserDo.RegisterCardBatch(myTransaction, pBatchId, pTransDeliveryId, pDeliveryDate, pStatus, pRegUser);
                if (myResult.IsValid) myTransaction.Commit(); else myTransaction.Rollback();
            }
            catch (Exception exc)
            {
                if (myTransaction != null) myTransaction.Rollback();
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }

        /// <summary>
        /// Delivery date and place are optional and reach UserDo as null when omitted.
        /// </summary>
        public static OperationResult ReceiveCard(ConnectionInfo pConnInfo, int pUsrId, int pCdId, int pCrdSnr, int pIssId, string pRegUser, DateTime pRegDate, DateTime? pDeliveryDate = null, string pDeliveryLocal = null)
        {
            CYREVIA.Framework.DataBase.Transaction myTransaction = null;
            OperationResult myResult = null;
            try
            {
                myResult = new OperationResult();
                myTransaction = new CYREVIA.Framework.DataBase.Transaction(Instance.CreateDatabase(pConnInfo));
                myResult = UserDo.ReceiveCard(myTransaction, pUsrId, pCdId, pCrdSnr, pIssId, pRegUser, pRegDate, pDeliveryDate, pDeliveryLocal);
                if (myResult.IsValid) myTransaction.Commit(); else myTransaction.Rollback();
            }
            catch (Exception exc)
            {
                if (myTransaction != null) myTransaction.Rollback();
                myResult.OperationException = new SerializableException(exc);
            }
            return myResult;
        }
    }
}
