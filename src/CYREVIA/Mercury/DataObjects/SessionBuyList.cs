namespace CYREVIA.Mercury.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using TableDefinitions;

    /// <summary>
    /// Session shopping cart that holds top-up items and card purchases for one user. It keeps one
    /// SessionOrderDetail per order type holding that type's running total, and recomputes the
    /// admin fee over the whole cart after each successful change.
    /// </summary>
    public class SessionBuyList
    {
        #region Private Fields

        private decimal _UsrId;

        private decimal _PrvId;

        private decimal _PurchaseAdminTax;

        private List<SessionOrderDetail> _SessionOrderDetail;

        private SessionRechargeOrderMt _SessionRechargeOrderMt;

        private SessionCardOrderMt _SessionCardOrderMt;

        private decimal _OdId;

        private decimal _PdCode;

        private decimal _PmCode;

        private string _PmPayGateCode;

        #endregion Private Fields

        #region Propriedades

        /// <summary>
        /// Id do Usuário Carrinho de Compra.
        /// </summary>
        public decimal UsrId
        {
            get
            {
                return _UsrId;
            }
            set
            {
                _UsrId = value;
            }
        }

        /// <summary>
        /// Id da Provinência.
        /// </summary>
        public decimal PrvId
        {
            get
            {
                return _PrvId;
            }
            set
            {
                _PrvId = value;
            }
        }

        /// <summary>
        /// Taxa administrativa da Compra.
        /// </summary>
        public decimal PurchaseAdminTax
        {
            get
            {
                return _PurchaseAdminTax;
            }
            set
            {
                _PurchaseAdminTax = value;
            }
        }

        /// <summary>
        /// Valor total da Compra.
        /// </summary>
        public decimal PurchaseValue
        {
            get
            {
                // The cart value is the sum of both sub-orders. It relies on both objects being
                // set, as the constructor does.
                return SessionRechargeOrderMt.RechargeValue + SessionCardOrderMt.CardValue;
            }
        }

        /// <summary>
        /// Valor total + imposto cobrado.
        /// </summary>
        public decimal Total
        {
            get
            {
                // Total adds the last fee computed, which is refreshed only by the add and change
                // methods.
                return PurchaseValue + PurchaseAdminTax;
            }
        }

        /// <summary>
        /// Lista de detalhes do pedido.
        /// </summary>
        public List<SessionOrderDetail> SessionOrderDetail
        {
            get
            {
                return _SessionOrderDetail;
            }
            set
            {
                _SessionOrderDetail = value;
            }
        }

        /// <summary>
        /// Objeto do pedido de recarga.
        /// </summary>
        public SessionRechargeOrderMt SessionRechargeOrderMt
        {
            get
            {
                return _SessionRechargeOrderMt;
            }
            set
            {
                _SessionRechargeOrderMt = value;
            }
        }

        /// <summary>
        /// Objeto do pedido do cartão.
        /// </summary>
        public SessionCardOrderMt SessionCardOrderMt
        {
            get
            {
                return _SessionCardOrderMt;
            }
            set
            {
                _SessionCardOrderMt = value;
            }
        }

        /// <summary>
        /// Id do pedido.
        /// </summary>
        public decimal OdId
        {
            get
            {
                return _OdId;
            }
            set
            {
                _OdId = value;
            }
        }

        /// <summary>
        /// Código do PD.
        /// </summary>
        public decimal PdCode
        {
            get
            {
                return _PdCode;
            }
            set
            {
                _PdCode = value;
            }
        }

        /// <summary>
        /// Código do PM
        /// </summary>
        public decimal PmCode
        {
            get
            {
                return _PmCode;
            }
            set
            {
                _PmCode = value;
            }
        }

        /// <summary>
        /// Código do gatway de pagamento.
        /// </summary>
        public string PmPayGateCode
        {
            get
            {
                return _PmPayGateCode;
            }
            set
            {
                _PmPayGateCode = value;
            }
        }

        #endregion Propriedades

        #region Construtores

        /// <summary>
        /// Inicializa uma nova instância da classe <see cref="SessionBuyList"/>.
        /// </summary>
        public SessionBuyList()
        {
            //inicializa os objetos internos.
            SessionCardOrderMt = new SessionCardOrderMt();
            // Both sub-orders and the detail list start out non-null, so PurchaseValue and the
            // search methods can be called on an empty cart.
            SessionRechargeOrderMt = new SessionRechargeOrderMt();
            SessionOrderDetail = new List<SessionOrderDetail>();
        }

        #endregion Construtores

        #region Métodos Públicos

        /// <summary>
        /// Adiciona itens ao objeto SessionRechargeOrderMt.
        /// </summary>
        /// <param name="pUsrId">Id do usuário</param>
        /// <param name="pUsrIdDest">Id do destinatário</param>
        /// <param name="pCardCode">Código do cartão</param>
        /// <param name="pRechargeValue">Valor de recarga</param>
        /// <param name="pWpdId">Id do produto web</param>
        /// <param name="pIssId">Id da operadora de cartões</param>
        /// <param name="pItemDesc">Descrição do item</param>
        /// <param name="pPMCode">Código do modo de pagamento</param>
        /// <param name="pCultureUI">Objeto de cultura</param>
        /// <param name="pConnInfo">Informação da conexão do banco</param>
        /// <returns>Objeto do tipo <see cref="OperationResult"/> </returns>
        public OperationResult AddRechargeOrder(decimal pUsrId, decimal pUsrIdDest, string pCardCode, decimal pRechargeValue, decimal pWpdId, decimal pIssId, string pItemDesc, int pPMCode, CultureInfo pCultureUI, ConnectionInfo pConnInfo)
        {
            // This overload passes 0 as SF_ID to the procedure.
            return this.AddRechargeOrder(pUsrId, pUsrIdDest, pCardCode, pRechargeValue, pWpdId, pIssId, pItemDesc, pPMCode, pCultureUI, pConnInfo, 0);
        }

        /// <summary>
        /// Adiciona itens ao objeto SessionRechargeOrderMt.
        /// </summary>
        /// <param name="pUsrId">Id do usuário</param>
        /// <param name="pUsrIdDest">Id do destinatário</param>
        /// <param name="pCardCode">Código do cartão</param>
        /// <param name="pRechargeValue">Valor de recarga</param>
        /// <param name="pWpdId">Id do produto web</param>
        /// <param name="pIssId">Id da operadora de cartões</param>
        /// <param name="pItemDesc">Descrição do item</param>
        /// <param name="pPMCode">Código do modo de pagamento</param>
        /// <param name="pCultureUI">Objeto de cultura</param>
        /// <param name="pConnInfo">Informação da conexão do banco</param>
        /// <param name="pSF_ID">The P_S f_ ID.</param>
        /// <returns>Objeto do tipo <see cref="OperationResult"/></returns>
        public OperationResult AddRechargeOrder(decimal pUsrId, decimal pUsrIdDest, string pCardCode, decimal pRechargeValue, decimal pWpdId, decimal pIssId, string pItemDesc, int pPMCode, CultureInfo pCultureUI, ConnectionInfo pConnInfo, decimal pSF_ID)
        {
            System.Data.DataTable Table;
            decimal IssId, CdId, CrdSnr, AppId, AppIssId;
            decimal PrvId = 0;
            string[] CardCodeSplit;
            SessionOrderDetail SessionRechargeOrderTmp;
            DataFieldCollection DataFieldRechargeOrderDt = new DataFieldCollection();
            //inicializa objeto com valor indefinido
            OperationResult Result = new OperationResult();

            try
            {
                //user id
                UsrId = pUsrId;

                //Verifica se o objeto tem 3 posições. Valida o pCardCode que vem no formato (9999.999.999999)
                //primeira posição (9999) é o id do emissor (isssId)
                //segunda posição (999) é o id da categoria (cdId)
                //última posição (999999) é o número do cartão (crdSnr)
                CardCodeSplit = pCardCode.Split('.', '-');

                //se o length for menor que 3, indica que o cartão não foi informado e o 
                if (CardCodeSplit.Length < 3)
                {
                    // With fewer than three parts no card is identified. The issuer comes from the
                    // parameter, and category and card number are sent as 0.
                    IssId = pIssId;
                    CdId = 0;
                    CrdSnr = 0;
                }
                else
                {
                    //id da operadora de cartão
                    IssId = Convert.ToDecimal(CardCodeSplit[0]);
                    //id da categoria
                    CdId = Convert.ToDecimal(CardCodeSplit[1]);
                    //id do cartão
                    CrdSnr = Convert.ToDecimal(CardCodeSplit[2]);
                }

                //Obtem o WebProduct
                Table = (System.Data.DataTable)WebProduct.GetWebProduct(pConnInfo, pWpdId).ReturnObject;

                //Valida se o WebProduct foi localizado
                if (Table.Rows.Count == 0)
                    Result.OperationException = new SerializableException(new Exception("WebProductNotFound"));

                //Se o WebProduct foi encontrado, continua
                if (Result.IsValid)
                {
                    //Adiciona parâmetros para validação de recarga
                    DataFieldRechargeOrderDt.Add(RechargeOrderDtTd._ISS_ID, IssId);
                    DataFieldRechargeOrderDt.Add(RechargeOrderDtTd._CD_ID, CdId);
                    DataFieldRechargeOrderDt.Add(RechargeOrderDtTd._CRD_SNR, CrdSnr);
                    DataFieldRechargeOrderDt.Add(RechargeOrderDtTd._ROD_AMOUNT, pRechargeValue);
                    // APP_ID for validation comes from the web product row, not from the card
                    // code.
                    DataFieldRechargeOrderDt.Add(RechargeOrderDtTd._APP_ID, Extensions.DBToDecimal(Table.Rows[0][WebProductTd._APP_ID.Name]));

                    // The recipient (pUsrIdDest) is validated, not the buyer, using the current
                    // time as the top-up date. Result is replaced here, so the procedure's outcome
                    // decides whether the item is added.
                    Result = ValidateRechargeOrder(Table, DataFieldRechargeOrderDt, pCultureUI, pConnInfo, pUsrIdDest, pRechargeValue, DateTime.Now, pSF_ID, pPMCode);

                    //Valida se nao houve erros, continua
                    if (Result.IsValid)
                    {
                        //Busca o AppId e AppIssId do Produto Web
                        AppId = Convert.ToDecimal(Table.Rows[0][WebProductTd._APP_ID.Name]);
                        AppIssId = Convert.ToDecimal(Table.Rows[0][WebProductTd._ISS_ID.Name]);

                        //Pega o id da Provinencia do primeiro item 
                        //e atribuía a provência da compra, isto evita
                        //comprar itens de várias provinencias
                        if (this.PrvId == 0)
                        {
                            PrvId = Convert.ToDecimal(Table.Rows[0][WebProductTd._PRV_ID.Name]);
                            this.PrvId = Convert.ToDecimal(Table.Rows[0][WebProductTd._PRV_ID.Name]);
                        }
                        else
                        {
                            PrvId = Convert.ToDecimal(Table.Rows[0][WebProductTd._PRV_ID.Name]);
                        }

                        //Adiciona o item de recarga no objeto do carrinho de compra até que o mesmo seja concluido
                        Result = this.SessionRechargeOrderMt.Add(IssId, CdId, CrdSnr, AppId, AppIssId, pRechargeValue, pWpdId, pItemDesc, PrvId, pUsrId, pUsrIdDest, pConnInfo);

                        //valida se não houve erros ao adicionar a recarga no carrinho de compra            
                        if (Result.IsValid)
                        {
                            // There is at most one summary entry per order type. The first top-up
                            // creates it and later ones add to its total.
                            Result = SearchItemOrderDetail(OrderDetailType.Type.PedidoRecarga);

                            //obtem o objeto SessionOrderDetail
                            SessionRechargeOrderTmp = (SessionOrderDetail)Result.ReturnObject;

                            //valida se o objeto está nulo                    
                            if (SessionRechargeOrderTmp == null)
                            {
                                //inicializa o objeto de detalhes do pedido, que representa o pedido
                                this.SessionOrderDetail.Add(new Mercury.DataObjects.SessionOrderDetail(OrderDetailType.Type.PedidoRecarga, pRechargeValue));
                            }
                            else
                            {
                                //atribui o valor a compra da recarga.
                                SessionRechargeOrderTmp.OrderDtValue += pRechargeValue;
                            }
                        }

                        // The fee is recomputed over the whole cart value with this product and
                        // payment mode. It replaces any fee set by earlier items.
                        if (Result.IsValid)
                            //atribui o valor da taxa administrativa conforme o prduto Web
                            this.PurchaseAdminTax = Convert.ToDecimal(this.ReturnAdminTax(pWpdId, this.PurchaseValue, pPMCode, pConnInfo).ReturnObject);
                    }
                }
            }
            catch (Exception ex)
            {
                //atribui o erro para o retorno do método
                Result.OperationException = new SerializableException(ex);
            }
            //retorna objeto
            return Result;
        }

        /// <summary>
        /// Remove o produto do objeto <see cref="SessionRechargeOrderMt"/>.
        /// </summary>
        /// <param name="pIssId">Id emissor do cartão</param>
        /// <param name="pCdId">Id da categoria</param>
        /// <param name="pCrdSnr">Número. do cartão</param>
        /// <param name="pAppId">Id da operadora</param>
        /// <returns>Objeto do tipo <see cref="OperationResult"/> </returns>
        public OperationResult RemoveRechargeOrder(decimal pIssId, decimal pCdId, decimal pCrdSnr, decimal pAppId)
        {
            //objeto do carrinho de compra da recarga
            SessionOrderDetail SessionRechargeOrderTmp = null;
            //objeto temporário que irá retornar o valor do método
            OperationResult Result = new OperationResult();

            // Errors thrown by the sub-order removal end up in OperationException of the result.
            try
            {
                //exclui a recarga do carrinho de compra
                this.SessionRechargeOrderMt.Remove(pIssId, pCdId, pCrdSnr, pAppId);

                //valida se ao excluir todas as recargas, resta somente as compras de cartões
                //caso positivo, exclui a referencia da compra de recarga, para poder calcular valor de impostos de item de compras
                if (this.SessionRechargeOrderMt.SessionRechargeOrderDt.Count == 0)
                {
                    Result = SearchItemOrderDetail(OrderDetailType.Type.PedidoRecarga);

                    if (Result.IsValid)
                        //obtem o objeto a excluir
                        SessionRechargeOrderTmp = (SessionOrderDetail)Result.ReturnObject;


                    //exclui o item que representa o pedido de recarga.
                    if (SessionRechargeOrderTmp != null)
                        this.SessionOrderDetail.Remove(SessionRechargeOrderTmp);
                }
                else
                {
                    decimal Value = this.SessionRechargeOrderMt.RechargeValue;

                    Result = SearchItemOrderDetail(OrderDetailType.Type.PedidoRecarga);
                    if (Result.IsValid && Result.ReturnObject != null)
                        ((SessionOrderDetail)Result.ReturnObject).OrderDtValue = Value;
                }
            }
            catch (Exception ex)
            {
                //atribui o erro para o retorno do método
                Result.OperationException = new SerializableException(ex);
            }

            return Result;
        }

        /// <summary>
        /// Adiciona itens ao objeto SessionCardOrderMt.
        /// </summary>
        /// <param name="pUsrId">Id do usuário</param>
        /// <param name="pWpdId">Id do produto web</param>
        /// <param name="pIssId">Id da operadora de cartões</param>
        /// <param name="pCdId">Código do cartão</param>
        /// <param name="pCrdSnr">Número do cartão</param>
        /// <param name="pHlrId">Id do motivo de troca do cartão</param>
        /// <param name="pCardValue">Valor do cartão</param>
        /// <param name="pInactivateCard">Indica se vai inativar cartão (troca de carta</param>
        /// <param name="pItemDesc">Descrição do item</param>
        /// <param name="pConnInfo">Informação da conexão do banco</param>
        /// <param name="pSecondCard">if set to <c>true</c> [p second card].</param>
        /// <returns>Objeto do tipo <see cref="OperationResult" /> </returns>
        public OperationResult AddCardOrder(decimal pUsrId, decimal pWpdId, decimal pIssId, decimal pCdId, decimal pCrdSnr, decimal pCardValue, string pItemDesc, ConnectionInfo pConnInfo, bool pSecondCard, bool pInactivateCard, decimal pHlrId)
        {
            decimal RiId = 0;
            decimal UtId = 0;
            decimal PrvId = 0;
            decimal CtId = 0;
            decimal WbkId = 0;
            decimal AppIssId = 0;
            decimal AppId = 0;
            string ShortDesc = string.Empty;
            System.Data.DataTable Table;
            System.Data.DataTable Table2;
            SessionOrderDetail SessionCardOrderTmp;
            DataFieldCollection Found = new DataFieldCollection();
            DataFieldCollection DataFieldCardOrder = new DataFieldCollection();
            //inicializa objeto com valor indefinido
            OperationResult Result = new OperationResult();

            try
            {
                //user id
                UsrId = pUsrId;

                //valida se inativa cartão e se o usuário já selecionou a carta
                if (pInactivateCard && pHlrId <= 0)
                    Result.OperationException = new SerializableException(new Exception("HotListReasonNotSelected"));

                if (Result.IsValid)
                {
                    //Obtem o WebProduct
                    Found.Add(WebProductTd._WPD_ID, pWpdId);
                    Table = Select.TableFrom(QueryDictionaries.WebProductQd.qWebProductListById, Found, pConnInfo);

                    //Valida se o WebProduct foi localizado
                    if (Table.Rows.Count > 0)
                    {
                        // A category of 0 means "use the web product's category".
                        if (pCdId == 0)
                            pCdId = Convert.ToDecimal(Table.Rows[0][WebProductTd._CD_ID.Name]);
                        UtId = Convert.ToDecimal(Table.Rows[0][WebProductTd._UT_ID.Name]);
                        PrvId = Convert.ToDecimal(Table.Rows[0][WebProductTd._PRV_ID.Name]);
                        CtId = Convert.ToDecimal(Table.Rows[0][WebProductTd._CTE_ID.Name]);
                        WbkId = Convert.ToDecimal(Table.Rows[0][WebProductTd._ISS_ID.Name]);
                        AppIssId = Convert.ToDecimal(Table.Rows[0][WebProductTd._ISS_ID.Name]);
                        AppId = Convert.ToDecimal(Table.Rows[0][WebProductTd._APP_ID.Name]);
                        ShortDesc = Table.Rows[0][WebProductTd._WPD_SHORTDESC.Name].ToString();

                        //valida se existe alguma compra da mesma Provinência atribuida
                        //caso não exista nenhuma, atribui a provinência do item de compra a provinência da compra.
                        if (this.PrvId == 0 && PrvId > 0)
                            this.PrvId = PrvId;
                    }
                    else
                    {
                        Result.OperationException = new SerializableException(new Exception("WebProductNotFound"));
                    }
                }

                if (Result.IsValid)
                {
                    DataFieldCardOrder.Add(RechargeInfoTd._USR_ID, pUsrId);
                    DataFieldCardOrder.Add(RechargeInfoTd._PRV_ID, PrvId);
                    // A recharge info row for this user and provenance is required. Its first
                    // RI_ID is stored with the card item.
                    Result = RechargeInfo.ReturnRechargeInfo(pConnInfo, DataFieldCardOrder);
                    if (Result.IsValid)
                    {
                        Table2 = (System.Data.DataTable)Result.ReturnObject;
                        // An empty result is turned into the RechargeInfoNotFound error.
                        if (Table2.Rows.Count > 0)
                            RiId = Convert.ToDecimal(Table2.Rows[0][RechargeInfoTd._RI_ID.Name]);
                        else
                            Result.OperationException = new SerializableException(new Exception("RechargeInfoNotFound"));
                    }
                }

                //valida se não houve erros, continua
                if (Result.IsValid)
                {
                    //Adiciona o item de compra de cartão no objeto de carrinho de compra
                    Result = this.SessionCardOrderMt.Add(pUsrId, WbkId, pCdId, pCrdSnr, AppId, AppIssId, pWpdId, pCardValue, pItemDesc, UtId, RiId, PrvId, CtId, ShortDesc, pSecondCard, pInactivateCard, pHlrId, pConnInfo);

                    //valida se não houve erros ao adicionar a compra de cartão no carrinho de compra
                    if (Result.IsValid)
                    {
                        Result = SearchItemOrderDetail(OrderDetailType.Type.PedidoCartao);
                        //obtem o objeto SessionOrderDetail
                        SessionCardOrderTmp = (SessionOrderDetail)Result.ReturnObject;

                        //valida se o objeto está nulo                    
                        if (SessionCardOrderTmp == null)
                        {
                            //inicializa o objeto de detalhes do pedido, que representa o pedido
                            this.SessionOrderDetail.Add(new Mercury.DataObjects.SessionOrderDetail(OrderDetailType.Type.PedidoCartao, pCardValue));
                        }
                        else
                        {
                            //atribui o valor a compra da recarga.
                            SessionCardOrderTmp.OrderDtValue += pCardValue;
                        }
                    }

                    if (Result.IsValid)
                        //atribui o valor da taxa administrativa conforme o produto Web
                        this.PurchaseAdminTax = Convert.ToDecimal(this.ReturnAdminTax(pWpdId, this.PurchaseValue, 0, pConnInfo).ReturnObject);
                }
            }
            catch (Exception ex)
            {
                //atribui o erro para o retorno do método
                Result.OperationException = new SerializableException(ex);
            }
            //retorna objeto
            return Result;
        }

        /// <summary>
        /// Adiciona itens ao objeto SessionCardOrderMt.
        /// </summary>
        /// <param name="pUsrId">Id do usuário</param>
        /// <param name="pWpdId">Id do produto web</param>
        /// <param name="pIssId">Id da operadora de cartões</param>
        /// <param name="pCdId">Código do cartão</param>
        /// <param name="pCrdSnr">Número do cartão</param>
        /// <param name="pHlrId">Id do motivo de troca do cartão</param>
        /// <param name="pCardValue">Valor do cartão</param>
        /// <param name="pInactivateCard">Indica se vai inativar cartão (troca de carta</param>
        /// <param name="pItemDesc">Descrição do item</param>
        /// <param name="pConnInfo">Informação da conexão do banco</param>
        /// <param name="pSecondCard">if set to <c>true</c> [p second card].</param>
        /// <param name="pSecurityKey">The P security key.</param>
        /// <returns>Objeto do tipo <see cref="OperationResult" /> </returns>
        public OperationResult AddCardOrder(decimal pUsrId, decimal pWpdId, decimal pIssId, decimal pCdId, decimal pCrdSnr, decimal pCardValue, string pItemDesc, ConnectionInfo pConnInfo, bool pSecondCard, bool pInactivateCard, decimal pHlrId, string pSecurityKey)
        {
            decimal RiId = 0;
            decimal UtId = 0;
            decimal PrvId = 0;
            decimal CtId = 0;
            decimal WbkId = 0;
            decimal AppIssId = 0;
            decimal AppId = 0;
            string ShortDesc = string.Empty;
            System.Data.DataTable Table;
            System.Data.DataTable Table2;
            SessionOrderDetail SessionCardOrderTmp;
            DataFieldCollection Found = new DataFieldCollection();
            DataFieldCollection DataFieldCardOrder = new DataFieldCollection();
            //inicializa objeto com valor indefinido
            OperationResult Result = new OperationResult();

            try
            {
                //user id
                UsrId = pUsrId;

                //valida se inativa cartão e se o usuário já selecionou a carta
                if (pInactivateCard && pHlrId <= 0)
                    Result.OperationException = new SerializableException(new Exception("HotListReasonNotSelected"));

                // Web product condition 25 is evaluated before the key check. It is evaluated even
                // when the hot-list check above already failed.
                bool IsValidatePurchase = System.Convert.ToBoolean(CYREVIA.Mercury.DataObjects.WebProductxWebProductCondition.VerifyCondition(pWpdId, 25, pConnInfo).ReturnObject);

                if (IsValidatePurchase && Result.IsValid)
                {
                    // When that condition holds, the security key must match this user. Zero rows
                    // means the key does not belong to the user.
                    Result = CYREVIA.Mercury.DataObjects.User.GetUserByEncryptedKey(pConnInfo, pSecurityKey, pUsrId);

                    if (Result.IsValid)
                    {
                        if (((DataTable)Result.ReturnObject).Rows.Count == 0)
                        {
                            // A new result is created so the returned table is not carried along
                            // with the error.
                            Result = new OperationResult();
                            Result.AddErrorMessage("INVALID_SECURITY_KEY");
                        }
                    }
                }

                if (Result.IsValid)
                {
                    //Obtem o WebProduct
                    Found.Add(WebProductTd._WPD_ID, pWpdId);
                    Table = Select.TableFrom(QueryDictionaries.WebProductQd.qWebProductListById, Found, pConnInfo);

                    //Valida se o WebProduct foi localizado
                    if (Table.Rows.Count > 0)
                    {
                        if (pCdId == 0)
                            pCdId = Convert.ToDecimal(Table.Rows[0][WebProductTd._CD_ID.Name]);
                        UtId = Convert.ToDecimal(Table.Rows[0][WebProductTd._UT_ID.Name]);
                        PrvId = Convert.ToDecimal(Table.Rows[0][WebProductTd._PRV_ID.Name]);
                        CtId = Convert.ToDecimal(Table.Rows[0][WebProductTd._CTE_ID.Name]);
                        WbkId = Convert.ToDecimal(Table.Rows[0][WebProductTd._ISS_ID.Name]);
                        AppIssId = Convert.ToDecimal(Table.Rows[0][WebProductTd._ISS_ID.Name]);
                        AppId = Convert.ToDecimal(Table.Rows[0][WebProductTd._APP_ID.Name]);
                        ShortDesc = Table.Rows[0][WebProductTd._WPD_SHORTDESC.Name].ToString();

                        //valida se existe alguma compra da mesma Provinência atribuida
                        //caso não exista nenhuma, atribui a provinência do item de compra a provinência da compra.
                        if (this.PrvId == 0 && PrvId > 0)
                            this.PrvId = PrvId;
                    }
                    else
                    {
                        Result.OperationException = new SerializableException(new Exception("WebProductNotFound"));
                    }
                }

                if (Result.IsValid)
                {
                    DataFieldCardOrder.Add(RechargeInfoTd._USR_ID, pUsrId);
                    DataFieldCardOrder.Add(RechargeInfoTd._PRV_ID, PrvId);
                    Result = RechargeInfo.ReturnRechargeInfo(pConnInfo, DataFieldCardOrder);
                    if (Result.IsValid)
                    {
                        Table2 = (System.Data.DataTable)Result.ReturnObject;
                        if (Table2.Rows.Count > 0)
                            RiId = Convert.ToDecimal(Table2.Rows[0][RechargeInfoTd._RI_ID.Name]);
                        else
                            Result.OperationException = new SerializableException(new Exception("RechargeInfoNotFound"));
                    }
                }

                //valida se não houve erros, continua
                if (Result.IsValid)
                {
                    //Adiciona o item de compra de cartão no objeto de carrinho de compra
                    Result = this.SessionCardOrderMt.Add(pUsrId, WbkId, pCdId, pCrdSnr, AppId, AppIssId, pWpdId, pCardValue, pItemDesc, UtId, RiId, PrvId, CtId, ShortDesc, pSecondCard, pInactivateCard, pHlrId, pConnInfo);

                    //valida se não houve erros ao adicionar a compra de cartão no carrinho de compra
                    if (Result.IsValid)
                    {
                        Result = SearchItemOrderDetail(OrderDetailType.Type.PedidoCartao);
                        //obtem o objeto SessionOrderDetail
                        SessionCardOrderTmp = (SessionOrderDetail)Result.ReturnObject;

                        //valida se o objeto está nulo                    
                        if (SessionCardOrderTmp == null)
                        {
                            //inicializa o objeto de detalhes do pedido, que representa o pedido
                            this.SessionOrderDetail.Add(new Mercury.DataObjects.SessionOrderDetail(OrderDetailType.Type.PedidoCartao, pCardValue));
                        }
                        else
                        {
                            //atribui o valor a compra da recarga.
                            SessionCardOrderTmp.OrderDtValue += pCardValue;
                        }
                    }

                    if (Result.IsValid)
                        //atribui o valor da taxa administrativa conforme o produto Web
                        this.PurchaseAdminTax = Convert.ToDecimal(this.ReturnAdminTax(pWpdId, this.PurchaseValue, 0, pConnInfo).ReturnObject);
                }
            }
            catch (Exception ex)
            {
                //atribui o erro para o retorno do método
                Result.OperationException = new SerializableException(ex);
            }
            //retorna objeto
            return Result;
        }

        /// <summary>
        /// Remove o produto do objeto <see cref="SessionCardOrderMt"/>.
        /// </summary>
        /// <param name="pWpdId">Id do produto web</param>
        /// <returns>Objeto do tipo <see cref="OperationResult"/> </returns>
        public OperationResult RemoveCardOrder(decimal pWpdId)
        {
            //objeto do carrinho de compra do cartão
            SessionOrderDetail SessionCardOrderTmp = null;
            //objeto temporário que irá retornar o valor do método
            OperationResult Result = new OperationResult();

            try
            {
                //exclui os cartões do carrinho de compra
                this.SessionCardOrderMt.Remove(pWpdId);

                //valida se ao excluir todos os cartões, resta somente as compras de recargas
                //caso positivo, exclui a referencia da compra de cartão, para poder calcular valor de impostos de item de compras
                if (this.SessionCardOrderMt.SessionCardOrderDt.Count == 0)
                {
                    Result = SearchItemOrderDetail(OrderDetailType.Type.PedidoCartao);

                    if (Result.IsValid)
                        //obtem o objeto a excluir
                        SessionCardOrderTmp = (SessionOrderDetail)Result.ReturnObject;

                    //exclui o item que representa o pedido de cartão.
                    if (SessionCardOrderTmp != null)
                        this.SessionOrderDetail.Remove(SessionCardOrderTmp);
                }
                else
                {
                    Result = SearchItemOrderDetail(OrderDetailType.Type.PedidoCartao);
                    if (Result.IsValid && Result.ReturnObject != null)
                        ((SessionOrderDetail)Result.ReturnObject).OrderDtValue = this.SessionCardOrderMt.CardValue;
                }
            }
            catch (Exception ex)
            {
                //atribui o erro para o retorno do método
                Result.OperationException = new SerializableException(ex);
            }

            return Result;
        }

        /// <summary>
        /// Procura por um determinado item no carrinho de compra
        /// </summary>
        /// <param name="pOrderDetailType">Tipo do item que será pesquisado</param>
        /// <returns>Objeto do tipo <see cref="SessionOrderDetail"/></returns>
        public OperationResult SearchItemOrderDetail(OrderDetailType.Type pOrderDetailType)
        {
            OperationResult Result = new OperationResult();
            SessionOrderDetail Session;
            //objeto de retorno
            try
            {
                // Find returns the first entry of the type, or null when none exists. A null
                // return object still counts as a valid result.
                Session = this.SessionOrderDetail.Find(Item => Item.OrderDetailType == pOrderDetailType);
                Result.ReturnObject = Session;
            }
            catch (Exception ex)
            {
                //atribui o erro para o retorno do método
                Result.OperationException = new SerializableException(ex);
            }

            return Result;

        }

        /// <summary>
        /// Altera o valor de recarga de um item do objeto SessionRechargeOrderMt.
        /// </summary>
        /// <param name="pIssId">The p iss identifier.</param>
        /// <param name="pCdId">The p cd identifier.</param>
        /// <param name="pCrdSnr">The p CRD SNR.</param>
        /// <param name="pAppId">The p application identifier.</param>
        /// <param name="pRechargeValue">The p recharge value.</param>
        /// <param name="pWpdId">The p WPD identifier.</param>
        /// <param name="pPMCode">The p PM code.</param>
        /// <param name="pConnInfo">The p conn information.</param>
        /// <returns></returns>
        public OperationResult ChangeRechargeValueItem(decimal pIssId, decimal pCdId, decimal pCrdSnr, decimal pAppId, decimal pRechargeValue, decimal pWpdId, int pPMCode, ConnectionInfo pConnInfo)
        {
            decimal Value = 0;
            OperationResult Result = new OperationResult();
            try
            {
                // The item's new value is applied in the sub-order first, so PurchaseValue below
                // already reflects it.
                Result = this.SessionRechargeOrderMt.ChangeRechargeValueItem(pIssId, pCdId, pCrdSnr, pAppId, pRechargeValue, pWpdId, pConnInfo);
                //atribui o valor da taxa administrativa conforme o prduto Web
                if (Result.IsValid)
                    this.PurchaseAdminTax = Convert.ToDecimal(this.ReturnAdminTax(pWpdId, this.PurchaseValue, pPMCode, pConnInfo).ReturnObject);

                //Soma pedido de recarga, para adicionar no item DTOrderType
                foreach (SessionRechargeOrderDt Item in this.SessionRechargeOrderMt.SessionRechargeOrderDt)
                {
                    Value = Value + Item.RechargeValue;
                }

                // Result is replaced here, so a failure from the change above is not returned to
                // the caller once this search succeeds.
                Result = SearchItemOrderDetail(OrderDetailType.Type.PedidoRecarga);
                if (Result.IsValid)
                {
                    SessionOrderDetail SessionRechargeOrderTmp = (SessionOrderDetail)Result.ReturnObject;

                    if (SessionRechargeOrderTmp == null)
                    {
                        //inicializa o objeto de detalhes do pedido, que representa o pedido
                        this.SessionOrderDetail.Add(new Mercury.DataObjects.SessionOrderDetail(OrderDetailType.Type.PedidoRecarga, Value));
                    }
                    else
                    {
                        SessionRechargeOrderTmp.OrderDtValue = Value;
                    }
                }
                else
                {
                    //inicializa o objeto de detalhes do pedido, que representa o pedido
                    this.SessionOrderDetail.Add(new Mercury.DataObjects.SessionOrderDetail(OrderDetailType.Type.PedidoRecarga, Value));
                }
            }
            catch (Exception ex)
            {
                //atribui o erro para o retorno do método
                Result.OperationException = new SerializableException(ex);
            }

            return Result;
        }

        /// <summary>
        /// Valida a recarga, para validar se a mesma poderá ser concluída.
        /// </summary>
        /// <param name="pWebProductTable">Tabela de produtos web.</param>
        /// <param name="pFieldRechargeOrderDt">parâmetros do da tabela RechargeOrderDt.</param>
        /// <param name="pCultureUI">Objeto de cultura</param>
        /// <param name="pConnInfo">Informação da conexão do banco</param>
        /// <param name="pUsrId">objeto de usuário</param>
        /// <param name="pItemValue">valor da recarga</param>
        /// <param name="pRomDate">Data da recarga</param>
        /// <returns>Resultado da operação</returns>
        public OperationResult ValidateRechargeOrder(System.Data.DataTable pWebProductTable, DataFieldCollection pFieldRechargeOrderDt, CultureInfo pCultureUI, ConnectionInfo pConnInfo, decimal pUsrId, decimal pItemValue, DateTime pRomDate)
        {
            // This overload sends 0 for both SF_ID and PM_CODE.
            return ValidateRechargeOrder(pWebProductTable, pFieldRechargeOrderDt, pCultureUI, pConnInfo, pUsrId, pItemValue, pRomDate, 0, 0);
        }

        /// <summary>
        /// Validates the recharge order.
        /// </summary>
        /// <param name="pWebProductTable">The p web product table.</param>
        /// <param name="pFieldRechargeOrderDt">The p field recharge order dt.</param>
        /// <param name="pCultureUI">The p culture UI.</param>
        /// <param name="pConnInfo">The p conn information.</param>
        /// <param name="pUsrId">The p usr identifier.</param>
        /// <param name="pItemValue">The p item value.</param>
        /// <param name="pRomDate">The p rom date.</param>
        /// <param name="pSF_ID">The P_SF_ ID.</param>
        /// <param name="pPM_CODE">The P_PM_ CODE.</param>
        /// <returns></returns>
        public OperationResult ValidateRechargeOrder(System.Data.DataTable pWebProductTable, DataFieldCollection pFieldRechargeOrderDt, CultureInfo pCultureUI, ConnectionInfo pConnInfo, decimal pUsrId, decimal pItemValue, DateTime pRomDate, decimal pSF_ID, decimal pPM_CODE)
        {
            OperationResult Result = new OperationResult();
            try
            {
                Result = CallValidateRechargeOrderProc(
                            pConnInfo
                            ,
                            pUsrId
                            ,
                            ((Dictionary<DataField, object>)pFieldRechargeOrderDt)[CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeOrderDtTd._ISS_ID].DBToDecimal()
                            ,
                            ((Dictionary<DataField, object>)pFieldRechargeOrderDt)[CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeOrderDtTd._CD_ID].DBToDecimal()
                            ,
                            ((Dictionary<DataField, object>)pFieldRechargeOrderDt)[CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeOrderDtTd._CRD_SNR].DBToDecimal()
                            ,
                            ((Dictionary<DataField, object>)pFieldRechargeOrderDt)[CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeOrderDtTd._APP_ID].DBToDecimal()
                            ,
                            ((Dictionary<DataField, object>)pFieldRechargeOrderDt)[CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeOrderDtTd._ISS_ID].DBToDecimal()
                            ,
                            pItemValue
                            ,
                            pRomDate
                            , pSF_ID
                            , pWebProductTable.Rows[0][CYREVIA.Mercury.DataObjects.TableDefinitions.WebProductTd._WPD_ID.Name].DBToDecimal()
                            , pPM_CODE);

                // Only failed validations are mapped. A valid result is returned unchanged.
                if (!Result.IsValid) //de acordo com a tabela de erros, muitas mensagens devem ser tratadas
                {
                    SetValidateRechargeOrderReturnMessage(pConnInfo, pWebProductTable, pCultureUI, pPM_CODE, Result);
                }
            }
            catch (Exception ex)
            {
                //atribui o erro para o retorno do método
                Result.OperationException = new SerializableException(ex);
            }
            return Result;
        }
        #endregion Métodos Públicos

        #region Métodos Privados

        /// <summary>
        /// Turns the procedure's error code into a user message key. Codes that only need renaming
        /// are replaced in place. Codes that need a limit are replaced by a key plus that limit,
        /// formatted for the user's culture.
        /// </summary>
        private void SetValidateRechargeOrderReturnMessage(ConnectionInfo pConnInfo, System.Data.DataTable pWebProductTable, CultureInfo pCultInfo, decimal pPM_CODE, OperationResult pOperationResult)
        {
            bool errMsgAlterada = false;
            if (!pOperationResult.IsValid)
            {
                DataFieldCollection Found;
                OperationResult Result;
                System.Data.DataTable Table;
                // Only the first error message is inspected. Any further messages are kept as they
                // are unless a case below clears the list.
                var msgERRO = pOperationResult.ErrorMessages[0];

                string[] customMessages;
                switch (msgERRO)
                {

                    case "EX_CRD_STATUS_INACTIVE":

                        errMsgAlterada = true;

                        // Rename-only codes overwrite index 0 and keep any other messages that
                        // follow it.
                        pOperationResult.ErrorMessages[0] = "CardInative";
                        break;
                    case "EX_WPD_MINFIRSTSELLVALUE":

                        errMsgAlterada = true;

                        // The list is cleared before adding, so the result holds only the
                        // formatted message and not the raw code as well.
                        pOperationResult.ErrorMessageClear();

                        // "{0:c}" formats the product's limit as currency in pCultInfo. For
                        // example, 10.5 under pt-BR becomes "R$ 10,50". The value comes from the
                        // first row of the web product table.
                        customMessages = new string[] { string.Format(pCultInfo, "{0:c}", pWebProductTable.Rows[0][WebProductTd._WPD_MINFIRSTSELLVALUE.Name]) };
                        pOperationResult.AddErrorMessage("PurchaseValueLessThatMinFirstSellValue", customMessages);
                        break;
                    case "EX_WPD_MINSELLVALUE":

                        errMsgAlterada = true;

                        pOperationResult.ErrorMessageClear();

                        customMessages = new string[] { string.Format(pCultInfo, "{0:c}", pWebProductTable.Rows[0][WebProductTd._WPD_MINSELLVALUE.Name]) };
                        pOperationResult.AddErrorMessage("PurchaseValueLessThatMinSellValue", customMessages);
                        break;
                    case "EX_WPD_MAXVALUE":

                        errMsgAlterada = true;

                        pOperationResult.ErrorMessageClear();

                        customMessages = new string[] { string.Format(pCultInfo, "{0:c}", pWebProductTable.Rows[0][WebProductTd._WPD_MAXVALUE.Name]) };
                        // The limit shown here is WPD_MAXVALUE from the product row.
                        pOperationResult.AddErrorMessage("PurchaseValueGreaterThatMinSellValue", customMessages);
                        break;
                    case "EX_CARD_IN_HOTLIST":
                        errMsgAlterada = true;

                        pOperationResult.ErrorMessages[0] = "CardInHotList";
                        break;
                    case "EX_STUDENT_QUOTA_EXCEEDED":
                        errMsgAlterada = true;

                        pOperationResult.ErrorMessages[0] = "StudentQuoteLimitExceeded";
                        break;
                    case "EX_ERROR_VALIDATESTUDENTQUOTA":
                        errMsgAlterada = true;

                        pOperationResult.ErrorMessages[0] = "ErrorValidatingStudentQuote";
                        break;
                    case "EX_INVALID_STUDENT_DATE":
                        errMsgAlterada = true;

                        pOperationResult.ErrorMessages[0] = "ValidityDateStudentToRecharge";
                        break;
                }

                //Se errMsgAlterada for false, executa a verificação nas outras tabelas.
                if (!errMsgAlterada)
                {
                    Found = new DataFieldCollection();
                    Found.Add(WebProductXPaymentModesTd._WPD_ID, pWebProductTable.Rows[0][WebProductTd._WPD_ID.Name]);
                    Found.Add(WebProductXPaymentModesTd._PM_CODE, pPM_CODE);
                    Found.Add(WebProductXPaymentModesTd._WPDPM_STATUS, RegStatus.Active);
                    Result = WebProductXPaymentModes.List(pConnInfo, Found);

                    if (Result.IsValid)
                    {
                        Table = (System.Data.DataTable)Result.ReturnObject;
                        // If no active row exists for this payment mode, or the lookup fails, the
                        // raw procedure code stays as the message.
                        if (Table.Rows.Count > 0)
                        {
                            // The switch reads the message again. This is still the untouched
                            // procedure code, because nothing above changed it when errMsgAlterada
                            // is false.
                            switch (pOperationResult.ErrorMessages[0])
                            {
                                case "EX_WPDPM_MIN_VALUE":
                                    errMsgAlterada = true;

                                    pOperationResult.ErrorMessageClear();

                                    // The limit is taken from the first matching payment-mode row
                                    // only.
                                    customMessages = new string[] { string.Format(pCultInfo, "{0:c}", Table.Rows[0][WebProductXPaymentModesTd._WPDPM_MINVALUE.Name]) };
                                    // The key stays the same as the procedure code. Only the
                                    // formatted limit is added as its argument.
                                    pOperationResult.AddErrorMessage("EX_WPDPM_MIN_VALUE", customMessages);
                                    break;
                                case "EX_WPDPM_MAX_VALUE":
                                    errMsgAlterada = true;

                                    pOperationResult.ErrorMessageClear();

                                    customMessages = new string[] { string.Format(pCultInfo, "{0:c}", Table.Rows[0][WebProductXPaymentModesTd._WPDPM_MAXVALUE.Name]) };
                                    pOperationResult.AddErrorMessage("EX_WPDPM_MAX_VALUE", customMessages);
                                    break;

                                case "EX_WPDPM_ORDER_MAX_VALUE":
                                    errMsgAlterada = true;

                                    pOperationResult.ErrorMessageClear();

                                    customMessages = new string[] { string.Format(pCultInfo, "{0:c}", Table.Rows[0][WebProductXPaymentModesTd._WPDPM_ORDERMAXVALUE.Name]) };
                                    pOperationResult.AddErrorMessage("EX_WPDPM_ORDER_MAX_VALUE", customMessages);
                                    break;

                                case "EX_WPDPM_MAX_TIMES":
                                    errMsgAlterada = true;

                                    pOperationResult.ErrorMessageClear();

                                    // The maximum number of times is shown as a plain number, not
                                    // as currency.
                                    customMessages = new string[] { Table.Rows[0][WebProductXPaymentModesTd._WPDPM_MAXTIMES.Name].ToString() };
                                    pOperationResult.AddErrorMessage("EX_WPDPM_MAX_TIMES", customMessages);
                                    break;

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Retorna os valores de acordo com as taxas administrativas do produto web.
        /// </summary>
        /// <param name="pWpdId">Id do produto web.</param>
        /// <param name="pRechargeValue">Valor da recarga.</param>
        /// <param name="pPMCode">The p PM code.</param>
        /// <param name="pConnInfo">Informação da conexão do banco.</param>
        /// <returns>Objeto do tipo <see cref="OperationResult"/> </returns>
        private OperationResult ReturnAdminTax(decimal pWpdId, decimal pRechargeValue, int pPMCode, ConnectionInfo pConnInfo)
        {
            decimal AdminTax = 0;
            //inicializadndo objeto temporário
            System.Data.DataTable Table;
            //inicializa objeto com valor indefinido
            OperationResult Result = new OperationResult();
            DataFieldCollection Found = new DataFieldCollection();

            try
            {
                Found.Add(WebProductTaxTd._WPD_ID, pWpdId);
                Found.Add(WebProductTaxTd._PM_CODE, pPMCode);
                // Callers pass the whole cart value here (PurchaseValue), not the value of the
                // single item just added.
                Found.Add(OrderDetailTd._ODDT_ORDEVALUE, pRechargeValue);

                //obtem a tabela WebProductTax.
                Result = WebProductTax.GetWebProductTax(pConnInfo, Found);

                //converto retorno em tabela
                Table = (System.Data.DataTable)Result.ReturnObject;

                //verifica se retornou um objeto valido
                if (Table.Rows.Count > 0)
                {
                    //caso o termo que representa a taxa por valor seja igual a 1, a taxa administrativa será o valor atribuido na tabela
                    if (Convert.ToDecimal(Table.Rows[0][WebProductTaxTd._WPDTT_ID.Name]) == Convert.ToDecimal(WebProductTaxType.Type.TaxaPorValor))
                    {
                        // The column is unboxed with a direct (decimal) cast, so it must hold a
                        // decimal. Any other type throws, and the catch below turns that into an
                        // error result.
                        AdminTax = (decimal)Table.Rows[0][WebProductTaxTd._WPDT_ADMINTAX.Name];
                    }
                    //caso o termo que representa a taxa por porcentagem seja igual a 2, a taxa administrativa será o valor com base na porcentagem
                    //atribuída.
                    else if (Convert.ToDecimal(Table.Rows[0][WebProductTaxTd._WPDTT_ID.Name]) == Convert.ToDecimal(WebProductTaxType.Type.TaxaPorPorcentagem))
                    {
                        // Percentage fee over the value passed in. For example, a value of 50 at a
                        // rate of 2.5 gives 50 * 2.5 / 100 = 1.25. Only the first row returned is
                        // used.
                        AdminTax = pRechargeValue * ((decimal)Table.Rows[0][WebProductTaxTd._WPDT_ADMINTAX.Name]) / 100;
                    }
                }

                // AdminTax stays 0 when no rate applies, so callers always get a decimal back
                // unless an exception occurred.
                Result.ReturnObject = AdminTax;
            }
            catch (Exception ex)
            {
                //atribui o erro para o retorno do método
                Result.OperationException = new SerializableException(ex);
            }

            return Result;
        }

        /// <summary>
        /// get ConnectionString from configuration and call stored procedure
        /// </summary>
        /// <param name="pConnInfo"></param>
        /// <param name="pUSR_ID"></param>
        /// <param name="pISS_ID"></param>
        /// <param name="pCD_ID"></param>
        /// <param name="pCRD_SNR"></param>
        /// <param name="pAPP_ID"></param>
        /// <param name="pAPP_ISS_ID"></param>
        /// <param name="pROD_AMOUNT"></param>
        /// <param name="pROM_DATE"></param>
        /// <param name="pSF_ID"></param>
        /// <param name="pWPD_ID"></param>
        /// <param name="pPM_CODE"></param>
        /// <returns></returns>
        private OperationResult CallValidateRechargeOrderProc(ConnectionInfo pConnInfo, decimal pUSR_ID, decimal pISS_ID, decimal pCD_ID, decimal pCRD_SNR, decimal pAPP_ID, decimal pAPP_ISS_ID, decimal pROD_AMOUNT, DateTime pROM_DATE, decimal pSF_ID, decimal pWPD_ID, decimal pPM_CODE)
        {
            OperationResult Result = new OperationResult();
            IDataParameter Pr;
            List<IDataParameter> Parameters = new List<IDataParameter>();

            try
            {

                // The procedure takes its arguments by name, but the output values are read back
                // by index further down, so both the names and the order of addition matter.
                CYREVIA.Framework.DataBase.SqlQuery Query = new CYREVIA.Framework.DataBase.SqlQuery(Instance.CreateDatabase(pConnInfo), "WSAL_VALIDATERECHARGEORDER");
                //Procedure Version
                Pr = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)Pr).OracleType = System.Data.OracleClient.OracleType.Number;
                Pr.ParameterName = "P_PROC_VERSION";
                Pr.Direction = ParameterDirection.Input;
                // A fixed value sent as P_PROC_VERSION. Change it only together with the procedure
                // that reads it.
                Pr.Value = 14001;
                Parameters.Add(Pr);

                //Validation Result
                Pr = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)Pr).OracleType = System.Data.OracleClient.OracleType.Number;
                // P_RESULT has no value on input. The procedure fills it, and "0" means the top-up
                // passed validation.
                Pr.ParameterName = "P_RESULT";
                Pr.Direction = ParameterDirection.Output;
                Parameters.Add(Pr);

                //Result Message
                Pr = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)Pr).OracleType = System.Data.OracleClient.OracleType.VarChar;
                ((System.Data.OracleClient.OracleParameter)Pr).Size = 1000;
                // An output VarChar needs a Size. A message longer than 1000 characters does not
                // fit this buffer.
                Pr.ParameterName = "P_RESULT_MSG";
                Pr.Direction = ParameterDirection.Output;
                Parameters.Add(Pr);

                //USR_ID
                Pr = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)Pr).OracleType = System.Data.OracleClient.OracleType.Number;
                Pr.ParameterName = "P_USR_ID";
                Pr.Direction = ParameterDirection.Input;
                Pr.Value = pUSR_ID;
                Parameters.Add(Pr);

                //ISS_ID
                Pr = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)Pr).OracleType = System.Data.OracleClient.OracleType.Number;
                Pr.ParameterName = "P_ISS_ID";
                Pr.Direction = ParameterDirection.Input;
                Pr.Value = pISS_ID;
                Parameters.Add(Pr);

                //CD_ID
                Pr = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)Pr).OracleType = System.Data.OracleClient.OracleType.Number;
                Pr.ParameterName = "P_CD_ID";
                Pr.Direction = ParameterDirection.Input;
                Pr.Value = pCD_ID;
                Parameters.Add(Pr);

                //CRD_SNR
                Pr = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)Pr).OracleType = System.Data.OracleClient.OracleType.Number;
                Pr.ParameterName = "P_CRD_SNR";
                Pr.Direction = ParameterDirection.Input;
                Pr.Value = pCRD_SNR;
                Parameters.Add(Pr);

                //APP_ID
                Pr = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)Pr).OracleType = System.Data.OracleClient.OracleType.Number;
                Pr.ParameterName = "P_APP_ID";
                Pr.Direction = ParameterDirection.Input;
                Pr.Value = pAPP_ID;
                Parameters.Add(Pr);

                //APP_ISS_ID
                Pr = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)Pr).OracleType = System.Data.OracleClient.OracleType.Number;
                Pr.ParameterName = "P_APP_ISS_ID";
                Pr.Direction = ParameterDirection.Input;
                Pr.Value = pAPP_ISS_ID;
                Parameters.Add(Pr);

                //ROD_AMOUNT
                Pr = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)Pr).OracleType = System.Data.OracleClient.OracleType.Number;
                Pr.ParameterName = "P_ROD_AMOUNT";
                Pr.Direction = ParameterDirection.Input;
                Pr.Value = pROD_AMOUNT;
                Parameters.Add(Pr);

                //ROM_DATE
                Pr = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)Pr).OracleType = System.Data.OracleClient.OracleType.DateTime;
                // The date goes in as OracleType.DateTime, so the time of day travels with it. The
                // caller passes DateTime.Now.
                Pr.ParameterName = "P_ROM_DATE";
                Pr.Direction = ParameterDirection.Input;
                Pr.Value = pROM_DATE;
                Parameters.Add(Pr);

                //SF_ID
                Pr = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)Pr).OracleType = System.Data.OracleClient.OracleType.Number;
                Pr.ParameterName = "P_SF_ID";
                Pr.Direction = ParameterDirection.Input;
                Pr.Value = pSF_ID;
                Parameters.Add(Pr);


                //WPD_ID
                Pr = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)Pr).OracleType = System.Data.OracleClient.OracleType.Number;
                Pr.ParameterName = "P_WPD_ID";
                Pr.Direction = ParameterDirection.Input;
                Pr.Value = pWPD_ID;
                Parameters.Add(Pr);


                //PM_CODE
                Pr = Query.DataBase.CreateParameter();
                ((System.Data.OracleClient.OracleParameter)Pr).OracleType = System.Data.OracleClient.OracleType.Number;
                Pr.ParameterName = "P_PM_CODE";
                Pr.Direction = ParameterDirection.Input;
                Pr.Value = pPM_CODE;
                Parameters.Add(Pr);

                Query.Parameters.AddRange(Parameters);
                Query.ExecuteNonQueryProc();

                // Parameters are read back by position. Index 1 is P_RESULT and index 2 is
                // P_RESULT_MSG, in the order they were added above, so adding or reordering
                // parameters before them changes what is read here. Any result other than "0"
                // turns the procedure's message into the error key that
                // SetValidateRechargeOrderReturnMessage maps.
                if (Query.Parameters[1].Value.ToString() != "0")
                    Result.AddErrorMessage(Query.Parameters[2].Value.ToString());
            }
            catch (Exception ex)
            {
                // A failure while calling the procedure is reported as an error message, not as
                // OperationException. Its text then reaches SetValidateRechargeOrderReturnMessage,
                // matches none of the known codes and is returned unchanged.
                Result.AddErrorMessage(ex.Message);
            }

            return Result;
        }



        #endregion
    }
}
