/*
 * Reads provider data and returns it in three shapes: DataTables, OperationResult wrappers, and
 * yes/no answers derived from a count scalar; it also runs one update and one insert on
 * PREREGISTRATIONOPERATOR. Most calls open their database through
 * DataBase.Instance.CreateDatabase(), while the address and document lookups take a caller's
 * database or build one from a ConnectionInfo. The OperationResult methods catch any exception
 * into OperationException instead of throwing, while the rest let errors escape, several wrapped
 * in a new Exception with the original as the inner exception. Comma-separated id lists pass
 * through SanitizeIdList before being spliced into SQL text, and several instance methods read the
 * object's own PRV_ID rather than an argument.
 */
#region

using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Globalization;
using CYREVIA.Framework.IO;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Utility;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Class.General;
using ItemType = CYREVIA.Framework.DataBase.ItemType;
using TableDefinitions = CYREVIA.Mercury.DataObjects.TableDefinitions;
using QueryDictionaries = CYREVIA.Mercury.DataObjects.QueryDictionaries;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
    public partial class Provider : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Builds the WHERE clause as text and fills the {0} slot of SELECT_DISTINCT_PROVIDERS with
        /// it. For the input " 5, x,9" the list becomes "5,9" and the clause reads PRV_ID IN (5,9).
        /// A null list throws from Split inside SanitizeIdList.
        /// </summary>
        public static System.Data.DataTable GetProviders(string strProvidersByComma)
        {
            SelectCommand objSelectCommand;

            string strIds = SanitizeIdList(strProvidersByComma);

            if (strIds != string.Empty)
            {
                objSelectCommand = new SelectCommand(string.Format(SELECT_DISTINCT_PROVIDERS, "WHERE PROVIDERS.PRV_ID IN (" + strIds + ")"));
            }
            else
            {
                // When no entry survives sanitizing, IN () would be invalid SQL, so this fallback
                // keeps the statement well-formed while matching no positive id.
                objSelectCommand = new SelectCommand(string.Format(SELECT_DISTINCT_PROVIDERS, "WHERE PROVIDERS.PRV_ID = -1"));
            }

            // Status 'A' is supplied as a command field rather than being written into the
            // formatted text.
            objSelectCommand.Fields.Add("PRVINF_STATUS", 'A');

            return objSelectCommand.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Keeps only entries that parse as whole numbers under the invariant culture and rewrites
        /// each one through decimal.ToString, so the result holds only digits, commas and minus
        /// signs. For example, " 12,abc, -3,4.5,007" gives "12,-3,7": abc and 4.5 fail
        /// NumberStyles.Integer, and leading zeros disappear. Duplicates are kept, and an empty or
        /// all-invalid input yields an empty string.
        /// </summary>
        private static string SanitizeIdList(string pIds)
        {
            List<string> ids = new List<string>();
            foreach (string item in pIds.Split(','))
            {
                decimal id;
                if (decimal.TryParse(item.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
                    ids.Add(id.ToString(CultureInfo.InvariantCulture));
            }
            return string.Join(",", ids);
        }

        /// <summary>
        /// Uses the database passed in when there is one; otherwise it creates one from pConnInfo.
        /// The whole pFieldScheduledPayment collection goes to AddParameter as the parameters of
        /// the ProviderQd address query. On any failure the exception is stored in
        /// OperationException and ReturnObject is never assigned, so callers must check
        /// OperationException before reading the table.
        /// </summary>
        public static OperationResult GetProviderAddresses(DataFieldCollection pFieldScheduledPayment, ConnectionInfo pConnInfo, CYREVIA.Framework.DataBase.DataBase pDatabase = null)
        {
            var vSqlQuery = default(SqlQuery);
            CYREVIA.Framework.DataBase.DataBase p_Database;

            var operationResult = new OperationResult();

            try
            {
                p_Database = (pDatabase == null) ? Instance.CreateDatabase(pConnInfo) : pDatabase;
                vSqlQuery = new SqlQuery(p_Database, QueryDictionaries.ProviderQd.qProviderAddresses);
                vSqlQuery.AddParameter(pFieldScheduledPayment);
                operationResult.ReturnObject = vSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new global::CYREVIA.Mercury.DataObjects.SerializableException(ex);
            }

            return operationResult;
        }

        /// <summary>
        /// Follows the same flow as GetProviderAddresses, but runs the ProviderQd documents query;
        /// errors likewise end up in OperationException rather than being thrown.
        /// </summary>
        public static OperationResult GetProviderDocuments(DataFieldCollection pFieldScheduledPayment, ConnectionInfo pConnInfo, CYREVIA.Framework.DataBase.DataBase pDatabase = null)
        {
            var vSqlQuery = default(SqlQuery);
            CYREVIA.Framework.DataBase.DataBase p_Database;

            var operationResult = new OperationResult();

            try
            {
                p_Database = (pDatabase == null) ? Instance.CreateDatabase(pConnInfo) : pDatabase;
                vSqlQuery = new SqlQuery(p_Database, QueryDictionaries.ProviderQd.qProviderDocuments);
                vSqlQuery.AddParameter(pFieldScheduledPayment);
                operationResult.ReturnObject = vSqlQuery.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                operationResult.OperationException = new global::CYREVIA.Mercury.DataObjects.SerializableException(ex);
            }

            return operationResult;
        }

        /// <summary>
        /// Does no work of its own: the provider, page, record count and filter go unchanged to the
        /// LockedCardCollection constructor.
        /// </summary>
        public static global::CYREVIA.Mercury.Library.Collections.LockedCardCollection GetLockedCardsPage(Provider pProvider, int pPage, int pNumerOfReg, string pFilter)
        {
            return new global::CYREVIA.Mercury.Library.Collections.LockedCardCollection(pProvider, pPage, pNumerOfReg, pFilter);
        }

        /// <summary>
        /// Binds PRV_ID into gQUERYGETPROVIDERCONDITIONS and returns the table in ReturnObject.
        /// IsDoubleBillet runs the same text and inspects the first row's PCPM_ID.
        /// </summary>
        public static global::CYREVIA.Mercury.DataObjects.OperationResult GetProviderConditions(decimal pPRV_ID)
        {
            OperationResult objResult = new global::CYREVIA.Mercury.DataObjects.OperationResult();
            try
            {
                string sql = gQUERYGETPROVIDERCONDITIONS;
                CYREVIA.Framework.DataBase.SqlQuery objQuery = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), sql);
                objQuery.AddParameter("PRV_ID", pPRV_ID);
                objResult.ReturnObject = objQuery.ExecuteDataTable();
            }
            catch (System.Exception ex)
            {
                objResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
            }
            return objResult;
        }
        /// <summary>
        /// Although this is an instance method, it reads only pPRV_ID and never the object's own
        /// PRV_ID, so any instance can look up any provider. Failures are captured in
        /// OperationException.
        /// </summary>
        public CYREVIA.Mercury.DataObjects.OperationResult GetById(decimal pPRV_ID)
        {
            OperationResult objResult = new global::CYREVIA.Mercury.DataObjects.OperationResult();
            try
            {
                string sql = gQueryGetById;
                CYREVIA.Framework.DataBase.SqlQuery objQuery = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), sql);
                objQuery.AddParameter("PRV_ID", pPRV_ID);
                objResult.ReturnObject = objQuery.ExecuteDataTable();
            }
            catch (System.Exception ex)
            {
                objResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
            }
            return objResult;
        }

        /// <summary>
        /// Unlike GetById, this method has no try block, so database errors reach the caller
        /// directly instead of being wrapped in an OperationResult.
        /// </summary>
        public static DataTable GetDTById(decimal pPRV_ID)
        {
            string sql = @"SELECT PRV_ID
                                 , PRV_DESC
                              FROM PROVIDERS 
                             WHERE PRV_ID = >>PRV_ID";

            CYREVIA.Framework.DataBase.SqlQuery objQuery = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), sql);
            objQuery.AddParameter("PRV_ID", pPRV_ID);

            return objQuery.ExecuteDataTable();
        }

        /// <summary>
        /// This overload also binds SF_COD, running gQUERYGETPROVIDERCONDITIONSOFTWARE with both
        /// values; errors are captured as in the single-id version.
        /// </summary>
        public static CYREVIA.Mercury.DataObjects.OperationResult GetProviderConditions(decimal pPRV_ID, string pSF_COD)
        {
            OperationResult objResult = new global::CYREVIA.Mercury.DataObjects.OperationResult();
            try
            {
                string sql = gQUERYGETPROVIDERCONDITIONSOFTWARE;
                CYREVIA.Framework.DataBase.SqlQuery objQuery = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), sql);
                objQuery.AddParameter("PRV_ID", pPRV_ID);
                objQuery.AddParameter("SF_COD", pSF_COD);
                objResult.ReturnObject = objQuery.ExecuteDataTable();
            }
            catch (System.Exception ex)
            {
                objResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex); ;
            }
            return objResult;
        }

        /// <summary>
        /// Retorna os Providers de um usuario a partir das suas informações de recarga.
        /// </summary>
        /// <param name="pUSR_ID"></param>
        /// <returns></returns>
        public static DataTable GetProviderByUser(decimal pUSR_ID)
        {
            DataTable returnTable = new DataTable();

            // The inner join yields one row per matching RECHARGEINFO record. With no DISTINCT, a
            // provider linked to the user several times appears several times, and a user with no
            // recharge rows gets no rows.
            string sql = @"SELECT PRV.PRV_ID
                                 , PRV.PRV_DESC
                              FROM RECHARGEINFO RI
                             INNER JOIN PROVIDERS PRV
                                ON PRV.PRV_ID = RI.PRV_ID
                             WHERE RI.USR_ID = >>USR_ID";

            CYREVIA.Framework.DataBase.SqlQuery objQuery = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), sql);
            objQuery.AddParameter("USR_ID", pUSR_ID);

            returnTable = objQuery.ExecuteDataTable();
            return returnTable;
        }

        /// <summary>
        /// Only the first row's PCPM_ID decides the answer: 2 gives true, any other value gives
        /// false, and no rows at all leaves false. A DBNull PCPM_ID makes Convert.ToDecimal throw,
        /// and that error goes to the caller. The method uses pPRV_ID, not this object's id.
        /// </summary>
        public bool IsDoubleBillet(decimal pPRV_ID)
        {
            bool result = false;
            try
            {
                string sql = gQUERYGETPROVIDERCONDITIONS;
                CYREVIA.Framework.DataBase.SqlQuery objQuery = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), sql);
                objQuery.AddParameter("PRV_ID", pPRV_ID);
                DataTable dt = objQuery.ExecuteDataTable();
                if (dt.Rows.Count != 0)
                {
                    if (Convert.ToDecimal(dt.Rows[0]["PCPM_ID"]) == 2)
                        result = true;
                }

            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Counts rows matching this object's PRV_ID, PRVEM_STATUS 'B' and the given PRVEM_SEQNBR.
        /// Only a scalar whose text is exactly "0" means false. A null scalar fails in ToString
        /// and, like any error here, is rethrown wrapped with the original as the inner exception.
        /// </summary>
        public bool IsEmailSpo(decimal pPRVEM_SEQNBR)
        {
            try
            {
                SelectCommand command = new SelectCommand(gQueryExistsSpoEmail);
                command.Fields.Add("PRV_ID", this.PRV_ID);
                command.Fields.Add("PRVEM_STATUS", 'B');
                command.Fields.Add("PRVEM_SEQNBR", pPRVEM_SEQNBR);
                object result = command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                if (result.ToString() == "0")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao verificar email de um provider", ex);
            }
        }

        /// <summary>
        /// Binds PC_ID and PRV_ID into gQUERYGETPROVIDERCONDITIONSFEE. The argument order is PC_ID
        /// first and PRV_ID second, unlike the other condition lookups, which take PRV_ID first.
        /// </summary>
        public static CYREVIA.Mercury.DataObjects.OperationResult GetProviderConditionsFee(decimal pPC_ID, decimal pPRV_ID)
        {
            OperationResult objResult = new global::CYREVIA.Mercury.DataObjects.OperationResult();
            try
            {
                string sql = gQUERYGETPROVIDERCONDITIONSFEE;
                CYREVIA.Framework.DataBase.SqlQuery objQuery = new CYREVIA.Framework.DataBase.SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), sql);
                objQuery.AddParameter("PC_ID", pPC_ID);
                objQuery.AddParameter("PRV_ID", pPRV_ID);
                objResult.ReturnObject = objQuery.ExecuteDataTable();
            }
            catch (System.Exception ex)
            {
                objResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
            }
            return objResult;
        }

        /// <summary>
        /// Returns "-1" when no row matches; otherwise returns the first row's PRV_DESC.
        /// pProviderType is sanitized and replaces every &gt;&gt;PRVT_CODE marker in the text, so
        /// "8, 20" becomes 8,20 there; if nothing valid remains, the marker becomes an empty
        /// string. The bare catch rethrows the exception unchanged.
        /// </summary>
        public static string GetProviderDescription(string pProviderId, string pProviderType)
        {
            string result = "-1";
            try
            {
                SqlQuery objQuery = new SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), gQUERYGETPROVIDERDESCRIPTION.Replace(">>PRVT_CODE", SanitizeIdList(pProviderType)));
                objQuery.AddParameter("PRV_ID", pProviderId);
                DataTable dt = objQuery.ExecuteDataTable();
                if (dt.Rows.Count > 0)
                    result = dt.Rows[0]["PRV_DESC"].ToString();
                return result;

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Counts active documents with this number and type across all providers, with no provider
        /// filter and no trimming. The count runs before the ALLOWDUPLICATEDCNPJ check, so even
        /// when that setting is "1" and the answer is forced to false, a query failure still
        /// throws, wrapped.
        /// </summary>
        public static bool ExistsDocumentToProviders(string pDocument, decimal pDT_ID)
        {
            try
            {
                SelectCommand command = new SelectCommand(SELECT_COUNT_PROVIDERDOCUMENTS_2);
                command.Fields.Add("PRVDOC_STATUS", 'A');
                command.Fields.Add("PRVDOC_NUMBER", pDocument);
                command.Fields.Add("DT_ID", pDT_ID);

                object result = command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

                // Em alguns casos deve ser permitido o cnpj duplicado
                if(Settings.ReturnSPValue("ALLOWDUPLICATEDCNPJ", "VTWEB") == "1")
                {
                    return false;
                }

                if (result.ToString() == "0")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao verificar documento de um provider", ex);
            }
        }


        /// <summary>
        /// Runs the same count text with the same fields as the three-argument
        /// ExistsDocumentToProviders, except that pDocument is not trimmed, so " 123" and "123" are
        /// sent as different values.
        /// </summary>
        public static bool ValidateDocumentToProvider(string pDocument, decimal pDT_ID, decimal pPRV_ID)
        {
            try
            {
                SelectCommand command = new SelectCommand(SELECT_COUNT_PROVIDERDOCUMENTS);
                command.Fields.Add("PRVDOC_STATUS", 'A');
                command.Fields.Add("PRVDOC_NUMBER", pDocument);
                command.Fields.Add("DT_ID", pDT_ID);
                command.Fields.Add("PRV_ID", pPRV_ID);
                object result = command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                if (result.ToString() == "0")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao verificar documento", ex);
            }
        }

        /// <summary>
        /// Verifica se existem informações cadastradas para o provider.
        /// </summary>
        /// <returns>OperationResult com um Boolean em ReturnObject</returns>
        public CYREVIA.Mercury.DataObjects.OperationResult ExistsProvidersInfo()
        {
            // The scalar goes through DBToDecimal, and any value above zero becomes true. The
            // Boolean is boxed into ReturnObject, while errors go to OperationException.
            OperationResult objResult = new global::CYREVIA.Mercury.DataObjects.OperationResult();

            try
            {
                SelectCommand command = new SelectCommand(gQueryExistsProvidersInfo);
                command.Fields.Add("PRV_ID", this.PRV_ID);
                object result = command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                objResult.ReturnObject = (CYREVIA.Mercury.DataObjects.Extensions.DBToDecimal(result) > 0);
            }
            catch (System.Exception ex)
            {
                objResult.OperationException = new CYREVIA.Mercury.DataObjects.SerializableException(ex);
            }

            return objResult;
        }

        /// <summary>
        /// Trims the document and also supplies DT_DUPALLOWED 'N' to
        /// SELECT_COUNT_PROVIDERDOCUMENTS_DUPALLOWED. A null document throws in Trim and surfaces
        /// as the wrapped exception.
        /// </summary>
        public static bool ExistsProvidersWithDocument(string pDocument, decimal pDT_ID, decimal pPRV_ID)
        {
            try
            {
                SelectCommand command = new SelectCommand(SELECT_COUNT_PROVIDERDOCUMENTS_DUPALLOWED);
                command.Fields.Add("PRVDOC_STATUS", 'A');
                command.Fields.Add("PRVDOC_NUMBER", pDocument.Trim());
                command.Fields.Add("DT_ID", pDT_ID);
                command.Fields.Add("PRV_ID", pPRV_ID);
                command.Fields.Add("DT_DUPALLOWED", 'N');
                object result = command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                if (result.ToString() == "0")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao verificar documento de um provider", ex);
            }
        }

        /// <summary>
        /// This overload takes a provider id. It trims pDocument, which ValidateDocumentToProvider
        /// does not, and it never reads ALLOWDUPLICATEDCNPJ, which the two-argument overload
        /// consults.
        /// </summary>
        public static bool ExistsDocumentToProviders(string pDocument, decimal pDT_ID, decimal pPRV_ID)
        {
            try
            {
                SelectCommand command = new SelectCommand(SELECT_COUNT_PROVIDERDOCUMENTS);
                command.Fields.Add("PRVDOC_STATUS", 'A');
                command.Fields.Add("PRVDOC_NUMBER", pDocument.Trim());
                command.Fields.Add("DT_ID", pDT_ID);
                command.Fields.Add("PRV_ID", pPRV_ID);
                object result = command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                if (result.ToString() == "0")
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao verificar documento de um provider", ex);
            }
        }

        /// <summary>
        /// Matches this provider's PRV_ID against the card's ISS_ID, CD_ID and CRD_SNR. With no try
        /// block, a card whose Issuer or Design is null throws NullReferenceException straight to
        /// the caller.
        /// </summary>
        public bool isCardFromProvider(Card pCard)
        {
            SelectCommand command = new SelectCommand(SELECT_COUNT_RECHARGEINFO);
            command.Fields.Add("PRV_ID", this.PRV_ID);
            command.Fields.Add("ISS_ID", pCard.Issuer.ISS_ID);
            command.Fields.Add("CD_ID", pCard.Design.CD_ID);
            command.Fields.Add("CRD_SNR", pCard.CRD_SNR);
            object result = command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            if (result.ToString() == "0")
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// Uses the _2 count text with PRVT_CODE "9" and no PRVPRVT_STATUS field, unlike
        /// isProviderFullTank, which passes status 'A'. Convert.ToDecimal turns a null scalar into
        /// 0, giving false, but throws on DBNull.
        /// </summary>
        public bool isProviderIDD()
        {
            SelectCommand command = new SelectCommand(SELECT_COUNT_PROVIDERSXPROVIDERTYPES_2);
            command.Fields.Add("PRV_ID", this.PRV_ID);
            command.Fields.Add("PRVT_CODE", "9");
            decimal result = Convert.ToDecimal(command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));
            if (result > 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Performs the same check as isProviderIDD with PRVT_CODE "41"; no status field is
        /// supplied.
        /// </summary>
        public bool isProviderORDERLIB()
        {
            SelectCommand command = new SelectCommand(SELECT_COUNT_PROVIDERSXPROVIDERTYPES_2);
            command.Fields.Add("PRV_ID", this.PRV_ID);
            command.Fields.Add("PRVT_CODE", "41");
            decimal result = Convert.ToDecimal(command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));
            if (result > 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Uses the count text that takes a status field: PRVT_CODE "20" and PRVPRVT_STATUS 'A',
        /// for this object's PRV_ID.
        /// </summary>
        public bool isProviderFullTank()
        {
            SelectCommand command = new SelectCommand(SELECT_COUNT_PROVIDERSXPROVIDERTYPES);
            command.Fields.Add("PRV_ID", this.PRV_ID);
            command.Fields.Add("PRVT_CODE", "20");
            command.Fields.Add("PRVPRVT_STATUS", 'A');
            decimal result = Convert.ToDecimal(command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));
            if (result > 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Performs the same check for an explicit id and never reads this object, so any instance
        /// can test another provider.
        /// </summary>
        public bool isProviderFullTank(int pPRV_ID)
        {
            SelectCommand command = new SelectCommand(SELECT_COUNT_PROVIDERSXPROVIDERTYPES);
            command.Fields.Add("PRV_ID", pPRV_ID);
            command.Fields.Add("PRVT_CODE", "20");
            command.Fields.Add("PRVPRVT_STATUS", 'A');
            decimal result = Convert.ToDecimal(command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));
            if (result > 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Uses PRVT_CODE "8" with status 'A'; otherwise identical to isProviderFullTank.
        /// </summary>
        public bool isProviderTicket()
        {
            SelectCommand command = new SelectCommand(SELECT_COUNT_PROVIDERSXPROVIDERTYPES);
            command.Fields.Add("PRV_ID", this.PRV_ID);
            command.Fields.Add("PRVT_CODE", "8");
            command.Fields.Add("PRVPRVT_STATUS", 'A');
            decimal result = Convert.ToDecimal(command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));
            if (result > 0)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Uses PRVT_CODE "50" with status 'A'; otherwise identical to isProviderFullTank.
        /// </summary>
        public bool isProvider_With_Order_Import()
        {
            SelectCommand command = new SelectCommand(SELECT_COUNT_PROVIDERSXPROVIDERTYPES);
            command.Fields.Add("PRV_ID", this.PRV_ID);
            command.Fields.Add("PRVT_CODE", "50");
            command.Fields.Add("PRVPRVT_STATUS", 'A');
            decimal result = Convert.ToDecimal(command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));
            if (result > 0)
            {
                return true;
            }
            else
                return false;
        }

        public bool HasAcceptContract()
        {
            SelectCommand command = new SelectCommand(QUERYACCEPTCONTRACT);
            command.Fields.Add("PRV_ID", this.PRV_ID);
            object result = command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            if (result == System.DBNull.Value) return false;
            else
            {
                // DBNull has already returned false. Here 0 means false, and 2 means false only
                // when ENABLECONTRACTREAPP is "1". For example, 2 with the setting "0" gives true,
                // and 1 always gives true. A plain null scalar converts to 0 and gives false.
                // Short-circuit evaluation means the setting is read only when the value is 2.
                if (Convert.ToInt32(result) == 0 || (Convert.ToInt32(result) == 2 && Settings.ReturnSPValue("ENABLECONTRACTREAPP") == "1"))
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Because this field is static, one value is shared by every Provider instance and every
        /// thread; it starts as null.
        /// </summary>
        public static CYREVIA.Framework.DataBase.Transaction gTransaction = null;

        /// <summary>
        /// Defaults an empty id list to "0" before sanitizing, since SanitizeIdList would throw on
        /// null. It defaults again afterwards when every entry was invalid, so the IN clause never
        /// becomes IN (). For example, "3,x,5" gives IN (3,5) and "x" gives IN (0).
        /// </summary>
        public DataTable GetDocumentsByProviderAndFilters(string pIDsDocument, int pIDProvider)
        {
            if (string.IsNullOrEmpty(pIDsDocument))
                pIDsDocument = "0";

            pIDsDocument = SanitizeIdList(pIDsDocument);
            if (string.IsNullOrEmpty(pIDsDocument))
                pIDsDocument = "0";

            string strSqlCommandText = @"SELECT doc.DT_ID, 
                                      doc.DT_DESC, 
                                      provd.prvdoc_number AS DT_VALUE   
                                 FROM PROVIDERDOCUMENTS provd 
                                INNER JOIN DOCUMENTTYPES doc 
                                   ON doc.dt_id = provd.dt_id 
                                WHERE provd.prv_id = {0} 
                                  AND doc.DT_DUPALLOWED = 'N' 
                                  AND doc.DT_ID IN ({1}) 
                                  AND provd.PRVDOC_STATUS = 'A'  
                                ORDER BY doc.DT_DESC";
            // Both values are formatted straight into the text: the int provider id and the
            // sanitized list carry only numeric text. The results are active documents whose type
            // has DT_DUPALLOWED 'N', sorted by DT_DESC, with the document number in DT_VALUE.
            strSqlCommandText = string.Format(strSqlCommandText, pIDProvider.ToString(), pIDsDocument);

            SelectCommand command = new SelectCommand(strSqlCommandText);
            return command.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Counts QUERYEXCEPTIONDOCUMENT matches for the type and document number, and any non-zero
        /// count is true. A DBNull scalar makes Convert.ToInt32 throw, with no wrapping here.
        /// </summary>
        public static bool HasExceptionToDocument(decimal DT_ID, string PRV_DOCUMENT)
        {
            SelectCommand command = new SelectCommand(QUERYEXCEPTIONDOCUMENT);
            command.Fields.Add("DT_ID", DT_ID);
            command.Fields.Add("PDE_DOCUMENT", PRV_DOCUMENT);
            int result = Convert.ToInt32(command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));

            if (result == 0) return false;
            else return true;
        }

        /// <summary>
        /// Sums order amounts per provider description, so providers that share a description are
        /// merged. Fill with start 0 and count 10 keeps the first ten ranked rows.
        /// </summary>
        public static DataTable GetTopBuyingProviders()
        {
            // ORDER BY 2 sorts on the unnamed SUM column by position. Fill with start 0 and max 10
            // still executes the full grouped query and stops reading after ten rows. The DataSet
            // table is named TOP but is returned by index.
            String sql;

            sql = "SELECT A.PRV_DESC,SUM(B.ROD_AMOUNT) FROM PROVIDERS A JOIN RECHARGEORDERDT B ON A.PRV_ID = B.PRV_ID GROUP BY A.PRV_DESC ORDER BY 2 DESC";

            // The adapter's SelectCommand is reached through IDbDataAdapter so its CommandText can
            // be set before Fill runs it.
            DbDataAdapter Adapter = CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase().CreateDataAdapter();
            IDbDataAdapter idataAdapter = Adapter;
            idataAdapter.SelectCommand.CommandText = sql;
            DataSet ds = new DataSet();
            Adapter.Fill(ds, 0, 10, "TOP");
            return ds.Tables[0];
        }

        /// <summary>
        /// Ranks every provider by its count of active recharge records, including providers with
        /// none. The same Fill(0, 10) window as GetTopBuyingProviders applies.
        /// </summary>
        public static DataTable GetTopStaffProviders()
        {
            String sql;

            // The correlated subquery counts RECHARGEINFO rows with RI_STATUS 'A' for each
            // provider, so a provider with none shows 0. ORDER BY 3 sorts on TOTAL; among equal
            // totals the order, and so which providers land in the ten, is not fixed by the SQL.
            sql = "SELECT A.PRV_ID, A.PRV_DESC,(SELECT COUNT(*) FROM RECHARGEINFO WHERE RI_STATUS = 'A' AND PRV_ID = A.PRV_ID  ) TOTAL FROM PROVIDERS A ORDER BY 3 DESC";

            DbDataAdapter Adapter = CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase().CreateDataAdapter();
            IDbDataAdapter idataAdapter = Adapter;
            idataAdapter.SelectCommand.CommandText = sql;
            DataSet ds = new DataSet();
            Adapter.Fill(ds, 0, 10, "TOP");
            return ds.Tables[0];
        }

        /// <remarks>
        /// Faz uma inativação de um registro existente na tabela PREREGISTRATIONOPERATOR.
        /// </remarks>
        /// <param name="pTransaction"></param>
        public void InactiveResponsible(Transaction pTransaction)
        {
            // Sets PRO_STATUS 'I' on every PREREGISTRATIONOPERATOR row whose PRV_ID matches this
            // provider, not on one chosen row. It never commits: the caller owns pTransaction and
            // must commit it, while a failure here rolls that transaction back before rethrowing
            // wrapped.
            try
            {
                List<DBItem> whereItems = new List<DBItem>();
                UpdateCommand command = new UpdateCommand("PREREGISTRATIONOPERATOR");
                command.Fields.Add("PRO_STATUS", "I", ItemType.String);
                command.Condition = "WHERE PRV_ID= <<PRV_ID";
                command.Conditions.Add("PRV_ID", PRV_ID);
                command.Execute(pTransaction);
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();
                throw new Exception("Erro ao inserir novo endereço para um Provider", ex);
            }
        }

        public void AddResponsible(string PRO_NAME, string PRO_DOCNBR, Nullable<int> PROF_ID, string PRO_TYPE,
                                string PRO_PASSWORD, int SG_GROUPID, string PRO_USERBLOCK, 
                                string PRO_LOGIN, Transaction pTransaction)
        {
            List<DBItem> whereItems = new List<DBItem>();
            whereItems.Add(new DBItem("PRV_ID", PRV_ID));
            DateTime Date = DateTime.Now;
            if (REGDATE != DateTime.MinValue)
            {
                Date = REGDATE;
            }
            // commited stays true when the caller supplies a transaction, meaning the caller
            // commits. Only a transaction created here is committed here.
            bool commited = true;
            if (pTransaction == null)
            {
                pTransaction = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                commited = false;
            }
            try
            {
                List<DBItem> Fields = new List<DBItem>();
                // The new PRO_ID comes from Max.NextValue, read inside the same transaction as the
                // insert that uses it.
                decimal PRO_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("PREREGISTRATIONOPERATOR", "PRO_ID", pTransaction);
                InsertCommand insert;
                insert = new InsertCommand("PREREGISTRATIONOPERATOR");
                insert.Fields.Add("PRV_ID", PRV_ID);
                insert.Fields.Add("PRO_ID", PRO_ID);
                insert.Fields.Add("PRO_NAME", PRO_NAME);
                insert.Fields.Add("PRO_DOCNBR", PRO_DOCNBR);
                insert.Fields.Add("PROF_ID", PROF_ID);
                insert.Fields.Add("PRO_TYPE", PRO_TYPE);
                // New rows start with PRO_STATUS 'A', the value InactiveResponsible replaces with
                // 'I'.
                insert.Fields.Add("PRO_STATUS", 'A');
                insert.Fields.Add("PRO_REGDATE", DateTime.Now);
                insert.Fields.Add("PRO_REGUSER", PRV_REGUSER);
                insert.Fields.Add("PRO_PASSWORD", PRO_PASSWORD);
                // SG_GROUPID is written only when it is positive; 0 or a negative value leaves the
                // column out of the insert.
                if (SG_GROUPID > 0)
                {
                    insert.Fields.Add("SG_GROUPID", SG_GROUPID);
                }                
                insert.Fields.Add("PRO_USERBLOCK", PRO_USERBLOCK);
                insert.Fields.Add("PRO_LOGIN", PRO_LOGIN);
                insert.Execute(pTransaction);
                if (!commited)
                {
                    pTransaction.Commit();
                }
            }
            catch (Exception ex)
            {
                // The rollback applies whether or not the transaction was created here, so a
                // caller's transaction and its earlier work are undone too before the wrapped
                // exception is thrown.
                pTransaction.Rollback();
                throw new Exception("Erro ao inserir novo endereço para um Provider", ex);
            }
        }
                
        public int RechargeInfoCount()
        {
            int rowCount = 0;
            try
            {
                // Counts using the field name taken from the PRV_ID table definition and this
                // object's _PRV_ID. The scalar is converted with Convert.ToInt32, and any error is
                // rethrown to the caller.
                SelectCommand command = new SelectCommand(gQueryRechargeInfoCount);
                command.Fields.Add(TableDefinitions.ProviderTd._PRV_ID.Name, _PRV_ID);
                rowCount = Convert.ToInt32(command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rowCount;
        }
    }
}
