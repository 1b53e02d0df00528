/*
 * Looks up card designs, card numbers, addresses and application ids for a recharge record,
 * reading and writing the database through SelectCommand, SqlQuery and UpdateCommand over
 * DataBase.Instance connections. The static ReturnCDID overloads narrow a caller's card-design
 * list to designs tied to a provider's active applications, and LoadCardCode_NumberOfCards feeds
 * that result into its own query. The three card loaders pick one card per user, preferring status
 * A, then T, then H when there are several. They build its check-digited display number and store
 * it in _CardCode and fastCard. GetAppIdAndIssIdRechargeByPAGID reads _CardCode, so it works from
 * whatever number the last loader left there. InsertProductRechargeInfo opens and finishes its own
 * transaction, while UpdateUserAddresses writes inside the caller's.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using System.Data.OracleClient;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Framework.Math;
using System.Collections.Generic;
using CYREVIA.Mercury.Library.Base;
using ItemType = CYREVIA.Framework.DataBase.ItemType;
using Module11 = CYREVIA.Mercury.DataObjects.Module11;

namespace CYREVIA.Mercury.Library.Class
{
#pragma warning disable 0618
    public sealed partial class RechargeInfo : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// &gt;&gt;CD_ID is replaced as raw text through string.Replace before execution, so the
        /// caller's value must form a valid IN list such as 1,2,3 or a subquery. &gt;&gt;PRV_ID and
        /// &gt;&gt;PRVT_CODE stay as markers and are filled by the AddParameter calls of the same
        /// names. Only applications with APP_STATUS 'A' linked to that provider and provider type
        /// are matched.
        /// </summary>
        private static string GET_CD_ID_BY_PROVIDERAPP =
                                            @"SELECT
                                                                CDAPP.CD_ID
                                                           FROM
                                                                CARDDESIGNXAPPLICATIONS CDAPP
                                                                    INNER JOIN APPLICATIONS APP ON APP.ISS_ID = CDAPP.ISS_ID
                                                                        AND APP.APP_ID = CDAPP.APP_ID
                                                                    INNER JOIN PROVXPROVTYPESXAPPS ON APP.ISS_ID = PROVXPROVTYPESXAPPS.ISS_ID
                                                                        AND APP.APP_ID = PROVXPROVTYPESXAPPS.APP_ID
                                                                    INNER JOIN ISSUERS ON APP.ISS_ID = ISSUERS.ISS_ID
                                                           WHERE
                                                                    APP.APP_STATUS = 'A'
                                                                AND CDAPP.CD_ID IN (>>CD_ID)
                                                                AND PROVXPROVTYPESXAPPS.PRV_ID = >>PRV_ID
                                                                AND PROVXPROVTYPESXAPPS.PRVT_CODE = >>PRVT_CODE";

        /// <summary>
        /// Reads the ApplicationName app setting once, when the class is first initialized, and
        /// falls back to VTWEB only when the key is absent; an empty value is kept as it is.
        /// </summary>
        private static string _SpType = System.Configuration.ConfigurationManager.AppSettings["ApplicationName"] != null ? System.Configuration.ConfigurationManager.AppSettings["ApplicationName"].ToString() : "VTWEB";

        /// <summary>
        /// Returns a comma-separated list of the designs in pCD_ID_QUERY that belong to active
        /// applications of the provider. For example, an input of 1,2,3 where only designs 2 and 3
        /// qualify yields 2,3. When no design qualifies, the input is returned unchanged, and a
        /// failure in the query yields an empty string. A null pProvider is first resolved from the
        /// recharge record pRI_ID.
        /// </summary>
        public static string ReturnCDID(decimal pRI_ID, string pCD_ID_QUERY, Provider pProvider)
        {
            string _CDs = string.Empty;
            DataTable _dataTable;
            Provider _Provider = null;

            if (pProvider == null)
            {
                // This lookup sits outside the try block, so an exception while reading the
                // provider id reaches the caller instead of producing an empty result.
                SelectCommand _selectCommand = new SelectCommand(SELECT_RECHARGEINFO_PRV_ID);
                _selectCommand.Fields.Add("RI_ID", pRI_ID);
                decimal _PrvId = Convert.ToDecimal(_selectCommand.ReturnScalar(DataBase.Instance.CreateDatabase()));
                _Provider = new Provider(_PrvId);
            }
            else
            {
                _Provider = pProvider;
            }

            try
            {
                SqlQuery _sqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(),
                                                  GET_CD_ID_BY_PROVIDERAPP.Replace(">>CD_ID", pCD_ID_QUERY));
                _sqlQuery.AddParameter("PRV_ID", _Provider.PRV_ID);
                _sqlQuery.AddParameter("PRVT_CODE", _Provider.PRVT_CODE);
                _dataTable = _sqlQuery.ExecuteDataTable();

                // With no qualifying rows, the method falls back to the unfiltered input list
                // rather than an empty one, so callers still get a usable IN list.
                if (_dataTable.Rows.Count > 0)
                {
                    foreach (DataRow _dr in _dataTable.Rows)
                    {
                        // A comma goes before every id except the first, giving 2,3 rather than
                        // ,2,3.
                        if (!string.IsNullOrEmpty(_CDs))
                            _CDs += ",";

                        _CDs += _dr["CD_ID"].ToString();
                    }
                }
                else
                {
                    _CDs = pCD_ID_QUERY;
                }
            }
            catch
            {
                // Any failure in building or running the query gives an empty string instead of an
                // exception.
                _CDs = string.Empty;
            }
            return _CDs;
        }


        /// <summary>
        /// Does the same narrowing as the overload above, for a caller that already holds the
        /// Provider. A null pProvider is not resolved here: reading its fields throws inside the
        /// try, and the method returns an empty string.
        /// </summary>
        public static string ReturnCDID(Provider pProvider, string pCD_ID_QUERY)
        {
            string _CDs = string.Empty;

            try
            {
                SqlQuery _sqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(),
                                                  GET_CD_ID_BY_PROVIDERAPP.Replace(">>CD_ID", pCD_ID_QUERY));
                _sqlQuery.AddParameter("PRV_ID", pProvider.PRV_ID);
                _sqlQuery.AddParameter("PRVT_CODE", pProvider.PRVT_CODE);
                DataTable _dataTable = _sqlQuery.ExecuteDataTable();

                if (_dataTable.Rows.Count > 0)
                {
                    foreach (DataRow _dr in _dataTable.Rows)
                    {
                        if (!string.IsNullOrEmpty(_CDs))
                            _CDs += ",";

                        _CDs += _dr["CD_ID"].ToString();
                    }
                }
                else
                {
                    _CDs = pCD_ID_QUERY;
                }
            }
            catch
            {
                _CDs = string.Empty;
            }
            return _CDs;
        }


        /// <summary>
        /// Returns one row per distinct CD_ID among the provider's recharge records. PRV_ID is
        /// appended as decimal text rather than bound as a parameter, and exceptions propagate to
        /// the caller.
        /// </summary>
        public static DataTable ReturnDistinctCDID(Provider pProvider)
        {
            DataTable _dataTable;

            SqlQuery _sqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(),
                @"SELECT DISTINCT(CD_ID) from RECHARGEINFO WHERE PRV_ID = " + pProvider.PRV_ID.ToString());

            _dataTable = _sqlQuery.ExecuteDataTable();

            return _dataTable;

        }

        /// <summary>
        /// Lists transport providers for this instance's RI_ID, running the command on
        /// pTransaction. Failures are rethrown wrapped in a Portuguese message, with the original
        /// exception as the inner exception.
        /// </summary>
        public DataTable ReturnTransportProviders(Transaction pTransaction)
        {
            try
            {
                SelectCommand _cmd = new SelectCommand(QUERYTRANSPORTPROVIDERS);
                _cmd.Fields.Add("RI_ID", RI_ID);
                return _cmd.ReturnData(pTransaction);
            }
            catch (Exception _Exception)
            {
                throw new Exception("Erro ao retornar a lista de provider de um recharger info", _Exception);
            }
        }

        /// <summary>
        /// Returns page pPage of pNumberOfRegisters rows of the provider's recharge records without
        /// an active card. The CDIDRECHARGEINFO setting for SP_TYPE fills the {0} slot of the query
        /// text. pFilter is appended raw after a space, so it must be a valid continuation such as
        /// an AND clause or an ORDER BY.
        /// </summary>
        public Data ReturnRechargeInfoWithoutActiveCard(decimal pPrvId, int pPage, int pNumberOfRegisters, string pFilter)
        {
            Data resultado = null;
            try
            {
                //concatenar o filtro
                SelectCommand _cmd = new SelectCommand(string.Format(gQueryRechargeInfoWithoutActiveCard, Settings.ReturnSPValue("CDIDRECHARGEINFO", SP_TYPE)) + " " + pFilter);
                _cmd.Fields.Add(RechargeInfoTd._PRV_ID.Name, pPrvId);

                resultado = _cmd.ReturnData(DataBase.Instance.CreateDatabase(), pPage, pNumberOfRegisters);

            }
            catch (Exception _Exception)
            {
                throw _Exception;
            }
            return resultado;

        }

        /// <summary>
        /// This unpaged variant uses the query text without the string.Format step of the paged
        /// overload, so any {0} slot in it stays literal; pFilter is appended raw here too.
        /// </summary>
        public DataTable ReturnRechargeInfoWithoutActiveCard(decimal pPrvId, string pFilter)
        {
            DataTable resultado = null;
            try
            {
                //concatenar o filtro
                SelectCommand _cmd = new SelectCommand(gQueryRechargeInfoWithoutActiveCard + " " + pFilter);
                _cmd.Fields.Add(RechargeInfoTd._PRV_ID.Name, pPrvId);

                resultado = _cmd.ReturnData(DataBase.Instance.CreateDatabase());

            }
            catch (Exception _Exception)
            {
                throw _Exception;
            }
            return resultado;

        }


        /// <summary>
        /// Returns a paged list of the provider's recharge records that have a card, with pFilter
        /// appended raw as above. The bound field name comes from the RechargeInfoTd table
        /// definition.
        /// </summary>
        public Data ReturnRechargeInfoWithCard(decimal pPrvId, int pPage, int pNumberOfRegisters, string pFilter)
        {
            Data resultado = null;
            try
            {
                //concatenar o filtro
                SelectCommand _cmd = new SelectCommand(gQueryRechargeInfoWithCard + " " + pFilter);
                _cmd.Fields.Add(RechargeInfoTd._PRV_ID.Name, pPrvId);

                resultado = _cmd.ReturnData(DataBase.Instance.CreateDatabase(), pPage, pNumberOfRegisters);

            }
            catch (Exception _Exception)
            {
                throw _Exception;
            }
            return resultado;

        }

        private void UpdateUserAddresses(string pREGUSER, Transaction pTransaction, RechargeInfo pOldRechargeInfo)
        {

            // The lookup runs on a new database object rather than on pTransaction, so it does not
            // join that transaction.
            SqlQuery _query = new SqlQuery(DataBase.Instance.CreateDatabase(),
                @"SELECT USRADD.USRADD_ADDRESS, USRADD.USRADD_ZIP, USRADD.USRADD_ADDNBR,
                                                        USRADD.USRADD_ADDCOMP, USRADD.USRADD_DISTRICT, USRADD.USRADD_CITY,
                                                        USRADD.ST_CODE, USRADD.AT_ID, USRADD.CIT_ID, USRADD.USRADD_SEQNBR, USRADD.LTR_CODE
                                                    FROM USERADDRESSES USRADD
                                                    WHERE USRADD.USR_ID = >>USR_ID
                                                        AND USRADD.USRADD_ADDRESS = >>USRADD_ADDRESS
                                                        AND USRADD.USRADD_ZIP = >>USRADD_ZIP
                                                        AND USRADD.USRADD_DISTRICT = >>USRADD_DISTRICT
                                                        AND USRADD.USRADD_CITY = >>USRADD_CITY
                                                        AND USRADD.ST_CODE = >>ST_CODE
                                                        AND USRADD.AT_ID = >>AT_ID
                                                        AND USRADD.USRADD_STATUS = 'A'");

            _query.AddParameter("USR_ID", USR_ID);
            _query.AddParameter("USRADD_ADDRESS", pOldRechargeInfo.RISTF_ADDRESS);
            _query.AddParameter("USRADD_ZIP", pOldRechargeInfo.RISTF_ZIP);
            // An empty number or complement must match NULL in the table, because an SQL equality
            // test never matches NULL. A null value, as opposed to an empty string, takes the
            // equality branch.
            string addCondition = string.Empty;
            if (pOldRechargeInfo.RISTF_ADDNBR == "")
            {
                addCondition = " AND USRADD.USRADD_ADDNBR IS NULL";
            }
            else
            {
                addCondition = " AND USRADD.USRADD_ADDNBR = >>USRADD_ADDNBR";
                _query.AddParameter("USRADD_ADDNBR", pOldRechargeInfo.RISTF_ADDNBR);
            }
            if (pOldRechargeInfo.RISTF_ADDCOMP == "")
            {
                addCondition += " AND USRADD.USRADD_ADDCOMP IS NULL";
            }
            else
            {
                addCondition += " AND USRADD.USRADD_ADDCOMP = >>USRADD_ADDCOMP";
                _query.AddParameter("USRADD_ADDCOMP", pOldRechargeInfo.RISTF_ADDCOMP);
            }
            _query.AddParameter("USRADD_DISTRICT", pOldRechargeInfo.RISTF_DISTRICT);
            _query.AddParameter("USRADD_CITY", pOldRechargeInfo.RISTF_CITY);
            _query.AddParameter("ST_CODE", pOldRechargeInfo.RISTF_ST_CODE);
            // Only address type 1 is searched, the same type that AddAddress receives below.
            _query.AddParameter("AT_ID", 1);
            // The optional conditions are appended after the fixed WHERE clause and must be in
            // place before ExecuteDataTable. Their parameters were already added in the branches
            // above.
            _query.Query += addCondition;
            DataTable dtAdresses = _query.ExecuteDataTable();
            User user = new User(USR_ID);
            if (dtAdresses.Rows.Count > 0)
            {
                // Only the first matching row is inactivated, identified by user and sequence
                // number; any other rows with identical fields stay active.
                UpdateCommand _updateCommand = new UpdateCommand("USERADDRESSES");
                _updateCommand.Fields.Add("USRADD_STATUS", "I");
                _updateCommand.Condition = " WHERE USR_ID = <<USR_ID AND USRADD_SEQNBR = >>USRADD_SEQNBR";
                _updateCommand.Conditions.Add("USR_ID", USR_ID, ItemType.Numeric);
                _updateCommand.Conditions.Add("USRADD_SEQNBR", dtAdresses.Rows[0]["USRADD_SEQNBR"], ItemType.Numeric);
                _updateCommand.Execute(pTransaction);

                // The replacement takes its values from this instance, while the search above used
                // pOldRechargeInfo. The old row's LTR_CODE is kept, with DBNull turned into null.
                user.AddAddress(1, dtAdresses.Rows[0][UserAddressesTd._LTR_CODE.Name] != DBNull.Value ? dtAdresses.Rows[0][UserAddressesTd._LTR_CODE.Name].ToString() : null, RISTF_ST_CODE, _RISTF_ADDRESS, _RISTF_ADDNBR, _RISTF_ADDCOMP, _RISTF_DISTRICT, _RISTF_CITY, _RISTF_ZIP, pTransaction);
            }
            else
            {
                user.AddAddress(1, null, RISTF_ST_CODE, _RISTF_ADDRESS, _RISTF_ADDNBR, _RISTF_ADDCOMP, _RISTF_DISTRICT, _RISTF_CITY, _RISTF_ZIP, pTransaction);
            }
        }

        /// <summary>
        /// Returns the rows of gGetAddressByUserId for pUsrId on a new database object; no instance
        /// field is used.
        /// </summary>
        public DataTable getAddresses(decimal pUsrId)
        {
            SqlQuery _query = new SqlQuery(DataBase.Instance.CreateDatabase(), gGetAddressByUserId);
            _query.AddParameter("USR_ID", pUsrId);
            return _query.ExecuteDataTable();

        }

        /// <summary>
        /// Looks up pCdId in the CDIDSETTINGVTCLIENT setting, whose entries are separated by | and
        /// each hold cd;cte;ut. For example, with 5;10;20|6;11;21 and pCdId 6, pCteId becomes 11
        /// and pUtId becomes 21. Matching is an exact string comparison, so 06 does not match 6.
        /// The first match wins. With no match or an empty setting, both ref values keep what the
        /// caller passed.
        /// </summary>
        public static void GetCteIdUtIdByCdId(string pCdId, ref decimal pCteId, ref decimal pUtId)
        {
            string _settingVTC = Settings.ReturnSPValue("CDIDSETTINGVTCLIENT", "VTWEB").ToString();
            if (_settingVTC != string.Empty)
            {
                string[] _arrayCDs = _settingVTC.Split('|');
                string[] _cd;

                foreach (string _strCD in _arrayCDs)
                {
                    _cd = _strCD.Split(';');
                    if (_cd[0] == pCdId)
                    {
                        // A matching entry needs three parts, each convertible to decimal;
                        // otherwise the index or the conversion throws to the caller.
                        pCteId = Convert.ToDecimal(_cd[1]);
                        pUtId = Convert.ToDecimal(_cd[2]);
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Loads the card of design pCdId linked to recharge record pRiId into _CardCode, fastCard
        /// and card. Any exception is caught and ignored, so fields already assigned keep their new
        /// values and the rest keep their old ones.
        /// </summary>
        public void LoadCardFromUser(decimal pRiId, decimal pCdId)
        {
            try
            {
                SelectCommand _command = new SelectCommand(gLoadCardFromUser);
                _command.Fields.Add("RI_ID", pRiId);
                _command.Fields.Add("CD_ID", pCdId);

                DataTable dt = _command.ReturnData(DataBase.Instance.CreateDatabase());

                if (dt.Rows.Count != 0)
                {
                    String _number;

                    if (dt.Rows.Count == 1)
                    {
                        // The number is built twice. First comes the digit string 947 + two-digit
                        // ISS_ID + two-digit CD_ID + eight-digit CRD_SNR, which is passed to
                        // Module11.Execute. Then comes the dotted display form with that result
                        // after the dash. For ISS_ID 1, CD_ID 2 and CRD_SNR 345, the first string
                        // is 94701020000345 and the display form starts 01.02.00000345-.
                        _number = string.Format("947{0:00}{1:00}{2:00000000}", dt.Rows[0]["ISS_ID"], dt.Rows[0]["CD_ID"], dt.Rows[0]["CRD_SNR"]);
                        _number = string.Format("{0:00}.{1:00}.{2:00000000}-", dt.Rows[0]["ISS_ID"], dt.Rows[0]["CD_ID"], dt.Rows[0]["CRD_SNR"]) + Module11.Execute(_number);

                        _CardCode = _number;
                        fastCard = new FastCard(_number, dt.Rows[0]["CRDUSR_STATUS"].ToString());
                        card = new Card(_number);
                    }
                    else
                    {
                        _number = string.Empty;
                        string _status = "A";
                        string _cardStatus = dt.Rows[0]["CRDUSR_STATUS"].ToString();
                        // With several cards, the rows are scanned for status A, then T, then H,
                        // taking the first row of the first status found. There are at most three
                        // passes, because the H pass always ends the loop. If no row has any of
                        // those statuses, _number stays empty and the FastCard gets the first
                        // row's status.
                        while (_number == string.Empty)
                        {
                            foreach (DataRow _item in dt.Rows)
                            {
                                if (_item["CRDUSR_STATUS"].ToString() == _status)
                                {
                                    _number = string.Format("947{0:00}{1:00}{2:00000000}", _item["ISS_ID"], _item["CD_ID"], _item["CRD_SNR"]);
                                    _number = string.Format("{0:00}.{1:00}.{2:00000000}-", _item["ISS_ID"], _item["CD_ID"], _item["CRD_SNR"]) + Module11.Execute(_number);
                                    _cardStatus = _status;
                                    break;
                                }
                            }
                            // The status still advances after a match; the while condition then
                            // ends the loop before the new status is used.
                            if (_status == "T")
                                _status = "H";
                            else if (_status == "H")
                                break;
                            else
                                _status = "T";
                        }
                        _CardCode = _number;
                        fastCard = new FastCard(_number, _cardStatus);
                        card = new Card(_number);
                    }
                }
                else
                {
                    // When no linked card is found, the code and both card objects are cleared.
                    _CardCode = string.Empty;
                    fastCard = null;
                    card = null;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Uses the same selection, number building and exception handling as LoadCardFromUser, but
        /// finds the cards by user id instead of by recharge record.
        /// </summary>
        public void LoadCardFromUserByUserId(decimal pUserId, decimal pCdId)
        {
            try
            {
                SelectCommand _command = new SelectCommand(gLoadCardFromUserByUserId);
                _command.Fields.Add("USR_ID", pUserId);
                _command.Fields.Add("CD_ID", pCdId);

                DataTable dt = _command.ReturnData(DataBase.Instance.CreateDatabase());

                if (dt.Rows.Count != 0)
                {
                    String _number;

                    if (dt.Rows.Count == 1)
                    {
                        _number = string.Format("947{0:00}{1:00}{2:00000000}", dt.Rows[0]["ISS_ID"], dt.Rows[0]["CD_ID"], dt.Rows[0]["CRD_SNR"]);
                        _number = string.Format("{0:00}.{1:00}.{2:00000000}-", dt.Rows[0]["ISS_ID"], dt.Rows[0]["CD_ID"], dt.Rows[0]["CRD_SNR"]) + Module11.Execute(_number);

                        _CardCode = _number;
                        fastCard = new FastCard(_number, dt.Rows[0]["CRDUSR_STATUS"].ToString());
                        card = new Card(_number);
                    }
                    else
                    {
                        _number = string.Empty;
                        string _status = "A";
                        string _cardStatus = dt.Rows[0]["CRDUSR_STATUS"].ToString();
                        while (_number == string.Empty)
                        {
                            foreach (DataRow _item in dt.Rows)
                            {
                                if (_item["CRDUSR_STATUS"].ToString() == _status)
                                {
                                    _number = string.Format("947{0:00}{1:00}{2:00000000}", _item["ISS_ID"], _item["CD_ID"], _item["CRD_SNR"]);
                                    _number = string.Format("{0:00}.{1:00}.{2:00000000}-", _item["ISS_ID"], _item["CD_ID"], _item["CRD_SNR"]) + Module11.Execute(_number);
                                    _cardStatus = _status;
                                    break;
                                }
                            }
                            if (_status == "T")
                                _status = "H";
                            else if (_status == "H")
                                break;
                            else
                                _status = "T";
                        }
                        _CardCode = _number;
                        fastCard = new FastCard(_number, _cardStatus);
                        card = new Card(_number);
                    }
                }
                else
                {
                    _CardCode = string.Empty;
                    fastCard = null;
                    card = null;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Picks this user's card like the loaders above and also counts the user's cards into
        /// NUMBEROFCARDS; unlike them, it does not set card. #CDID# and #APPLICATIONS# in the query
        /// text are replaced by raw lists, so the arguments and fallbacks must be comma-separated
        /// ids.
        /// </summary>
        public void LoadCardCode_NumberOfCards( String CD_IDS, String APP_IDS )
        {
            try
            {
                string _sql = gLoadCardFromUser_NumberOfCards;
                // Without CD_IDS, the SUPPCDIDRECHARGEINFO designs are narrowed to the provider's
                // through ReturnCDID, which returns an empty string if its query fails.
                _sql = !String.IsNullOrEmpty(CD_IDS) ? _sql.Replace("#CDID#", CD_IDS) : _sql.Replace("#CDID#", ReturnCDID( Provider, Settings.ReturnSPValue("SUPPCDIDRECHARGEINFO", "VTWEB")));
                // Without APP_IDS, the provider's APPS_ID is used, or the SUPPAPP_ID setting when
                // APPS_ID is empty.
                _sql = !String.IsNullOrEmpty(APP_IDS) ? _sql.Replace("#APPLICATIONS#", APP_IDS) : _sql.Replace("#APPLICATIONS#", Provider.APPS_ID == string.Empty ? Settings.ReturnSPValue("SUPPAPP_ID", "VTWEB") : Provider.APPS_ID);

                SelectCommand _command = new SelectCommand(_sql);
                _command.Fields.Add("USR_ID", USR_ID);

                DataTable dt = _command.ReturnData(DataBase.Instance.CreateDatabase());

                if (dt.Rows.Count != 0)
                {

                    String _number;

                    if (dt.Rows.Count == 1)
                    {
                        _number = string.Format("947{0:00}{1:00}{2:00000000}", dt.Rows[0]["ISS_ID"], dt.Rows[0]["CD_ID"], dt.Rows[0]["CRD_SNR"]);
                        _number = string.Format("{0:00}.{1:00}.{2:00000000}-", dt.Rows[0]["ISS_ID"], dt.Rows[0]["CD_ID"], dt.Rows[0]["CRD_SNR"]) + Module11.Execute(_number);

                        _CardCode = _number;
                        fastCard = new FastCard(_number, dt.Rows[0]["CRDUSR_STATUS"].ToString());

                        // A single row counts as one card, whatever its status.
                        NUMBEROFCARDS = 1;
                    }
                    else
                    {
                        _number = string.Empty;
                        string _status = string.Empty;
                        string _statusTemp = "A";
                        while (_number == string.Empty)
                        {
                            foreach (DataRow _item in dt.Rows)
                            {
                                if (_item["CRDUSR_STATUS"].ToString() == _statusTemp)
                                {
                                    _number = string.Format("947{0:00}{1:00}{2:00000000}", _item["ISS_ID"], _item["CD_ID"], _item["CRD_SNR"]);
                                    _number = string.Format("{0:00}.{1:00}.{2:00000000}-", _item["ISS_ID"], _item["CD_ID"], _item["CRD_SNR"]) + Module11.Execute(_number);
                                    _status = _statusTemp;
                                    break;
                                }
                            }
                            if (_statusTemp == "T")
                                _statusTemp = "H";
                            else if (_statusTemp == "H")
                                break;
                            else
                                _statusTemp = "T";
                        }

                        // A, T and X count as active, H counts as inactive, and any other status
                        // is ignored. NUMBEROFCARDS is the active count when there is one, else
                        // the inactive count. For example, A, X, H gives 2; H, H gives 2; and two
                        // rows of another status give 0.
                        int _cActive = 0, _cInactive = 0;
                        foreach (DataRow _item in dt.Rows)
                        {
                            if (_item["CRDUSR_STATUS"].ToString() == "A" || _item["CRDUSR_STATUS"].ToString() == "T" || _item["CRDUSR_STATUS"].ToString() == "X")
                            {
                                _cActive++;
                            }
                            else if (_item["CRDUSR_STATUS"].ToString() == "H")
                            {
                                _cInactive++;
                            }
                        }
                        _CardCode = _number;
                        fastCard = new FastCard(_number, _status);
                        NUMBEROFCARDS = _cActive > 0 ? _cActive : _cInactive;
                    }
                }
                else
                {
                    NUMBEROFCARDS = 0;
                    _CardCode = string.Empty;
                    fastCard = null;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Finds the first application of group pPAG_ID that fits this recharge and stores its
        /// APP_ID and ISS_ID in _APP_ID_RECHARGE and _ISS_ID_RECHARGE, or sets both to null when
        /// none fits. With a card code, each application is checked against the card's segments.
        /// Without one, it is checked against the CD_ID and CTE_ID pair.
        /// </summary>
        public void GetAppIdAndIssIdRechargeByPAGID(decimal pPAG_ID)
        {
            bool _isCardCodeValid = false;
            decimal _APPID = 0, _ISSID = 0;
            DataTable _dtApps = ProviderApplicationGroupXApps.GetAppsByGroup(pPAG_ID);

            if (_CardCode != null && _CardCode != string.Empty)
            {
                // Splitting a display number such as 01.02.00000345-7 on dots and the dash yields
                // 01, 02, 00000345 and the part after the dash; only the first three segments are
                // passed on.
                string[] _splitedArray = _CardCode.Split(new char[] { '.', '-' });

                foreach (DataRow _row in _dtApps.Rows)
                {
                    // APP_ID and ISS_ID must be integer text. Rows with APP_ID 0 skip the check
                    // and keep the previous result, which is always false there, since a true
                    // result breaks the loop.
                    _APPID = Convert.ToInt32(_row["APP_ID"].ToString());
                    _ISSID = Convert.ToInt32(_row["ISS_ID"].ToString());

                    if (_APPID != 0)
                    {
                        _isCardCodeValid = CardApplication.ApplicationExists(_USR_ID, Convert.ToDecimal(_splitedArray[0]), Convert.ToDecimal(_splitedArray[1]), Convert.ToDecimal(_splitedArray[2]), _APPID);
                    }

                    if (_isCardCodeValid)
                    {
                        break;
                    }
                }
            }
            else
            {
                decimal _cdId = Convert.ToDecimal(_CD_ID);
                decimal _cteId = Convert.ToDecimal(_CTE_ID);

                // When either value is 0, both are replaced together from the CDIDRECHARGEINFO and
                // CTEID settings.
                if (_cdId == 0 || _cteId == 0)
                {
                    _cdId = decimal.Parse(Settings.ReturnSPValue("CDIDRECHARGEINFO", "VTWEB"));
                    _cteId = decimal.Parse(Settings.ReturnSPValue("CTEID", "VTWEB"));
                }

                foreach (DataRow _row in _dtApps.Rows)
                {
                    _APPID = Convert.ToInt32(_row["APP_ID"].ToString());
                    _ISSID = Convert.ToInt32(_row["ISS_ID"].ToString());

                    if (_APPID != 0)
                    {
                        try
                        {
                            SelectCommand _cmd = new SelectCommand(GETAPPSIDANDISSIDBYCDIDANDCTEID);
                            _cmd.Fields.Add("CD_ID", _cdId);
                            _cmd.Fields.Add("CTE_ID", _cteId);
                            _cmd.Fields.Add("APP_ID", _APPID);
                            _cmd.Fields.Add("ISS_ID", _ISSID);

                            // A count above 0 means the pair fits this application. A query error
                            // counts as no match, and the loop moves on to the next application.
                            _isCardCodeValid = (Convert.ToDecimal(_cmd.ReturnScalar(DataBase.Instance.CreateDatabase())) > 0);
                        }
                        catch (Exception)
                        {
                            _isCardCodeValid = false;
                        }
                    }

                    if (_isCardCodeValid)
                    {
                        break;
                    }
                }
            }

            // Because both loops break on the first match, _APPID and _ISSID still hold that row.
            // Without a match they hold the last row read, so they are stored only on success.
            if (_isCardCodeValid)
            {
                _APP_ID_RECHARGE = _APPID;
                _ISS_ID_RECHARGE = _ISSID;
            }
            else
            {
                _APP_ID_RECHARGE = null;
                _ISS_ID_RECHARGE = null;
            }
        }

        /// <summary>
        /// Runs WADM_INSPRODUCTXRECHARGEINFO for USR_ID in its own transaction. It commits and
        /// returns true when P_RESULT is 0 or less, or exactly 4. Any other positive code, or any
        /// exception during the call, rolls back and returns false; P_RESULT_MSG is not read.
        /// </summary>
        public static bool InsertProductRechargeInfo(string USR_ID)
        {
            bool commited = false;
            IDataParameter _parameter;
            SqlQuery _query = null;

            List<IDataParameter> _listOfParameters = new List<IDataParameter>();
            // The transaction is opened before the try, so a failure to create it propagates
            // instead of returning false.
            Transaction _trans = new Transaction(DataBase.Instance.CreateDatabase());

            try
            {
                // Parameters are added in this order because Parameters[1] is later read as
                // P_RESULT; reordering them changes what the check reads.
                _query = new SqlQuery(_trans, "WADM_INSPRODUCTXRECHARGEINFO");

                _parameter = _query.DataBase.CreateParameter();
                ((OracleParameter)_parameter).OracleType = OracleType.UInt32;
                _parameter.ParameterName = "P_PROC_VERSION";
                _parameter.Direction = ParameterDirection.Input;
                _parameter.Value = "24001";
                _listOfParameters.Add(_parameter);

                _parameter = _query.DataBase.CreateParameter();
                ((OracleParameter)_parameter).OracleType = OracleType.Int32;
                _parameter.ParameterName = "P_RESULT";
                _parameter.Direction = ParameterDirection.Output;
                _parameter.Value = 0;
                _listOfParameters.Add(_parameter);

                _parameter = _query.DataBase.CreateParameter();
                ((OracleParameter)_parameter).OracleType = OracleType.VarChar;
                ((OracleParameter)_parameter).Size = 2000;
                _parameter.ParameterName = "P_RESULT_MSG";
                _parameter.Direction = ParameterDirection.Output;
                _parameter.Value = string.Empty;
                _listOfParameters.Add(_parameter);

                _parameter = _query.DataBase.CreateParameter();
                ((OracleParameter)_parameter).OracleType = OracleType.Number;
                _parameter.ParameterName = "P_USR_ID";
                _parameter.Direction = ParameterDirection.Input;
                // USR_ID arrives as a string but is sent as an Oracle Number, so it must hold
                // numeric text.
                _parameter.Value = USR_ID;
                _listOfParameters.Add(_parameter);

                _query.Parameters.AddRange(_listOfParameters);
                _query.ExecuteNonQueryProc();

                // For example, P_RESULT 4 commits and returns true, while 3 rolls back and returns
                // false.
                if (Convert.ToDecimal(_query.Parameters[1].Value) > 0 &&
                    Convert.ToDecimal(_query.Parameters[1].Value) != 4)
                {
                    if (!commited)
                        _trans.Rollback();

                    return false;
                }
                else
                {
                    if (!commited)
                        _trans.Commit();

                    return true;
                }
            }
            catch (Exception)
            {
                if (!commited)
                    _trans.Rollback();

                return false;
            }
        }

        /// <summary>
        /// Holds a card's display number and status. pStatus must be exactly one character, since
        /// Convert.ToChar on a string throws for null, empty or longer input; that character's code
        /// becomes the CardStatusType value.
        /// </summary>
        [Serializable]
        public class FastCard
        {
            public CardStatusType status;
            public string CardCode = string.Empty;

            public FastCard(string pCardCode, string pStatus)
            {
                CardCode = pCardCode;
                status = (CardStatusType)Convert.ToChar(pStatus);
            }
        }
    }
#pragma warning restore 0618
}
