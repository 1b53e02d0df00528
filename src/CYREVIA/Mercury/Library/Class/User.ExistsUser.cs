/*
 * Checks whether a person being registered matches an existing active user. It returns an
 * ExistsUserClass whose first argument is "OK" or "ERROR:" followed by pipe-separated field codes.
 * The first two overloads count matching rows with SqlQuery, adding card tables when a card number
 * is given. They then load one reference row with a SelectCommand and compare its names and birth
 * date against the inputs. The third overload skips the count and scores each field match against
 * configured weights. All three overloads read their thresholds through Settings.ReturnSPValue and
 * wrap any exception in a new Exception that keeps the cause as InnerException.
 */
using System;
using System.Data;

using CYREVIA.Framework.Text;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects;

using System.Configuration;

namespace CYREVIA.Mercury.Library.Class
{
    public partial class User : CYREVIA.Mercury.Library.Base.Object
    {

        /// <summary>
        /// A zero count means no active user matches the configured key fields, and the message
        /// then lists the fields of the reference row that disagree. A non-zero count means a match
        /// exists, and the names are then checked by similarity score. On success the result
        /// carries the stored mother's name, name and user id. CARD decides the query: an empty
        /// string selects the card-less query, and any other value is parsed by Card.
        /// </summary>
        public static ExistsUserClass ExistsUser(decimal DOC_TYPE, string DOCUMENT, string NAME, string NAMEOFMOTHER, DateTime BIRTHDATE, string CARD)
        {
            try
            {
                // The comma-separated list from DUPLICATEDUSERFIELDS decides which columns take
                // part in the check; each flag below turns one SQL filter or comparison on.
                string duplicatedUserFields = Settings.ReturnSPValue("DUPLICATEDUSERFIELDS", "VTWEB");
                // The trailing comma lets every entry, including the last, match a pattern below.
                // For example "USR_NAME,USRDOC_NUMBER" becomes "USR_NAME,USRDOC_NUMBER,", which
                // sets COMPCUST_NAME and COMPUSRDOC_NUMBER and leaves the other three false.
                // "USR_NAME," is not found inside "USR_NAMEMOTHER," because a different character
                // follows the name there.
                duplicatedUserFields += ",";
                
                bool COMPCUST_NAME = duplicatedUserFields.IndexOf("USR_NAME,") >= 0 ? true : false;
                bool COMPNAMEOFMOTHER = duplicatedUserFields.IndexOf("USR_NAMEMOTHER,") >= 0 ? true : false;
                bool COMPBIRTHDATE = duplicatedUserFields.IndexOf("USR_BIRTHDATE,") >= 0 ? true : false;
                bool COMPUSRDOC_NUMBER = duplicatedUserFields.IndexOf("USRDOC_NUMBER,") >= 0 ? true : false;
                // COMPCARD matters only when CARD is non-empty: it adds the card identifier
                // filters and lets "|CARD" appear in the zero-count message.
                bool COMPCARD = duplicatedUserFields.IndexOf("CARD,") >= 0 ? true : false;

                // Starts as the boxed integer 0; whichever branch runs replaces it with the scalar
                // count, and only its string form is tested later.
                object retorno = 0;
                // An empty card string selects the query on users and documents alone; any other
                // value adds the card join and the application check.
                if (CARD == string.Empty)
                {

                    // "WHERE 1 = 1" lets every optional clause start with AND, so any combination
                    // of flags yields valid SQL. With all flags off, the count covers every user
                    // with status 'A' and a document with status 'A'. A stored null birth date
                    // counts as a match. The DT_ID fragment has no trailing space, which is why
                    // the next fragment begins with one.
                    string SQL = string.Format("SELECT COUNT(1) FROM USERS JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID " +
                                            "WHERE 1 = 1 " +
                                            (COMPBIRTHDATE ? "AND (USERS.USR_BIRTHDATE = >>USERSUSR_BIRTHDATE OR USERS.USR_BIRTHDATE IS NULL) " : "") +
                                            (COMPUSRDOC_NUMBER ? "AND USERDOCUMENTS.USRDOC_NUMBER = >>USERDOCUMENTSUSRDOC_NUMBER " : "") +
                                            (COMPUSRDOC_NUMBER ? "AND USERDOCUMENTS.DT_ID = >>USERDOCUMENTSDT_ID" : "")
                                            + " AND USERDOCUMENTS.USRDOC_STATUS = 'A' "
                                            + " AND USERS.USR_STATUS = 'A'");

                    // The >>NAME markers in the SQL are matched by name to the parameters added
                    // below. Each parameter is added only when the flag that emitted its marker is
                    // set, which keeps the text and the parameter list in step.
                    SqlQuery spCommand = new SqlQuery(DataBase.Instance.CreateDatabase(), SQL);
                    if (COMPBIRTHDATE)
                    {
                        System.Data.IDataParameter parameter1 = spCommand.DataBase.CreateParameter();
                        parameter1.DbType = System.Data.DbType.Date;
                        parameter1.ParameterName = "USERSUSR_BIRTHDATE";
                        // Here the birth date goes through DateFormat.ToBeginDateTime, while the
                        // card branch passes a short date string for the same marker.
                        parameter1.Value = DateFormat.ToBeginDateTime(BIRTHDATE);
                        spCommand.Parameters.Add(parameter1);
                    }

                    if (COMPUSRDOC_NUMBER)
                    {
                        System.Data.IDataParameter parameter2 = spCommand.DataBase.CreateParameter();
                        parameter2.DbType = System.Data.DbType.String;
                        parameter2.ParameterName = "USERDOCUMENTSUSRDOC_NUMBER";
                        parameter2.Value = DOCUMENT;
                        spCommand.Parameters.Add(parameter2);
                    }

                    // The document type shares the document-number flag, so the number and DT_ID
                    // filters are always added or left out together.
                    if (COMPUSRDOC_NUMBER)
                    {
                        System.Data.IDataParameter parameter3 = spCommand.DataBase.CreateParameter();
                        parameter3.DbType = System.Data.DbType.Decimal;
                        parameter3.ParameterName = "USERDOCUMENTSDT_ID";
                        parameter3.Value = DOC_TYPE;
                        spCommand.Parameters.Add(parameter3);
                    }

                    // ParseQuery runs only after every parameter is attached and before
                    // ExecuteScalar.
                    spCommand.ParseQuery();

                    retorno = spCommand.ExecuteScalar();
                }
                else
                {
                    // The card string is handed to Card. A card whose Issuer is null ends the
                    // check at once with "ERROR:|CARD", and no query runs.
                    Card pCard = new Card(CARD);
                    if (pCard.Issuer == null)
                    {
                        return new ExistsUserClass("ERROR:|CARD", "", "");
                    }

                    // Uses the same filters as the card-less query plus CARDSXUSERS, whose issuer,
                    // design and serial columns are filtered only when CARD is in the field list.
                    // The EXISTS clause always applies here. The user must hold an application row
                    // for that card whose status is 'A', 'T' or 'X', or 'H' with a hotlist entry
                    // whose reason has HLR_ACTION 5. That row's APP_ID must also be in the APP_IDS
                    // list.
                    string SQLSTRING = string.Format("SELECT COUNT(1) FROM USERS " +
                                            "JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID " +
                                            "JOIN CARDSXUSERS ON USERS.USR_ID = CARDSXUSERS.USR_ID " +
                                            "WHERE 1 = 1 " +
                                            (COMPBIRTHDATE ? "AND (USERS.USR_BIRTHDATE = >>USERSUSR_BIRTHDATE OR USERS.USR_BIRTHDATE IS NULL) " : "") +
                                            (COMPUSRDOC_NUMBER ? "AND USERDOCUMENTS.USRDOC_NUMBER = >>USERDOCUMENTSUSRDOC_NUMBER " : "") +
                                            (COMPUSRDOC_NUMBER ? "AND USERDOCUMENTS.DT_ID = >>USERDOCUMENTSDT_ID " : "") +
                                            "AND USERDOCUMENTS.USRDOC_STATUS = 'A' " +
                                             "AND USERS.USR_STATUS = 'A' " +
                                            (COMPCARD ? "AND CARDSXUSERS.ISS_ID = >>CARDSXUSERSISS_ID " : "") +
                                            (COMPCARD ? "AND CARDSXUSERS.CD_ID = >>CARDSXUSERSCD_ID " : "") +
                                            (COMPCARD ? "AND CARDSXUSERS.CRD_SNR = >>CARDSXUSERSCRD_SNR " : "") +
                        //-- EXISTE O CARTÃO PARA UMA APLICAÇÃO VÁLIDA NA VISÃO DO EMISSOR
                                            "AND EXISTS (SELECT 1\r\n" +
                                        "                                        FROM CARDSXUSERSXAPPLICATIONS CRDUSRAPP\r\n" +
                                            "                                       WHERE CRDUSRAPP.ISS_ID   = CARDSXUSERS.ISS_ID\r\n" +
                                            "                                         AND CRDUSRAPP.CD_ID    = CARDSXUSERS.CD_ID\r\n" +
                                            "                                         AND CRDUSRAPP.CRD_SNR  = CARDSXUSERS.CRD_SNR\r\n" +
                                            "                                         AND CRDUSRAPP.USR_ID   = CARDSXUSERS.USR_ID\r\n" +
                                            "                                         AND (CRDUSRAPP.CRDUSRAPP_STATUS IN ('A','T','X')\r\n" +
                                            "                                              OR (CRDUSRAPP.CRDUSRAPP_STATUS = 'H' \r\n" +
                                            "                                                  AND Exists (SELECT 'X' \r\n" +
                                            "                                                                FROM HOTLISTAPPLICATIONS HLAPP\r\n" +
                                            "                                                               INNER JOIN HOTLISTREASON HLR\r\n" +
                                            "                                                                  ON HLR.HLR_ID = HLAPP.HLR_ID\r\n" +
                                            "                                                               WHERE HLAPP.ISS_ID = CRDUSRAPP.ISS_ID\r\n" +
                                            "                                                                 AND HLAPP.CD_ID  = CRDUSRAPP.CD_ID\r\n" +
                                            "                                                                 AND HLAPP.CRD_SNR = CRDUSRAPP.CRD_SNR\r\n" +
                                            "                                                                 AND HLAPP.APP_ISS_ID = CRDUSRAPP.APP_ISS_ID\r\n" +
                                            "                                                                 AND HLAPP.APP_ID = CRDUSRAPP.APP_ID\r\n" +
                                            "                                                                 AND HLR.HLR_ACTION = 5) \r\n" +
                                            "                                                             )\r\n" +
                                            "                                                 )\r\n" +
                                            "                                             AND (CRDUSRAPP.APP_ID  IN (SELECT REGEXP_SUBSTR(>>APP_IDS,'[^,]+', 1, ROWNUM) \r\n" +
                                            "                                                                          FROM DUAL\r\n" +
                                            "                                                                       CONNECT BY REGEXP_SUBSTR(>>APP_IDS, '[^,]+', 1, ROWNUM) IS NOT NULL) OR >>APP_IDS = '-1'))");

                    // A fresh database object is created for this query; the reference lookup
                    // below creates another one.
                    SqlQuery spCommand = new SqlQuery(DataBase.Instance.CreateDatabase(), SQLSTRING);
                    if (COMPBIRTHDATE)
                    {
                        System.Data.IDataParameter parameter1 = spCommand.DataBase.CreateParameter();
                        parameter1.DbType = System.Data.DbType.Date;
                        parameter1.ParameterName = "USERSUSR_BIRTHDATE";
                        // Here the value is the ToShortDateString text of BIRTHDATE, so its format
                        // follows the current culture, while the parameter is declared as Date.
                        parameter1.Value = BIRTHDATE.ToShortDateString();
                        spCommand.Parameters.Add(parameter1);
                    }
                    if (COMPUSRDOC_NUMBER)
                    {
                        System.Data.IDataParameter parameter2 = spCommand.DataBase.CreateParameter();
                        parameter2.DbType = System.Data.DbType.String;
                        parameter2.ParameterName = "USERDOCUMENTSUSRDOC_NUMBER";
                        parameter2.Value = DOCUMENT;
                        spCommand.Parameters.Add(parameter2);
                    }
                    if (COMPUSRDOC_NUMBER)
                    {
                        System.Data.IDataParameter parameter3 = spCommand.DataBase.CreateParameter();
                        parameter3.DbType = System.Data.DbType.Decimal;
                        parameter3.ParameterName = "USERDOCUMENTSDT_ID";
                        parameter3.Value = DOC_TYPE;
                        spCommand.Parameters.Add(parameter3);
                    }

                    if (COMPCARD)
                    {
                        System.Data.IDataParameter parameter4 = spCommand.DataBase.CreateParameter();
                        System.Data.IDataParameter parameter5 = spCommand.DataBase.CreateParameter();
                        System.Data.IDataParameter parameter6 = spCommand.DataBase.CreateParameter();
                        parameter4.DbType = System.Data.DbType.Decimal;
                        parameter4.ParameterName = "CARDSXUSERSISS_ID";
                        // ISS_ID, CD_ID and CRD_SNR all come from the parsed Card and are sent as
                        // decimals.
                        parameter4.Value = pCard.Issuer.ISS_ID;
                        parameter5.DbType = System.Data.DbType.Decimal;
                        parameter5.ParameterName = "CARDSXUSERSCD_ID";
                        parameter5.Value = pCard.Design.CD_ID;
                        parameter6.DbType = System.Data.DbType.Decimal;
                        parameter6.ParameterName = "CARDSXUSERSCRD_SNR";
                        parameter6.Value = pCard.CRD_SNR;
                        spCommand.Parameters.Add(parameter4);
                        spCommand.Parameters.Add(parameter5);
                        spCommand.Parameters.Add(parameter6);
                    }

                    // The REGEXP_SUBSTR ... CONNECT BY ROWNUM subquery over DUAL splits APP_IDS at
                    // commas into one row per item, so "3,7" yields the rows "3" and "7". The
                    // value "-1" turns the application filter off. This parameter is always added
                    // in this branch because its marker is always in the SQL, where it appears
                    // three times under one name.
                    System.Data.IDataParameter parameterAPPID = spCommand.DataBase.CreateParameter();
                    parameterAPPID.DbType = System.Data.DbType.String;
                    parameterAPPID.ParameterName = "APP_IDS";
                    // The value is read from VTAPP_ID; the reference lookup below reads the same
                    // setting again for its own APP_IDS field.
                    parameterAPPID.Value = Settings.ReturnSPValue("VTAPP_ID", "VTWEB");
                    spCommand.Parameters.Add(parameterAPPID);

                    spCommand.ParseQuery();

                    retorno = spCommand.ExecuteScalar();
                }

                // The reference row is loaded whatever the count, using QUERYSELECTDIFFP2 with the
                // document number, the type and the application list. Its USR_NAME,
                // USR_NAMEMOTHER, USR_BIRTHDATE and USR_ID columns feed both outcome branches
                // below.
                CYREVIA.Framework.DataBase.SelectCommand selectCommand = new CYREVIA.Framework.DataBase.SelectCommand(QUERYSELECTDIFFP2);
                selectCommand.Fields.Add("USRDOC_NUMBER", DOCUMENT, ItemType.String);
                selectCommand.Fields.Add("DT_ID", DOC_TYPE, ItemType.Number);
                selectCommand.Fields.Add("APP_IDS", Settings.ReturnSPValue("VTAPP_ID", "VTWEB"), ItemType.String);

                // The zero-count branch tests this row for null before reading it; the other
                // branch reads its columns directly.
                System.Data.DataRow rowDocOBJ = selectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

                string returnMsg = string.Empty;
                // The count is compared through its string form, so a scalar that prints as "0"
                // means no active user matched the enabled filters.
                if (retorno.ToString() == "0")
                {
                    // The prefix is always set here, so a zero count never returns "OK", even when
                    // no field code follows.
                    returnMsg = "ERROR:";
                    // "|CARD" is added only when a card was given and CARD is a compared field; it
                    // survives only if no personal field below is flagged.
                    if (CARD != string.Empty && COMPCARD)
                    {
                        returnMsg += "|CARD";
                    }

                    if (rowDocOBJ != null)
                    {
                        // In this branch names are compared exactly, case and spacing included,
                        // not by similarity score.
                        if (COMPCUST_NAME && rowDocOBJ["USR_NAME"].ToString() != NAME)
                        {
                            // Each mismatch removes "|CARD" before appending its own code. Trace:
                            // "ERROR:|CARD" with a different name becomes "ERROR:|NAMEUSER", and a
                            // further mother mismatch gives "ERROR:|NAMEUSER|NAMEOFMOTHER".
                            returnMsg = returnMsg.Replace("|CARD", "");
                            returnMsg += "|NAMEUSER";
                        }
                        // A null stored mother's name is never reported, whatever NAMEOFMOTHER
                        // holds.
                        if (rowDocOBJ["USR_NAMEMOTHER"] != DBNull.Value)
                        {
                            if (COMPNAMEOFMOTHER && rowDocOBJ["USR_NAMEMOTHER"].ToString() != NAMEOFMOTHER)
                            {
                                returnMsg = returnMsg.Replace("|CARD", "");
                                returnMsg += "|NAMEOFMOTHER";
                            }
                        }
                        // Dates are compared as ToShortDateString text, so the time of day is
                        // ignored; a null stored date is skipped.
                        if (COMPBIRTHDATE && rowDocOBJ["USR_BIRTHDATE"] != DBNull.Value && System.Convert.ToDateTime(rowDocOBJ["USR_BIRTHDATE"]).ToShortDateString() != BIRTHDATE.ToShortDateString())
                        {
                            returnMsg = returnMsg.Replace("|CARD", "");
                            returnMsg += "|BIRTHDATE";
                        }
                    }
                    // If the row was null and no card code applied, the message is "ERROR:" with
                    // no field code.
                    return new ExistsUserClass(returnMsg, "", "");
                }
                else
                {
                    //COMPARAR APENAS VALORES DO CLIENTE SELECIONADO E O CLIENTE NOVO
                    returnMsg = string.Empty;

                    // perc is the threshold that CompareValues scores must reach. Any exception
                    // while reading or converting COMPPERCERROR falls back to 100.
                    double perc = 0;

                    try
                    {
                        perc = System.Convert.ToDouble(Settings.ReturnSPValue("COMPPERCERROR", "VTWEB"));

                    }
                    catch
                    {
                        perc = 100;
                    }

                    // A score below perc flags the field: with perc 80, a name scoring 75 adds
                    // "|NAMEUSER" while one scoring 80 passes. Birth date is not compared in this
                    // branch.
                    if (COMPCUST_NAME && CYREVIA.Framework.Text.Compare.CompareValues(rowDocOBJ["USR_NAME"].ToString(), NAME) < perc)
                    {
                        returnMsg += "|NAMEUSER";
                    }
                    // As in the zero-count branch, a null stored mother's name is neither compared
                    // nor flagged.
                    if (rowDocOBJ["USR_NAMEMOTHER"] != DBNull.Value)
                    {
                        if (COMPNAMEOFMOTHER && CYREVIA.Framework.Text.Compare.CompareValues(rowDocOBJ["USR_NAMEMOTHER"].ToString(), NAMEOFMOTHER) < perc)
                        {
                            returnMsg += "|NAMEOFMOTHER";
                        }
                    }

                    // Any code yields "ERROR:" plus the codes. Otherwise the result is "OK" with
                    // the stored mother's name, the name, and USR_ID converted by DBToDecimal.
                    if (returnMsg != string.Empty)
                        return new ExistsUserClass("ERROR:" + returnMsg, "", "");
                    else
                        return new ExistsUserClass("OK", rowDocOBJ["USR_NAMEMOTHER"].ToString(), rowDocOBJ["USR_NAME"].ToString(), rowDocOBJ["USR_ID"].DBToDecimal());

                }
            }
            catch (Exception ex)
            {
                // Card, settings and database failures all surface as one Exception type, with the
                // cause kept as InnerException.
                throw new Exception("Erro ao verificar a existência de um usuário", ex);
            }
        }

