/*
 * Keeps a list of requested cards together with the provider and application they belong to, and
 * offers add, remove and lookup over that list. Add first asks the database whether the user
 * already has an order for the card template. It then uses SearchItem to refuse a second line with
 * the same WpdId before appending a SessionCardOrderDt. Remove uses the same lookup and clears
 * PrvId once the list is empty. Add, Remove and SearchItem report errors through OperationResult
 * rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public class SessionCardOrderMt
    {
        /// <summary>
        /// Each Add call overwrites PrvId, and Remove sets it back to 0 when the list ends up
        /// empty.
        /// </summary>
        private decimal _PrvId;
        private decimal _AppId;
        private decimal _AppIssId;
        private List<SessionCardOrderDt> _SessionCardOrderDt;

        public decimal PrvId
        {
            get { return _PrvId; }
            set { _PrvId = value; }
        }

        public decimal AppId
        {
            get { return _AppId; }
            set { _AppId = value; }
        }

        public decimal AppIssId
        {
            get { return _AppIssId; }
            set { _AppIssId = value; }
        }

        /// <summary>
        /// Recomputed on each read by summing CardValue over every line; a null or empty list gives
        /// 0.
        /// </summary>
        public decimal CardValue
        {
            get {
                decimal result = 0;
                if (SessionCardOrderDt != null)
                    foreach (SessionCardOrderDt item in SessionCardOrderDt)
                    {
                        result += item.CardValue;
                    }
                return result;
            }
        }

        /// <summary>
        /// Joins each line's RiId with commas in list order, so RiIds 5, 8 and 12 give "5,8,12"; a
        /// null or empty list gives an empty string.
        /// </summary>
        public string RiIds
        {
            get
            {
                string result = String.Empty;
                if (SessionCardOrderDt != null)
                    foreach (SessionCardOrderDt item in SessionCardOrderDt)
                    {
                        if (result != String.Empty) result += ",";
                        result += item.RiId;
                    }
                return result;
            }
        }

        public List<SessionCardOrderDt> SessionCardOrderDt
        {
            get { return _SessionCardOrderDt; }
            set { _SessionCardOrderDt = value; }
        }

        public SessionCardOrderMt() 
        {
            // Starts with an empty list; the null checks in the methods still cover a list later
            // set to null through the property.
            SessionCardOrderDt = new List<SessionCardOrderDt>();        
        }

        /// <summary>
        /// Adiciona numa session um cartao que foi solicitado pelo usuario
        /// </summary>
        /// <param name="pCdId">CdId: Ident.Template</param>
        /// <param name="pCrdSnr">Card Serial Nbr</param>
        /// <param name="pAppId">ApplId: Ident. Aplicação</param>
        /// <param name="pAppIssId">IssId: Ident.Bandeira da Aplicação</param>
        /// <param name="pWpdId">WpdId: Ident.Produto solicitado pelo usuario</param>
        /// <param name="pItemDesc">Descrição do Produto</param>
        /// <param name="pUtId">UtId: Unit Transport Ident. do produto</param>
        /// <param name="pRiId">RiId: Ident.Reserva de Inventario</param>
        public OperationResult Add(decimal pUsrId, decimal pIssId, decimal pCdId, decimal pCrdSnr, decimal pAppId, decimal pAppIssId, decimal pWpdId, decimal pCardValue, string pItemDesc, decimal pUtId, decimal pRiId, decimal pPrvId, decimal pCteId, string pWpdShortDesc, bool pSecondCard, bool pInactivateCard, decimal pHlrId, ConnectionInfo pConnInfo)
        {
            OperationResult result = new OperationResult();

            try
            {
                DataTable dtCardOrderMt;
                // The duplicate check below reads through a new DataBase with no transaction.
                DataBase database = new DataBase((DataBaseType)pConnInfo.DataBaseType, pConnInfo.ConnectionString);

                // These are assigned before any check, so they change even when the card is then
                // refused.
                PrvId = pPrvId;
                AppId = pAppId;
                AppIssId = pAppIssId;

                // Looks for existing card orders for this template and user; any returned row
                // refuses the request with "CardOrderAlreadyExists".
                SqlQuery sqlCardOrderMt = new SqlQuery(database, CardOrderMtQd.qCardOrderMtByProduct);
                sqlCardOrderMt.AddParameter(CardOrderDtTd._CD_ID.Name, pCdId);
                sqlCardOrderMt.AddParameter(UserTd._USR_ID.Name, pUsrId);

                dtCardOrderMt = sqlCardOrderMt.ExecuteDataTable();

                if (dtCardOrderMt.Rows.Count > 0) result.OperationException = new SerializableException(new Exception("CardOrderAlreadyExists"));

                if (result.IsValid)
                {
                    if (SessionCardOrderDt == null) SessionCardOrderDt = new List<SessionCardOrderDt>();

                    // The result is replaced by SearchItem's own, so on success the caller gets
                    // that result with a null ReturnObject; a non-null ReturnObject means a line
                    // with this WpdId is already listed.
                    result = SearchItem(pWpdId);

                    if (result.ReturnObject == null)
                        SessionCardOrderDt.Add(new SessionCardOrderDt(pWpdId, pRiId, pIssId, pAppId, pCdId, pCrdSnr, pUtId, pCteId, pCardValue, pItemDesc + " (" + pWpdShortDesc + ")", pSecondCard, pInactivateCard, pHlrId));
                    else
                        result.OperationException = new SerializableException(new Exception("RequestCardAlreadyExistInTheList"));
                }
            }catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;
        }

        /// <summary>
        /// Remove de uma session um cartao que foi solicitado pelo usuario
        /// </summary>
        /// <param name="pWpdId">WpdId: Ident.Produto solicitado pelo usuario</param>
        public OperationResult Remove(decimal pWpdId) 
        {
            OperationResult result = new OperationResult();

            try
            {
                if (SessionCardOrderDt == null) SessionCardOrderDt = new List<SessionCardOrderDt>();
                
                // The matching line is removed by reference; if none matches, the list is left
                // unchanged and "CardOrderDtNoExistInTheList" is reported.
                result = SearchItem(pWpdId);

                if (result.ReturnObject != null)
                    SessionCardOrderDt.Remove((SessionCardOrderDt)result.ReturnObject);
                else
                    result.OperationException = new SerializableException(new Exception("CardOrderDtNoExistInTheList"));

                // This runs whether or not a line was removed, so PrvId also resets when Remove is
                // called on an already empty list.
                if (SessionCardOrderDt.Count == 0) PrvId = 0;
            }catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;
        }

        /// <summary>
        /// Retorna se existe o cartao na session cardOrderMt
        /// </summary>
        /// <param name="pWpdId">WpdId: Ident.Produto solicitado pelo usuario</param>
        public OperationResult SearchItem(decimal pWpdId) 
        {
            OperationResult result = new OperationResult();

            try
            {
                if (SessionCardOrderDt == null) SessionCardOrderDt = new List<SessionCardOrderDt>();

                // Find returns the first line whose WpdId matches, or null when none does; Add and
                // Remove test for that null.
                SessionCardOrderDt item = SessionCardOrderDt.Find(delegate(SessionCardOrderDt Item) { return Item.WpdId == pWpdId; });

                result.ReturnObject = item;

            }catch (Exception exc)
            {
                result.OperationException = new SerializableException(exc);
            }

            return result;
        }
    }
}
