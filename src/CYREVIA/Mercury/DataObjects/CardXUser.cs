/*
 * Reads the links between cards and users and, for most queries, enriches each returned row with a
 * computed card code and a readable status. Each lookup runs a query-dictionary query with
 * parameters from a DataFieldCollection. The card-listing methods then add a CRD_CODE column and
 * fill it per row by calling Card.CardCode and Card.GetCardStatusDesc with one reused parameter
 * collection. The raw CRD_STATUS value in each row is replaced by its description. Any exception,
 * including one from a single row, is caught and put on OperationException, so a partial table is
 * never returned. NumericIdList sanitises a comma-separated id string before it is spliced into
 * SQL text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;

namespace CYREVIA.Mercury.DataObjects
{
    public static class CardXUser
    {
        #region Métodos

        /// <summary>
        /// Binds both the user id and the web product id from pFieldValues. Either key missing from
        /// the collection makes the indexer's behaviour decide the outcome.
        /// </summary>
        public static OperationResult GetProductUserWithoutCreatedCard(DataFieldCollection pFieldValues, ConnectionInfo pConnInfo)
        {
            DataTable ldtbPersonData;
            DataBase lclsInformix;
            OperationResult lOopoResult = new OperationResult();
            try
            {
                lclsInformix = Instance.CreateDatabase(pConnInfo);

                SqlQuery luqrySqlPersonData = new SqlQuery(lclsInformix, WebProductQd.qReturnWebProductUserWithoutCreatedCard);
                luqrySqlPersonData.AddParameter(UserTd._USR_ID.Name, pFieldValues[UserTd._USR_ID]);
                luqrySqlPersonData.AddParameter(WebProductTd._WPD_ID.Name, pFieldValues[WebProductTd._WPD_ID]);

                ldtbPersonData = luqrySqlPersonData.ExecuteDataTable();

                lOopoResult.ReturnObject = ldtbPersonData;
            }
            catch (Exception ex)
            {
                lOopoResult.OperationException = new SerializableException(ex);
            }

            return lOopoResult;
        }

        /// <summary>
        /// Returns the user's active cards for a product while leaving out the card definitions
        /// listed in pstrCdId. The rows come back with a card code and a status description added.
        /// </summary>
        public static OperationResult GetActiveCardUserOutsideSessionBuyList(DataFieldCollection lFieldUser, string pstrCdId, ConnectionInfo pConnInfo)
        {
            DataTable ldtbCardXUser;
            DataBase lclsInformix;
            DataFieldCollection lFieldParameters = new DataFieldCollection();
            OperationResult lOopoResult = new OperationResult();
            try
            {
                lclsInformix = Instance.CreateDatabase(pConnInfo);

                SqlQuery luqrySqlCardXUser = new SqlQuery(lclsInformix, CardXUserQd.qReturnActiveCardUser);
                luqrySqlCardXUser.AddParameter(UserTd._USR_ID.Name, lFieldUser[UserTd._USR_ID]);
                luqrySqlCardXUser.AddParameter(WebProductTd._CD_ID.Name, lFieldUser[WebProductTd._CD_ID]);
                luqrySqlCardXUser.AddParameter(WebProductTd._WPD_ID.Name, lFieldUser[WebProductTd._WPD_ID]);

                // NumericIdList turns a null pstrCdId into an empty list; an empty list adds no
                // clause.
                string lstrCdIdList = NumericIdList(pstrCdId);
                if (lstrCdIdList != string.Empty)
                {
                    // The exclusion is appended as literal SQL text rather than bound as a
                    // parameter. It only ever holds what NumericIdList emits: invariant-culture
                    // integers joined by commas.
                    luqrySqlCardXUser.Query += " AND CRDUSR.CD_ID NOT IN(" + lstrCdIdList + ")";
                }

                ldtbCardXUser = luqrySqlCardXUser.ExecuteDataTable();
                // The column has to exist before the loop so each row can be assigned a code. It
                // is added after the query, so the SQL never returns it.
                ldtbCardXUser.Columns.Add(new DataColumn(CardTd._CRD_CODE.Name, typeof(string)));

                foreach (DataRow ldtrRow in ldtbCardXUser.Rows)
                {
                    // One collection is cleared and refilled for every row instead of being
                    // allocated per row. Clearing first keeps the previous row's keys from leaking
                    // into the next call.
                    lFieldParameters.Clear();
                    // Convert.ToDecimal throws on DBNull. A row with a null ISS_ID, CD_ID or
                    // CRD_SNR aborts the whole call, and the error lands in OperationException.
                    lFieldParameters.Add(CardTd._ISS_ID, Convert.ToDecimal(ldtrRow[CardTd._ISS_ID.Name]));
                    lFieldParameters.Add(CardTd._CD_ID, Convert.ToDecimal(ldtrRow[CardTd._CD_ID.Name]));
                    lFieldParameters.Add(CardTd._CRD_SNR, Convert.ToDecimal(ldtrRow[CardTd._CRD_SNR.Name]));
                    // The raw status is captured into the parameters before the row's CRD_STATUS
                    // is overwritten two lines below. Both Card calls therefore see the stored
                    // status, not the description.
                    lFieldParameters.Add(CardTd._CRD_STATUS, ldtrRow[CardTd._CRD_STATUS.Name].ToString());
                    ldtrRow[CardTd._CRD_CODE.Name] = Card.CardCode(lFieldParameters).ReturnObject.ToString();
                    // Replaces the stored status with its description in the returned row. Callers
                    // receive display text in CRD_STATUS, not the database value.
                    ldtrRow[CardTd._CRD_STATUS.Name] = Card.GetCardStatusDesc(lFieldParameters).ReturnObject.ToString();

                }

                lOopoResult.ReturnObject = ldtbCardXUser;
            }
            catch (Exception ex)
            {
                lOopoResult.OperationException = new SerializableException(ex);
            }

            return lOopoResult;
        }

        /// <summary>
        /// Turns a comma-separated string into a list of canonical integers and drops every entry
        /// that does not parse. For example, " 12, x,007,-3" splits to " 12", " x", "007", "-3".
        /// After trimming, 12, 7 and -3 parse and x is skipped, giving "12,7,-3". Null or a string
        /// with no valid entries yields an empty string.
        /// </summary>
        private static string NumericIdList(string pstrIds)
        {
            List<string> llstIds = new List<string>();
            if (pstrIds != null)
            {
                foreach (string lstrId in pstrIds.Split(','))
                {
                    decimal ldecId;
                    // NumberStyles.Integer with the invariant culture accepts only an optional
                    // sign and digits, so decimals, group separators and other text fail.
                    // Re-formatting the parsed value normalises forms such as leading zeros.
                    if (decimal.TryParse(lstrId.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out ldecId))
                        llstIds.Add(ldecId.ToString(CultureInfo.InvariantCulture));
                }
            }
            return string.Join(",", llstIds);
        }

        /// <summary>
        /// The whole lFieldUser collection is passed as query parameters. Each resulting row gets
        /// the same code and status enrichment as the active-card lookup.
        /// </summary>
        public static OperationResult GetCanceledCardWithoutRequestNewCard(DataFieldCollection lFieldUser, ConnectionInfo pConnInfo)
        {
            DataTable ldtbCardXUser;
            DataFieldCollection lFieldParameters = new DataFieldCollection();
            OperationResult lOopoResult = new OperationResult();
            try
            {

                ldtbCardXUser = Select.TableFrom(CardXUserQd.qReturnCanceledCardWithoutRequestNewCard, lFieldUser, pConnInfo);
                ldtbCardXUser.Columns.Add(new DataColumn(CardTd._CRD_CODE.Name, typeof(string)));

                foreach (DataRow ldtrRow in ldtbCardXUser.Rows)
                {
                    lFieldParameters.Clear();
                    lFieldParameters.Add(CardTd._ISS_ID, Convert.ToDecimal(ldtrRow[CardTd._ISS_ID.Name]));
                    lFieldParameters.Add(CardTd._CD_ID, Convert.ToDecimal(ldtrRow[CardTd._CD_ID.Name]));
                    lFieldParameters.Add(CardTd._CRD_SNR, Convert.ToDecimal(ldtrRow[CardTd._CRD_SNR.Name]));
                    lFieldParameters.Add(CardTd._CRD_STATUS, ldtrRow[CardTd._CRD_STATUS.Name].ToString());
                    ldtrRow[CardTd._CRD_CODE.Name] = Card.CardCode(lFieldParameters).ReturnObject.ToString();
                    ldtrRow[CardTd._CRD_STATUS.Name] = Card.GetCardStatusDesc(lFieldParameters).ReturnObject.ToString();

                }

                lOopoResult.ReturnObject = ldtbCardXUser;
            }
            catch (Exception ex)
            {
                lOopoResult.OperationException = new SerializableException(ex);
            }
            return lOopoResult;
        }

        /// <summary>
        /// Uses the issuer, card definition and serial number keys of CardsxUsersTd from
        /// lFieldCardUser to select the card-user rows. The rows are then enriched with a card code
        /// and status description like the other listings.
        /// </summary>
        public static OperationResult GetCardUserToCreateSecondCard(DataFieldCollection lFieldCardUser, ConnectionInfo pConnInfo)
        {
            SqlQuery luqrySqlCardUser;
            DataTable ldtbCardXUser;
            DataBase lclsInformix;
            OperationResult lopoResult = new OperationResult();
            DataFieldCollection lFieldParameters = new DataFieldCollection();

            try
            {
                lclsInformix = Instance.CreateDatabase(pConnInfo);

                luqrySqlCardUser = new SqlQuery(lclsInformix, CardXUserQd.qReturnCardUserToCreateSecondCard);
                luqrySqlCardUser.AddParameter(CardsxUsersTd._ISS_ID.Name, lFieldCardUser[CardsxUsersTd._ISS_ID]);
                luqrySqlCardUser.AddParameter(CardsxUsersTd._CD_ID.Name, lFieldCardUser[CardsxUsersTd._CD_ID]);
                luqrySqlCardUser.AddParameter(CardsxUsersTd._CRD_SNR.Name, lFieldCardUser[CardsxUsersTd._CRD_SNR]);
                ldtbCardXUser = luqrySqlCardUser.ExecuteDataTable();
                ldtbCardXUser.Columns.Add(new DataColumn(CardTd._CRD_CODE.Name, typeof(string)));

                foreach (DataRow ldtrRow in ldtbCardXUser.Rows)
                {
                    lFieldParameters.Clear();
                    lFieldParameters.Add(CardTd._ISS_ID, Convert.ToDecimal(ldtrRow[CardTd._ISS_ID.Name]));
                    lFieldParameters.Add(CardTd._CD_ID, Convert.ToDecimal(ldtrRow[CardTd._CD_ID.Name]));
                    lFieldParameters.Add(CardTd._CRD_SNR, Convert.ToDecimal(ldtrRow[CardTd._CRD_SNR.Name]));
                    lFieldParameters.Add(CardTd._CRD_STATUS, ldtrRow[CardTd._CRD_STATUS.Name].ToString());
                    ldtrRow[CardTd._CRD_CODE.Name] = Card.CardCode(lFieldParameters).ReturnObject.ToString();
                    ldtrRow[CardTd._CRD_STATUS.Name] = Card.GetCardStatusDesc(lFieldParameters).ReturnObject.ToString();
                }

                lopoResult.ReturnObject = ldtbCardXUser;
            }
            catch (Exception ex)
            {
                lopoResult.OperationException = new SerializableException(ex);
            }

            return lopoResult;
        }

        /// <summary>
        /// Returns the raw query rows with no code or status enrichment.
        /// </summary>
        public static OperationResult GetCardUserByCdId(DataFieldCollection lFieldCardUser, ConnectionInfo pConnInfo)
        {
            DataTable ldtbCardXUser;
            DataFieldCollection lFieldParameters = new DataFieldCollection();
            OperationResult lOopoResult = new OperationResult();
            try
            {
                ldtbCardXUser = Select.TableFrom(CardXUserQd.qGetCardUserByCdId, lFieldCardUser,pConnInfo);
                lOopoResult.ReturnObject = ldtbCardXUser;
            }
            catch (Exception ex)
            {
                lOopoResult.OperationException = new SerializableException(ex);
            }
            return lOopoResult;
        }

        public static OperationResult GetUserId(DataFieldCollection pCard, ConnectionInfo pConnInfo)
        {
            DataTable ldtbResult;
            OperationResult lopoResult = new OperationResult();

            try
            {
                ldtbResult = Select.TableFrom(CardXUserQd.qGetUserIdByCard, pCard, pConnInfo);

                // Only the first row's USR_ID is returned, as a string. An empty result throws on
                // Rows[0], and that exception is reported through OperationException.
                lopoResult.ReturnObject = ldtbResult.Rows[0][UserTd._USR_ID.Name].ToString();
            }
            catch (Exception lexcException)
            {
                lopoResult.OperationException = new SerializableException(lexcException);
            }

            return lopoResult;
        }

        #endregion
    }
}
