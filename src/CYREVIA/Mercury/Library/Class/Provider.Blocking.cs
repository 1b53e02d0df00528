/*
 * Gives a provider record its blocking and reporting operations against an Oracle database: a
 * history query, a soft removal of a provider type, paged recharge-info lookups, stored-procedure
 * calls that block or unblock use, sale and cards, cursor-returning order reports, and a text
 * export. Most procedure wrappers share one pattern: open a Transaction, bind a SqlQuery to a
 * named procedure, add parameters in a fixed order, run it, then read P_RESULT and P_RESULT_MSG by
 * position. A positive P_RESULT is treated as failure and rolled back; anything else commits.
 * Every paging overload ends in one of the
 * RechargeInfoCollection.GetRechargeInfoCollection_v1/_v2/_v3 methods, passing this provider
 * along. GetOrderExportFile builds on RechargeInfoPag to pull every matching row before writing
 * them out.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OracleClient;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Collections;

using CYREVIA.Framework.DataBase;


namespace CYREVIA.Mercury.Library.Class
{
    public partial class Provider : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Loads this provider's history rows, newest first, through ReturnData.ReturnDataTable
        /// with the &gt;&gt;PRV_ID placeholder bound from the shared parameter list.
        /// </summary>
        public System.Data.DataTable Historys
        {
            get
            {
                // The PRV_ID entry is added only when the shared gProperties_List_Parameters list
                // is empty, so later reads reuse whatever the list already holds instead of adding
                // a duplicate key.
                if (gProperties_List_Parameters.Count == 0)
                    gProperties_List_Parameters.Add("PRV_ID", this.PRV_ID);

                // The query is run on every property read; the result is not cached, so each
                // access hits the database again.
                return CYREVIA.Mercury.Library.Base.ReturnData.ReturnDataTable(
                    @"SELECT PRVHIS_ID, PRVHIS_INITIALTIME, PRVHIS_FINALTIME,
			                                                PRVHIS_IP
                                                    FROM PROVIDERSHISTORY WHERE PRV_ID = >>PRV_ID
                                                    ORDER BY PRVHIS_INITIALTIME DESC", gProperties_List_Parameters);
            }
        }

        public decimal APP_ID
        {
            // Calls Application.List on each read and takes the element at index 0, so it depends
            // on that list holding at least one entry for this provider and provider type.
            get { return ((Class.Application)(Class.Application.List(this.PRV_ID,this.PRVT_CODE)[0])).APP_ID; }
        }

        public decimal ISS_ID
        {
            // Same lookup as APP_ID, repeated per read, returning the first application's ISS_ID
            // instead.
            get { return ((Class.Application)(Class.Application.List(this.PRV_ID, this.PRVT_CODE)[0])).ISS_ID; }
        }

        public decimal PRV_CHARGECARD
        {
            get { return this._PRV_CHARGECARD; }
            set { this._PRV_CHARGECARD = value; }
        }

        public decimal PRV_DELIVERY
        {
            get { return this._PRV_DELIVERY; }
            set { this._PRV_DELIVERY = value; }
        }

        public decimal PRV_MIGRATIONSTATUS
        {
            get { return this._PRV_MIGRATIONSTATUS; }
            set { this._PRV_MIGRATIONSTATUS = value; }
        }

        /// <summary>
        /// Does not delete the link row; it updates PROVIDERSXPROVIDERTYPES so the pairing of this
        /// provider and the given type code carries the status 'I'.
        /// </summary>
        public void RemoveType(string pPRVT_CODE)
        {
            UpdateCommand updateCMD = null;
            updateCMD = new UpdateCommand("PROVIDERSXPROVIDERTYPES");
            updateCMD.Fields.Add("PRVPRVT_STATUS", 'I');
            // The <<PRV_ID and <<PRVT_CODE placeholders in the condition are filled from the
            // Conditions entries added next, so the names must match exactly.
            updateCMD.Condition = "WHERE PRV_ID = <<PRV_ID AND PRVT_CODE = <<PRVT_CODE";
            updateCMD.Conditions.Add("PRV_ID", this.PRV_ID);
            updateCMD.Conditions.Add("PRVT_CODE", pPRVT_CODE);
            // Runs on a freshly created database from Instance.CreateDatabase, outside any
            // Transaction, so it stands alone and is not grouped with other writes.
            updateCMD.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Convenience overload that passes an empty application-card-balance string to the
        /// four-argument version.
        /// </summary>
        public RechargeInfoCollection RechargeInfoPag(int pPage, int pNumberOfReg, string pFilter)
        {
            return RechargeInfoPag(pPage, pNumberOfReg, pFilter, string.Empty);
        }

        /// <summary>
        /// Builds an empty RechargeInfoCollection and lets GetRechargeInfoCollection_v1 fill it for
        /// this provider; pPage and pNumberOfReg select the page and pFilter is handed through
        /// unchanged.
        /// </summary>
        public RechargeInfoCollection RechargeInfoPag(int pPage, int pNumberOfReg, string pFilter, string pApplicationCardBalance)
        {
            try
            {
                RechargeInfoCollection result = new RechargeInfoCollection();

                return result.GetRechargeInfoCollection_v1(this, pPage, pNumberOfReg, pFilter, pApplicationCardBalance);
            }
            catch (Exception e)
            {
                // Any failure is rewrapped with a fixed message and the original exception kept as
                // InnerException, so callers should inspect the inner exception for the real
                // cause.
                throw new Exception("Erro ao retornar a lista de recharge info de um providers com paginação", e);
            }
        }

        /// <summary>
        /// Overload taking card statuses; it forwards an empty application-card-balance string.
        /// </summary>
        public RechargeInfoCollection RechargeInfoPag(int pPage, int pNumberOfReg, string pFilter, string[] pCardStatus)
        {
            return RechargeInfoPag(pPage, pNumberOfReg, pFilter, pCardStatus, string.Empty);
        }

        public RechargeInfoCollection RechargeInfoPag(int pPage, int pNumberOfReg, string pFilter, string[] pCardStatus, string pApplicationCardBalance)
        {
            try
            {
                // Turns the status array into a quoted SQL list, e.g. {"A", "B"} becomes 'A','B',
                // for GetRechargeInfoCollection_v2.
                string cardStatusFilter = "";
                foreach (string cardStatus in pCardStatus)
                {
                    // Single quotes inside a status are doubled, so O'K becomes 'O''K'; a null
                    // entry concatenates as empty and yields ''.
                    cardStatusFilter += "'" + (cardStatus == null ? null : cardStatus.Replace("'", "''")) + "'" + ",";
                }

                // Drops the trailing comma; with an empty array the string is still empty, so
                // Remove is called with start -1, throws, and the catch below rewraps it.
                cardStatusFilter = cardStatusFilter.Remove(cardStatusFilter.Length - 1, 1);

                RechargeInfoCollection result = new RechargeInfoCollection();

                // Unlike the other overloads, this one calls the v2 query, which also receives the
                // prepared card-status list.
                return result.GetRechargeInfoCollection_v2(this, pPage, pNumberOfReg, pFilter, cardStatusFilter, pApplicationCardBalance);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao retornar a lista de recharge info de um providers com paginação", e);
            }
        }

        /// <summary>
        /// Convenience overload that passes an empty application-card-balance string to the
        /// four-argument RechargeInfoPag2.
        /// </summary>
        public RechargeInfoCollection RechargeInfoPag2(int pPage, int pNumberOfReg, string pFilter)
        {
            return RechargeInfoPag2(pPage, pNumberOfReg, pFilter, string.Empty);
        }
         
        public RechargeInfoCollection RechargeInfoPag2(int pPage, int pNumberOfReg, string pFilter, string pApplicationCardBalance)
        {
            try
            {
                RechargeInfoCollection result = new RechargeInfoCollection();

                // Same shape as RechargeInfoPag but routed to GetRechargeInfoCollection_v3.
                return result.GetRechargeInfoCollection_v3(this, pPage, pNumberOfReg, pFilter, pApplicationCardBalance);
            }
            catch (Exception e)
            {
                throw new Exception("Erro ao retornar a lista de recharge info de um providers com paginação", e);
            }
        }

        /// <summary>
        /// Runs WADM_BLOCKUSEANDSALE for the given provider inside its own transaction and reports
        /// the outcome through an OperationResult instead of throwing.
        /// </summary>
        [Obsolete]
        public CYREVIA.Mercury.DataObjects.OperationResult ProcProcessBlockUseAndSale(decimal pPRV_ID, string pRegUser){
            // The Transaction is created before the try block, so a failure here escapes to the
            // caller rather than being turned into an error message.
            CYREVIA.Framework.DataBase.Transaction Tran = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            CYREVIA.Mercury.DataObjects.OperationResult result = new CYREVIA.Mercury.DataObjects.OperationResult();
            IDataParameter parameter;
            SqlQuery procedure = null;
            System.Collections.Generic.List<System.Data.IDataParameter> parameters = new System.Collections.Generic.List<System.Data.IDataParameter>();

            try
            {
                // The SqlQuery is tied to the transaction, so commit or rollback below covers
                // everything the procedure writes.
                procedure = new SqlQuery(Tran, "WADM_BLOCKUSEANDSALE");

                // Parameter order matters: the code later reads index 1 as P_RESULT and index 2 as
                // P_RESULT_MSG, so inserting a parameter before them would shift those reads.
                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                // The version value is assigned as a string to a UInt32-typed Oracle parameter; it
                // is passed as given.
                parameter.Value = "12001";
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = 0;
                parameters.Add(parameter);

                // Size 2000 is needed on the VarChar output so the provider has room to return the
                // message text.
                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 2000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = string.Empty;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRV_ID";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pPRV_ID;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_REGUSER";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pRegUser;
                parameters.Add(parameter);

                // All parameters are attached at once, after the list is complete, so the
                // positional indexes match the order they were added.
                procedure.Parameters.AddRange(parameters);
                procedure.ExecuteNonQueryProc();

                // Only a value above zero counts as failure; zero or negative commits. If P_RESULT
                // comes back as DBNull, Convert.ToDecimal throws and the catch path rolls back
                // instead.
                if (Convert.ToDecimal(procedure.Parameters[1].Value) > 0)
                {
                    // On failure the numeric code goes into ReturnObject and the procedure's
                    // message into the error list, so callers get both.
                    result.ReturnObject = procedure.Parameters[1].Value;
                    result.AddErrorMessage(procedure.Parameters[2].Value.ToString());
                    Tran.Rollback();
                }
                else
                {
                    // Commit happens only on the non-failure branch, so partial work from a failed
                    // call is never kept.
                    Tran.Commit();
                }

                return result;
            }
            catch (Exception e)
            {
                Tran.Rollback();
                // Here the whole exception text, stack trace included, goes into ErrorMessages,
                // unlike the block and unblock card methods, which record only e.Message.
                result.ErrorMessages.Add(e.ToString());
                return result;
            }
        }

        /// <summary>
        /// Mirrors ProcProcessBlockUseAndSale step for step, calling WADM_UNLOCKUSEANDSALE instead;
        /// the same positional reads of P_RESULT and P_RESULT_MSG and the same commit or rollback
        /// rule apply.
        /// </summary>
        [Obsolete]
        public CYREVIA.Mercury.DataObjects.OperationResult ProcProcessUnlockUseAndSale(decimal pPRV_ID, string pRegUser)
        {
            CYREVIA.Framework.DataBase.Transaction Tran = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            CYREVIA.Mercury.DataObjects.OperationResult result = new CYREVIA.Mercury.DataObjects.OperationResult();
            IDataParameter parameter;
            SqlQuery procedure = null;
            System.Collections.Generic.List<System.Data.IDataParameter> parameters = new System.Collections.Generic.List<System.Data.IDataParameter>();

            try
            {
                procedure = new SqlQuery(Tran, "WADM_UNLOCKUSEANDSALE");

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = "12001";
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = 0;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 2000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameter.Value = string.Empty;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRV_ID";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pPRV_ID;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_REGUSER";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pRegUser;
                parameters.Add(parameter);

                procedure.Parameters.AddRange(parameters);
                procedure.ExecuteNonQueryProc();

                if (Convert.ToDecimal(procedure.Parameters[1].Value) > 0)
                {
                    result.ReturnObject = procedure.Parameters[1].Value;
                    result.AddErrorMessage(procedure.Parameters[2].Value.ToString());
                    Tran.Rollback();
                }
                else
                {
                    Tran.Commit();
                }

                return result;
            }
            catch (Exception e)
            {
                Tran.Rollback();
                result.ErrorMessages.Add(e.ToString());
                return result;
            }
        }

        /// <summary>
        /// metodo responsavel pelo bloqueio dos cartões do provedor.
        /// </summary>
        /// <param name="pPRV_ID">providor id.</param>
        /// <param name="pBlockType">tipo de block do provedor; Blacklist.</param>
        /// <param name="pRegUser">usuario de log do bloqueio.</param>
        /// <returns></returns>
        public CYREVIA.Mercury.DataObjects.OperationResult BlockProviderCards(decimal pPRV_ID, string pBlockType, string pRegUser){

            // Follows the same transaction and parameter pattern as the use-and-sale methods, but
            // calls WADM_BLOCKPROVIDERCARDS and passes the block type in addition to provider and
            // user.
            CYREVIA.Framework.DataBase.Transaction Tran = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            CYREVIA.Mercury.DataObjects.OperationResult result = new CYREVIA.Mercury.DataObjects.OperationResult();
            IDataParameter parameter;
            SqlQuery procedure = null;
            System.Collections.Generic.List<System.Data.IDataParameter> parameters = new System.Collections.Generic.List<System.Data.IDataParameter>();

            try
            {
                procedure = new SqlQuery(Tran, "WADM_BLOCKPROVIDERCARDS");

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                // The version is passed as an integer here, where the use-and-sale methods pass a
                // string.
                parameter.Value = 13001;
                parameters.Add(parameter);

                // The output parameters get no initial Value; the result check below depends on
                // the procedure filling P_RESULT.
                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 2000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRV_ID";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pPRV_ID;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                // P_BLOCK_TYPE sits after P_PRV_ID, so it does not shift the output indexes 1 and
                // 2 that are read after execution.
                parameter.ParameterName = "P_BLOCK_TYPE";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pBlockType;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_REGUSER";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pRegUser;
                parameters.Add(parameter);

                procedure.Parameters.AddRange(parameters);
                procedure.ExecuteNonQueryProc();

                // Same rule as the other procedure calls: a positive P_RESULT means failure, so
                // the code and message are recorded and the transaction is rolled back.
                if (Convert.ToDecimal(procedure.Parameters[1].Value) > 0)
                {
                    result.ReturnObject = procedure.Parameters[1].Value;
                    result.AddErrorMessage(procedure.Parameters[2].Value.ToString());
                    Tran.Rollback();
                }
                else
                {
                    Tran.Commit();
                }

                return result;
            }
            catch (Exception e)
            {
                Tran.Rollback();
                // Only the exception message is stored, without stack trace.
                result.AddErrorMessage(e.Message);

                return result;
            }

        }

        /// <summary>
        /// metodo responsável pela gravação de unblock dos cartões do proveedor, retira da blacklist.
        /// </summary>
        /// <param name="pPRV_ID">Providor ID.</param>
        /// <param name="pBlockType">tipo de block do provedor.</param>
        /// <param name="pRegUser">Usuario de log do metodo.</param>
        /// <returns></returns>
        public CYREVIA.Mercury.DataObjects.OperationResult UnblockProviderCards(decimal pPRV_ID, string pBlockType, string pRegUser) {

            // Counterpart of BlockProviderCards that calls WADM_UNBLOCKPROVIDERCARDS with the same
            // six parameters in the same order.
            CYREVIA.Framework.DataBase.Transaction Tran = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            CYREVIA.Mercury.DataObjects.OperationResult result = new CYREVIA.Mercury.DataObjects.OperationResult();
            IDataParameter parameter;
            SqlQuery procedure = null;
            System.Collections.Generic.List<System.Data.IDataParameter> parameters = new System.Collections.Generic.List<System.Data.IDataParameter>();

            try
            {
                procedure = new SqlQuery(Tran, "WADM_UNBLOCKPROVIDERCARDS");

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.UInt32;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = 13001;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Int32;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 2000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRV_ID";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pPRV_ID;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                // The block type is sent so the procedure can undo one kind of block; the same
                // value should be passed as was used when blocking.
                parameter.ParameterName = "P_BLOCK_TYPE";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pBlockType;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                parameter.ParameterName = "P_REGUSER";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = pRegUser;
                parameters.Add(parameter);

                procedure.Parameters.AddRange(parameters);
                procedure.ExecuteNonQueryProc();

                // A positive code rolls back and reports; otherwise the unblock is committed.
                if (Convert.ToDecimal(procedure.Parameters[1].Value) > 0)
                {
                    result.ReturnObject = procedure.Parameters[1].Value;
                    result.AddErrorMessage(procedure.Parameters[2].Value.ToString());
                    Tran.Rollback();
                }
                else
                {
                    Tran.Commit();
                }

                return result;
            }
            catch (Exception e)
            {
                Tran.Rollback();
                // As in BlockProviderCards, only e.Message is kept on failure.
                result.AddErrorMessage(e.Message);

                return result;
            }
        }


        /// <summary>
        /// verifica se existe provedor com uso e venda bloqueados para o usuário.
        /// </summary>
        /// <returns>retorn se existe o status bloqueado pelo usuário.</returns>
        public bool CheckProviderStatusUseAndSaleBlockdByUser(decimal pUSR_ID)
        {
            // Starts false, so an empty or null result table yields false.
            bool Result = false;

            try
            {
                DataTable dataTable;
                // The query text comes from the gGetProviderStatusUseAndSaleBlockdByUser field,
                // and the user id is bound under the USR_ID column name from UserTd.
                SelectCommand sql = new SelectCommand(gGetProviderStatusUseAndSaleBlockdByUser);
                sql.Fields.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UserTd._USR_ID.Name, pUSR_ID);
                dataTable = sql.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

                // Any row at all is enough to return true; the row contents are not examined.
                if (dataTable != null){
                    if (dataTable.Rows.Count > 0){
                        Result = true;
                    }
                }
            }
            catch (Exception Error)
            {
                throw Error;
            }

            return Result;
        }

        /// <summary>
        /// Calls WCLI_GETDATA_ORDERBYDAYS and returns the cursor as a table in ReturnObject; every
        /// input is optional and taken from pParameters by its procedure parameter name.
        /// </summary>
        public CYREVIA.Mercury.DataObjects.OperationResult GetDataOrderByDays(System.Collections.Generic.Dictionary<String, String> pParameters)
        {
            // The transaction is only used to run the query; this method reads data and never
            // calls commit or rollback.
            Transaction Tran = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            CYREVIA.Mercury.DataObjects.OperationResult result = new CYREVIA.Mercury.DataObjects.OperationResult();
            IDataParameter parameter;
            SqlQuery procedure = null;
            System.Collections.Generic.List<System.Data.IDataParameter> parameters = new System.Collections.Generic.List<System.Data.IDataParameter>();

            try
            {
                // Unlike the block methods, P_RESULT and P_RESULT_MSG are bound but not read
                // afterward, so callers see only the table or OperationException.
                procedure = new SqlQuery(Tran, "WCLI_GETDATA_ORDERBYDAYS");

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = 14001;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 2000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRV_ID";
                parameter.Direction = ParameterDirection.Input;
                // A missing key becomes DBNull, so the procedure receives NULL; keys are matched
                // with the dictionary's own comparer, which by default needs an exact,
                // case-sensitive match.
                if (pParameters.ContainsKey("P_PRV_ID"))
                    parameter.Value = pParameters["P_PRV_ID"].DBToDecimal(); 
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_APP_ID";
                parameter.Direction = ParameterDirection.Input;
                if(pParameters.ContainsKey("P_APP_ID"))
                parameter.Value = pParameters["P_APP_ID"].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRVGRP_SEQNBR";
                parameter.Direction = ParameterDirection.Input;
                if(pParameters.ContainsKey("P_PRVGRP_SEQNBR"))
                    parameter.Value = pParameters["P_PRVGRP_SEQNBR"].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_ORDER_TYPE";
                parameter.Direction = ParameterDirection.Input;
                if(pParameters.ContainsKey("P_ORDER_TYPE"))
                    parameter.Value = pParameters["P_ORDER_TYPE"].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_NUMBER_OF_DAYS";
                parameter.Direction = ParameterDirection.Input;
                if (pParameters.ContainsKey("P_NUMBER_OF_DAYS"))
                    parameter.Value = pParameters["P_NUMBER_OF_DAYS"].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                // The output cursor is what ExecuteDataTableProc turns into the returned
                // DataTable.
                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                procedure.Parameters.AddRange(parameters);

                // The table goes into ReturnObject as object, so callers must cast it back to
                // DataTable.
                result.ReturnObject = procedure.ExecuteDataTableProc();
            }
            catch (Exception Error)
            {
                // Errors are stored as a SerializableException on the result rather than thrown,
                // so callers must check OperationException before using ReturnObject.
                result.OperationException = new SerializableException(Error);
            }

            return result;
        }

        /// <summary>
        /// Same pattern as GetDataOrderByDays but calls WCLI_GETDATA_ORDERBYCREDIT and adds an
        /// optional P_VALUE input.
        /// </summary>
        public CYREVIA.Mercury.DataObjects.OperationResult GetDataOrderByCredit(System.Collections.Generic.Dictionary<String, String> pParameters)
        {
            Transaction Tran = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            CYREVIA.Mercury.DataObjects.OperationResult result = new CYREVIA.Mercury.DataObjects.OperationResult();
            IDataParameter parameter;
            SqlQuery procedure = null;
            System.Collections.Generic.List<System.Data.IDataParameter> parameters = new System.Collections.Generic.List<System.Data.IDataParameter>();

            try
            {
                procedure = new SqlQuery(Tran, "WCLI_GETDATA_ORDERBYCREDIT");

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PROC_VERSION";
                parameter.Direction = ParameterDirection.Input;
                parameter.Value = 17001;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_RESULT";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)parameter).Size = 2000;
                parameter.ParameterName = "P_RESULT_MSG";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRV_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pParameters.ContainsKey("P_PRV_ID"))
                    parameter.Value = pParameters["P_PRV_ID"].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_APP_ID";
                parameter.Direction = ParameterDirection.Input;
                if (pParameters.ContainsKey("P_APP_ID"))
                    parameter.Value = pParameters["P_APP_ID"].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_PRVGRP_SEQNBR";
                parameter.Direction = ParameterDirection.Input;
                if (pParameters.ContainsKey("P_PRVGRP_SEQNBR"))
                    parameter.Value = pParameters["P_PRVGRP_SEQNBR"].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_ORDER_TYPE";
                parameter.Direction = ParameterDirection.Input;
                if (pParameters.ContainsKey("P_ORDER_TYPE"))
                    parameter.Value = pParameters["P_ORDER_TYPE"].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                parameter.ParameterName = "P_NUMBER_OF_DAYS";
                parameter.Direction = ParameterDirection.Input;
                if (pParameters.ContainsKey("P_NUMBER_OF_DAYS"))
                    parameter.Value = pParameters["P_NUMBER_OF_DAYS"].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Number;
                // P_VALUE is added after P_NUMBER_OF_DAYS and before the cursor, matching the
                // other optional inputs; a missing key sends NULL.
                parameter.ParameterName = "P_VALUE";
                parameter.Direction = ParameterDirection.Input;
                if (pParameters.ContainsKey("P_VALUE"))
                    parameter.Value = pParameters["P_VALUE"].DBToDecimal();
                else
                    parameter.Value = DBNull.Value;
                parameters.Add(parameter);

                parameter = procedure.DataBase.CreateParameter();
                ((OracleParameter)parameter).OracleType = OracleType.Cursor;
                parameter.ParameterName = "P_CUR";
                parameter.Direction = ParameterDirection.Output;
                parameters.Add(parameter);

                procedure.Parameters.AddRange(parameters);

                // As in GetDataOrderByDays, the result code is not inspected; the cursor table is
                // returned as is.
                result.ReturnObject = procedure.ExecuteDataTableProc();
            }
            catch (Exception Error)
            {
                result.OperationException = new SerializableException(Error);
            }

            return result;
        }

      /// <summary>
      /// Builds a pipe-separated text file in memory from all active recharge entries of the
      /// provider's card type and returns its bytes.
      /// </summary>
      public static byte[] GetOrderExportFile(string pTypeArchive, Provider pProvider)
    {
      RechargeInfoCollection coll;
      // The filter appends a card-type match, status 'A' and ordering by staff name; PRV_CARDTYPE
      // is placed directly into the string.
      StringBuilder customCondition = new StringBuilder(String.Concat("AND RI_CARDTYPE = ", pProvider.PRV_CARDTYPE, " AND RI_STATUS = 'A'  ORDER BY  RECHARGEINFOSTAFFS.RISTF_NAME"));

      System.IO.MemoryStream ms = new System.IO.MemoryStream();
      System.IO.StreamWriter sw = new System.IO.StreamWriter(ms);
      System.Text.StringBuilder builder = new System.Text.StringBuilder();
      // Page 1 with int.MaxValue rows asks for every matching entry in one call.
      coll = pProvider.RechargeInfoPag(1, int.MaxValue, customCondition.ToString());

      // pTypeArchive becomes the first line, before any data rows.
      builder.AppendLine(pTypeArchive);
      foreach (RechargeInfo item in coll)
      {
        // Entries without a fastCard are skipped, so the file can hold fewer rows than the
        // collection.
        if (item.fastCard != null)
        {
          // Each row is name, card code and a trailing pipe, e.g. an entry named Ana with code 123
          // gives "Ana|123|".
          builder.AppendLine(item.RISTF_NAME + "|" + item.fastCard.CardCode + "|");
        }
      }

      // Cuts the string at the last "\r\n": "X\r\nAna|123|\r\n" becomes "X\r\nAna|123|"; WriteLine
      // below then adds a single line ending back.
      string conteudo = builder.ToString().Substring(0, builder.ToString().LastIndexOf("\r\n", StringComparison.Ordinal));

      sw.WriteLine(conteudo);

      // The writer buffers, so Flush is required before reading the stream or the array may be
      // incomplete.
      sw.Flush();

      // ToArray copies the bytes, so the returned array stays usable after the stream is closed.
      var result = ms.ToArray();

      ms.Close();

      return result;
    }
  }
}
