/*
 * Models one line of a card order, a CARDORDERDT row, and drives its link to recharge records.
 * Build fills both the properties and the base Row, and Add and Update write those properties
 * through command objects on a database created from DataBase.Instance, outside any caller
 * transaction. The list methods instead run on a transaction the caller owns.
 * ProcessRechargeInfoToCardOrder reads the lines with status T and no RI_ID, creates one
 * RechargeInfo per line, writes its id back to the line and may insert an initial recharge order,
 * all in one transaction committed at the end. ReturnCardOrderDt pages the staff names and
 * documents linked to one order.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using System;
using System.ComponentModel;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Linha do pedido de cartão
    /// </summary>
    [Serializable]

    [ClassDetails("Descrição para Cardorderdt ")]
    public sealed class CardOrderdt : Base.Object
    {
        /// <summary>
        /// Status do linha do pedido de cartão
        /// </summary>
        public enum RodStatus
        {
            /// <summary>
            /// Aguardando pedido
            /// </summary>
            Waiting = 0x54,
            /// <summary>
            /// Pedido criado
            /// </summary>
            CardCreated = 0x41,
            /// <summary>
            /// Inativo
            /// </summary>
            Inactive = 0x49
        }

        #region Constants

        /// <summary>
        /// The &gt;&gt;NAME markers are parameter placeholders that are filled from the Fields or
        /// parameters of the same name.
        /// </summary>
        private const string QUERYCARDORDERDT = "SELECT COM_ID,COM_SEQNBR,COD_SEQNBR,COD_STATUS,RI_ID,COD_REGDATE,COD_REGUSER,COD_VALUE FROM CARDORDERDT WHERE COM_ID = >>COM_ID";

        /// <summary>
        /// Status is stored as a single character. See ListByComIdAndStatus for how RodStatus
        /// values are turned into that character.
        /// </summary>
        private const string gListByComIdAndStatus = @"
                                                                        SELECT 
                                                                            COD_SEQNBR                                                                            
                                                                        FROM 
                                                                            CARDORDERDT COD         
                                                                        WHERE     
                                                                                COM_ID      = >>COM_ID
                                                                            AND COD_STATUS  = >>COD_STATUS
                                                                        ";

        /// <summary>
        /// Query de CardOrderDt PRONTA para processamento de CardUser
        /// </summary>
        private const string gQueryCardOrderDtToProcessCardUsers = @"
                                                                        SELECT 
                                                                            COMG.COMGRP_ID,
                                                                            COMG.PRV_ID,
                                                                            COMG.UT_ID,
                                                                            COMG.CD_ID,
                                                                            COMG.CTE_ID,
                                                                            COMG.COMGRP_CARDVALUE,
                                                                            COMG.COM_ID,
                                                                            COMG.COMGRP_RECHARGEAMOUNT,
                                                                            COMG.COMGRP_QUANTITY                                                                             
                                                                        FROM 
                                                                                            ORDERMT ODM
                                                                            INNER JOIN      ORDERDETAIL ODD         ON  ODM.OD_ID           = ODD.OD_ID
                                                                                                                   AND  ODD.ODT_ID = 2
                                                                            INNER JOIN      CARDORDERMT COM         ON  ODD.ODDT_ORDER_ID   = COM.COM_ID          
                                                                            INNER JOIN      CARDORDERMTGROUPS COMG  ON  COM.COM_ID          = COMG.COM_ID
                                                                            LEFT OUTER JOIN CARDORDERDT COD         ON  COMG.COMGRP_ID      = COD.COMGRP_ID
                                                                        WHERE     
                                                                                COD.COM_ID IS NULL
                                                                            AND COM.COM_STATUS IN ('P', 'Q')
                                                                        ORDER BY
                                                                            COMG.COM_ID ASC
                                                                        ";

        /// <summary>
        /// Query de CardOrderDt PRONTA para processamento de RechargeInfo
        /// </summary>
        private const string gQueryCardOrderDtToProcessRechargeInfo = @"
                                                                        SELECT 
                                                                            CODT.COM_ID,
                                                                            CODT.COD_SEQNBR,
                                                                            CODT.COD_VALUE,
                                                                            CODT.CTE_ID,
                                                                            CODT.CD_ID,
                                                                            CODT.UT_ID,
                                                                            CODT.COMGRP_ID,
                                                                            CODT.ISS_ID,
                                                                            CODT.CRD_SNR,
                                                                            PRV.PRV_ID,
                                                                            PRV.PRV_DESC,
                                                                            PRV_CNPJ.PRVDOC_NUMBER AS PRVDOC_NUMBER_CNPJ,
                                                                            PRVGRP.PRVGRP_DESC,
                                                                            PRVGRP.PRVGRP_SEQNBR,
                                                                            COMG.COMGRP_RECHARGEAMOUNT,
                                                                            COMT.COM_LIBDATE,
                                                                            COMT.COM_STATUS,
                                                                            COMT.COM_ADMINTAXRECHARGE,
                                                                            COMT.APP_ID,
                                                                            COMT.APP_ISS_ID,
                                                                            PRVTYP.PRVT_CODE
                                                                                                                                                                                                                                                                                                                                                                                                                                                         
                                                                        FROM 
                                                                                            CARDORDERDT CODT

                                                                            INNER JOIN      CARDORDERMT COMT    ON CODT.COM_ID  =   COMT.COM_ID

                                                                            INNER JOIN      PROVIDERS PRV       ON COMT.PRV_ID  =   PRV.PRV_ID

                                                                            INNER JOIN      PROVIDERDOCUMENTS PRV_CNPJ  ON      PRV.PRV_ID = PRV_CNPJ.PRV_ID 
                                                                                                                            AND PRV_CNPJ.DT_ID = >>DT_ID_CNPJ   
                                                                                                                            --AND PRV_CNPJ.DT_ID = 8
                                                                                                                            AND PRV_CNPJ.PRVDOC_STATUS = 'A'

                                                                            INNER JOIN      CARDORDERMTGROUPS COMG  ON      CODT.COMGRP_ID = COMG.COMGRP_ID

                                                                            LEFT OUTER JOIN PROVIDERGROUPS PRVGRP   ON      COMG.PRV_ID = PRVGRP.PRV_ID
                                                                                                                        AND COMG.PRVGRP_SEQNBR = PRVGRP.PRVGRP_SEQNBR
                                                                                                                        AND PRVGRP.PRVGRP_STATUS = 'A'                                                                                              

                                                                            LEFT OUTER JOIN PROVIDERSXPROVIDERTYPES PRVTYP  ON      PRV.PRV_ID = PRVTYP.PRV_ID
                                                                                                                                AND PRVTYP.PRVPRVT_STATUS = 'A'
                                                                                                                                AND PRVTYP.PRVT_CODE = 20                                                                                                                                                       
                                                                                                                                                                                                                                                                                                                    
                                                                        WHERE     
                                                                                CODT.RI_ID IS NULL
                                                                            AND CODT.COD_STATUS = 'T'
                                                                        ";

        /// <summary>
        /// Returns the staff name and document of active recharge records linked to the lines of
        /// one order, restricted to the given provider.
        /// </summary>
        const string gReturnCardOrderDt = @"SELECT
                                                           ristf.ristf_name, ristf.ristf_docnbr
                                                        FROM
                                                           CARDORDERMT COM INNER JOIN CARDORDERDT COD ON COM.COM_ID = COD.COM_ID     
                                                           INNER JOIN RECHARGEINFO RI ON COD.RI_ID = RI.RI_ID AND COM.PRV_ID = RI.PRV_ID                    
                                                           INNER JOIN RECHARGEINFOSTAFFS RISTF ON RI.RI_ID = RISTF.RI_ID
                                                        WHERE
                                                           COM.PRV_ID = >>PRV_ID  
                                                           AND COM.COM_ID = >>COM_ID
                                                           AND RI.RI_STATUS = 'A' AND RISTF.RISTF_STATUS = 'A'";
        #endregion

        #region Fields

        /// <summary>
        /// Backing fields for the properties below. Build and the setters write them, and Add and
        /// Update read them. The decimal ones start at 0 and the DateTime at DateTime.MinValue
        /// until set.
        /// </summary>
        private decimal _COM_ID;
        private decimal _COM_SEQNBR;
        private decimal _COD_SEQNBR;
        private string _COD_STATUS;
        private decimal _RI_ID;
        private DateTime _COD_REGDATE;
        private string _COD_REGUSER;
        private decimal _COD_VALUE;

        #endregion

        #region Builders

        /// <summary>
        /// Construtor defalut
        /// </summary>
        public CardOrderdt()
        {
        }

        /// <summary>
        /// Construtor por chave primaria
        /// </summary>
        public CardOrderdt(decimal pCom_id)
        {
            // The returned data is not stored in this object, so the fields stay at their defaults
            // after this constructor.
            SelectCommand CardOrderdtSelectCommand = new SelectCommand(QUERYCARDORDERDT);
            // The key fills the >>COM_ID marker of QUERYCARDORDERDT. That query filters on COM_ID
            // alone, so it matches every line of the order, not one line.
            CardOrderdtSelectCommand.Fields.Add("COM_ID", pCom_id, ItemType.Numeric);
            // The query runs on a database created from DataBase.Instance, not inside any caller's
            // transaction.
            CardOrderdtSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Constructor CardOrderdt
        /// </summary>
        public CardOrderdt(decimal pCom_id, decimal pCom_seqnbr, decimal pCod_seqnbr, string pCod_status, decimal pRi_id, DateTime pCod_regdate, string pCod_reguser, decimal pCod_value)
        {
            // Delegating to Build gives the fields and the Row the same eight values as a direct
            // Build call.
            Build(pCom_id, pCom_seqnbr, pCod_seqnbr, pCod_status, pRi_id, pCod_regdate, pCod_reguser, pCod_value);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Método que constrói um objeto CardOrderdt
        /// </summary>
        public void Build(decimal pCom_id, decimal pCom_seqnbr, decimal pCod_seqnbr, string pCod_status, decimal pRi_id, DateTime pCod_regdate, string pCod_reguser, decimal pCod_value)
        {
            // The assignments go through the properties, whose setters only store the value in the
            // backing field.
            COM_ID = pCom_id;
            COM_SEQNBR = pCom_seqnbr;
            COD_SEQNBR = pCod_seqnbr;
            // COD_STATUS is declared with length 1 in its PropertyDetails attribute. The queries
            // in this class compare it with single letters such as 'T'.
            COD_STATUS = pCod_status;
            RI_ID = pRi_id;
            COD_REGDATE = pCod_regdate;
            COD_REGUSER = pCod_reguser;
            COD_VALUE = pCod_value;

            // Fields and the underlying Row are filled with the same values, so both must change
            // together when a column is added.
            BuildRow(Row, pCom_id, pCom_seqnbr, pCod_seqnbr, pCod_status, pRi_id, pCod_regdate, pCod_reguser, pCod_value);
        }

        /// <summary>
        /// Método que adiciona um objeto CardOrderdt
        /// </summary>
        public void Add()
        {
            // The insert runs on its own database from DataBase.Instance, so it is not part of the
            // transaction used by ProcessRechargeInfoToCardOrder or the list methods.
            try
            {
                // COD_SEQNBR is not part of the insert. Its value is left to the database.
                InsertCommand _InsertCommand = new InsertCommand("CARDORDERDT");
                // Column names here are literal strings. ProcessRechargeInfoToCardOrder takes the
                // same names from CardOrderDtTd, so a renamed column must change in both places.
                _InsertCommand.Fields.Add("COM_ID", COM_ID, ItemType.Numeric);
                _InsertCommand.Fields.Add("COM_SEQNBR", COM_SEQNBR, ItemType.Numeric);
                _InsertCommand.Fields.Add("COD_STATUS", COD_STATUS, ItemType.String);
                // RI_ID is always sent with the value the object holds, which is 0 unless Build or
                // the setter assigned another.
                _InsertCommand.Fields.Add("RI_ID", RI_ID, ItemType.Numeric);
                // The registration date and user are sent exactly as held. Add does not fill them
                // itself, so a caller that never set them sends DateTime.MinValue and null.
                _InsertCommand.Fields.Add("COD_REGDATE", COD_REGDATE, ItemType.Date);
                _InsertCommand.Fields.Add("COD_REGUSER", COD_REGUSER, ItemType.String);
                _InsertCommand.Fields.Add("COD_VALUE", COD_VALUE, ItemType.Numeric);
                // Execute receives a newly created database for each call, so several Add calls
                // are not grouped into one unit of work.
                _InsertCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception _Exception)
            {
                // Any failure while building or executing the insert is wrapped in a
                // CYREVIAException that keeps the original as its inner exception.
                throw new CYREVIAException("Erro ao inserir", _Exception);
            }
        }

        /// <summary>
        /// Método que edita um objeto CardOrderdt
        /// </summary>
        public void Update()
        {
            try
            {
                // Update writes every non-key column. COM_ID and COD_SEQNBR are used only to find
                // the row and are not changed.
                UpdateCommand _UpdateCommand = new UpdateCommand("CARDORDERDT");
                _UpdateCommand.Fields.Add("COM_SEQNBR", COM_SEQNBR, ItemType.Numeric);
                _UpdateCommand.Fields.Add("COD_STATUS", COD_STATUS, ItemType.String);
                _UpdateCommand.Fields.Add("RI_ID", RI_ID, ItemType.Numeric);
                _UpdateCommand.Fields.Add("COD_REGDATE", COD_REGDATE, ItemType.Date);
                _UpdateCommand.Fields.Add("COD_REGUSER", COD_REGUSER, ItemType.String);
                _UpdateCommand.Fields.Add("COD_VALUE", COD_VALUE, ItemType.Numeric);
                // The Condition text uses <<NAME markers, and the two Conditions entries below
                // supply those names, separately from the Fields that form the SET list.
                _UpdateCommand.Condition = "WHERE COM_ID = <<COM_ID AND COD_SEQNBR = <<COD_SEQNBR";
                _UpdateCommand.Conditions.Add("COM_ID", COM_ID, ItemType.Numeric);
                // Both key values must already be set on this object, because Update does not read
                // them back from the database first.
                _UpdateCommand.Conditions.Add("COD_SEQNBR", COD_SEQNBR, ItemType.Numeric);
                // Like Add, the update runs on its own database from DataBase.Instance, outside
                // any caller transaction.
                _UpdateCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception _Exception)
            {
                // Failures here are wrapped in a plain Exception, not a CYREVIAException as in
                // Add. A caller that catches only CYREVIAException therefore does not catch update
                // errors.
                throw new Exception("Erro ao inserir", _Exception);
            }
        }

        /// <summary>
        /// retorna os grupos de pedido com status P ou Q
        /// que ainda não têm registros na CARDORDERDT
        /// </summary>        
        public DataTable ListToProcessCardUsers(Framework.DataBase.Transaction pTransaction)
        {
            // It stays null only when the query throws, and then the exception propagates, so a
            // caller never receives null.
            DataTable _DataTableReturn = null;

            try
            {
                // The query runs on the caller's transaction. It sees rows that transaction has
                // already written, and the caller decides whether to commit or roll back.
                SqlQuery sqlQuery = new SqlQuery(pTransaction, gQueryCardOrderDtToProcessCardUsers);
                // Each row is an order group whose order has status P or Q and no CARDORDERDT line
                // yet. The left join, together with COD.COM_ID IS NULL, keeps only groups without
                // any line. Only order details with ODT_ID 2 take part in the join.
                _DataTableReturn = sqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                // throw ex rethrows the same exception object, but it resets the stack trace so it
                // starts in this method.
                throw ex;
            }
            return _DataTableReturn;
        }

        /// <summary>
        /// retorna os registros da PEDIDO que estão com o status T(Total entregue)
        /// e  não exite na RECHARGEINFO            
        /// </summary>        
        public DataTable ListToProcessRechargeInfo(Framework.DataBase.Transaction pTransaction)
        {
            DataTable _DataTableReturn = null;

            try
            {
                // The query runs inside the caller's transaction. ProcessRechargeInfoToCardOrder
                // reads and then updates these same lines in that transaction.
                SqlQuery sqlQuery = new SqlQuery(pTransaction, gQueryCardOrderDtToProcessRechargeInfo);
                // The document type is sent as its numeric value, so it must match
                // PROVIDERDOCUMENTS.DT_ID.
                sqlQuery.AddParameter("DT_ID_CNPJ", Convert.ToInt16(RechargeInfoDocumentType.CNPJ).ToString());
                // The inner join with PROVIDERDOCUMENTS leaves out lines whose provider has no
                // active document of the CNPJ type. It gives one row per active document when the
                // provider has several. The provider group and provider type joins are left joins,
                // so their columns may come back empty.
                _DataTableReturn = sqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return _DataTableReturn;
        }

        /// <summary>
        /// Returns the COD_SEQNBR of each line of order pComId whose status matches pRodStatus,
        /// read inside pTransaction. An order without such lines gives an empty table.
        /// </summary>
        public DataTable ListByComIdAndStatus(Framework.DataBase.Transaction pTransaction, decimal pComId, CardOrderdt.RodStatus pRodStatus)
        {
            DataTable _DataTableReturn = null;

            try
            {
                SqlQuery sqlQuery = new SqlQuery(pTransaction, gListByComIdAndStatus);

                // The order id is passed as a decimal, while the status below is passed as a
                // one-character string.
                sqlQuery.AddParameter("COM_ID", pComId);
                // RodStatus values are character codes: 0x54 is 'T', 0x41 is 'A' and 0x49 is 'I'.
                // Converting with Convert.ToChar gives the one-letter status stored in COD_STATUS.
                sqlQuery.AddParameter("COD_STATUS", Convert.ToString(Convert.ToChar(pRodStatus)));
                // Only COD_SEQNBR is selected, so callers that need other columns must read them
                // separately.
                _DataTableReturn = sqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return _DataTableReturn;
        }

        /// <summary>
        /// seta o rechargeinfo id em cada registro da cordordertdt e cria um registro de provedor na rechargeinfo
        /// </summary>
        /// <param name="pDatabase"></param>
        /// <param name="pLogRunningServicesExec"></param>
        /// <param name="pRegUser"></param>
        public void ProcessRechargeInfoToCardOrder(Framework.DataBase.DataBase pDatabase, RunningServicesExec pLogRunningServicesExec, string pRegUser)
        {
            // All lines are handled in one transaction. A failure on any line rolls back every
            // record and order created in this run, and the exception is rethrown after logging.
            Framework.DataBase.Transaction trans = null;

            try
            {
                // Holds the id of the RechargeInfo created for the current row. It is reused for
                // the line update and the initial recharge order.
                decimal _RI_ID;
                RechargeInfo _rechInfo;
                DataFieldCollection _Fields;
                // One result gathers the updates of all rows as children, instead of a new result
                // for each row.
                OperationResult pOperationResult = new OperationResult();

                // The start message is logged before the transaction opens, so it is recorded even
                // when the run later fails.
                pLogRunningServicesExec.AddLogMessage("Início de processamento de registros da CARDORDERDT para RECHARGEINFO");

                // The transaction opens on the caller's database. Every read and write below
                // receives trans, so they commit or roll back together.
                trans = new Framework.DataBase.Transaction(pDatabase);

                // The lines to process are read inside the same transaction before any of them is
                // changed.
                DataTable _dataTableCardOrderDtsToProcess = ListToProcessRechargeInfo(trans);

                // An empty list is only logged. The loop then does nothing, and the unchanged
                // transaction is still committed below.
                if (_dataTableCardOrderDtsToProcess.Rows.Count == 0)
                {
                    //Não há registros na CARDORDERDT a serem processados para a RECHARGEINFO
                    pLogRunningServicesExec.AddLogMessage("Não há registros na CARDORDERDT a serem processados para a RECHARGEINFO.");
                }
                // Each line gets its own RechargeInfo record, even when several lines share an
                // order or group.
                foreach (DataRow _rowCardOrderDt in _dataTableCardOrderDtsToProcess.Rows)
                {
                    // A new RechargeInfo for each row means no values carry over between rows. The
                    // group fields stay unset when a row has no active group.
                    _rechInfo = new RechargeInfo();
                    _rechInfo.documentType = RechargeInfoDocumentType.CNPJ;
                    // The CNPJ number of the provider's active document becomes the main document
                    // number of the record.
                    _rechInfo.RISTF_DOCNBR = _rowCardOrderDt["PRVDOC_NUMBER_CNPJ"].ToString();
                    // The provider group fields come from a left join, so they are only copied
                    // when an active group was found.
                    if (!string.IsNullOrEmpty(_rowCardOrderDt[ProviderGroupTd._PRVGRP_DESC.Name].ToString()))
                    {
                        // The second document type is set to 86 and carries the group description,
                        // not a document number.
                        _rechInfo.DT_ID2 = 86;
                        _rechInfo.RISTF_DOCNBR2 = _rowCardOrderDt[ProviderGroupTd._PRVGRP_DESC.Name].ToString();
                        // The description is known to be non-empty here, so the group row matched
                        // through COMG.PRVGRP_SEQNBR and its sequence number is present. It is
                        // parsed through its string form.
                        _rechInfo.PRVGRP_SEQNBR = Convert.ToDecimal(_rowCardOrderDt[ProviderGroupTd._PRVGRP_SEQNBR.Name].ToString());
                    }
                    // The provider description is stored as the record's name.
                    _rechInfo.RISTF_NAME = _rowCardOrderDt[ProviderTd._PRV_DESC.Name].ToString();
                    _rechInfo.PRV_ID = Convert.ToDecimal(_rowCardOrderDt[ProviderTd._PRV_ID.Name].ToString());
                    // The card type is the numeric value of ProviderCardType.Provider, widened to
                    // decimal.
                    _rechInfo.RI_CARDTYPE = Convert.ToDecimal(Convert.ToInt16(ProviderCardType.Provider));
                    _rechInfo.RI_STATUS = RechargeInfoStatus.Active;
                    // UT_ID, CD_ID and CTE_ID are looked up with RechargeInfoTd column names,
                    // which must equal the CODT column names the query selects. A DBNull value
                    // converts to an empty string and makes Convert.ToDecimal throw.
                    _rechInfo.UT_ID = Convert.ToDecimal(_rowCardOrderDt[RechargeInfoTd._UT_ID.Name].ToString());
                    _rechInfo.CD_ID = Convert.ToDecimal(_rowCardOrderDt[RechargeInfoTd._CD_ID.Name].ToString());
                    _rechInfo.CTE_ID = Convert.ToDecimal(_rowCardOrderDt[RechargeInfoTd._CTE_ID.Name].ToString());
                    decimal _RDT_ID;
                    // PRVT_CODE is non-empty only when the provider has active type 20 (see the
                    // query). That choice selects ADM over VTPOS, and the same detail type is
                    // passed to the initial recharge order.
                    if (!string.IsNullOrEmpty(_rowCardOrderDt[ProvidersXProviderTypesTd._PRVT_CODE.Name].ToString()))
                        _RDT_ID = Convert.ToDecimal(Convert.ToInt16(RechargeDetailTypesTd.RdtIdValues.ADM));
                    else
                        _RDT_ID = Convert.ToDecimal(Convert.ToInt16(RechargeDetailTypesTd.RdtIdValues.VTPOS));

                    // The chosen detail type is also kept in _RDT_ID, because the initial recharge
                    // order below needs it.
                    _rechInfo.RDT_ID = _RDT_ID;



                    // Add receives trans, so the new record is rolled back with all others if a
                    // later row fails.
                    RechargeInfo.Add(_rechInfo, pRegUser, trans);
                   
                    // RI_ID is read back from the record after Add, so Add must assign it before
                    // this line.
                    _RI_ID = _rechInfo.RI_ID;

                    // aqui salvamos o id do registro da rechargeinfo dentro de cada cardorderdt
                    _Fields = new DataFieldCollection();
                    // COM_ID and COD_SEQNBR from the query row identify the line to update, and
                    // together they form its key.
                    _Fields.Add(CardOrderDtTd._COM_ID, Convert.ToDecimal(_rowCardOrderDt[CardOrderDtTd._COM_ID.Name].ToString()));
                    _Fields.Add(CardOrderDtTd._COD_SEQNBR, Convert.ToDecimal(_rowCardOrderDt[CardOrderDtTd._COD_SEQNBR.Name].ToString()));
                    // Only RI_ID is new. Once it is set, the line no longer matches the RI_ID IS
                    // NULL filter, so a later run does not process it again.
                    _Fields.Add(CardOrderDtTd._RI_ID, _RI_ID);

                    // Each update result is appended as a child. IsValid is checked after each one
                    // so the first failed update stops the loop.
                    pOperationResult.ChildOperationResults.Add(CardOrderDtDo.Update(trans, _Fields));

                    // A failed child makes this result invalid, and the exception below then jumps
                    // to the catch block. Later rows are not processed.
                    if (!pOperationResult.IsValid)
                    {
                        // The text of GetFullTrace becomes the exception message, and the catch
                        // block logs that message before rethrowing.
                        throw new Exception(pOperationResult.GetFullTrace());
                    }
                    #region Código para envio de pré-pagamento em conjunto com a criação de um novo provedor.
                    // An initial recharge order is only created when the group's recharge amount
                    // is above zero. A DBNull amount converts to an empty string, and
                    // Convert.ToDecimal then throws, which rolls back the whole run.
                    if (_rowCardOrderDt[CardOrderMtGroupTd._COMGRP_RECHARGEAMOUNT.Name] != null && Convert.ToDecimal(_rowCardOrderDt[CardOrderMtGroupTd._COMGRP_RECHARGEAMOUNT.Name].ToString()) > 0)
                    {
                        // The new order shares trans and the RI_ID just created, so it is undone
                        // with the rest on failure. The order id, provider, admin tax, status and
                        // application ids come from the same row. A DBNull in any of them makes
                        // its conversion throw and rolls back the run. DateTime.Now is read again
                        // for each row.
                        Order                         .InsertInitialRechargeOrder(trans,
                                                                                  pLogRunningServicesExec,
                                                                                  Convert.ToDecimal(_rowCardOrderDt[CardOrderDtTd._COM_ID.Name].ToString()),
                                                                                  DateTime.Now,
                                                                                  Convert.ToDecimal(_rowCardOrderDt[CardOrderMtTd._PRV_ID.Name].ToString()),
                                                                                  pRegUser,
                                                                                  _RI_ID,
                                                                                  Convert.ToDecimal(_rowCardOrderDt[CardOrderMtGroupTd._COMGRP_RECHARGEAMOUNT.Name].ToString()),
                                                                                  Convert.ToDecimal(_rowCardOrderDt[CardOrderMtTd._COM_ADMINTAXRECHARGE.Name].ToString()),
                                                                                  _rowCardOrderDt[CardOrderMtTd._COM_STATUS.Name].ToString(),
                                                                                  _RDT_ID,
                                                                                  Convert.ToDecimal(_rowCardOrderDt[CardOrderMtTd._APP_ID.Name].ToString()),
                                                                                  Convert.ToDecimal(_rowCardOrderDt[CardOrderMtTd._APP_ISS_ID.Name].ToString()));                        
                    }
                    #endregion
                }

                // The commit happens only after every row has succeeded. No partial set of lines
                // or records is ever committed by this method.
                trans.Commit();

                // The end message is logged only after a successful commit.
                pLogRunningServicesExec.AddLogMessage("Fim de processamento de registros da CARDORDERDT para RECHARGEINFO");
            }
            catch (Exception ex)
            {
                // trans is null only when the failure happened before or while it was created, for
                // example in the first log call. Then there is nothing to roll back.
                if (trans != null) trans.Rollback();
                // The error is logged with fixed "0" codes and the current time as text. The
                // rollback happens first, so the log entry follows the undone work.
                pLogRunningServicesExec.AddErrorMessage("0", "0", DateTime.Now.ToString(), ex.Message);
                // Callers receive the same exception after logging and rollback, so they must
                // handle it too. throw ex resets its stack trace.
                throw ex;
            }
        }

        /// <summary>
        /// Runs gReturnCardOrderDt on a database from DataBase.Instance rather than a caller
        /// transaction, and returns one page of staff names and documents for the order and
        /// provider.
        /// </summary>
        public Data ReturnCardOrderDt(decimal pComId, decimal pPrvId, int pPage, int pNumberOfRegisters)
        {
            Data _DataReturn = null;
            try
            {
                SelectCommand _CardOrderDtSelectCommand = new SelectCommand(gReturnCardOrderDt);
                // The parameter name comes from RechargeInfoTd._PRV_ID.Name, which must equal
                // PRV_ID to fill the >>PRV_ID marker. Unlike in the constructor, no ItemType is
                // given for either field.
                _CardOrderDtSelectCommand.Fields.Add(RechargeInfoTd._PRV_ID.Name, pPrvId);
                _CardOrderDtSelectCommand.Fields.Add("COM_ID", pComId);

                // pPage and pNumberOfRegisters control which page of rows is returned.
                _DataReturn = _CardOrderDtSelectCommand.ReturnData(DataBase.Instance.CreateDatabase(), pPage, pNumberOfRegisters);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return _DataReturn;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Marked as the primary key and read-only for the attribute-driven layer. Update uses it,
        /// with COD_SEQNBR, to locate the row.
        /// </summary>
        [PrimaryKey, Attributes.ReadOnly, PropertyDetails("Id", VarType.Decimal, -1), Hidden(false, false, true)]
        public decimal COM_ID
        {
            get { return _COM_ID; }
            set { _COM_ID = value; }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal COM_SEQNBR
        {
            get
            {
                return _COM_SEQNBR;
            }
            set
            {
                _COM_SEQNBR = value;
            }
        }

        /// <summary>
        /// The second half of the row key in Update. Add does not send it, so after an insert this
        /// property keeps whatever value it held.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal COD_SEQNBR
        {
            get
            {
                return _COD_SEQNBR;
            }
            set
            {
                _COD_SEQNBR = value;
            }
        }

        /// <summary>
        /// The combo box takes its choices from the named collection, with DESC as the shown text
        /// and CODE as the value. The stored status is one character long.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string COD_STATUS
        {
            get
            {
                return _COD_STATUS;
            }
            set
            {
                _COD_STATUS = value;
            }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal RI_ID
        {
            get
            {
                return _RI_ID;
            }
            set
            {
                _RI_ID = value;
            }
        }

        /// <summary>
        /// Add and Update send this value exactly as it stands, so it must be set before either
        /// call.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date), DefaultValue("REGDATE"), Hidden(false, true, true)]
        public DateTime COD_REGDATE
        {
            get
            {
                return _COD_REGDATE;
            }
            set
            {
                _COD_REGDATE = value;
            }
        }

        /// <summary>
        /// Declared with length 20. Add and Update send it as held, without filling it themselves.
        /// </summary>
        [PropertyDetails("Usuário", VarType.String, 20), Hidden(false, true, true), DefaultValue("REGUSER")]
        public string COD_REGUSER
        {
            get
            {
                return _COD_REGUSER;
            }
            set
            {
                _COD_REGUSER = value;
            }
        }

        /// <summary>
        /// Sent by both Add and Update as a numeric column.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal COD_VALUE
        {
            get
            {
                return _COD_VALUE;
            }
            set
            {
                _COD_VALUE = value;
            }
        }

        #endregion
    }
}
