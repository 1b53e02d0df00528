/*
 * Looks up, checks and creates user records in the USERS and USERDOCUMENTS tables and their
 * related tables. The static lookups follow one pattern: build a query over name, mother's name,
 * birth date, document or card data, bind named parameters whose names match the >>-prefixed
 * markers in the query text, and turn the scalar result into a flag or an id. The instance method
 * Update and the AddUser overloads add documents, types, addresses, emails, telephones, student
 * data and recharge info through one Transaction. Where a method catches errors, it rethrows them
 * wrapped in a new Exception with its own message and the original as inner exception.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.IO;
using CYREVIA.Framework.Math;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Class;
using System;
using System.Configuration;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    public partial class User : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Returns true when at least one active user with an active document matches the given
        /// name and birth date, optionally narrowed by document number and type and by mother's
        /// name. The query counts joined rows, so a user with several matching active documents
        /// still yields true. For example, a count of 2 gives true and a count of 0 gives false.
        /// </summary>
        public static bool HaveUserforData(string pDocument, int pType, string pNameMother, DateTime pBirthDate, string pNameUser)
        {
            bool hasUsuario = false;
            StringBuilder strQuery = new StringBuilder();
            // The base text always filters on name, birth date and both status columns. The
            // optional clauses below are appended after it, so they are joined with AND onto these
            // conditions.
            strQuery.Append(@"SELECT COUNT(*) FROM USERS JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID 
            WHERE USERS.USR_NAME = >>USERSUSR_NAME 
            AND (USERS.USR_BIRTHDATE = >>USERSUSR_BIRTHDATE OR USERS.USR_BIRTHDATE IS NULL) 
            AND USERDOCUMENTS.USRDOC_STATUS = 'A' AND USERS.USR_STATUS = 'A'");
            // Only the empty string skips this filter. A null document passes the test and is
            // bound as null. A type of 0 also skips the filter, even when a document number is
            // given.
            if(pDocument != string.Empty && pType != 0)
                strQuery.Append(" AND USERDOCUMENTS.USRDOC_NUMBER = >>USERDOCUMENTSUSRDOC_NUMBER AND USERDOCUMENTS.DT_ID = >>USERDOCUMENTSDT_ID");
            // As with the document, only string.Empty drops this clause, so a null mother's name
            // still adds it.
            if(pNameMother != string.Empty)
                strQuery.Append(" AND (USERS.USR_NAMEMOTHER = >>USERSUSR_NAMEMOTHER OR USERS.USR_NAMEMOTHER IS NULL)");

            SelectCommand comm = new SelectCommand(strQuery.ToString());
            // Document number and type are matched and bound only when both are given, and the
            // mother's name only when it is non-empty. Birth date and name are always bound. In
            // the table, a null mother's name or birth date matches any value supplied, and both
            // user and document rows must have status 'A'.
            if(pDocument != string.Empty && pType != 0)
            {
                // These names must match the markers appended above, and they are bound under the
                // same condition that appended them, so every marker in the text has a field.
                comm.Fields.Add("USERDOCUMENTSUSRDOC_NUMBER", (object)pDocument, ItemType.String);
                comm.Fields.Add("USERDOCUMENTSDT_ID", (object)pType, ItemType.Number);
            }
            if(pNameMother != string.Empty)
                comm.Fields.Add("USERSUSR_NAMEMOTHER", (object)pNameMother, ItemType.String);
            // The birth date is bound as a Date item, so any time part of pBirthDate goes along
            // with it.
            comm.Fields.Add("USERSUSR_BIRTHDATE", (object)pBirthDate, ItemType.Date);
            comm.Fields.Add("USERSUSR_NAME", (object)pNameUser, ItemType.String);

            // The database comes from DataBase.Instance for each call, and COUNT(*) always returns
            // one row, so the scalar is a number.
            object result = comm.ReturnScalar(DataBase.Instance.CreateDatabase());
            if (Convert.ToDecimal(result) > 0)
            {
                return hasUsuario = true;
            }

            return hasUsuario;
        }

        ///<summary>
        ///Check if user exists in database and returns USR_ID.
        ///</summary>
        ///<param name='pDOC_TYPE'>USER DOCUMENT TYPE.</param>
        ///<param name='pDOCUMENT'>USER DOCUMENT.</param>
        ///<param name='pNAME'>USER NAME.</param>
        ///<param name='pNAMEOFMOTHER'>MOTHER NAME.</param>
        ///<param name='pBIRTHDATE'>USER BIRTHDATE.</param>
        ///<param name='pCARD'>USER CARD SERIAL NUMBER ['ISSUER.ccs;CD_ID;CRD_SNR'].</param>
        ///<returns>
        ///Returns USR_ID if user exists and 0 (zero) if not.
        ///</returns>
        public static decimal ReturnUserId(decimal pDOC_TYPE, string pDOCUMENT, string pNAME, string pNAMEOFMOTHER, DateTime pBIRTHDATE, string pCARD)
        {
            // Both branches run a scalar query whose result becomes the user id. Any exception,
            // including a failure while parsing the card string, is wrapped with a new message.
            try
            {
                // This starts at 0 and is overwritten by ExecuteScalar in whichever branch runs.
                // Convert.ToDecimal turns a null scalar into 0, which matches the documented "0 if
                // not found".
                object userID = 0;

                // Only an empty card string selects the match by personal data alone. Any other
                // value, including null, goes to the card branch and is handed to Card.
                if (pCARD == string.Empty)
                {
                    // This branch binds name, mother's name, birth date, document number, document
                    // type and the APP_IDS value. All of them are added to the parameter list
                    // before ParseQuery is called.
                    SqlQuery query = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTRETURNUSERID);

                    IDataParameter USERSUSR_NAMEParameter = query.DataBase.CreateParameter();
                    IDataParameter USERSUSR_NAMEMOTHERParameter = query.DataBase.CreateParameter();
                    IDataParameter USERSUSR_BIRTHDATEParameter = query.DataBase.CreateParameter();
                    IDataParameter USERDOCUMENTSUSRDOC_NUMBERParameter = query.DataBase.CreateParameter();
                    IDataParameter USERDOCUMENTSDT_IDParameter = query.DataBase.CreateParameter();
                    IDataParameter AppIDsParameter = query.DataBase.CreateParameter();

                    USERSUSR_NAMEParameter.DbType = DbType.String;
                    USERSUSR_NAMEParameter.ParameterName = "USERSUSR_NAME";
                    USERSUSR_NAMEParameter.Value = pNAME;

                    USERSUSR_NAMEMOTHERParameter.DbType = DbType.String;
                    USERSUSR_NAMEMOTHERParameter.ParameterName = "USERSUSR_NAMEMOTHER";
                    USERSUSR_NAMEMOTHERParameter.Value = pNAMEOFMOTHER;

                    USERSUSR_BIRTHDATEParameter.DbType = DbType.Date;
                    USERSUSR_BIRTHDATEParameter.ParameterName = "USERSUSR_BIRTHDATE";
                    // The birth date is sent as the current culture's short date string, not as a
                    // DateTime. The matching depends on the database reading that text as a date
                    // under the DbType.Date setting.
                    USERSUSR_BIRTHDATEParameter.Value = pBIRTHDATE.ToShortDateString();

                    USERDOCUMENTSUSRDOC_NUMBERParameter.DbType = DbType.String;
                    USERDOCUMENTSUSRDOC_NUMBERParameter.ParameterName = "USERDOCUMENTSUSRDOC_NUMBER";
                    USERDOCUMENTSUSRDOC_NUMBERParameter.Value = pDOCUMENT;

                    USERDOCUMENTSDT_IDParameter.DbType = DbType.String;
                    USERDOCUMENTSDT_IDParameter.ParameterName = "USERDOCUMENTSDT_ID";
                    // Here the document type is declared as a string parameter, while the card
                    // branch declares the same value as Decimal.
                    USERDOCUMENTSDT_IDParameter.Value = pDOC_TYPE;

                    AppIDsParameter.DbType = DbType.String;
                    AppIDsParameter.ParameterName = "APP_IDS";
                    // The value comes from Settings under the keys shown and is bound as one
                    // string parameter. The query text decides how it is compared.
                    AppIDsParameter.Value = Settings.ReturnSPValue("VTAPP_ID", "VTWEB");

                    query.Parameters.Add(USERSUSR_NAMEParameter);
                    query.Parameters.Add(USERSUSR_NAMEMOTHERParameter);
                    query.Parameters.Add(USERSUSR_BIRTHDATEParameter);
                    query.Parameters.Add(USERDOCUMENTSUSRDOC_NUMBERParameter);
                    query.Parameters.Add(USERDOCUMENTSDT_IDParameter);
                    query.Parameters.Add(AppIDsParameter);

                    query.ParseQuery();
                    userID = query.ExecuteScalar();
                }
                else
                {
                    // pCARD is parsed by Card, whose Issuer, Design and CRD_SNR supply the three
                    // card parameters below. The summary gives the expected string layout as
                    // 'ISSUER.ccs;CD_ID;CRD_SNR'.
                    Card card = new Card(pCARD);

                    // The card query binds the five personal-data parameters plus issuer, design
                    // and serial number, but it binds no APP_IDS parameter.
                    SqlQuery query = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTRETURNUSERID2);

                    IDataParameter USERSUSR_NAMEParameter = query.DataBase.CreateParameter();
                    IDataParameter USERSUSR_NAMEMOTHERParameter = query.DataBase.CreateParameter();
                    IDataParameter USERSUSR_BIRTHDATEParameter = query.DataBase.CreateParameter();
                    IDataParameter USERDOCUMENTSUSRDOC_NUMBERParameter = query.DataBase.CreateParameter();
                    IDataParameter USERDOCUMENTSDT_IDParameter = query.DataBase.CreateParameter();

                    IDataParameter CardParameter = query.DataBase.CreateParameter();
                    IDataParameter CardType = query.DataBase.CreateParameter();
                    IDataParameter CardSerialNumber = query.DataBase.CreateParameter();

                    USERSUSR_NAMEParameter.DbType = DbType.String;
                    USERSUSR_NAMEParameter.ParameterName = "USERSUSR_NAME";
                    USERSUSR_NAMEParameter.Value = pNAME;

                    USERSUSR_NAMEMOTHERParameter.DbType = DbType.String;
                    USERSUSR_NAMEMOTHERParameter.ParameterName = "USERSUSR_NAMEMOTHER";
                    USERSUSR_NAMEMOTHERParameter.Value = pNAMEOFMOTHER;

                    USERSUSR_BIRTHDATEParameter.DbType = DbType.Date;
                    USERSUSR_BIRTHDATEParameter.ParameterName = "USERSUSR_BIRTHDATE";
                    USERSUSR_BIRTHDATEParameter.Value = pBIRTHDATE.ToShortDateString();

                    USERDOCUMENTSUSRDOC_NUMBERParameter.DbType = DbType.String;
                    USERDOCUMENTSUSRDOC_NUMBERParameter.ParameterName = "USERDOCUMENTSUSRDOC_NUMBER";
                    USERDOCUMENTSUSRDOC_NUMBERParameter.Value = pDOCUMENT;

                    USERDOCUMENTSDT_IDParameter.DbType = DbType.Decimal;
                    USERDOCUMENTSDT_IDParameter.ParameterName = "USERDOCUMENTSDT_ID";
                    USERDOCUMENTSDT_IDParameter.Value = pDOC_TYPE;

                    CardParameter.DbType = DbType.Decimal;
                    CardParameter.ParameterName = "CARDSXUSERSISS_ID";
                    CardParameter.Value = card.Issuer.ISS_ID;

                    CardType.DbType = DbType.Decimal;
                    CardType.ParameterName = "CARDSXUSERSCD_ID";
                    CardType.Value = card.Design.CD_ID;

                    CardSerialNumber.DbType = DbType.Decimal;
                    CardSerialNumber.ParameterName = "CARDSXUSERSCRD_SNR";
                    CardSerialNumber.Value = card.CRD_SNR;

                    query.Parameters.Add(USERSUSR_NAMEParameter);
                    query.Parameters.Add(USERSUSR_NAMEMOTHERParameter);
                    query.Parameters.Add(USERSUSR_BIRTHDATEParameter);
                    query.Parameters.Add(USERDOCUMENTSUSRDOC_NUMBERParameter);
                    query.Parameters.Add(USERDOCUMENTSDT_IDParameter);

                    query.Parameters.Add(CardParameter);
                    query.Parameters.Add(CardType);
                    query.Parameters.Add(CardSerialNumber);

                    query.ParseQuery();
                    userID = query.ExecuteScalar();
                }

                // A DBNull scalar is not converted to 0 by Convert.ToDecimal, so the query must
                // return a number or null.
                return Convert.ToDecimal(userID);
            }
            catch (Exception err)
            {
                // The caller sees this message, and the database or parsing error is kept as the
                // inner exception.
                throw new Exception("Erro ao veriricar a existência de um usuário", err);
            }
        }

        /// <summary>
        /// Check if user exists in database and returns USR_ID.
        /// </summary>
        /// <param name='pDOC_TYPE'>USER DOCUMENT TYPE.</param>
        /// <param name='pDOCUMENT'>USER DOCUMENT.</param>
        /// <param name='pNAME'>USER NAME.</param>
        /// <param name='pNAMEOFMOTHER'>MOTHER NAME.</param>
        /// <param name='pBIRTHDATE'>USER BIRTHDATE.</param>
        /// <param name='pCARD'>USER CARD SERIAL NUMBER ['ISSUER.ccs;CD_ID;CRD_SNR'].</param>
        /// <param name='pCD_ID'>CD_ID.</param>
        /// <returns>
        /// Returns USR_ID if user exists and 0 (zero) if not.
        /// </returns>
        public static decimal ReturnUserId(decimal pDOC_TYPE, string pDOCUMENT, string pNAME, string pNAMEOFMOTHER, DateTime pBIRTHDATE, string pCARD, string pCD_ID)
        {
            // The parameter variables are declared outside both branches and filled by whichever
            // branch runs. The card branch uses its own query2 and leaves query null.
            SqlQuery query = null;
            IDataParameter USERSUSR_NAMEParameter = null;
            IDataParameter USERSUSR_NAMEMOTHERParameter = null;
            IDataParameter USERSUSR_BIRTHDATEParameter = null;
            IDataParameter USERDOCUMENTSUSRDOC_NUMBERParameter = null;
            IDataParameter USERDOCUMENTSDT_IDParameter = null;
            IDataParameter AppIDsParameter = null;
            IDataParameter CardParameter = null;
            IDataParameter CardType = null;
            IDataParameter CardSerialNumber = null;
            try
            {
                object userID = 0;

                // With no card, pCD_ID chooses between two query texts. When it equals the
                // configured IgnoreVerificationCDID value, the alternate query is used without the
                // APP_IDS parameter.
                if (pCARD == string.Empty)
                {
                    // The app setting must exist. A missing key makes AppSettings return null,
                    // ToString then throws, and the catch wraps that error. The comparison is an
                    // exact, case-sensitive string match against pCD_ID.
                    if (ConfigurationManager.AppSettings["IgnoreVerificationCDID"].ToString().Equals(pCD_ID))
                        query = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTRETURNUSERIDIMPSOCIAL);
                    else
                        query = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTRETURNUSERID);

                    USERSUSR_NAMEParameter = query.DataBase.CreateParameter();
                    USERSUSR_NAMEMOTHERParameter = query.DataBase.CreateParameter();
                    USERSUSR_BIRTHDATEParameter = query.DataBase.CreateParameter();
                    USERDOCUMENTSUSRDOC_NUMBERParameter = query.DataBase.CreateParameter();
                    USERDOCUMENTSDT_IDParameter = query.DataBase.CreateParameter();

                    // The same setting is read again here and at the next two checks, so creating,
                    // filling and adding AppIDsParameter always happen together. Otherwise
                    // AppIDsParameter would be null when its properties are set.
                    if (!ConfigurationManager.AppSettings["IgnoreVerificationCDID"].ToString().Equals(pCD_ID))
                        AppIDsParameter = query.DataBase.CreateParameter();

                    USERSUSR_NAMEParameter.DbType = DbType.String;
                    USERSUSR_NAMEParameter.ParameterName = "USERSUSR_NAME";
                    USERSUSR_NAMEParameter.Value = pNAME;

                    USERSUSR_NAMEMOTHERParameter.DbType = DbType.String;
                    USERSUSR_NAMEMOTHERParameter.ParameterName = "USERSUSR_NAMEMOTHER";
                    USERSUSR_NAMEMOTHERParameter.Value = pNAMEOFMOTHER;

                    USERSUSR_BIRTHDATEParameter.DbType = DbType.Date;
                    USERSUSR_BIRTHDATEParameter.ParameterName = "USERSUSR_BIRTHDATE";
                    // As in the other overload, the date is sent as a culture-dependent short date
                    // string.
                    USERSUSR_BIRTHDATEParameter.Value = pBIRTHDATE.ToShortDateString();

                    USERDOCUMENTSUSRDOC_NUMBERParameter.DbType = DbType.String;
                    USERDOCUMENTSUSRDOC_NUMBERParameter.ParameterName = "USERDOCUMENTSUSRDOC_NUMBER";
                    USERDOCUMENTSUSRDOC_NUMBERParameter.Value = pDOCUMENT;

                    USERDOCUMENTSDT_IDParameter.DbType = DbType.String;
                    USERDOCUMENTSDT_IDParameter.ParameterName = "USERDOCUMENTSDT_ID";
                    USERDOCUMENTSDT_IDParameter.Value = pDOC_TYPE;

                    // This is skipped exactly when the parameter was not created above. The
                    // alternate query therefore gets five parameters and the default query gets
                    // six.
                    if (!ConfigurationManager.AppSettings["IgnoreVerificationCDID"].ToString().Equals(pCD_ID))
                    {
                        AppIDsParameter.DbType = DbType.String;
                        AppIDsParameter.ParameterName = "APP_IDS";
                        AppIDsParameter.Value = Settings.ReturnSPValue("VTAPP_ID", "VTWEB");
                    }

                    query.Parameters.Add(USERSUSR_NAMEParameter);
                    query.Parameters.Add(USERSUSR_NAMEMOTHERParameter);
                    query.Parameters.Add(USERSUSR_BIRTHDATEParameter);
                    query.Parameters.Add(USERDOCUMENTSUSRDOC_NUMBERParameter);
                    query.Parameters.Add(USERDOCUMENTSDT_IDParameter);

                    // Adding APP_IDS only for the default query keeps the parameter list in line
                    // with the query text chosen at the start of this branch.
                    if (!ConfigurationManager.AppSettings["IgnoreVerificationCDID"].ToString().Equals(pCD_ID))
                        query.Parameters.Add(AppIDsParameter);

                    query.ParseQuery();

                    userID = query.ExecuteScalar();
                }
                else
                {
                    // The card branch ignores pCD_ID and always uses the card query. The design id
                    // comes from the parsed card instead.
                    Card card = new Card(pCARD);

                    // This branch is the same as the card branch of the six-argument overload:
                    // five personal-data parameters plus issuer, design and serial number.
                    SqlQuery query2 = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTRETURNUSERID2);

                    USERSUSR_NAMEParameter = query2.DataBase.CreateParameter();
                    USERSUSR_NAMEMOTHERParameter = query2.DataBase.CreateParameter();
                    USERSUSR_BIRTHDATEParameter = query2.DataBase.CreateParameter();
                    USERDOCUMENTSUSRDOC_NUMBERParameter = query2.DataBase.CreateParameter();
                    USERDOCUMENTSDT_IDParameter = query2.DataBase.CreateParameter();

                    CardParameter = query2.DataBase.CreateParameter();
                    CardType = query2.DataBase.CreateParameter();
                    CardSerialNumber = query2.DataBase.CreateParameter();

                    USERSUSR_NAMEParameter.DbType = DbType.String;
                    USERSUSR_NAMEParameter.ParameterName = "USERSUSR_NAME";
                    USERSUSR_NAMEParameter.Value = pNAME;

                    USERSUSR_NAMEMOTHERParameter.DbType = DbType.String;
                    USERSUSR_NAMEMOTHERParameter.ParameterName = "USERSUSR_NAMEMOTHER";
                    USERSUSR_NAMEMOTHERParameter.Value = pNAMEOFMOTHER;

                    USERSUSR_BIRTHDATEParameter.DbType = DbType.Date;
                    USERSUSR_BIRTHDATEParameter.ParameterName = "USERSUSR_BIRTHDATE";
                    USERSUSR_BIRTHDATEParameter.Value = pBIRTHDATE.ToShortDateString();

                    USERDOCUMENTSUSRDOC_NUMBERParameter.DbType = DbType.String;
                    USERDOCUMENTSUSRDOC_NUMBERParameter.ParameterName = "USERDOCUMENTSUSRDOC_NUMBER";
                    USERDOCUMENTSUSRDOC_NUMBERParameter.Value = pDOCUMENT;

                    USERDOCUMENTSDT_IDParameter.DbType = DbType.Decimal;
                    USERDOCUMENTSDT_IDParameter.ParameterName = "USERDOCUMENTSDT_ID";
                    USERDOCUMENTSDT_IDParameter.Value = pDOC_TYPE;

                    CardParameter.DbType = DbType.Decimal;
                    CardParameter.ParameterName = "CARDSXUSERSISS_ID";
                    CardParameter.Value = card.Issuer.ISS_ID;

                    CardType.DbType = DbType.Decimal;
                    CardType.ParameterName = "CARDSXUSERSCD_ID";
                    CardType.Value = card.Design.CD_ID;

                    CardSerialNumber.DbType = DbType.Decimal;
                    CardSerialNumber.ParameterName = "CARDSXUSERSCRD_SNR";
                    CardSerialNumber.Value = card.CRD_SNR;

                    query2.Parameters.Add(USERSUSR_NAMEParameter);
                    query2.Parameters.Add(USERSUSR_NAMEMOTHERParameter);
                    query2.Parameters.Add(USERSUSR_BIRTHDATEParameter);
                    query2.Parameters.Add(USERDOCUMENTSUSRDOC_NUMBERParameter);
                    query2.Parameters.Add(USERDOCUMENTSDT_IDParameter);
                    query2.Parameters.Add(CardParameter);
                    query2.Parameters.Add(CardType);
                    query2.Parameters.Add(CardSerialNumber);

                    query2.ParseQuery();
                    userID = query2.ExecuteScalar();
                }

                // Convert.ToDecimal maps a null scalar to 0, so "not found" and a null result both
                // come back as 0.
                return Convert.ToDecimal(userID);
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao veriricar a existência de um usuário", err);
            }
        }

        ///<summary>
        ///Check if user has a card association.
        ///</summary>
        ///<param name='pTYPE'>USER DOCUMENT TYPE.</param>
        ///<param name='pDOCUMENT'>USER DOCUMENT.</param>
        ///<param name='pCD_ID'>CARD DESIGN ID.</param>
        ///<returns>
        ///Returns True if user has VT Card and false if not.
        ///</returns>
        public static bool HaveVTCard(int pTYPE, string pDOCUMENT, int pCD_ID)
        {
            // Checks by document type and number whether a user has a card of the given design,
            // restricted by the APP_IDS setting. The result is true for any scalar whose text is
            // not exactly "0".
            try
            {
                SqlQuery query = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTHAVEVTCARD);

                IDataParameter pTYPEParameter = query.DataBase.CreateParameter();
                IDataParameter USERDOCUMENTSUSRDOC_NUMBERParameter = query.DataBase.CreateParameter();
                IDataParameter CDIDParameter = query.DataBase.CreateParameter();
                IDataParameter AppIDsParameter = query.DataBase.CreateParameter();


                // The document type is bound as Decimal under the same name the user-id queries
                // use, USERDOCUMENTSDT_ID.
                pTYPEParameter.DbType = DbType.Decimal;
                pTYPEParameter.ParameterName = "USERDOCUMENTSDT_ID";
                pTYPEParameter.Value = pTYPE;

                USERDOCUMENTSUSRDOC_NUMBERParameter.DbType = DbType.String;
                USERDOCUMENTSUSRDOC_NUMBERParameter.ParameterName = "USERDOCUMENTSUSRDOC_NUMBER";
                USERDOCUMENTSUSRDOC_NUMBERParameter.Value = pDOCUMENT;

                CDIDParameter.DbType = DbType.Decimal;
                // The single design id is bound as a parameter here. The string overload puts a
                // list of design ids into the query text instead.
                CDIDParameter.ParameterName = "CD_ID";
                CDIDParameter.Value = pCD_ID;

                AppIDsParameter.DbType = DbType.String;
                AppIDsParameter.ParameterName = "APP_IDS";
                AppIDsParameter.Value = Settings.ReturnSPValue("VTAPP_ID", "VTWEB");

                query.Parameters.Add(pTYPEParameter);
                query.Parameters.Add(USERDOCUMENTSUSRDOC_NUMBERParameter);
                query.Parameters.Add(CDIDParameter);
                query.Parameters.Add(AppIDsParameter);

                query.ParseQuery();
                object userID = query.ExecuteScalar();

                // The test compares the scalar's text with "0". A count or id of 5 gives "5" and
                // true, while 0 gives false.
                if (userID.ToString() != "0")
                {
                    return true;
                }

                return false;
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao verificar cartão de vt", err);
            }

        }

        ///<summary>
        ///Check if user has a card association.
        ///</summary>
        ///<param name='pTYPE'>USER DOCUMENT TYPE.</param>
        ///<param name='pDOCUMENT'>USER DOCUMENT.</param>
        ///<param name='pCD_ID'>CARD DESIGN ID.</param>
        ///<returns>
        ///Returns True if user has VT Card and false if not.
        ///</returns>
        public static bool HaveVTCard(int pTYPE, string pDOCUMENT, string pCD_ID)
        {
            // Works like the int overload but accepts several design ids in one string. These ids
            // and the APP_IDS value are written into the query text rather than bound, and only
            // document type and number remain parameters.
            try
            {
                // Every character other than a digit, comma or whitespace is removed before the
                // text goes into the query. For example, "12, 15;x" becomes "12, 15". A null input
                // stays null.
                string cdIds = pCD_ID == null ? null : Regex.Replace(pCD_ID, @"[^0-9,\s]", string.Empty);
                // Both markers are replaced before SqlQuery receives the text. Replacing with null
                // removes the >>CD_ID marker entirely. The APP_IDS value from Settings is inserted
                // as it is returned, without the filtering applied to the design ids.
                SqlQuery query = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTHAVEVTCARDCDIDS.Replace(">>CD_ID", cdIds).Replace(">>APP_IDS", Settings.ReturnSPValue("VTAPP_ID", "VTWEB")));
                IDataParameter pTYPEParameter = query.DataBase.CreateParameter();
                IDataParameter USERDOCUMENTSUSRDOC_NUMBERParameter = query.DataBase.CreateParameter();

                pTYPEParameter.DbType = DbType.Decimal;
                pTYPEParameter.ParameterName = "USERDOCUMENTSDT_ID";
                pTYPEParameter.Value = pTYPE;

                USERDOCUMENTSUSRDOC_NUMBERParameter.DbType = DbType.String;
                USERDOCUMENTSUSRDOC_NUMBERParameter.ParameterName = "USERDOCUMENTSUSRDOC_NUMBER";
                USERDOCUMENTSUSRDOC_NUMBERParameter.Value = pDOCUMENT;

                query.Parameters.Add(pTYPEParameter);
                query.Parameters.Add(USERDOCUMENTSUSRDOC_NUMBERParameter);

                query.ParseQuery();
                // The scalar is read in the same way as in the int overload: any text other than
                // "0" means true.
                object userID = query.ExecuteScalar();

                if (userID.ToString() != "0")
                {
                    return true;
                }

                return false;
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao verificar cartão de vt", err);
            }

        }

        ///<summary>
        ///Check if user has a card association.
        ///</summary>
        ///<param name='pTYPE'>USER DOCUMENT TYPE.</param>
        ///<param name='pDOCUMENT'>USER DOCUMENT.</param>
        ///<returns>
        ///Returns True if user has VT Card and false if not.
        ///</returns>
        public static bool HavetoVTCard(int pTYPE, string pDOCUMENT)
        {
            // Checks by document type and number alone, with the query constant
            // QUERYSELECTHAVEtoVTCARD. No design or APP_IDS filter is bound here.
            try
            {
                SqlQuery query = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERYSELECTHAVEtoVTCARD);

                IDataParameter pTYPEParameter = query.DataBase.CreateParameter();
                IDataParameter USERDOCUMENTSUSRDOC_NUMBERParameter = query.DataBase.CreateParameter();

                pTYPEParameter.DbType = DbType.Decimal;
                pTYPEParameter.ParameterName = "USERDOCUMENTSDT_ID";
                pTYPEParameter.Value = pTYPE;

                USERDOCUMENTSUSRDOC_NUMBERParameter.DbType = DbType.String;
                USERDOCUMENTSUSRDOC_NUMBERParameter.ParameterName = "USERDOCUMENTSUSRDOC_NUMBER";
                USERDOCUMENTSUSRDOC_NUMBERParameter.Value = pDOCUMENT;

                query.Parameters.Add(pTYPEParameter);
                query.Parameters.Add(USERDOCUMENTSUSRDOC_NUMBERParameter);

                query.ParseQuery();
                // The same "0" text test as the other card checks decides the result.
                object userID = query.ExecuteScalar();

                if (userID.ToString() != "0")
                {
                    return true;
                }

                return false;
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao verificar cartão de vt", err);
            }

        }

        ///<summary>
        ///Get USR_ID.
        ///</summary>
        ///<param name='pUSR_ID'>USR_ID.</param>
        ///<param name='pNAME'>NAME.</param>
        ///<param name='pNAMEMOTHER'>NAMEMOTHER.</param>
        ///<param name='pBIRTHDATE'>BIRTHDATE.</param>
        ///<returns>
        ///Return if USR_ID > 0.
        ///</returns>
        public static bool Get_USR_ID(out decimal pUSR_ID, string pNAME, string pNAMEMOTHER, DateTime pBIRTHDATE)
        {
            // Looks up a user id by name, mother's name and birth date. The query text is chosen
            // by database type, and the id is returned through the out parameter. The method
            // returns true only when a non-zero id is found. In every other case pUSR_ID is -1.
            SelectCommand comm;
            CYREVIA.Framework.DataBase.DataBase db = DataBase.Instance.CreateDatabase();
            // -1 is the "not found" value. It is set before the query so that every false return
            // leaves it in place.
            pUSR_ID = -1;

            // Oracle databases get the Oracle text and every other DataBaseType gets the SQL text.
            // Both are bound with the same three field names.
            comm = (db.DataBaseType == DataBaseType.Oracle) ? new SelectCommand(QUERY_GET_USR_ID_ORACLE) : new SelectCommand(QUERY_GET_USR_ID_SQL);

            // These fields are added without an ItemType, unlike in HaveUserforData, so the
            // SelectCommand's default typing applies.
            comm.Fields.Add("USR_NAME", (object)pNAME);
            comm.Fields.Add("USR_NAMEMOTHER", (object)pNAMEMOTHER);
            comm.Fields.Add("USR_BIRTHDATE", (object)pBIRTHDATE);

            object result = comm.ReturnScalar(db);

            // An empty result returns false with pUSR_ID still -1.
            if (result == DBNull.Value)
                return false;

            // A null scalar converts to 0 here and is then handled by the zero check below.
            pUSR_ID = Convert.ToDecimal(result);

            // A zero id is reported as not found. For example, a result of 0 gives -1 and false,
            // while 42 gives 42 and true.
            if (pUSR_ID == 0) {
                pUSR_ID = -1;
                return false;
            }

            // By this point pUSR_ID is non-zero, so this returns true unless the query itself
            // returned -1.
            return pUSR_ID != -1;
        }

        /// <summary>
        /// Fills in data missing from this user using a RechargeInfo record. The method uses the
        /// user's loaded document and address rows and its list of types. Each add call uses
        /// pTransaction, so committing or rolling back is left to the caller.
        /// </summary>
        public void Update(RechargeInfo pRi, decimal pUT_ID, Transaction pTransaction)
        {
            // Despite their names, the flags record what the user already has. A true flag means
            // the matching add below is skipped.
            bool addRG = false, addCPF = false, addType = false, addAddress = false;

            // Only DT_ID values 6 and 1 are looked for. Rows of other document types change
            // nothing.
            foreach (DataRow documents in userDocuments.Rows)
            {
                if (Convert.ToInt32(documents["DT_ID"]) == 6)
                    addRG = true;

                if (Convert.ToInt32(documents["DT_ID"]) == 1)
                    addCPF = true;
            }

            // The comparison is on UT_ID as a decimal, and the loop stops at the first match.
            foreach (DataRow userTyp in this.ListofTypes().Rows)
            {
                if (Convert.ToDecimal(userTyp["UT_ID"]) == pUT_ID)
                {
                    addType = true;
                    break;
                }
            }

            // An address counts as present when its zip text equals RISTF_ZIP exactly. Any other
            // difference in the address does not cause a new one to be added.
            foreach (DataRow userAdd in userAddresses.Rows)
            {
                if (userAdd["USRADD_ZIP"].ToString() == pRi.RISTF_ZIP)
                {
                    addAddress = true;
                }
            }

            if (!addRG)
            {
                // Document type 6 is filled from RISTF_DOCNBR and type 1 from RISTF_DOCNBR2. Each
                // is added only if no row of that type was found.
                this.AddDocuments(6, pRi.RISTF_DOCNBR, pTransaction);
            }
            if (!addCPF)
            {
                this.AddDocuments(1, pRi.RISTF_DOCNBR2, pTransaction);
            }
            if (!addType)
            {
                this.AddType(pUT_ID, pTransaction);
            }
            if (!addAddress)
            {
                // The new address uses type 1 with an empty second argument, and the rest of the
                // address comes from the recharge record fields.
                this.AddAddress(1, "", pRi.RISTF_ST_CODE, pRi.RISTF_ADDRESS, pRi.RISTF_ADDNBR, pRi.RISTF_ADDCOMP, pRi.RISTF_DISTRICT, pRi.RISTF_CITY, pRi.RISTF_ZIP, pTransaction);
            }
        }

        ///<summary>
        ///Add Answer to a question in a specific wave.
        ///</summary>
        ///<param name='pUSR_ID'>USR_ID.</param>
        ///<param name='pUQM_ID'>UQM_ID.</param>
        ///<param name='pUQD_SEQNBR'>UQD_SEQNBR.</param>
        ///<param name='pREGUSER'>REGUSER.</param>
        public static void AddAnswer(decimal pUSR_ID, decimal pUQM_ID, decimal pUQD_SEQNBR, string pREGUSER, DateTime pREGDATE)
        {
            // Forwards with a null transaction, so the other overload opens, commits or rolls back
            // its own transaction.
            AddAnswer(pUSR_ID, pUQM_ID, pUQD_SEQNBR, pREGUSER, null, pREGDATE);
        }

        ///<summary>
        ///Add Answer to a question in a specific wave.
        ///</summary>
        ///<param name='pUSR_ID'>USR_ID.</param>
        ///<param name='pUQM_ID'>UQM_ID.</param>
        ///<param name='pUQD_SEQNBR'>UQD_SEQNBR.</param>
        ///<param name='pREGUSER'>REGUSER.</param>
        ///<param name='pTransaction'>TRANSACTION.</param>
        public static void AddAnswer(decimal pUSR_ID, decimal pUQM_ID, decimal pUQD_SEQNBR, string pREGUSER, Transaction pTransaction, DateTime pREGDATE)
        {
            // transact records whether the caller supplied the transaction. When it is false, this
            // method owns the transaction it creates and commits it itself.
            bool transact = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                transact = false;
            }

            try
            {
                // One row is inserted into USERSXUSERQUESTIONDT, linking the user to a question
                // item by UQM_ID and UQD_SEQNBR, with status 'A'.
                InsertCommand insert = new InsertCommand("USERSXUSERQUESTIONDT");

                insert.Fields.Add("UQM_ID", pUQM_ID, ItemType.Number);
                insert.Fields.Add("UQD_SEQNBR", pUQD_SEQNBR, ItemType.Number);
                insert.Fields.Add("USR_ID", pUSR_ID, ItemType.Number);
                insert.Fields.Add("USRUQD_REGDATE", pREGDATE, ItemType.Date);
                insert.Fields.Add("USRUQD_REGUSER", pREGUSER);
                insert.Fields.Add("USRUQD_STATUS", "A");
                insert.Execute(pTransaction);

                // A caller's transaction is not committed here. Its commit is left to the caller,
                // who may group this insert with other work.
                if (!transact)
                    pTransaction.Commit();
            }
            catch (Exception err)
            {
                // The rollback runs whether or not the transaction was supplied, so a failure here
                // also rolls back a caller's transaction before the wrapped exception is thrown.
                pTransaction.Rollback();
                throw new Exception("Erro ao inserir uma resposta para o usuário", err);
            }
        }

        ///<summary>
        ///Add a user from Pre User.
        ///</summary>
        ///<param name='pPreuser'>Pre User.</param>
        ///<param name='pREGUSER'>REGUSER.</param>
        ///<returns>
        ///Return a new User.
        ///</returns>
        public static User AddUser(PreInsertUsers pPreuser, string pREGUSER)
        {
            // A two-argument call binds to this overload, because C# prefers a candidate that
            // needs no default arguments. It then passes true so that recharge info is also
            // created.
            return AddUser(pPreuser, pREGUSER, true);
        }

        /// <summary>
        /// Creates a user from a pre-registration record in one transaction. The user row is
        /// written first, followed by any address, documents, email, telephone, type, student data
        /// and recharge info. The transaction is committed only after all of these succeed. Any
        /// exception rolls back the whole set and is rethrown wrapped.
        /// </summary>
        public static User AddUser(PreInsertUsers pPreuser, string pREGUSER, bool doRechargeInfo = true)
        {
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                User user = new User();
                user._USR_NAME = pPreuser.PIU_NAME;
                user._USR_NAMEMOTHER = pPreuser.PIU_NAMEMOTHER;
                user._USR_NAMEFATHER = pPreuser.PIU_NAMEFATHER;
                user._USR_BIRTHDATE = pPreuser.PIU_BIRTHDATE;
                user._USR_COMMENT = pPreuser.PIU_COMMENT;
                user._USR_GENDER = pPreuser.PIU_GENDER;
                user._CS_ID = pPreuser.CS_ID;
                user._USR_REGUSER = pREGUSER;
                user._USR_STATUS = UserStatusType.Active;

                // The user row must be added before the related rows below, because they use this
                // user inside the same transaction.
                user.Add(transaction);

                // Adiciona Endereço Para Usuário
                if (pPreuser.ST_CODE != string.Empty && pPreuser.PIU_ADDRESS != string.Empty && pPreuser.PIU_ADDNBR != string.Empty
                    && pPreuser.PIU_DISTRICT != string.Empty && pPreuser.PIU_CITY != string.Empty && pPreuser.PIU_ZIP != string.Empty)
                {
                    user.AddAddress((decimal)TableUserAddresses.ADDTYPE.ADDTYPEBillAdd, "", pPreuser.ST_CODE, pPreuser.PIU_ADDRESS,
                    pPreuser.PIU_ADDNBR, pPreuser.PIU_ADDCOMP, pPreuser.PIU_DISTRICT, pPreuser.PIU_CITY, pPreuser.PIU_ZIP, transaction);
                }
                //Adiciona Documento do Tipo RG para o usuário
                if (pPreuser.PIU_DOCUMENT != string.Empty)
                {
                    // PIU_DOCUMENT is stored as one document type and PIU_DOCUMENT2 as another.
                    // Each is skipped only when it equals string.Empty.
                    user.AddDocuments((decimal)TableUserDocuments.DTIDValues.IDIssuerRegistrationNumber, pPreuser.PIU_DOCUMENT, transaction);
                }
                //Adiciona Documento do Tipo CPF para o usuário
                if (pPreuser.PIU_DOCUMENT2 != string.Empty)
                {
                    user.AddDocuments((decimal)TableUserDocuments.DTIDValues.IDIndividualTaxpayerRegistry, pPreuser.PIU_DOCUMENT2, transaction);
                }
                // Adiciona Email
                user.AddEmails((decimal)TableUserEmail.EMTYPEValues.EmTypeEmail, pPreuser.PIU_EMAIL, transaction);
                // Adiciona Telefone
                if (pPreuser.PIU_PHONE_NUMBER != string.Empty)
                {
                    user.AddTelephones((decimal)TableUserTelephones.TLTYPEValues.TlTypeHomeTelephone, pPreuser.PIU_AREA_CODE, pPreuser.PIU_PHONE_NUMBER, "", transaction);
                }
                //Adiciona Type

                decimal usrUT_ID = user.AddType(pPreuser.UT_ID, transaction);
                //add student
                if (UserType.getUserTypeByUT_ID(pPreuser.UT_ID) == (decimal)TableUserTypes.UTIDValues.UTIDValuesstudent)
                {
                    Students student = new Students();
                    if (pPreuser.PIU_KEY1 != string.Empty)
                    {
                        // The KEY fields are plain strings. KEY1 and KEY2 must hold decimal text,
                        // or Convert.ToDecimal throws and the whole user creation is rolled back.
                        student.PRV_ID = Convert.ToDecimal(pPreuser.PIU_KEY1);
                    }
                    if (pPreuser.PIU_KEY2 != string.Empty)
                    {
                        student.COU_ID = Convert.ToDecimal(pPreuser.PIU_KEY2);
                    }
                    if (pPreuser.PIU_KEY3 != string.Empty)
                    {
                        student.STU_CLASS = pPreuser.PIU_KEY3;
                    }
                    if (pPreuser.PIU_KEY4 != string.Empty)
                    {
                        student.STU_REGISTRATIONNBR = pPreuser.PIU_KEY4;
                    }
                    if (pPreuser.PIU_KEY5 != string.Empty)
                    {
                        student.STU_SERIES = pPreuser.PIU_KEY5;
                    }
                    // The id is read from the user after Add has run inside this transaction.
                    student.USR_ID = user.USR_ID;
                    student.UT_ID = pPreuser.UT_ID;
                    student.Add(transaction, pREGUSER);

                    if (pPreuser.PIU_KEY6 != string.Empty)
                    {
                        // Sessions are added after student.Add, and only when PIU_KEY6 is
                        // non-empty.
                        student.AddSessions(pPreuser.PIU_KEY6, transaction);
                    }
                }

                // Callers can pass false to skip creating recharge info. Everything else is still
                // written and committed.
                if (doRechargeInfo)
                {
                    RechargeInfo rechargeInfoNew = new RechargeInfo();
                    // PIU_DOCUMENT supplies documentType and RISTF_DOCNBR, while PIU_DOCUMENT2
                    // sets DT_ID2 to 1 and RISTF_DOCNBR2. Both use IsNullOrEmpty here, unlike the
                    // string.Empty checks above.
                    if (!string.IsNullOrEmpty(pPreuser.PIU_DOCUMENT))
                    {
                        rechargeInfoNew.documentType = RechargeInfoDocumentType.CPF;
                        rechargeInfoNew.RISTF_DOCNBR = pPreuser.PIU_DOCUMENT;
                    }

                    if (!string.IsNullOrEmpty(pPreuser.PIU_DOCUMENT2))
                    {
                        rechargeInfoNew.DT_ID2 = 1; // CPF
                        rechargeInfoNew.RISTF_DOCNBR2 = pPreuser.PIU_DOCUMENT2;
                    }

                    rechargeInfoNew.RISTF_NAME = pPreuser.PIU_NAME;
                    rechargeInfoNew.RISTF_NAMEMOTHER = pPreuser.PIU_NAMEMOTHER;
                    if (!string.IsNullOrEmpty(pPreuser.PIU_KEY1))
                        rechargeInfoNew.PRV_ID = Convert.ToDecimal(pPreuser.PIU_KEY1);
                    // Both enum values are converted to Int16 and then to decimal before being
                    // stored.
                    rechargeInfoNew.RI_CARDTYPE = Convert.ToDecimal(Convert.ToInt16(ProviderCardType.Personal));
                    rechargeInfoNew.RI_STATUS = RechargeInfoStatus.Active;
                    rechargeInfoNew.UT_ID = pPreuser.UT_ID;
                    // This ties the recharge record to the type row created by AddType above.
                    rechargeInfoNew.USRUT_SEQNBR = usrUT_ID;
                    rechargeInfoNew.USR_ID = user.USR_ID;
                    rechargeInfoNew.RDT_ID = Convert.ToDecimal(Convert.ToInt16(CYREVIA.Mercury.DataObjects.TableDefinitions.RechargeDetailTypesTd.RdtIdValues.PurchaseCardCredit));
                    RechargeInfo.Add(rechargeInfoNew, pREGUSER, transaction);
                }

                // The single commit point. Until this runs, none of the rows written above are
                // committed.
                transaction.Commit();
                return user;
            }
            catch (Exception err)
            {
                // Rollback undoes every insert made since the transaction was created, including
                // the user row itself.
                if (null != transaction)
                    transaction.Rollback();
                throw new Exception("Erro ao inserir um usuário a partir do pré cadastro", err);
            }
        }
    }
}
