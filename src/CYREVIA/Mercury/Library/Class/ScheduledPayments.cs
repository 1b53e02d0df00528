/*
 * Reads and writes rows of the SCHEDULEDPAYMENTS table. Static lookups select rows with status 'A'
 * for a PRV_ID and ROM transaction id, fetch a billet joined with its cedente, order and bill
 * closure, or sum a billet's value and fee. Two Update overloads change rows matched either by
 * SP_NN and bank or by order or transaction id plus PRV_ID. SaveScheduledPayment is the creation
 * path: it returns the order's existing row if there is one. Otherwise it loads the order and
 * cedente, draws the next NossoNumero value, derives the due date from system parameters, totals
 * the order value and inserts a new 'A' row in a transaction. Methods taking ConnectionInfo report
 * errors through OperationResult; the others throw or, in GetBilletValue, fall back to 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.ComponentModel;



namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Marked Serializable; the class declares no fields, so every method builds its command or
    /// query on each call and nothing is shared between calls.
    /// </summary>
    [Serializable]
    public sealed class ScheduledPayments : CYREVIA.Mercury.Library.Base.Object
    {
        #region Enuns

        /// <summary>
        /// Tipo de inconsistência no pedido
        /// </summary>
        public enum InconsistencyType
        {
            /// <summary>
            /// None is 0, the enum's default, so an uninitialised InconsistencyType reads as no
            /// inconsistency.
            /// </summary>
            [DescriptionAttribute("Nenhuma inconsistência")]
            None = 0,

            /// <summary>
            /// The two value cases compare the amount paid with the order value in opposite
            /// directions; the Description text supplies the display label.
            /// </summary>
            [DescriptionAttribute("Valor pago menor que do pedido")]
            PaidValueLessThanValueOrder = 1,

            [DescriptionAttribute("Valor pago maior que do pedido")]
            PaidValueMoreThanValueOrder = 2,
            
            /// <summary>
            /// The description text treats any order status other than NOVO as invalid.
            /// </summary>
            [DescriptionAttribute("Status do pedido inválido (diferente de NOVO)")]
            InvalidOrderStatus = 3,
        }

        /// <summary>
        /// Modo Manual ou Importação Bancária
        /// </summary>
        public enum ScheduledPaymentMode
        {
            
            /// <summary>
            /// Values start at 1, so this enum's default 0 matches no named member.
            /// </summary>
            [DescriptionAttribute("Manual")]
            Manual = 1,
            
            [DescriptionAttribute("Importação bancária")]
            ReturnBankFile = 2,
        }

        public enum PaymentType
        {
            RechargeOrder = 1,
            ServiceTax = 2,
        }
        
        public enum ScheduledPaymentsAction
        {
            [DescriptionAttribute("Liberar")]
            Release = 1,
        }

        #endregion

        #region Constructors
        public ScheduledPayments()
        {
        }

        #endregion


        #region Properties and Variables
        #endregion

        #region Query Dictionaries

        //Recupera todos os pedido avulsos não pagos referentes ao ponto de venda
        private const string gGetScheduledPayments = @"SELECT SP.SP_ID,
                                                              SP.BK_ID,
                                                              SP.CED_ID,
                                                              SP.NN_ID,
                                                              SP.PRV_ID,
                                                              SP.SP_DTVCTO,
                                                              SP.SP_DTPROCESS,
                                                              SP.SP_STATUS, 
                                                              SP.SP_NN,
                                                              SP.SP_VALUE,
                                                              SP.SP_TAXAADMINISTRATIVA,
                                                              SP.SP_VALORBOLETO,
                                                              SP.SP_ROMTRANID,
                                                              SP.SP_DTPAYMENT,
                                                              SP.SP_DTCREDIT,
                                                              SP.SP_TYPE,
                                                              SP.COM_ID,
                                                              SP.SP_ACTION,
                                                              SP.OD_ID,
                                                              SP.UPBC_ID,
                                                              SP.SPT_ID,
                                                              SP.SP_SERVICEFEE, 
                                                              SP.SP_FILEGENERATED, 
                                                              SP.SP_PENALTYTYPE,
                                                              SP.SP_PENALTYAMNT,
                                                              SP.SP_INTERESTTYPE,
                                                              SP.SP_INTERESTAMNT,
                                                              SP.SP_OVERDUEPENALTYAMNT,
                                                              SPRC.SPRC_DESCRIPTION
                                                         FROM SCHEDULEDPAYMENTS SP
                                                         LEFT JOIN SCHEDULEDPAYMENTSRETURNCODES SPRC
                                                           ON SPRC.SPRC_ID = SP.SPRC_ID
                                                        WHERE SP.SP_ROMTRANID = >>ROM_TRANID 
                                                          AND SP.PRV_ID = >>PRV_ID
                                                          AND SP.SP_STATUS = 'A'
                                                            ORDER BY 1 DESC";


        //Recupera todos os pedido avulsos não pagos referentes ao ponto de venda de acordo com o tipo de taxa avulsa
        private const string gGetScheduledPaymentsBySPT = @"SELECT SP_ID,
                                                              BK_ID,
                                                              CED_ID,
                                                              NN_ID,
                                                              PRV_ID,
                                                              SP_DTVCTO,
                                                              SP_DTPROCESS,
                                                              SP_STATUS, 
                                                              SP_NN,
                                                              SP_VALUE,
                                                              SP_TAXAADMINISTRATIVA,
                                                              SP_VALORBOLETO,
                                                              SP_ROMTRANID,
                                                              SP_DTPAYMENT,
                                                              SP_DTCREDIT,
                                                              SP_TYPE,
                                                              COM_ID,
                                                              SP_ACTION,
                                                              OD_ID,
                                                              UPBC_ID,
                                                              SPT_ID,
                                                              SP_SERVICEFEE,
                                                              SP_OVERDUEPENALTYAMNT
                                                         FROM SCHEDULEDPAYMENTS 
                                                        WHERE SP_ROMTRANID = >>ROM_TRANID 
                                                          AND PRV_ID = >>PRV_ID
                                                          AND SPT_ID = >>SPT_ID
                                                          AND SP_STATUS = 'A'";


        /// <summary>
        /// Has no WHERE clause of its own; getBillet appends one. The cedente join is INNER, so a
        /// row whose CED_ID has no CEDENTE match is not returned. The order and bill closure joins
        /// are LEFT OUTER, which leaves OD_DATE or UPBC_GENERATIONDATE null when the row has no
        /// order or closure.
        /// </summary>
        private const string gGetBillet = @"SELECT
    SP.SP_ID, SP.BK_ID, SP.CED_ID, SP.NN_ID, SP.PRV_ID, SP.SP_DTVCTO, SP.SP_DTPROCESS, SP.SP_STATUS,
    SP.SP_REGDATE, SP.SP_REGUSER, SP.SP_NN, SP.SP_VALUE, SP.SP_TAXAADMINISTRATIVA, SP.SP_VALORBOLETO,
    SP.SP_ROMTRANID, SP.SP_DTPAYMENT, SP.SP_DTCREDIT, SP.SP_TYPE, SP.COM_ID, SP.SP_ACTION, SP.OD_ID,
    SP.UPBC_ID, CED.CED_DESC, CED.CED_DESCSHORT, CED.CED_AGENCY, CED.CED_CODCEDENTE, CED.CED_ESPECIE,
    CED.CED_OBS01, CED.CED_OBS02, CED.CED_OBS03, CED.CED_OBS04, CED.CED_OBS05, CED.CED_LOCALPGTO,
    CED.CED_ACEITE, CED.CED_USOBANCO, CED.CED_CARTEIRA, CED.CED_QTDE, CED.CED_INSTRUCT1,
    CED.CED_INSTRUCT2, CED.CED_STATUS, CED.CED_REGDATE, CED.CED_REGUSER, CED.CED_TAXAADMINISTRATIVA,
    CED.CED_VALORBOLETO, CED.CED_FIMNOSSONUMERO, CED.CED_ARQUIVOLICENCA, CED.CED_REGEXNOSSONUMERO,
    CED.CED_CC, OD.OD_DATE, UPBC.UPBC_GENERATIONDATE, CED_PENALTYTYPE, CED_PENALTYVALUE,
    CED_INTERESTTYPE, CED_INTERESTVALUE
FROM
    SCHEDULEDPAYMENTS SP INNER JOIN CEDENTE CED ON SP.CED_ID = CED.CED_ID
    LEFT OUTER JOIN ORDERMT OD ON SP.OD_ID = OD.OD_ID
    LEFT OUTER JOIN USAGEPLANBILLCLOSURE UPBC ON SP.UPBC_ID = UPBC.UPBC_ID";

        /// <summary>
        /// Returns one column, aliased SP_VALUE, holding the stored value plus the billet fee. For
        /// SP_VALUE 100.00 and SP_VALORBOLETO 3.50 it yields 103.50; under standard SQL a NULL in
        /// either column makes the sum NULL.
        /// </summary>
        private const string gGetBilletValue = @"SELECT SP_VALUE + SP_VALORBOLETO SP_VALUE 
                                                   FROM SCHEDULEDPAYMENTS 
                                                  WHERE SP_NN =>>SP_NN 
                                                    AND BK_ID = >>BK_ID";
        #endregion

        #region Public Methods
             /// <summary>
        /// Atualiza Scheduled Payment pelo nosso número e banco
        /// </summary>
          public void Update(Transaction pTransaction, string pSP_NN, decimal pBankId, FieldList pFieldValues)
        {
            try
            {
                // Fields in pFieldValues form the SET list. The WHERE text names parameters with
                // QueryParameter.ParmSymbol, and Conditions binds their values under the same
                // names. Every row with this SP_NN and BK_ID is updated, so the pair is relied
                // upon to pick out one billet.
                UpdateCommand lUpdateScheduledPayments = new UpdateCommand("SCHEDULEDPAYMENTS");
                lUpdateScheduledPayments.Fields.AddRange(pFieldValues);
                lUpdateScheduledPayments.Condition = @"WHERE 
                                                SP_NN = " + QueryParameter.ParmSymbol + @"SP_NN
                                            AND BK_ID = " + QueryParameter.ParmSymbol + @"BK_ID
                                        ";
                lUpdateScheduledPayments.Conditions.Add("SP_NN", pSP_NN);
                lUpdateScheduledPayments.Conditions.Add("BK_ID", pBankId);
                // Runs inside the caller's transaction; this method neither commits nor rolls it
                // back.
                lUpdateScheduledPayments.Execute(pTransaction);
            }
            catch (Exception ex)
            {
                // Any failure, including one from Execute, is rethrown with a fixed message, and
                // the original is kept as InnerException.
                throw new Exception("Erro ao atualizar registro da tabela SCHEDULEDPAYMENTS", ex);
            }
        }

        /// <summary>
        /// Atualiza Scheduled Payment
        /// </summary>
        public void Update(Transaction pTransaction, decimal pOD_ID, decimal pRomTranId, decimal pPrvId, FieldList pFieldValues)
        {
            try
            {
                UpdateCommand lUpdateScheduledPayments = new UpdateCommand("SCHEDULEDPAYMENTS");
                lUpdateScheduledPayments.Fields.AddRange(pFieldValues);
                // A positive pOD_ID selects rows by order. Zero or a negative value falls back to
                // SP_ROMTRANID: for pOD_ID 0 and pRomTranId 555, the filter becomes SP_ROMTRANID =
                // 555 AND PRV_ID. Only one of the two ids is bound, and the other argument is
                // ignored.
                if (pOD_ID > 0)
                {
                    lUpdateScheduledPayments.Condition = @"WHERE OD_ID = " + QueryParameter.ParmSymbol + @"OD_ID
                                               AND PRV_ID = " + QueryParameter.ParmSymbol + @"PRV_ID ";
                    lUpdateScheduledPayments.Conditions.Add("OD_ID", pOD_ID);
                }
                else
                {
                    lUpdateScheduledPayments.Condition = @"WHERE SP_ROMTRANID = " + QueryParameter.ParmSymbol + @"SP_ROMTRANID
                                               AND PRV_ID = " + QueryParameter.ParmSymbol + @"PRV_ID ";
                    lUpdateScheduledPayments.Conditions.Add("SP_ROMTRANID", pRomTranId);
                }
                // PRV_ID is bound after the branch because both condition texts reference it.
                lUpdateScheduledPayments.Conditions.Add("PRV_ID", pPrvId);

                // As in the other overload, pTransaction is only used here, never committed or
                // rolled back, and every matching row is updated.
                lUpdateScheduledPayments.Execute(pTransaction);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar registro da tabela SCHEDULEDPAYMENTS", ex);
            }
        }


        /// <summary>
        /// Retorna o boleto de um pedido avulso 
        /// </summary>
        public OperationResult getBillet(decimal pID, CYREVIA.Mercury.Library.Class.TipoBoleto pTipoBoleto)
        {
            OperationResult oResult = new OperationResult();
            string wCondition = string.Empty;

            // Uses the default database from DataBase.Instance rather than a ConnectionInfo. There
            // is no try/catch, so database errors propagate to the caller instead of landing in
            // OperationResult.
            SqlQuery wQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), gGetBillet);
            // The billet type picks the filter column: CardOrder matches SP.OD_ID, Bill matches
            // SP.UPBC_ID, and pID is bound to whichever is chosen. The appended text starts with a
            // space so it does not run into the last JOIN line of gGetBillet.
            if (pTipoBoleto == TipoBoleto.CardOrder)
            {
                wCondition = " WHERE SP.OD_ID = >>OD_ID";
                wQuery.Query += wCondition;
                wQuery.AddParameter("OD_ID", pID);
            }
            else if(pTipoBoleto == TipoBoleto.Bill)
            {
                wCondition = " WHERE SP.UPBC_ID = >>UPBC_ID";
                wQuery.Query += wCondition;
                wQuery.AddParameter("UPBC_ID", pID);
            }

            // The table goes into ReturnObjectDataTable, not ReturnObject. It can hold several
            // rows when more than one scheduled payment shares the id.
            oResult.ReturnObjectDataTable = wQuery.ExecuteDataTable();

            return oResult;
        }

        /// <summary>
        /// Recupera os pedidos avulsos não pagos do ponto de venda
        /// </summary>
        public static DataTable GetScheduledPayments(decimal pPRV_ID, decimal pROM_TRANID)
        {
            // Selects rows with status 'A' for the PRV_ID and ROM transaction id, newest SP_ID
            // first through ORDER BY 1 DESC. The LEFT JOIN to the return-code table keeps rows
            // without SPRC_ID and leaves SPRC_DESCRIPTION null for them.
            SelectCommand lGetScheduledPaymentsCommand = new SelectCommand(gGetScheduledPayments);
            lGetScheduledPaymentsCommand.Fields.Add("PRV_ID", pPRV_ID);
            lGetScheduledPaymentsCommand.Fields.Add("ROM_TRANID", pROM_TRANID);
            // Exceptions are not caught here and reach the caller.
            return lGetScheduledPaymentsCommand.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Recupera os pedidos avulsos não pagos de acordo com o tipo de taxa avulsa 
        /// </summary>
        public static DataTable GetScheduledPaymentsBySPT_ID(decimal pPRV_ID, decimal pROM_TRANID, decimal pSPT_ID)
        {
            // Uses the same filter as GetScheduledPayments plus SPT_ID, but reads
            // SCHEDULEDPAYMENTS alone. It returns no return-code description and no penalty or
            // interest columns apart from SP_OVERDUEPENALTYAMNT. It has no ORDER BY, so row order
            // is left to the database.
            SelectCommand lGetScheduledPaymentsCommand = new SelectCommand(gGetScheduledPaymentsBySPT);
            lGetScheduledPaymentsCommand.Fields.Add("PRV_ID", pPRV_ID);
            lGetScheduledPaymentsCommand.Fields.Add("ROM_TRANID", pROM_TRANID);
            lGetScheduledPaymentsCommand.Fields.Add("SPT_ID", pSPT_ID);
            return lGetScheduledPaymentsCommand.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Retorna o valor total do boleto
        /// </summary>
        public static decimal GetBilletValue(decimal pBK_ID, decimal pSP_NN)
        {
            decimal lValue;

            try
            {
                // Arguments come bank first, then SP_NN as a decimal. The first Update overload
                // takes them in the reverse order, with SP_NN as a string.
                SelectCommand lGetBilletValueCmd = new SelectCommand(gGetBilletValue);
                lGetBilletValueCmd.Fields.Add("SP_NN", pSP_NN);
                lGetBilletValueCmd.Fields.Add("BK_ID", pBK_ID);

                // Reads a single row. The total comes from the aliased SP_VALUE column, so it
                // already includes the billet fee.
                DataRow vDr = lGetBilletValueCmd.ReturnDataRow(DataBase.Instance.CreateDatabase());
                lValue = vDr["SP_VALUE"].DBToDecimal();
            }
            catch
            {
                // Every exception, whatever its cause, leaves the result at 0, so a caller cannot
                // tell a failed lookup from a billet that totals zero.
                lValue = 0;
            }

            return lValue;
        }


        /// <summary>
        /// Recupera os Scheduled Payments de acordo com os campos informados
        /// </summary>
        public static OperationResult GetScheduledPayment(DataFieldCollection pFieldScheduledPayment,
                                                      ConnectionInfo pConnInfo)
        {
            SqlQuery lSqlQuery;
            CYREVIA.Framework.DataBase.DataBase lDataBase;
            OperationResult lOperationResult = new OperationResult();

            try
            {
                // The database is built from the caller's ConnectionInfo, so the lookup runs on
                // the connection the caller chose.
                lDataBase = DataObjects.Instance.CreateDatabase(pConnInfo);

                lSqlQuery = new SqlQuery(lDataBase, ScheduledPaymentQd.qReturnScheduledPayments);
                // Each field in pFieldScheduledPayment becomes a parameter of
                // qReturnScheduledPayments; SaveScheduledPayment passes only OD_ID.
                lSqlQuery.AddParameter(pFieldScheduledPayment);

                // On success the DataTable is stored in ReturnObject. Any failure is captured in
                // OperationException rather than thrown, and SaveScheduledPayment checks IsValid
                // before reading the table.
                lOperationResult.ReturnObject = lSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        /// <summary>
        /// Salvar/Atualizar Scheduled Payment para o Pedido
        /// </summary>
        public static OperationResult SaveScheduledPayment(DataFieldCollection pFieldOrderMt,
                                                      DataFieldCollection pFieldScheduledPayment,
                                                      DataFieldCollection pFieldCedente,
                                                      string pSpType,
                                                      ConnectionInfo pConnInfo, decimal pOdtId)
        {
            // Never reassigned, so every row inserted here gets SP_TYPE 0.
            decimal lSP_TYPE_PaymentRechargeOrder = 0;
            decimal lCED_VALORBOLETO = 0;
            // Holds the due date. It stays null when the expiry rule yields no date, and a null
            // keeps SP_DTVCTO out of the insert.
            object lOD_DATE = null;
            object lOD_LIBDATE = null;

            // The three amounts start at 0, so a failed balance lookup or a null admin tax adds
            // nothing to SP_VALUE.
            decimal lOrderRecargaValue = 0;
            decimal lOrderCartaoValue = 0;
            decimal lOrderTaxAdm = 0;

            DataTable lOrder = new DataTable();
            DataTable lOrderMT = new DataTable();
            DataTable lCedente = new DataTable();

            // Stays null until just before the insert, which tells the catch whether there is a
            // transaction to roll back.
            Transaction lTransaction = null;
            CYREVIA.Framework.DataBase.DataBase lDataBase;
            OperationResult lOperationResult = new OperationResult();
            DataFieldCollection lNossoNumeroColumns = new DataFieldCollection();
            DataFieldCollection lCedenteColumns = new DataFieldCollection();
            DataFieldCollection lScheduledPaymentColumns = new DataFieldCollection();
            DataFieldCollection lOrderMtColumns = new DataFieldCollection();
            DataFieldCollection lFields = new DataFieldCollection();
            
            try
            {
                lDataBase = DataObjects.Instance.CreateDatabase(pConnInfo);
                // Builds a one-field filter holding only the order id taken from pFieldOrderMt.
                lFields.Add(ScheduledPaymentTd._OD_ID, pFieldOrderMt[OrderMtTd._OD_ID]);
                lOperationResult = GetScheduledPayment(lFields, pConnInfo);
                // If the order already has a scheduled payment, its SP_ID is returned and nothing
                // is inserted, so repeated calls for one order keep returning the first row. A
                // failed lookup does not stop the method, because lOperationResult is replaced by
                // the order lookup below.
                if (lOperationResult.IsValid)
                {
                    lOrderMT = (DataTable)lOperationResult.ReturnObject;
                    if (lOrderMT.Rows.Count > 0)
                    {
                        lOperationResult.ReturnObject = Convert.ToDecimal(lOrderMT.Rows[0][ScheduledPaymentTd._SP_ID.Name]);
                        return lOperationResult;
                    }
                }

                // Loads the order; the later steps read OD_DATE, OD_LIBDATE, OD_ID, PRV_ID and
                // OD_ADMINTAX from its first row.
                lOperationResult = OrderMt.ReturnOrderMt(pFieldOrderMt, pConnInfo);

                if (lOperationResult.IsValid)
                {
                    lOrder = (DataTable)lOperationResult.ReturnObject;
                    
                    // An empty result becomes an OrderMtNotFound exception stored in the result
                    // rather than thrown. Each later stage runs only while IsValid holds.
                    if (lOrder.Rows.Count == 0)
                        lOperationResult.OperationException = new SerializableException(new Exception("OrderMtNotFound"));
                }

                // do cedente
                if (lOperationResult.IsValid)
                {
                    // Replaces lOperationResult with the cedente lookup. Only the first cedente
                    // row is read later, for CED_VALORBOLETO.
                    lOperationResult = Cedente.ReturnCedente(pFieldCedente, pConnInfo);

                    if (lOperationResult.IsValid)
                        lCedente = (DataTable)lOperationResult.ReturnObject;
                }
                
                // nosso numero
                if (lOperationResult.IsValid)
                {
                    // The NossoNumero value is drawn for the bank and cedente from pFieldCedente,
                    // together with pSpType and pOdtId, before any transaction is opened. Its
                    // ReturnObject is cast below to a DataFieldCollection and read for NN_ID and
                    // NN_SEQVALUE.
                    lNossoNumeroColumns.Add(CedenteTd._BK_ID, pFieldCedente[CedenteTd._BK_ID]);
                    lNossoNumeroColumns.Add(CedenteTd._CED_ID, pFieldCedente[CedenteTd._CED_ID]);

                    lOperationResult = NossoNumero.ReturnNextNnSeqValue(lNossoNumeroColumns, pSpType, pConnInfo, pOdtId);
                }

                // caso seja ok, salva scheduleddpayment
                if (lOperationResult.IsValid)
                {
                    // lFields is reused here: the OD_ID filter it held is replaced by the
                    // NossoNumero fields.
                    lFields = (DataFieldCollection)lOperationResult.ReturnObject;

                    // verifica o tipo de data do boleto que deve ser registrado 
                    string lType = string.Empty;
                    // An order type id of 2 reads the expiry rule from USEEXPDATEBILLTCARDO; any
                    // other value reads USEEXPDATETOBILLET. The rule is compared below as a
                    // string. Convert.ToInt16 throws for a value outside the Int16 range, which
                    // ends in the catch.
                    if (Convert.ToInt16(pOdtId) == 2)
                        lType = DataObjects.Select.SystemParameter(pSpType, "USEEXPDATEBILLTCARDO", pConnInfo).ReturnObject.ToString();
                    else
                        lType = DataObjects.Select.SystemParameter(pSpType, "USEEXPDATETOBILLET", pConnInfo).ReturnObject.ToString();

                    // calcula a data de vencimento
                    switch (lType)
                    {
                        // data de vencimento baseada na criação do pedido
                        case "0":
                            // Rule 0 sets the due date to the order date plus QTDCALCVCTO days:
                            // with QTDCALCVCTO 5, the billet falls due five days after the order
                            // was created. OD_DATE goes through ToString and DateTime.Parse, so
                            // parsing follows the current culture.
                            lOD_DATE = DateTime.Parse(lOrder.Rows[0][OrderMtTd._OD_DATE.Name].ToString())
                                .AddDays(Convert.ToDouble(DataObjects.Select.SystemParameter(pSpType, "QTDCALCVCTO", pConnInfo).ReturnObject));
                            break;
                        // sem data de vencimento
                        case "1":
                            // Rules 1 and 2 both leave the due date unset. A rule outside 0 to 3
                            // also leaves it null, since no case matches and there is no default.
                            lOD_DATE = null;
                            break;
                        // sem data de vencimento
                        case "2":
                            lOD_DATE = null;
                            break;
                        // data de vencimento baseada no pagamento do pedido
                        case "3":
                            // Rule 3 copies the order's release date straight from the row,
                            // without parsing.
                            lOD_DATE = lOrder.Rows[0][OrderMtTd._OD_LIBDATE.Name];
                            break;
                    }

                    // BK_ID and CED_ID are the same values the NossoNumero draw used, and SP_NN is
                    // the drawn sequence value. This SP_NN and BK_ID pair is what the first Update
                    // overload and GetBilletValue look the row up by.
                    lScheduledPaymentColumns.Add(ScheduledPaymentTd._BK_ID, pFieldCedente[CedenteTd._BK_ID]);
                    lScheduledPaymentColumns.Add(ScheduledPaymentTd._CED_ID, pFieldCedente[CedenteTd._CED_ID]);
                    lScheduledPaymentColumns.Add(ScheduledPaymentTd._NN_ID, lFields[NossoNumeroTd._NN_ID]);
                    lScheduledPaymentColumns.Add(ScheduledPaymentTd._SP_NN, lFields[NossoNumeroTd._NN_SEQVALUE]);

                    // data de vencimento do boleto
                    if (lOD_DATE != null)
                        lScheduledPaymentColumns.Add(ScheduledPaymentTd._SP_DTVCTO, lOD_DATE);
                    // OD_ID and PRV_ID come from the loaded order row, not from pFieldOrderMt.
                    lScheduledPaymentColumns.Add(ScheduledPaymentTd._OD_ID, lOrder.Rows[0][OrderMtTd._OD_ID.Name]);
                    lScheduledPaymentColumns.Add(ScheduledPaymentTd._PRV_ID, lOrder.Rows[0][OrderMtTd._PRV_ID.Name]);
                    // data de pagamento do boleto
                    lOD_LIBDATE = lOrder.Rows[0][OrderMtTd._OD_LIBDATE.Name];
                    
                    // SP_DTPROCESS is set only when the order has a release date; both DBNull and
                    // null are tested because the value comes from a DataRow.
                    if (lOD_LIBDATE != DBNull.Value && lOD_LIBDATE != null)
                        lScheduledPaymentColumns.Add(ScheduledPaymentTd._SP_DTPROCESS, lOD_LIBDATE);

                    //calcula o valor total do pedido 

                    //caso seja pedido de recarga 
                    lOperationResult = OrderMt.ReturnBalanceRechargeOrder(pFieldOrderMt, pConnInfo);
                    // Both balance lookups run whatever the order type, and their amounts are
                    // summed. A failed lookup contributes 0 and does not stop the save, because
                    // lOperationResult is overwritten again by the insert.
                    if (lOperationResult.IsValid)
                        lOrderRecargaValue = Convert.ToDecimal(lOperationResult.ReturnObject);

                    //caso seja pedido de cartão
                    lOperationResult = OrderMt.ReturnBalanceCardOrder(pFieldOrderMt, pConnInfo);
                    if (lOperationResult.IsValid)
                        lOrderCartaoValue = Convert.ToDecimal(lOperationResult.ReturnObject);

                    //taxa administrativa do pedido 
                    if (lOrder.Rows[0][OrderMtTd._OD_ADMINTAX.Name] != DBNull.Value) lOrderTaxAdm = Convert.ToDecimal(lOrder.Rows[0][OrderMtTd._OD_ADMINTAX.Name]);
                    else lOrderTaxAdm = 0;


                    //verifica o value do valor do boleto 
                    if (lCedente.Rows[0][CedenteTd._CED_VALORBOLETO.Name] != DBNull.Value && lCedente.Rows[0][CedenteTd._CED_VALORBOLETO.Name] != null)
                        lCED_VALORBOLETO = Convert.ToDecimal(lCedente.Rows[0][CedenteTd._CED_VALORBOLETO.Name]);

                    // popula o scheduleddpayment
                    lScheduledPaymentColumns.Add(ScheduledPaymentTd._SP_VALUE, lOrderRecargaValue + lOrderCartaoValue + lOrderTaxAdm);
                    // SP_VALUE is recharge balance plus card balance plus admin tax, for example
                    // 1000 + 50 + 20 = 1070. The cedente fee, say 3.50, is stored separately, and
                    // GetBilletValue adds the two back to 1073.50. An empty cedente table makes
                    // Rows[0] throw above, which ends in the catch.
                    lScheduledPaymentColumns.Add(ScheduledPaymentTd._SP_VALORBOLETO, lCED_VALORBOLETO);
                    lScheduledPaymentColumns.Add(ScheduledPaymentTd._SP_TYPE, lSP_TYPE_PaymentRechargeOrder);
                    // SP_ACTION is the only value taken from pFieldScheduledPayment.
                    lScheduledPaymentColumns.Add(ScheduledPaymentTd._SP_ACTION, pFieldScheduledPayment[ScheduledPaymentTd._SP_ACTION]);
                    // Status 'A' is the status GetScheduledPayments and
                    // GetScheduledPaymentsBySPT_ID filter on, so the new row shows up in those
                    // lookups.
                    lScheduledPaymentColumns.Add(ScheduledPaymentTd._SP_STATUS, "A");
                    // The registration date is the local clock, and the user is a fixed string.
                    lScheduledPaymentColumns.Add(ScheduledPaymentTd._SP_REGDATE, DateTime.Now);
                    lScheduledPaymentColumns.Add(ScheduledPaymentTd._SP_REGUSER, "VTWEB");

                    // The transaction is opened only after every read and the NossoNumero draw, so
                    // it covers just the insert.
                    lTransaction = new Transaction(lDataBase);

                    // Insert receives a new database object from the same ConnectionInfo together
                    // with the transaction built on lDataBase.
                    lOperationResult = ScheduledPaymentDo.Insert(DataObjects.Instance.CreateDatabase(pConnInfo), lTransaction, lScheduledPaymentColumns);

                    // Commits on success and rolls back otherwise; either way the caller gets the
                    // insert's result.
                    if (lOperationResult.IsValid)
                    {
                        lTransaction.Commit();
                    }
                    else
                    {
                        // If Insert throws, the catch below rolls the transaction back.
                        lTransaction.Rollback();
                    }
                }
            }
            catch (Exception ex)
            {
                // The rollback is wrapped so that a failure while rolling back cannot replace the
                // original exception, which is stored in OperationException. Before the
                // transaction exists lTransaction is null, and only the exception is recorded.
                if (lTransaction != null)
                {
                    try { lTransaction.Rollback(); }
                    catch { }
                }
                lOperationResult.OperationException = new SerializableException(ex);
            }

            return lOperationResult;
        }

        #endregion
    }
}