        /// <summary>
        /// Runs the same check as the six-argument overload, except that pCDID is compared against
        /// the IgnoreVerificationCDID app setting. When they are equal, the card query drops the
        /// application EXISTS clause, no APP_IDS parameter is added, and the reference row comes
        /// from QUERYSELECTDIFFPIMPSOCIAL. The comparison is ordinal and case-sensitive, so a null
        /// pCDID never matches and takes the full check.
        /// </summary>
        public static ExistsUserClass ExistsUser(decimal DOC_TYPE, string DOCUMENT, string NAME, string NAMEOFMOTHER, DateTime BIRTHDATE, string CARD, string pCDID)
        {
            try
            {
                // The field flags are derived exactly as in the first overload, including the
                // appended comma.
                string duplicatedUserFields = Settings.ReturnSPValue("DUPLICATEDUSERFIELDS", "VTWEB");
                duplicatedUserFields += ",";

                bool COMPCUST_NAME = duplicatedUserFields.IndexOf("USR_NAME,") >= 0 ? true : false;
                bool COMPNAMEOFMOTHER = duplicatedUserFields.IndexOf("USR_NAMEMOTHER,") >= 0 ? true : false;
                bool COMPBIRTHDATE = duplicatedUserFields.IndexOf("USR_BIRTHDATE,") >= 0 ? true : false;
                bool COMPUSRDOC_NUMBER = duplicatedUserFields.IndexOf("USRDOC_NUMBER,") >= 0 ? true : false;
                bool COMPCARD = duplicatedUserFields.IndexOf("CARD,") >= 0 ? true : false;

                object retorno = 0;
                // The card-less branch is identical to the first overload and ignores pCDID.
                if (CARD == string.Empty)
                {

                    string SQL = string.Format("SELECT COUNT(1) FROM USERS JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID " +
                                            "WHERE 1 = 1 " +
                                            (COMPBIRTHDATE ? "AND (USERS.USR_BIRTHDATE = >>USERSUSR_BIRTHDATE OR USERS.USR_BIRTHDATE IS NULL) " : "") +
                                            (COMPUSRDOC_NUMBER ? "AND USERDOCUMENTS.USRDOC_NUMBER = >>USERDOCUMENTSUSRDOC_NUMBER " : "") +
                                            (COMPUSRDOC_NUMBER ? "AND USERDOCUMENTS.DT_ID = >>USERDOCUMENTSDT_ID" : "")
                                            + " AND USERDOCUMENTS.USRDOC_STATUS = 'A' "
                                            + " AND USERS.USR_STATUS = 'A'");

                    SqlQuery spCommand = new SqlQuery(DataBase.Instance.CreateDatabase(), SQL);
                    if (COMPBIRTHDATE)
                    {
                        System.Data.IDataParameter parameter1 = spCommand.DataBase.CreateParameter();
                        parameter1.DbType = System.Data.DbType.Date;
                        parameter1.ParameterName = "USERSUSR_BIRTHDATE";
                        parameter1.Value = DateFormat.ToBeginDateTime(BIRTHDATE);
                        spCommand.Parameters.Add(parameter1);
                    }

                    if (COMPUSRDOC_NUMBER)
                    {
                        System.Data.IDataParameter parameter2 = spCommand.DataBase.CreateParameter();
                        parameter2.DbType = System.Data.DbType.String;
                        parameter2.ParameterName = "USERDOCUMENTSUSRDOC_NUMBER";
                        parameter2.Value = DOCUMENT;
                        spCommand.Parameters.Add(parameter2);
                    }

                    if (COMPUSRDOC_NUMBER)
                    {
                        System.Data.IDataParameter parameter3 = spCommand.DataBase.CreateParameter();
                        parameter3.DbType = System.Data.DbType.Decimal;
                        parameter3.ParameterName = "USERDOCUMENTSDT_ID";
                        parameter3.Value = DOC_TYPE;
                        spCommand.Parameters.Add(parameter3);
                    }

                    spCommand.ParseQuery();

                    retorno = spCommand.ExecuteScalar();
                }
                else
                {
                    // A card with no Issuer still returns "ERROR:|CARD" before pCDID is looked at.
                    Card pCard = new Card(CARD);
                    if (pCard.Issuer == null)
                    {
                        return new ExistsUserClass("ERROR:|CARD", "", "");
                    }

                    string SQLSTRING = string.Empty;
                    // The IgnoreVerificationCDID key must be present in AppSettings; if it is
                    // absent, the indexer returns null, ToString throws, and the outer catch wraps
                    // the exception. This test is repeated twice below, and all three must agree
                    // so that the SQL text and the added parameters match.
                    if (ConfigurationManager.AppSettings["IgnoreVerificationCDID"].ToString().Equals(pCDID))
                    {
                        SQLSTRING = string.Format("SELECT COUNT(1) FROM USERS " +
                            "JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID " +
                            "JOIN CARDSXUSERS ON USERS.USR_ID = CARDSXUSERS.USR_ID " +
                            "WHERE 1 = 1 " +
                            (COMPBIRTHDATE ? "AND (USERS.USR_BIRTHDATE = >>USERSUSR_BIRTHDATE OR USERS.USR_BIRTHDATE IS NULL) " : "") +
                            (COMPUSRDOC_NUMBER ? "AND USERDOCUMENTS.USRDOC_NUMBER = >>USERDOCUMENTSUSRDOC_NUMBER " : "") +
                            (COMPUSRDOC_NUMBER ? "AND USERDOCUMENTS.DT_ID = >>USERDOCUMENTSDT_ID " : "") +
                            "AND USERDOCUMENTS.USRDOC_STATUS = 'A' " +
                            "AND USERS.USR_STATUS = 'A' " +
                            (COMPCARD ? "AND CARDSXUSERS.ISS_ID = >>CARDSXUSERSISS_ID " : "") +
                            (COMPCARD ? "AND CARDSXUSERS.CD_ID = >>CARDSXUSERSCD_ID " : "") +
                            (COMPCARD ? "AND CARDSXUSERS.CRD_SNR = >>CARDSXUSERSCRD_SNR " : ""));
                    }
                    else
                    {
                        SQLSTRING = string.Format("SELECT COUNT(1) FROM USERS " +
                            "JOIN USERDOCUMENTS ON USERS.USR_ID = USERDOCUMENTS.USR_ID " +
                            "JOIN CARDSXUSERS ON USERS.USR_ID = CARDSXUSERS.USR_ID " +
                            "WHERE 1 = 1 " +
                            (COMPBIRTHDATE ? "AND (USERS.USR_BIRTHDATE = >>USERSUSR_BIRTHDATE OR USERS.USR_BIRTHDATE IS NULL) " : "") +
                            (COMPUSRDOC_NUMBER ? "AND USERDOCUMENTS.USRDOC_NUMBER = >>USERDOCUMENTSUSRDOC_NUMBER " : "") +
                            (COMPUSRDOC_NUMBER ? "AND USERDOCUMENTS.DT_ID = >>USERDOCUMENTSDT_ID " : "") +
                            "AND USERDOCUMENTS.USRDOC_STATUS = 'A' " +
                            "AND USERS.USR_STATUS = 'A' " +
                            (COMPCARD ? "AND CARDSXUSERS.ISS_ID = >>CARDSXUSERSISS_ID " : "") +
                            (COMPCARD ? "AND CARDSXUSERS.CD_ID = >>CARDSXUSERSCD_ID " : "") +
                            (COMPCARD ? "AND CARDSXUSERS.CRD_SNR = >>CARDSXUSERSCRD_SNR " : "") +
                        //-- EXISTE O CARTÃO PARA UMA APLICAÇÃO VÁLIDA NA VISÃO DO EMISSOR
                            "AND EXISTS (SELECT 1\r\n" +
                                    "                                        FROM CARDSXUSERSXAPPLICATIONS CRDUSRAPP\r\n" +
                                        "                                       WHERE CRDUSRAPP.ISS_ID   = CARDSXUSERS.ISS_ID\r\n" +
                                        "                                         AND CRDUSRAPP.CD_ID    = CARDSXUSERS.CD_ID\r\n" +
                                        "                                         AND CRDUSRAPP.CRD_SNR  = CARDSXUSERS.CRD_SNR\r\n" +
                                        "                                         AND CRDUSRAPP.USR_ID   = CARDSXUSERS.USR_ID\r\n" +
                                        "                                         AND (CRDUSRAPP.CRDUSRAPP_STATUS IN ('A','T','X')\r\n" +
                                        "                                              OR (CRDUSRAPP.CRDUSRAPP_STATUS = 'H' \r\n" +
                                        "                                                  AND Exists (SELECT 'X' \r\n" +
                                        "                                                                FROM HOTLISTAPPLICATIONS HLAPP\r\n" +
                                        "                                                               INNER JOIN HOTLISTREASON HLR\r\n" +
                                        "                                                                  ON HLR.HLR_ID = HLAPP.HLR_ID\r\n" +
                                        "                                                               WHERE HLAPP.ISS_ID = CRDUSRAPP.ISS_ID\r\n" +
                                        "                                                                 AND HLAPP.CD_ID  = CRDUSRAPP.CD_ID\r\n" +
                                        "                                                                 AND HLAPP.CRD_SNR = CRDUSRAPP.CRD_SNR\r\n" +
                                        "                                                                 AND HLAPP.APP_ISS_ID = CRDUSRAPP.APP_ISS_ID\r\n" +
                                        "                                                                 AND HLAPP.APP_ID = CRDUSRAPP.APP_ID\r\n" +
                                        "                                                                 AND HLR.HLR_ACTION = 5) \r\n" +
                                        "                                                             )\r\n" +
                                        "                                                 )\r\n" +
                                        "                                             AND (CRDUSRAPP.APP_ID  IN (SELECT REGEXP_SUBSTR(>>APP_IDS,'[^,]+', 1, ROWNUM) \r\n" +
                                        "                                                                          FROM DUAL\r\n" +
                                        "                                                                       CONNECT BY REGEXP_SUBSTR(>>APP_IDS, '[^,]+', 1, ROWNUM) IS NOT NULL) OR >>APP_IDS = '-1'))");
                    }

                    // The parameters are built as in the first overload's card branch.
                    SqlQuery spCommand = new SqlQuery(DataBase.Instance.CreateDatabase(), SQLSTRING);
                    if (COMPBIRTHDATE)
                    {
                        System.Data.IDataParameter parameter1 = spCommand.DataBase.CreateParameter();
                        parameter1.DbType = System.Data.DbType.Date;
                        parameter1.ParameterName = "USERSUSR_BIRTHDATE";
                        // The birth date is again sent as the culture-formatted short date string,
                        // as in the first overload's card branch.
                        parameter1.Value = BIRTHDATE.ToShortDateString();
                        spCommand.Parameters.Add(parameter1);
                    }
                    if (COMPUSRDOC_NUMBER)
                    {
                        System.Data.IDataParameter parameter2 = spCommand.DataBase.CreateParameter();
                        parameter2.DbType = System.Data.DbType.String;
                        parameter2.ParameterName = "USERDOCUMENTSUSRDOC_NUMBER";
                        parameter2.Value = DOCUMENT;
                        spCommand.Parameters.Add(parameter2);
                    }
                    if (COMPUSRDOC_NUMBER)
                    {
                        System.Data.IDataParameter parameter3 = spCommand.DataBase.CreateParameter();
                        parameter3.DbType = System.Data.DbType.Decimal;
                        parameter3.ParameterName = "USERDOCUMENTSDT_ID";
                        parameter3.Value = DOC_TYPE;
                        spCommand.Parameters.Add(parameter3);
                    }

                    if (COMPCARD)
                    {
                        System.Data.IDataParameter parameter4 = spCommand.DataBase.CreateParameter();
                        System.Data.IDataParameter parameter5 = spCommand.DataBase.CreateParameter();
                        System.Data.IDataParameter parameter6 = spCommand.DataBase.CreateParameter();
                        parameter4.DbType = System.Data.DbType.Decimal;
                        parameter4.ParameterName = "CARDSXUSERSISS_ID";
                        parameter4.Value = pCard.Issuer.ISS_ID;
                        parameter5.DbType = System.Data.DbType.Decimal;
                        parameter5.ParameterName = "CARDSXUSERSCD_ID";
                        parameter5.Value = pCard.Design.CD_ID;
                        parameter6.DbType = System.Data.DbType.Decimal;
                        parameter6.ParameterName = "CARDSXUSERSCRD_SNR";
                        parameter6.Value = pCard.CRD_SNR;
                        spCommand.Parameters.Add(parameter4);
                        spCommand.Parameters.Add(parameter5);
                        spCommand.Parameters.Add(parameter6);
                    }

                    // APP_IDS is added only for the full query, since the reduced SQL has no
                    // >>APP_IDS marker.
                    if (!ConfigurationManager.AppSettings["IgnoreVerificationCDID"].ToString().Equals(pCDID))
                    {
                        System.Data.IDataParameter parameterAPPID = spCommand.DataBase.CreateParameter();
                        parameterAPPID.DbType = System.Data.DbType.String;
                        parameterAPPID.ParameterName = "APP_IDS";
                        parameterAPPID.Value = Settings.ReturnSPValue("VTAPP_ID", "VTWEB");
                        spCommand.Parameters.Add(parameterAPPID);
                    }

                    spCommand.ParseQuery();

                    retorno = spCommand.ExecuteScalar();
                }
                
                CYREVIA.Framework.DataBase.SelectCommand selectCommand;
                // The reduced lookup takes no APP_IDS field; both variants get the document number
                // and type below.
                if (!ConfigurationManager.AppSettings["IgnoreVerificationCDID"].ToString().Equals(pCDID))
                {
                    selectCommand = new CYREVIA.Framework.DataBase.SelectCommand(QUERYSELECTDIFFP2);
                    selectCommand.Fields.Add("APP_IDS", Settings.ReturnSPValue("VTAPP_ID", "VTWEB"), ItemType.String);
                }                
                else                
                    selectCommand = new CYREVIA.Framework.DataBase.SelectCommand(QUERYSELECTDIFFPIMPSOCIAL);
                selectCommand.Fields.Add("USRDOC_NUMBER", DOCUMENT, ItemType.String);
                selectCommand.Fields.Add("DT_ID", DOC_TYPE, ItemType.Number);
                

                // From here the outcome logic repeats the first overload line for line, so message
                // codes and thresholds behave the same in both overloads.
                System.Data.DataRow rowDocOBJ = selectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

                string returnMsg = string.Empty;
                // On a zero count, fields are compared exactly and "|CARD" is dropped on the first
                // personal mismatch, as traced in the first overload.
                if (retorno.ToString() == "0")
                {
                    returnMsg = "ERROR:";
                    if (CARD != string.Empty && COMPCARD)
                    {
                        returnMsg += "|CARD";
                    }

                    if (rowDocOBJ != null)
                    {
                        if (COMPCUST_NAME && rowDocOBJ["USR_NAME"].ToString() != NAME)
                        {
                            returnMsg = returnMsg.Replace("|CARD", "");
                            returnMsg += "|NAMEUSER";
                        }
                        if (rowDocOBJ["USR_NAMEMOTHER"] != DBNull.Value)
                        {
                            if (COMPNAMEOFMOTHER && rowDocOBJ["USR_NAMEMOTHER"].ToString() != NAMEOFMOTHER)
                            {
                                returnMsg = returnMsg.Replace("|CARD", "");
                                returnMsg += "|NAMEOFMOTHER";
                            }
                        }
                        if (COMPBIRTHDATE && rowDocOBJ["USR_BIRTHDATE"] != DBNull.Value && System.Convert.ToDateTime(rowDocOBJ["USR_BIRTHDATE"]).ToShortDateString() != BIRTHDATE.ToShortDateString())
                        {
                            returnMsg = returnMsg.Replace("|CARD", "");
                            returnMsg += "|BIRTHDATE";
                        }
                    }
                    return new ExistsUserClass(returnMsg, "", "");
                }
                else
                {
                    //COMPARAR APENAS VALORES DO CLIENTE SELECIONADO E O CLIENTE NOVO
                    returnMsg = string.Empty;

                    // On a non-zero count, names are scored against perc, with the same fallback
                    // to 100.
                    double perc = 0;

                    try
                    {
                        perc = System.Convert.ToDouble(Settings.ReturnSPValue("COMPPERCERROR", "VTWEB"));

                    }
                    catch
                    {
                        perc = 100;
                    }

                    if (COMPCUST_NAME && CYREVIA.Framework.Text.Compare.CompareValues(rowDocOBJ["USR_NAME"].ToString(), NAME) < perc)
                    {
                        returnMsg += "|NAMEUSER";
                    }
                    if (rowDocOBJ["USR_NAMEMOTHER"] != DBNull.Value)
                    {
                        if (COMPNAMEOFMOTHER && CYREVIA.Framework.Text.Compare.CompareValues(rowDocOBJ["USR_NAMEMOTHER"].ToString(), NAMEOFMOTHER) < perc)
                        {
                            returnMsg += "|NAMEOFMOTHER";
                        }
                    }

                    // Success returns the stored mother's name, name and USR_ID, as in the first
                    // overload.
                    if (returnMsg != string.Empty)
                        return new ExistsUserClass("ERROR:" + returnMsg, "", "");
                    else
                        return new ExistsUserClass("OK", rowDocOBJ["USR_NAMEMOTHER"].ToString(), rowDocOBJ["USR_NAME"].ToString(), rowDocOBJ["USR_ID"].DBToDecimal());

                }
            }
            catch (Exception ex)
            {
                // Failures are wrapped as in the first overload.
                throw new Exception("Erro ao verificar a existência de um usuário", ex);
            }
        }

