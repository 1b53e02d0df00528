/*
 * A static facade of database lookups for recharge orders, a user's cards, recharge permissions
 * and user identification. Every method follows the same pattern. It opens a database from the
 * given ConnectionInfo and runs a named query through SqlQuery with parameters taken from
 * DataFieldCollection keys. It then returns an OperationResult whose ReturnObject carries a
 * DataTable or a user id. The methods share no state beyond the status-code constants, and each
 * can be called on its own. Every method but ValidateCardNumber catches exceptions and stores them
 * in OperationException instead of throwing; ValidateCardNumber adds the exception message as an
 * error message.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Mail;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Library;

namespace CYREVIA.Mercury.DataObjects
{
    public static class RechargeOrder
    {
        public enum RechargeType
        {
            Empresa,
            Normal,
            /// <summary>
            /// Recarga de tanque cheio
            /// </summary>
            TanqueCheio
        }

        #region Recharge Order

        // OrderMt
        public const string _RechargeOrderStatusCreating = "C";
        /// <summary>
        /// Single-character order status codes, grouped under the OrderMt comment above; they are
        /// not referenced by the methods shown here.
        /// </summary>
        public const string _RechargeOrderStatusNew = "N";
        public const string _RechargeOrderStatusReleased = "R";
        public const string _RechargeOrderStatusDeleted = "D";
        public const string _RechargeOrderStatusPaidAndReleased = "Q";
        public const string _RechargeOrderStatusPaid = "P";
        public const string _RechargeOrderStatusInconsistent = "I";

        /// <summary>
        /// Método encarregado de ler os cartões do utilizador
        /// </summary>
        public static OperationResult LoadCardExternalUser(DataFieldCollection lFieldWebProduct, DataFieldCollection lFieldUser, string lPrefixoMsgWaitingCreateCard, ConnectionInfo pConnInfo, string pDesHotListStatus)
        {
            // These ids are overwritten for each web product row and then reused by the pending
            // card-order lookups in that same iteration.
            decimal lAppId = 0, lIss_Id = 0, lCte_Id = 0, lCd_Id = 0, lUt_Id = 0;
            OperationResult lResult = new OperationResult();
            DataBase lDataBase;
            DataTable lTable;
            DataTable lTableCardExternalUser, lTableCardOrderDt;
            DataRow lRow;
            DataFieldCollection lFieldsCard = new DataFieldCollection();


            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);

                // The result table has two string columns: a display text and a dot-separated
                // identification key, built per card or per pending card order.
                lTable = new DataTable();
                lTable.Columns.Add(new DataColumn(CardsxUsersTd._CRD_CODE.Name, typeof(string)));
                lTable.Columns.Add(new DataColumn(CardsxUsersTd._CRD_IDENTIFICATION.Name, typeof(string)));

                //Verificar se o produto pode ser comprado a partir do sistema WEB, para verificar se 
                //deve devolver todos os cartões ou só os cartões que podem efetuar compras Web
                lResult = WebProductxWebProductCondition.VerifyCondition(Convert.ToDecimal(lFieldWebProduct[WebProductTd._WPD_ID]), 23, pConnInfo);

                SqlQuery lCommand;
                // The condition result is compared as text, so only a ReturnObject whose ToString
                // is exactly "True" takes this branch. A null ReturnObject throws here and ends in
                // the catch.
                if (lResult.ReturnObject.ToString().Equals("True"))
                {
                    lCommand = new SqlQuery(lDataBase, WebProductQd.qReturnActiveWebProduct);
                    // The filters are appended as plain text, so the base query must accept a
                    // trailing AND clause; here only web products with both issuer and application
                    // set are listed.
                    lCommand.Query += " AND " + WebProductTd._ISS_ID.Name + " IS NOT NULL";
                    lCommand.Query += " AND " + WebProductTd._APP_ID.Name + " IS NOT NULL";
                }
                else
                {
                    // In the other branch only the product passed in is read, so the loop below
                    // runs at most once.
                    lCommand = new SqlQuery(lDataBase, WebProductQd.qReturnOneWebProduct);
                    lCommand.AddParameter(WebProductTd._WPD_ID.Name, Extensions.DBToDecimal(lFieldWebProduct[WebProductTd._WPD_ID]));
                }

                DataTable lTableWebProduct = lCommand.ExecuteDataTable();

                foreach (DataRow lRowWebProduct in lTableWebProduct.Rows)
                {
                    // Convert.ToDecimal throws on DBNull. A product row with a null column here
                    // therefore aborts the whole method through the catch, and the table is not
                    // returned.
                    lAppId = Convert.ToDecimal(lRowWebProduct[WebProductTd._APP_ID.Name]);
                    lIss_Id = Convert.ToDecimal(lRowWebProduct[WebProductTd._ISS_ID.Name]);
                    lCte_Id = Convert.ToDecimal(lRowWebProduct[WebProductTd._CTE_ID.Name]);
                    lCd_Id = Convert.ToDecimal(lRowWebProduct[WebProductTd._CD_ID.Name]);
                    lUt_Id = Convert.ToDecimal(lRowWebProduct[WebProductTd._UT_ID.Name]);

                    // Reads the cards linked to this user for the product's application, one query
                    // per web product row.
                    lCommand = new SqlQuery(lDataBase, CardXUserXApplicationQd.qCardUserApplicationByAppId2);
                    lCommand.AddParameter(ExternalUserTd._USR_ID.Name, lFieldUser[ExternalUserTd._USR_ID]);
                    lCommand.AddParameter(WebProductTd._APP_ID.Name, lAppId);

                    //adicionar o filtro do cd_id caso existir alguma condição associada ao produto especifica do tipo peso
                    lResult = WebProductxWebProductCondition.VerifyCondition(Convert.ToDecimal(lFieldWebProduct[WebProductTd._WPD_ID]), 24, pConnInfo);
                    if (!lResult.ReturnObject.ToString().Equals("True"))
                    {
                        // The literal placeholder CD_ID must match the parameter name added on the
                        // next line. The filter narrows the cards to the product's CD_ID whenever
                        // condition 24 is not reported as "True".
                        lCommand.Query += " AND CD_ID = >>CD_ID ";
                        lCommand.AddParameter(WebProductTd._CD_ID.Name, Convert.ToDecimal(lRowWebProduct[WebProductTd._CD_ID.Name]));
                    }

                    lTableCardExternalUser = lCommand.ExecuteDataTable();

                    foreach (DataRow lRowCardUser in lTableCardExternalUser.Rows)
                    {
                        // Card rows whose status is not "I" are listed directly. Rows with "I" are
                        // replaced by a pending card order for the same product, if one exists.
                        if (lRowCardUser[CardsxUsersTd._CRDUSR_STATUS.Name].ToString() != "I")
                        {
                            lFieldsCard.Clear();
                            lFieldsCard.Add(CardTd._ISS_ID, lRowCardUser[CardTd._ISS_ID.Name]);
                            lFieldsCard.Add(CardTd._CD_ID, lRowCardUser[CardTd._CD_ID.Name]);
                            lFieldsCard.Add(CardTd._CRD_SNR, lRowCardUser[CardTd._CRD_SNR.Name]);

                            lRow = lTable.NewRow();
                            // Status "H" adds the hot-list description after the product. For
                            // example, code 123 with short description ABC and description X gives
                            // "123 (ABC) - X"; a null description gives "123 (ABC) - ".
                            if (lRowCardUser[CardsxUsersTd._CRDUSR_STATUS.Name].ToString() == "H")
                            {
                                lRow[CardsxUsersTd._CRD_CODE.Name] = Card.CardCode(lFieldsCard).ReturnObject + " (" +
                                    lRowWebProduct[WebProductTd._WPD_SHORTDESC.Name] + ") - " + (pDesHotListStatus == null ? "" : pDesHotListStatus);
                            }
                            else
                            {
                                lRow[CardsxUsersTd._CRD_CODE.Name] = Card.CardCode(lFieldsCard).ReturnObject + " (" +
                               lRowWebProduct[WebProductTd._WPD_SHORTDESC.Name] + ")";
                            }

                            // The key has the form issuer.cd.serial.app.webproduct, for example
                            // 1.2.345.7.9. Its first three parts follow the same dot order that
                            // ValidateCardNumber splits.
                            lRow[CardsxUsersTd._CRD_IDENTIFICATION.Name] = lRowCardUser[CardTd._ISS_ID.Name] + "." +
                                                                           lRowCardUser[CardTd._CD_ID.Name] + "." +
                                                                           lRowCardUser[CardTd._CRD_SNR.Name] + "." +
                                                                           lRowCardUser[CardsXUsersXApplicationsTd._APP_ID.Name] + "." +
                                                                           lRowWebProduct[WebProductTd._WPD_ID.Name] + "";

                            lTable.Rows.Add(lRow);
                        }
                        else
                        {

                            //Verificar se no OrderDt existe algum cartão para criação com a mesma carga, key app
                            lCommand = new SqlQuery(lDataBase, CardOrderDtQd.qOpenedCardOrderDtWaitingCreateCard);
                            lCommand.AddParameter(UserTd._USR_ID.Name, lFieldUser[ExternalUserTd._USR_ID]);
                            lCommand.AddParameter(CardOrderDtTd._ISS_ID.Name, lIss_Id);
                            lCommand.AddParameter(CardOrderDtTd._CTE_ID.Name, lCte_Id);
                            lCommand.AddParameter(CardOrderDtTd._CD_ID.Name, lCd_Id);
                            lCommand.AddParameter(CardOrderDtTd._UT_ID.Name, lUt_Id);
                            lCommand.AddParameter(CardOrderMtTd._APP_ID.Name, lAppId);
                            lTableCardOrderDt = lCommand.ExecuteDataTable();

                            if (lTableCardOrderDt.Rows.Count > 0)
                            {
                                lRow = lTable.NewRow();
                                // The display text is the caller's prefix, the order's COM_ID and
                                // the product description. For example, prefix P, order 55 and ABC
                                // with a null hot-list description give "P 55 (ABC) - ".
                                lRow[CardsxUsersTd._CRD_CODE.Name] = lPrefixoMsgWaitingCreateCard + " " +
                                                                     lTableCardOrderDt.Rows[0][CardOrderDtTd._COM_ID.Name] + " (" +
                                                                     lRowWebProduct[WebProductTd._WPD_SHORTDESC.Name] + ") - " + (pDesHotListStatus == null ? "" : pDesHotListStatus);

                                // The key is built from the pending order's columns rather than
                                // the card row, but keeps the same five-part dot format.
                                lRow[CardsxUsersTd._CRD_IDENTIFICATION.Name] = lTableCardOrderDt.Rows[0][CardOrderDtTd._ISS_ID.Name] + "." +
                                                                               lTableCardOrderDt.Rows[0][CardOrderDtTd._CD_ID.Name] + "." +
                                                                               lTableCardOrderDt.Rows[0][CardOrderDtTd._CRD_SNR.Name] + "." +
                                                                               lTableCardOrderDt.Rows[0][CardOrderMtTd._APP_ID.Name] + "." +
                                                                               lRowWebProduct[WebProductTd._WPD_ID.Name] + "";
                                lTable.Rows.Add(lRow);
                            }
                        }
                    }

                    // A user with no linked card for this application can still see a card still
                    // being created. This variant's text ends with ") " and has no hot-list
                    // suffix.
                    if (lTableCardExternalUser.Rows.Count == 0)
                    {
                        //Verificar se no OrderDt existe algum cartão para criação com a mesma carga, key app
                        lCommand = new SqlQuery(lDataBase, CardOrderDtQd.qOpenedCardOrderDtWaitingCreateCard);
                        lCommand.AddParameter(UserTd._USR_ID.Name, lFieldUser[ExternalUserTd._USR_ID]);
                        lCommand.AddParameter(CardOrderDtTd._ISS_ID.Name, lIss_Id);
                        lCommand.AddParameter(CardOrderDtTd._CTE_ID.Name, lCte_Id);
                        lCommand.AddParameter(CardOrderDtTd._CD_ID.Name, lCd_Id);
                        lCommand.AddParameter(CardOrderDtTd._UT_ID.Name, lUt_Id);
                        lCommand.AddParameter(CardOrderMtTd._APP_ID.Name, lAppId);
                        lTableCardOrderDt = lCommand.ExecuteDataTable();

                        if (lTableCardOrderDt.Rows.Count > 0)
                        {
                            lRow = lTable.NewRow();
                            lRow[CardsxUsersTd._CRD_CODE.Name] = lPrefixoMsgWaitingCreateCard + " " +
                                                                 lTableCardOrderDt.Rows[0][CardOrderDtTd._COM_ID.Name] + " (" +
                                                                 lRowWebProduct[WebProductTd._WPD_SHORTDESC.Name] + ") ";
                            lRow[CardsxUsersTd._CRD_IDENTIFICATION.Name] = lTableCardOrderDt.Rows[0][CardOrderDtTd._ISS_ID.Name] + "." +
                                                                            lTableCardOrderDt.Rows[0][CardOrderDtTd._CD_ID.Name] + "." +
                                                                            lTableCardOrderDt.Rows[0][CardOrderDtTd._CRD_SNR.Name] + "." +
                                                                            lTableCardOrderDt.Rows[0][CardOrderMtTd._APP_ID.Name] + "." +
                                                                            lRowWebProduct[WebProductTd._WPD_ID.Name] + "";
                            lTable.Rows.Add(lRow);
                        }
                    }
                }

                // The table collects rows from every product iteration and is empty when nothing
                // matched.
                lResult.ReturnObject = lTable;
            }
            catch (Exception ex)
            {
                // On failure ReturnObject keeps whatever the last VerifyCondition call left in it,
                // not the partial table.
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        /// <summary>
        /// Método encarregado de ler os cartões do utilizador, com a permissão para recarregar cartões
        /// </summary>        
        public static OperationResult GetCardUserByUserRechargePermission(DataFieldCollection lFieldUser, ConnectionInfo pConnInfo)
        {
            DataBase lDataBase;
            DataTable lTable;
            OperationResult lResult = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);
                // Reads the cards the given user may recharge under recharge permissions, keyed
                // only by USR_ID.
                SqlQuery lCommand = new SqlQuery(lDataBase, ExternalUsersQd.qReturnCardExternalUserByUserRechargePermission);
                lCommand.AddParameter(ExternalUserTd._USR_ID.Name, lFieldUser[ExternalUserTd._USR_ID]);
                lTable = lCommand.ExecuteDataTable();
                lResult.ReturnObject = lTable;
                // An empty result is reported as an exception named NoCardFound, while the empty
                // table stays in ReturnObject.
                if (((DataTable)lResult.ReturnObject).Rows.Count == 0)
                    lResult.OperationException = new SerializableException(new Exception("NoCardFound"));
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        /// <summary>
        /// Método encarregado de ler o último pedido de carga do cartão
        /// </summary>
        public static OperationResult GetLastRechargeOrderByCard(DataFieldCollection lFieldValues, ConnectionInfo pConnInfo)
        {
            DataBase lDataBase;
            DataTable lTable;
            OperationResult lResult = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);

                // The card is identified by issuer, CD_ID and serial number plus the application.
                // The table is returned as is and may be empty.
                SqlQuery lCommand = new SqlQuery(lDataBase, RechargeOrderQd.qLastRechargeOrderByCard);
                lCommand.AddParameter(RechargeOrderDtTd._ISS_ID.Name, lFieldValues[RechargeOrderDtTd._ISS_ID]);
                lCommand.AddParameter(RechargeOrderDtTd._CD_ID.Name, lFieldValues[RechargeOrderDtTd._CD_ID]);
                lCommand.AddParameter(RechargeOrderDtTd._CRD_SNR.Name, lFieldValues[RechargeOrderDtTd._CRD_SNR]);
                lCommand.AddParameter(RechargeOrderDtTd._APP_ID.Name, lFieldValues[RechargeOrderDtTd._APP_ID]);

                lTable = lCommand.ExecuteDataTable();
                lResult.ReturnObject = lTable;
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        /// <summary>
        /// Método encarregado de validar a chave de controle e devolver o identificador do utilizador associado 
        /// </summary>
        /// <param name="pKeyControl">Chave de controle</param>
        public static OperationResult ValidateControleKey(string pKeyControl, ConnectionInfo pConnInfo)
        {
            DataTable lTable = new DataTable();
            OperationResult lResult = new OperationResult();
            try
            {
                // The lookup's own result object is returned. When it is invalid, it passes
                // through unchanged and the table below is never read.
                lResult = User.GetUserByEncryptedKey(pConnInfo, pKeyControl);
                if (lResult.IsValid)
                {
                    lTable = (DataTable)lResult.ReturnObject;
                    // Only the first matching row is used, and ReturnObject changes from the
                    // DataTable to that row's USR_ID value. With no rows, the message
                    // KeyControlNotFound is added and the empty table stays in ReturnObject.
                    if (lTable.Rows.Count > 0)
                        lResult.ReturnObject = lTable.Rows[0][UserTd._USR_ID.Name];
                    else
                        lResult.AddErrorMessage("KeyControlNotFound");
                }
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        /// <summary>
        /// Método encarregado de validar o número do documento e devolver o identifcador do utilizador associado 
        /// </summary>
        /// <param name="pDocumentType">Tipo do documento</param> 
        /// <param name="pDocumentNumber">Número do documento</param>     
        public static OperationResult ValidateDocument(int pDocumentType, string pDocumentNumber, ConnectionInfo pConnInfo)
        {
            DataTable lTable = new DataTable();            
            OperationResult lResult = new OperationResult();
            try
            {
                // Same pattern as ValidateControleKey: the lookup result is reused, and on success
                // ReturnObject becomes the first row's USR_ID.
                lResult = User.GetUserByDocument(pConnInfo, pDocumentType, pDocumentNumber);
                if (lResult.IsValid)
                {

                    lTable = (DataTable)lResult.ReturnObject;
                    if (lTable.Rows.Count > 0)
                    {
                        lResult.ReturnObject = lTable.Rows[0][UserTd._USR_ID.Name];
                    }
                    else
                        lResult.AddErrorMessage("DocumentNotFound");
                }
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        /// <summary>
        /// Método responsável por verificar se o utilizador tem permissão para recarregar o cartão
        /// </summary>
        /// <param name="pFieldUserRechargePermission">Campos</param>
        /// <param name="pDBCulture">Cultura</param>
        /// <param name="pDateOutPut">Formato da data</param>        
        public static OperationResult CheckUserPermission(DataFieldCollection pFieldUserRechargePermission, System.Globalization.CultureInfo pDBCulture, string pDateOutPut, ConnectionInfo pConnInfo)
        {
            DataBase database;
            SqlQuery command;
            DataTable table = new DataTable();
            OperationResult result = new OperationResult();
            try
            {
                database = Instance.CreateDatabase(pConnInfo);
                // The permission is looked up by the granting user, the destination user and the
                // application. Only the first returned row is checked.
                command = new SqlQuery(database, UserRechargePermissionQd.qCheckUserRechargePermission);
                command.AddParameter(UserRechargePermissionTd._USR_ID.Name, pFieldUserRechargePermission[UserRechargePermissionTd._USR_ID]);
                command.AddParameter(UserRechargePermissionTd._USR_ID_DEST.Name, pFieldUserRechargePermission[UserRechargePermissionTd._USR_ID_DEST]);
                command.AddParameter(UserRechargePermissionTd._APP_ID.Name, pFieldUserRechargePermission[UserRechargePermissionTd._APP_ID]);
                table = command.ExecuteDataTable();

                if (table.Rows.Count == 0)
                {
                    // A missing permission row is reported as an exception named
                    // UserDontHavePermission, not as an error message.
                    result.OperationException = new SerializableException(new Exception("UserDontHavePermission"));
                }
                else
                {
                    DateTime lWindowStartTime = DateTime.MinValue;
                    DateTime lWindowEndTime = DateTime.MaxValue;

                    // The stored values are converted to text and parsed back with the database
                    // culture. A null start date becomes an empty string, and Parse then throws a
                    // FormatException that the catch records.
                    lWindowStartTime = DateTime.Parse(table.Rows[0][UserRechargePermissionTd._USRRP_STARTDATE.Name].ToString(), pDBCulture);

                    // A null end date leaves the window open, because MaxValue is never earlier
                    // than the current time.
                    if (table.Rows[0][UserRechargePermissionTd._USRRP_ENDDATE.Name] != DBNull.Value)
                        lWindowEndTime = DateTime.Parse(table.Rows[0][UserRechargePermissionTd._USRRP_ENDDATE.Name].ToString(), pDBCulture);

                    // Both bounds are compared with local time, and the start is tested first. A
                    // window that starts tomorrow reports PeriodOfPermissionUnauthorized with the
                    // start date formatted by pDateOutPut, even if its end has passed.
                    if (lWindowStartTime > DateTime.Now)
                    {
                        result.AddErrorMessage("PeriodOfPermissionUnauthorized", lWindowStartTime.ToString(pDateOutPut));
                    }
                    else if (lWindowEndTime < DateTime.Now)
                    {
                        // When the window started but its end is before now, ExpiredPermission is
                        // added with the end date. A valid permission adds nothing and sets no
                        // ReturnObject.
                        result.AddErrorMessage("ExpiredPermission", lWindowEndTime.ToString(pDateOutPut));
                    }
                }
            }
            catch (Exception ex)
            {
                result.OperationException = new SerializableException(ex);
            }

            return result;
        }



        /// <summary>
        /// Método responsável por ler os pedidos de carga de um determinado cartão
        /// </summary>                
        /// <param name="pFieldRechargeOrderDt">Campos</param>
        public static OperationResult ReturnRechargeOrder(DataFieldCollection pFieldRechargeOrderDt, ConnectionInfo pConnInfo)
        {
            DataBase lDataBase;
            DataTable lTable;
            OperationResult lResult = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);

                // Orders are filtered by PRV_ID plus the card's issuer, CD_ID and serial number,
                // and all matching rows are returned.
                SqlQuery lCommand = new SqlQuery(lDataBase, RechargeOrderDtQd.qOrdersToCard);
                lCommand.AddParameter(RechargeOrderDtTd._PRV_ID.Name, pFieldRechargeOrderDt[RechargeOrderDtTd._PRV_ID]);
                lCommand.AddParameter(RechargeOrderDtTd._ISS_ID.Name, pFieldRechargeOrderDt[RechargeOrderDtTd._ISS_ID]);
                lCommand.AddParameter(RechargeOrderDtTd._CD_ID.Name, pFieldRechargeOrderDt[RechargeOrderDtTd._CD_ID]);
                lCommand.AddParameter(RechargeOrderDtTd._CRD_SNR.Name, pFieldRechargeOrderDt[RechargeOrderDtTd._CRD_SNR]);

                lTable = lCommand.ExecuteDataTable();

                lResult.ReturnObject = lTable;
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        /// <summary>
        /// Método responsável por ler os últimos pedidos de carga de um determinado cartão
        /// </summary>                
        /// <param name="pFieldRechargeOrderDt">Campos</param>
        public static OperationResult ReturnLastRechargeOrder(DataFieldCollection pFieldRechargeOrderDt, ConnectionInfo pConnInfo, int pShowOrdersCreatedLastNHours, int pShowNLastOrdersCreated)
        {
            DataBase lDataBase;
            DataTable lTable;
            OperationResult lResult = new OperationResult();
            SqlQuery lCommand = null;
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);

                lCommand = new SqlQuery(lDataBase, OrderMtQd.qGetLastOrderMt);
                lCommand.AddParameter(RechargeOrderDtTd._PRV_ID.Name, pFieldRechargeOrderDt[RechargeOrderDtTd._PRV_ID]);
                lCommand.AddParameter(RechargeOrderDtTd._ISS_ID.Name, pFieldRechargeOrderDt[RechargeOrderDtTd._ISS_ID]);
                lCommand.AddParameter(RechargeOrderDtTd._CD_ID.Name, pFieldRechargeOrderDt[RechargeOrderDtTd._CD_ID]);
                lCommand.AddParameter(RechargeOrderDtTd._CRD_SNR.Name, pFieldRechargeOrderDt[RechargeOrderDtTd._CRD_SNR]);
                // LIMITDATE is now minus the given hours in local time; for example, 24 gives this
                // time yesterday. LASTORDERSCREATED passes the count through, and how the two
                // limits combine is left to the query.
                lCommand.AddParameter("LIMITDATE", DateTime.Now.AddHours(-pShowOrdersCreatedLastNHours));
                lCommand.AddParameter("LASTORDERSCREATED", pShowNLastOrdersCreated);

                lTable = lCommand.ExecuteDataTable();
                lResult.ReturnObject = lTable;
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        /// <summary>
        /// Método responsável por ler os pedidos de carga de um utilizador
        /// </summary>                
        /// <param name="pFieldUser">Campos</param>
        public static OperationResult ReturnRechargeOrderByUser(DataFieldCollection pFieldUser, ConnectionInfo pConnInfo)
        {
            DataBase lDataBase;
            DataTable lTable;
            OperationResult lResult = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);

                // Reads the recharge orders of one user, keyed only by USR_ID.
                SqlQuery lCommand = new SqlQuery(lDataBase, OrderMtQd.qRechargeOrderMtByUserId);
                lCommand.AddParameter(UserTd._USR_ID.Name, pFieldUser[UserTd._USR_ID]);

                lTable = lCommand.ExecuteDataTable();

                lResult.ReturnObject = lTable;
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }

        /// <summary>
        /// Método responsável por ler os pedidos de carga de um utilizador
        /// </summary>                
        /// <param name="pFieldUser">Campos</param>
        /// <param name="pFieldApplication">Campos</param>
        public static OperationResult ReturnRechargeOrderByUserAndApp(DataFieldCollection pFieldUser, DataFieldCollection pFieldApplication, ConnectionInfo pConnInfo)
        {
            DataBase lDataBase;
            DataTable lTable;
            OperationResult lResult = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);

                // The same as ReturnRechargeOrderByUser, but also restricted to one application,
                // identified by its issuer and application id.
                SqlQuery lCommand = new SqlQuery(lDataBase, OrderMtQd.qRechargeOrderMtByUserIdAndApp);
                lCommand.AddParameter(UserTd._USR_ID.Name, pFieldUser[UserTd._USR_ID]);
                lCommand.AddParameter(RechargeOrderDtTd._APP_ISS_ID.Name, pFieldApplication[RechargeOrderDtTd._APP_ISS_ID]);
                lCommand.AddParameter(RechargeOrderDtTd._APP_ID.Name, pFieldApplication[RechargeOrderDtTd._APP_ID]);

                lTable = lCommand.ExecuteDataTable();

                lResult.ReturnObject = lTable;
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }

            return lResult;
        }


        /// <summary>
        /// Método encarregado de ler os pedidos de carga por software
        /// </summary>
        public static OperationResult ReturnRechargeOrderBySoftware(DataFieldCollection pFilters, ConnectionInfo pConnInfo)
        {
            DataBase lDataBase;
            OperationResult lResult = new OperationResult();
            try
            {
                lDataBase = Instance.CreateDatabase(pConnInfo);

                // The filters passed are the user, the web product and the software id, all
                // required keys of pFilters.
                SqlQuery lCommand = new SqlQuery(lDataBase, OrderMtQd.qGetRechargeOrderBySoftware);
                lCommand.AddParameter(UserTd._USR_ID.Name, pFilters[UserTd._USR_ID]);
                lCommand.AddParameter(WebProductTd._WPD_ID.Name, pFilters[WebProductTd._WPD_ID]);
                lCommand.AddParameter(SoftwaresTd._SF_ID.Name, pFilters[SoftwaresTd._SF_ID]);

                lResult.ReturnObject = lCommand.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                lResult.OperationException = new SerializableException(ex);
            }
            return lResult;
        }

        /// <summary>
        /// Metodo responsável por validar o número do cartão
        /// </summary>        
        /// <param name="pCard">cartão</param>         
        public static OperationResult ValidateCardNumber(string pCard, ConnectionInfo connectionInfo)
        {
            // A null card becomes an empty string so Split cannot fail. The empty input is then
            // rejected by the check below before any part is indexed.
            string[] lCard = (pCard ?? string.Empty).Split('.');
            OperationResult lResult = new OperationResult();
                        
            //Validar campos
            if (string.IsNullOrEmpty(pCard))
              lResult.AddErrorMessage("CardNotInserted");            

            if (lResult.IsValid)
            {
                try
                {
                    // The expected format is issuer.cd.serial, with an optional suffix after a
                    // hyphen. For example, "1.2.345-6" gives issuer 1, cd 2 and serial 345. Fewer
                    // than three parts raise IndexOutOfRangeException, which the catch adds as an
                    // error message.
                    decimal lIssuedId = Extensions.DBToDecimal(lCard[0]);
                    decimal lCdId = Extensions.DBToDecimal(lCard[1]);

                    string[] lCardNum = lCard[2].ToString().Split('-');
                    decimal lCrdSnr = Extensions.DBToDecimal(lCardNum[0]);

                    // The existence check records its outcome in lResult and runs in a transaction
                    // over a new database created only for this call.
                    CardDo.ValidateCardExists(lIssuedId, lCdId, lCrdSnr, lResult, new Transaction(Instance.CreateDatabase(connectionInfo)));

                    if (lResult.IsValid)
                    {                        
                        DataFieldCollection lfCardXUser = new DataFieldCollection();
                        lfCardXUser.Add(CardsxUsersTd._ISS_ID, lIssuedId);
                        lfCardXUser.Add(CardsxUsersTd._CD_ID, lCdId);
                        lfCardXUser.Add(CardsxUsersTd._CRD_SNR, lCrdSnr);

                        // lResult is replaced here, so the existence check's result object is
                        // dropped. When this lookup returns an empty table, Rows[0] throws and the
                        // catch adds the message.
                        lResult = CardXUser.GetCardUserToCreateSecondCard(lfCardXUser, connectionInfo);
         
                        // On success ReturnObject becomes the USR_ID of the first row as a string.
                        // On failure the lookup's result gains the extra message ErrorGetUserId.
                        if (lResult.IsValid)                            
                            lResult.ReturnObject = ((DataTable)lResult.ReturnObject).Rows[0]["USR_ID"].ToString();                            
                        else
                            lResult.AddErrorMessage("ErrorGetUserId");
                    }                       
                }
                catch (Exception ex)
                {
                    // Unlike the other methods, an exception here becomes an error message rather
                    // than an OperationException.
                    lResult.AddErrorMessage(ex.Message);
                }
            }

            return lResult;
        }
        #endregion


    }

}