        /// <summary>
        /// Scores how well the reference row for DOCUMENT and DOC_TYPE agrees with the inputs,
        /// without counting users and without using CARD. Each enabled check either appends a code
        /// or adds that field's configured weight to PercMatch, and the total then decides the
        /// result. On success the fourth argument carries the stored birth date text instead of a
        /// user id.
        /// </summary>
        public static ExistsUserClass ExistsUser(decimal DOC_TYPE, string DOCUMENT, string NAME, string NAMEOFMOTHER, DateTime BIRTHDATE, string CARD, bool pBirthDate, bool pName, bool pNameMother, bool pRG)
        {
            try
            {

                // All five weights and the overall threshold must convert to decimal; a value
                // Convert.ToDecimal cannot parse throws, and the outer catch wraps it.
                decimal COMPAREPERC = System.Convert.ToDecimal(Settings.ReturnSPValue("COMPAREPERCENTVALUE", "VTWEB"));
                decimal NAMEPERC = System.Convert.ToDecimal(Settings.ReturnSPValue("EQUALPERCENTNAME", "VTWEB"));
                decimal MOTHERPERC = System.Convert.ToDecimal(Settings.ReturnSPValue("EQUALPERCENTMOTHER", "VTWEB"));
                decimal BIRTHDATEPERC = System.Convert.ToDecimal(Settings.ReturnSPValue("EQUALPERCENTBIRTHDAT", "VTWEB"));
                decimal RGPERC = System.Convert.ToDecimal(Settings.ReturnSPValue("EQUALPERCENTRG", "VTWEB"));

                // PercMatch adds up the weights of the fields that passed. Disabled or null-valued
                // fields add nothing, except that a disabled RG check adds its weight.
                decimal PercMatch = 0;

                // The reference row comes from the same QUERYSELECTDIFFP2 lookup as the first
                // overload.
                CYREVIA.Framework.DataBase.SelectCommand selectCommand = new CYREVIA.Framework.DataBase.SelectCommand(QUERYSELECTDIFFP2);
                selectCommand.Fields.Add("USRDOC_NUMBER", DOCUMENT, ItemType.String);
                selectCommand.Fields.Add("DT_ID", DOC_TYPE, ItemType.Number);
                selectCommand.Fields.Add("APP_IDS", Settings.ReturnSPValue("VTAPP_ID", "VTWEB"), ItemType.String);

                System.Data.DataRow rowDocOBJ = selectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
                
                string returnMsg = string.Empty;

                returnMsg = string.Empty;

                // Uses the same per-field threshold as the other overloads, falling back to 100
                // when the setting cannot be read or converted.
                double perc = 0;

                try
                {
                    perc = System.Convert.ToDouble(Settings.ReturnSPValue("COMPPERCERROR", "VTWEB"));

                }
                catch
                {
                    perc = 100;
                }

                // Each p flag enables one check on its own; this overload does not read
                // DUPLICATEDUSERFIELDS.
                if (pName)
                {
                    // A name score below perc appends "|NAMEUSER"; a score at or above perc adds
                    // NAMEPERC.
                    if (CYREVIA.Framework.Text.Compare.CompareValues(rowDocOBJ["USR_NAME"].ToString(), NAME) < perc)
                    {
                        returnMsg += "|NAMEUSER";
                    }
                    else
                    {
                        PercMatch += NAMEPERC;
                    }
                }
                if (pNameMother)
                {
                    // A null stored mother's name neither flags nor scores.
                    if (rowDocOBJ["USR_NAMEMOTHER"] != DBNull.Value)
                    {
                        if (CYREVIA.Framework.Text.Compare.CompareValues(rowDocOBJ["USR_NAMEMOTHER"].ToString(), NAMEOFMOTHER) < perc)
                        {
                            returnMsg += "|NAMEOFMOTHER";
                        }
                        else
                        {
                            PercMatch += MOTHERPERC;

                        }
                    }
                }
                if (pBirthDate)
                {
                    if (rowDocOBJ["USR_BIRTHDATE"] != DBNull.Value)
                    {
                        // Birth dates are compared as full DateTime.ToString text through
                        // CompareValues, so both the time part and the culture format enter the
                        // score, unlike the short-date comparison in the other overloads.
                        if (CYREVIA.Framework.Text.Compare.CompareValues(rowDocOBJ["USR_BIRTHDATE"].ToString(), BIRTHDATE.ToString()) < perc)
                        {
                            returnMsg += "|BIRTHDATE";
                        }
                        else
                        {
                            PercMatch += BIRTHDATEPERC;
                        }
                    }
                }
                // When pRG is set, the document number itself is scored against the stored one.
                if (pRG)
                {
                    if (rowDocOBJ["USRDOC_NUMBER"] != DBNull.Value)
                    {
                        // Only DOC_TYPE 1 is actually compared; for any other type the condition
                        // is false and RGPERC is added. For example, DOC_TYPE 2 with a different
                        // stored number still scores RGPERC.
                        if (((DOC_TYPE == 1 && CYREVIA.Framework.Text.Compare.CompareValues(rowDocOBJ["USRDOC_NUMBER"].ToString(), DOCUMENT) < perc)))
                        {
                            returnMsg += "|RG";
                        }
                        else
                        {
                            PercMatch += RGPERC;
                        }
                    }
                }
                else
                {
                    // With pRG off, the RG weight is always added to the total.
                    PercMatch += RGPERC;
                }
                    
                // There are three outcomes: a zero total falls back to the code list, a total
                // above COMPAREPERC passes, and anything else fails.
                if (PercMatch == 0)
                {
                    // A zero total with no codes happens, for example, when pName is off,
                    // pNameMother, pBirthDate and pRG are on, and all three stored values are
                    // null; that returns "OK".
                    if (returnMsg != string.Empty)
                        return new ExistsUserClass("ERROR:" + returnMsg, "", "");
                    else
                        return new ExistsUserClass("OK", rowDocOBJ["USR_NAMEMOTHER"].ToString(), rowDocOBJ["USR_NAME"].ToString(), rowDocOBJ["USR_BIRTHDATE"].ToString());
                                        
                }
                else if (PercMatch > COMPAREPERC)
                {
                    // Above the threshold the result is "OK" even when codes were collected.
                    // Example: weights 40 for name, 30 for mother, 20 for birth date and 10 for
                    // RG, with COMPAREPERC 50. If name and birth date pass, mother fails and pRG
                    // is off, the total is 40+20+10 = 70, so the result is "OK" despite
                    // "|NAMEOFMOTHER".
                    return new ExistsUserClass("OK", rowDocOBJ["USR_NAMEMOTHER"].ToString(), rowDocOBJ["USR_NAME"].ToString(), rowDocOBJ["USR_BIRTHDATE"].ToString());
                }
                else {
                    // A total at or below COMPAREPERC reports every code, whichever fields failed.
                    // With the weights above, name passing, mother failing, pBirthDate off and pRG
                    // off give 40+10 = 50, which is not above 50.
                    return new ExistsUserClass("ERROR:|NAMEUSER|NAMEOFMOTHER|BIRTHDATE|RG", "", "");
                }

            }
            catch (Exception ex)
            {
                // Failures are wrapped like in the other overloads, with this overload's own fixed
                // message text.
                throw new Exception("Erro ao veriricar a existência de um usuário", ex);
            }
        }

    }
}
