/*
 * Lists a user's cards with their user types, works out a validity end date, reports the result of
 * a saved card file, and sets a card-stock row's status to "V", all through static members of the
 * partial Card class. The SQL is built in one of two ways. Some methods use the SelectCommand and
 * UpdateCommand helpers with named fields. Others use literal SQL text with the decimal user id
 * written straight into it. Queries run against DataBase.Instance.CreateDatabase(), except one
 * List overload, which runs inside a transaction the caller supplies. All three List overloads
 * have the same shape: six SELECT branches joined by UNION, returning ISS_ID, CD_ID, CRD_SNR,
 * UT_TYPE and UT_ID rows mapped to CardxUserType. QuoteStatusList turns a comma-separated status
 * list into the quoted values for the status-filtered overload's IN clause.
 */
using System;
using System.Data;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    public partial class Card : CYREVIA.Mercury.Library.Base.Object
    {


        /// <summary>
        /// Atualizar CardStock
        /// </summary>
        /// <param name="CRD_SNR"></param>
        /// <param name="CD_ID"></param>
        private static void updateCardStosk(double CRD_SNR, decimal CD_ID)
        {
            // Any failure while building or running the update comes out as a new Exception with a
            // fixed Portuguese message, and the database error is kept as its InnerException, so
            // callers must look there for the real cause.
            try
            {
                // Targets CARDSTOCK with a single field assignment, so every row that matches the
                // condition gets the same status and nothing else changes.
                UpdateCommand update = new UpdateCommand("CARDSTOCK");

                // The status is the fixed literal "V" whatever the row's current status is, so
                // running the method again on a row already set to "V" changes nothing.
                update.Fields.Add("CRDSTK_STATUS", "V");

                // The names after << in this condition text are the same keys added to Conditions
                // on the next two lines, so the two must be renamed together. Both columns must
                // match, so only rows with that CRD_SNR under that CD_ID are updated, and none if
                // no row matches.
                update.Condition = " WHERE CRD_SNR = <<CRD_SNR and CD_ID = <<CD_ID";

                // CRD_SNR comes in as a double and CD_ID as a decimal, and each is bound with the
                // type it arrived in.
                update.Conditions.Add("CRD_SNR", CRD_SNR);
                update.Conditions.Add("CD_ID", CD_ID);
                // The method takes no transaction parameter, so the update runs on the database
                // object from DataBase.Instance.CreateDatabase().
                update.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar a CardStock", ex);
            }
        }

        /// <summary>
        /// Adds the year, month, day and week quantities stored for validation period VP_ID to
        /// dtParam and returns the result. DateTime is a value type, so the caller's variable is
        /// not changed. If no row is found, every quantity stays zero and dtParam comes back as
        /// given.
        /// </summary>
        public static DateTime CalculateValidationPeriod(Decimal VP_ID, DateTime dtParam)
        {
            // QUERYVALIDATIONPERIODS is a query constant of the Card class, and VP_ID is its one
            // bound field.
            SelectCommand selectCommand = new SelectCommand(QUERYVALIDATIONPERIODS);

            // VP_ID is passed in by name through Fields rather than concatenated into the SQL
            // text.
            selectCommand.Fields.Add("VP_ID", VP_ID);

            // The lookup uses a database from DataBase.Instance.CreateDatabase() and is not part
            // of any transaction the caller holds.
            DataRow row = selectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            Int32 years = 0, months = 0, days = 0, weeks = 0;

            if (row != null)
            {
                // Each quantity is read through ToString. A NULL column gives an empty string,
                // which Convert.ToInt32 rejects with a FormatException, so all four columns must
                // hold integers when a row exists.
                years = Convert.ToInt32(row["VP_YEARQTY"].ToString());
                months = Convert.ToInt32(row["VP_MONTHQTY"].ToString());
                days = Convert.ToInt32(row["VP_DAYQTY"].ToString());
                weeks = Convert.ToInt32(row["VP_WEEKQTY"].ToString());
            }

            // Years are added first, then months, then days, then weeks. AddMonths clamps to the
            // target month's last day, so a 31st plus one month lands on the 30th of a 30-day
            // month, and the days added afterwards count from that clamped day. Adding days before
            // months can give a different date.
            dtParam = dtParam.AddYears(years);

            dtParam = dtParam.AddMonths(months);

            dtParam = dtParam.AddDays(days);

            // Weeks are turned into days at seven each. For example, years 1, months 0, days 3 and
            // weeks 2 move the date forward one year and then 17 days.
            dtParam = dtParam.AddDays(weeks * 7);

            return dtParam;
        }

        //2023-08-18 Verifica o retorno do arquivo de salvar cartao
        public static string VerifyFileCard(string FILENAME)
        {
            // Returns a pipe-separated string whose first field is "1" or "0". It is "0|AGUARDANDO
            // RETORNO" when the file has no transfer record yet, "0|" plus TR_ERROR when the
            // record holds an error, and otherwise "1|" followed by TR_ISSID, TR_CDID and
            // TR_CRDSNR. Any exception is rethrown with a Portuguese message and the original as
            // InnerException.
            try
            {
                // The first query counts the transfer records for FILENAME. Its result only
                // decides whether the second query runs.
                SelectCommand selectCommand = new SelectCommand(QUERYTRANSFERRECORDER);
                selectCommand.Fields.Add("FILENAME", FILENAME);
                // ReturnScalar gives back a plain object, which is compared below only through its
                // text form.
                object quantity = selectCommand.ReturnScalar(DataBase.Instance.CreateDatabase());


                // The test is textual: only a scalar whose text is exactly "0" counts as "no
                // record yet". Any other count goes on to read the record.
                if (quantity.ToString() == "0")
                {
                    return "0|AGUARDANDO RETORNO";
                }
                else {
                    // A new SelectCommand replaces the first one, so FILENAME has to be bound
                    // again for QUERYTRANSFERRECORDERDATA.
                    selectCommand = new SelectCommand(QUERYTRANSFERRECORDERDATA);
                    selectCommand.Fields.Add("FILENAME", FILENAME);
                    // The row is indexed below without a null check. The record the count found
                    // must therefore still be returned here, or the failure surfaces through the
                    // catch as the wrapped exception.
                    DataRow datarow = selectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

                    // An error is reported only when TR_ERROR holds non-empty text, so both DBNull
                    // and an empty string count as success. Whitespace-only text has a length
                    // above zero and is returned as an error.
                    if (datarow["TR_ERROR"] == DBNull.Value || datarow["TR_ERROR"].ToString().Length == 0)
                    {
                        // For example, TR_ISSID 1, TR_CDID 20 and TR_CRDSNR 300 give "1|1|20|300".
                        // Anything that parses this string by position depends on this field
                        // order.
                        return "1|" + datarow["TR_ISSID"].ToString() + "|" + datarow["TR_CDID"].ToString() + "|" + datarow["TR_CRDSNR"].ToString();
                    }
                    else
                    {
                        // The error text is appended as is, so a '|' inside TR_ERROR adds extra
                        // fields to the returned string.
                        return "0|" + datarow["TR_ERROR"].ToString();
                    }                
                }                


            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao verificar o arquivo salvo", ex);
            }
        }

        /// <summary>
        /// Listar CardsXUsers pelo identificador do Usuario
        /// </summary>
        /// <param name="USR_ID"></param>
        /// <returns></returns>
        public static CYREVIA.Mercury.Library.Interface.IObject[] List(Decimal USR_ID)
        {
            // Hands Base.Object.List a run of string fragments with USR_ID placed after each
            // WHERE. Read in order, they form six SELECT branches joined by union, one each for
            // elderlies, students, rechargeinfo, HANDICAPPED, PERSONNEL and SYSTEMUSERS. In each
            // branch the left-joined table is used by the inner joins that follow, so a card
            // appears only when the user has a row there linked through the card-image table.
            // UNION drops rows that repeat across branches.
            return Base.Object.List(typeof(CardxUserType),
"	SELECT DISTINCT CARDSXUSERS.ISS_ID,                                                                   "
,"	 CARDSXUSERS.CD_ID,                                                                                   "
,"	  CARDSXUSERS.CRD_SNR,                                                                                "
,"     USERTYPES.UT_TYPE,                                                                                  "
,"	  ELDERLIES.UT_ID                                                                                                   "
,"	  FROM CARDSXUSERS                                                                                    "
,"						left JOIN elderlies ON CARDSXUSERS.USR_ID = elderlies.USR_ID                                "
,"						JOIN CARDIMAGESXAPPSXelderlies ON CARDIMAGESXAPPSXelderlies.CI_ID = CARDSXUSERS.CI_ID       "
,"						AND CARDIMAGESXAPPSXelderlies.USR_ID = CARDSXUSERS.USR_ID                                   "
,"						AND CARDIMAGESXAPPSXelderlies.ey_id = elderlies.EY_ID                                       "
,"						JOIN CARDS ON CARDSXUSERS.ISS_ID = CARDS.ISS_ID                                             "
,"						AND CARDSXUSERS.CD_ID  = CARDS.CD_ID                                                        "
,"						AND CARDSXUSERS.CRD_SNR = CARDS.CRD_SNR                                                     "
,"                      JOIN USERTYPES                                                                               "
,"                        ON ELDERLIES.UT_ID = USERTYPES.UT_ID                                                       "
,"	          WHERE CARDSXUSERS.USR_ID = "
,USR_ID
,"	union                                                                                                 "
,"	SELECT DISTINCT CARDSXUSERS.ISS_ID,                                                                   "
,"	 CARDSXUSERS.CD_ID,                                                                                   "
,"	  CARDSXUSERS.CRD_SNR,                                                                                "
,"     USERTYPES.UT_TYPE,                                                                                  "
,"	  STUDENTS.UT_ID                                                                                                   "
,"	  FROM CARDSXUSERS                                                                                    "
,"						left JOIN students ON CARDSXUSERS.USR_ID = students.USR_ID                                  "
,"						JOIN CARDIMAGESXAPPSXstudents ON CARDIMAGESXAPPSXstudents.CI_ID = CARDSXUSERS.CI_ID         "
,"						AND CARDIMAGESXAPPSXstudents.USR_ID = CARDSXUSERS.USR_ID                                    "
,"						AND CARDIMAGESXAPPSXstudents.stu_id = students.stu_id                                       "
,"						JOIN CARDS ON CARDSXUSERS.ISS_ID = CARDS.ISS_ID                                             "
,"						AND CARDSXUSERS.CD_ID  = CARDS.CD_ID                                                        "
,"						AND CARDSXUSERS.CRD_SNR = CARDS.CRD_SNR                                                     "
,"                      JOIN USERTYPES                                                                               "
,"                        ON STUDENTS.UT_ID = USERTYPES.UT_ID                                                       "
,"	           WHERE CARDSXUSERS.USR_ID = "
,USR_ID
,"	union                                                                                                 "
,"	SELECT DISTINCT CARDSXUSERS.ISS_ID,                                                                   "
,"	 CARDSXUSERS.CD_ID,                                                                                   "
,"	  CARDSXUSERS.CRD_SNR,                                                                                "
,"     USERTYPES.UT_TYPE,                                                                                  "
,"	  RECHARGEINFO.UT_ID                                                                                                   "
,"	  FROM CARDSXUSERS                                                                                    "
,"						left JOIN rechargeinfo ON CARDSXUSERS.USR_ID = rechargeinfo.USR_ID                          "
,"						JOIN CARDIMAGESXAPPSXrechargeinfo ON CARDIMAGESXAPPSXrechargeinfo.CI_ID = CARDSXUSERS.CI_ID "
,"						AND CARDIMAGESXAPPSXrechargeinfo.USR_ID = CARDSXUSERS.USR_ID                                "
,"						AND CARDIMAGESXAPPSXrechargeinfo.ri_id = rechargeinfo.ri_id                                 "
,"						JOIN CARDS ON CARDSXUSERS.ISS_ID = CARDS.ISS_ID                                             "
,"						AND CARDSXUSERS.CD_ID  = CARDS.CD_ID                                                        "
,"						AND CARDSXUSERS.CRD_SNR = CARDS.CRD_SNR                                                     "
,"                      JOIN USERTYPES                                                                               "
,"                        ON RECHARGEINFO.UT_ID = USERTYPES.UT_ID                                                       "
,"	           WHERE CARDSXUSERS.USR_ID = "
,USR_ID
,"	union                                                                                                 "
,"	SELECT DISTINCT CARDSXUSERS.ISS_ID,                                                                   "
,"	 CARDSXUSERS.CD_ID,                                                                                   "
,"	  CARDSXUSERS.CRD_SNR,                                                                                "
,"     USERTYPES.UT_TYPE,                                                                                  "
,"	  HANDICAPPED.UT_ID                                                                                                   "
,"	  FROM CARDSXUSERS                                                                                    "
,"						left JOIN HANDICAPPED ON CARDSXUSERS.USR_ID = HANDICAPPED.USR_ID                            "
,"						JOIN CARDIMAGESXAPPSXHANDICAPPED ON CARDIMAGESXAPPSXHANDICAPPED.CI_ID = CARDSXUSERS.CI_ID   "
,"						AND CARDIMAGESXAPPSXHANDICAPPED.USR_ID = CARDSXUSERS.USR_ID                                 "
,"						AND CARDIMAGESXAPPSXHANDICAPPED.HC_ID = HANDICAPPED.hc_id                                   "
,"						JOIN CARDS ON CARDSXUSERS.ISS_ID = CARDS.ISS_ID                                             "
,"						AND CARDSXUSERS.CD_ID  = CARDS.CD_ID                                                        "
,"						AND CARDSXUSERS.CRD_SNR = CARDS.CRD_SNR                                                     "
,"                      JOIN USERTYPES                                                                               "
,"                        ON HANDICAPPED.UT_ID = USERTYPES.UT_ID                                                       "
,"	           WHERE CARDSXUSERS.USR_ID = "
,USR_ID
,"	union                                                                                                 "
,"	SELECT DISTINCT CARDSXUSERS.ISS_ID,                                                                   "
,"	 CARDSXUSERS.CD_ID,                                                                                   "
,"	  CARDSXUSERS.CRD_SNR,                                                                                "
,"     USERTYPES.UT_TYPE,                                                                                  "
,"	  PERSONNEL.UT_ID                                                                                                   "
,"	  FROM CARDSXUSERS                                                                                    "
,"						left JOIN PERSONNEL ON CARDSXUSERS.USR_ID = PERSONNEL.USR_ID                                "
,"						JOIN CARDIMAGESXAPPSXPERSONNEL ON CARDIMAGESXAPPSXPERSONNEL.CI_ID = CARDSXUSERS.CI_ID       "
,"						AND CARDIMAGESXAPPSXPERSONNEL.USR_ID = CARDSXUSERS.USR_ID                                   "
,"						AND CARDIMAGESXAPPSXPERSONNEL.Prs_Id = PERSONNEL.Prs_Id                                     "
,"						JOIN CARDS ON CARDSXUSERS.ISS_ID = CARDS.ISS_ID                                             "
,"						AND CARDSXUSERS.CD_ID  = CARDS.CD_ID                                                        "
,"						AND CARDSXUSERS.CRD_SNR = CARDS.CRD_SNR                                                     "
,"                      JOIN USERTYPES                                                                               "
,"                        ON PERSONNEL.UT_ID = USERTYPES.UT_ID                                                       "
,"	           WHERE CARDSXUSERS.USR_ID = "
,USR_ID
,"	union                                                                                                 "
,"	SELECT DISTINCT CARDSXUSERS.ISS_ID,                                                                   "
,"	 CARDSXUSERS.CD_ID,                                                                                   "
,"	  CARDSXUSERS.CRD_SNR,                                                                                "
,"     USERTYPES.UT_TYPE,                                                                                  "
,"	  SYSTEMUSERS.UT_ID                                                                                                   "
,"	  FROM CARDSXUSERS                                                                                    "
,"						left JOIN SYSTEMUSERS ON CARDSXUSERS.USR_ID = SYSTEMUSERS.USR_ID                            "
,"						JOIN CARDIMAGESXAPPSXSYSTEMUSERS ON CARDIMAGESXAPPSXSYSTEMUSERS.CI_ID = CARDSXUSERS.CI_ID   "
,"						AND CARDIMAGESXAPPSXSYSTEMUSERS.USR_ID = CARDSXUSERS.USR_ID                                 "
,"						AND CARDIMAGESXAPPSXSYSTEMUSERS.SU_ID = SYSTEMUSERS.SU_ID                                   "
,"						JOIN CARDS ON CARDSXUSERS.ISS_ID = CARDS.ISS_ID                                             "
,"						AND CARDSXUSERS.CD_ID  = CARDS.CD_ID                                                        "
,"						AND CARDSXUSERS.CRD_SNR = CARDS.CRD_SNR                                                     "
,"                      JOIN USERTYPES                                                                               "
,"                        ON SYSTEMUSERS.UT_ID = USERTYPES.UT_ID                                                       "
,"	           WHERE CARDSXUSERS.USR_ID = "
,USR_ID

);
        }
        /// <summary>
        /// Listar CardsXUsers pelo identificador do Usuario
        /// </summary>
        /// <param name="USR_ID"></param>
        /// <returns></returns>
        public static CYREVIA.Mercury.Library.Interface.IObject[] List(Decimal USR_ID, Framework.DataBase.Transaction transaction)
        {
            // Runs inside the caller's transaction and builds the SQL as one concatenated string
            // with USR_ID inserted six times. The third branch differs from the overload without a
            // transaction: instead of rechargeinfo, it joins USERS and picks the user's
            // USERSXUSERTYPES row with the highest USRUT_SEQNBR (ROW_NUMBER ordered descending, rn
            // = 1), so sequence numbers 1, 2 and 3 select the type at 3. That branch has no CARDS
            // or card-image join, so every CARDSXUSERS row for the user is listed with that type,
            // and GROUP BY merges repeats.
            return Base.Object.List(transaction, typeof(CardxUserType),
        @"SELECT DISTINCT CXU.ISS_ID, CXU.CD_ID, CXU.CRD_SNR, UT.UT_TYPE, ELD.UT_ID
FROM CARDSXUSERS CXU
LEFT JOIN ELDERLIES ELD ON CXU.USR_ID = ELD.USR_ID
JOIN CARDIMAGESXAPPSXelderlies CIXAXE ON CIXAXE.CI_ID = CXU.CI_ID AND CIXAXE.USR_ID = CXU.USR_ID AND CIXAXE.ey_id = ELD.EY_ID
JOIN CARDS CRD ON CXU.ISS_ID = CRD.ISS_ID AND CXU.CD_ID = CRD.CD_ID AND CXU.CRD_SNR = CRD.CRD_SNR
JOIN USERTYPES UT ON ELD.UT_ID = UT.UT_ID
WHERE CXU.USR_ID = " + USR_ID +
        "UNION " +
        @"SELECT DISTINCT CXU.ISS_ID, CXU.CD_ID, CXU.CRD_SNR, UT.UT_TYPE, STU.UT_ID
FROM CARDSXUSERS CXU
LEFT JOIN STUDENTS STU ON CXU.USR_ID = STU.USR_ID
JOIN CARDIMAGESXAPPSXstudents CIXAXS ON CIXAXS.CI_ID = CXU.CI_ID AND CIXAXS.USR_ID = CXU.USR_ID AND CIXAXS.stu_id = STU.stu_id
JOIN CARDS CRD ON CXU.ISS_ID = CRD.ISS_ID AND CXU.CD_ID = CRD.CD_ID AND CXU.CRD_SNR = CRD.CRD_SNR
JOIN USERTYPES UT ON STU.UT_ID = UT.UT_ID
WHERE CXU.USR_ID = " + USR_ID +
"UNION " +
@"SELECT CXU.ISS_ID, CXU.CD_ID, CXU.CRD_SNR, UT.UT_TYPE, UT.UT_ID 
FROM CARDSXUSERS CXU
INNER JOIN USERS U ON CXU.USR_ID = U.USR_ID
INNER JOIN (
    SELECT USR_ID, USRUT_SEQNBR, UT_ID
    FROM (
        SELECT USR_ID, USRUT_SEQNBR, UT_ID, ROW_NUMBER() OVER (PARTITION BY USR_ID ORDER BY USRUT_SEQNBR DESC) AS rn
        FROM USERSXUSERTYPES WHERE USR_ID = " + USR_ID + @") WHERE rn = 1 ) MAX_UUT ON CXU.USR_ID = MAX_UUT.USR_ID
INNER JOIN USERTYPES UT ON MAX_UUT.UT_ID = UT.UT_ID GROUP BY CXU.ISS_ID, CXU.CD_ID, CXU.CRD_SNR, UT.UT_TYPE, UT.UT_ID " +
@"UNION " +
@"SELECT DISTINCT CXU.ISS_ID, CXU.CD_ID, CXU.CRD_SNR, UT.UT_TYPE, HAD.UT_ID
FROM CARDSXUSERS CXU
LEFT JOIN HANDICAPPED HAD ON CXU.USR_ID = HAD.USR_ID
JOIN CARDIMAGESXAPPSXHANDICAPPED CIXAXH ON CIXAXH.CI_ID = CXU.CI_ID AND CIXAXH.USR_ID = CXU.USR_ID AND CIXAXH.HC_ID = HAD.hc_id
JOIN CARDS CRD ON CXU.ISS_ID = CRD.ISS_ID AND CXU.CD_ID = CRD.CD_ID AND CXU.CRD_SNR = CRD.CRD_SNR
JOIN USERTYPES UT ON HAD.UT_ID = UT.UT_ID
WHERE CXU.USR_ID = " + USR_ID +
"UNION " +
@"SELECT DISTINCT CXU.ISS_ID, CXU.CD_ID, CXU.CRD_SNR, UT.UT_TYPE, PER.UT_ID
FROM CARDSXUSERS CXU
LEFT JOIN PERSONNEL PER ON CXU.USR_ID = PER.USR_ID
JOIN CARDIMAGESXAPPSXPERSONNEL CIXAXP ON CIXAXP.CI_ID = CXU.CI_ID AND CIXAXP.USR_ID = CXU.USR_ID AND CIXAXP.Prs_Id = PER.Prs_Id
JOIN CARDS CRD ON CXU.ISS_ID = CRD.ISS_ID AND CXU.CD_ID = CRD.CD_ID AND CXU.CRD_SNR = CRD.CRD_SNR
JOIN USERTYPES UT ON PER.UT_ID = UT.UT_ID
WHERE CXU.USR_ID = " + USR_ID +
"UNION " +
@"SELECT DISTINCT CXU.ISS_ID, CXU.CD_ID, CXU.CRD_SNR, UT.UT_TYPE, SYT.UT_ID
FROM CARDSXUSERS CXU
LEFT JOIN SYSTEMUSERS SYT ON CXU.USR_ID = SYT.USR_ID
JOIN CARDIMAGESXAPPSXSYSTEMUSERS CIXAXSY ON CIXAXSY.CI_ID = CXU.CI_ID AND CIXAXSY.USR_ID = CXU.USR_ID AND CIXAXSY.SU_ID = SYT.SU_ID
JOIN CARDS CRD ON CXU.ISS_ID = CRD.ISS_ID AND CXU.CD_ID = CRD.CD_ID AND CXU.CRD_SNR = CRD.CRD_SNR
JOIN USERTYPES UT ON SYT.UT_ID = UT.UT_ID
WHERE CXU.USR_ID = " + USR_ID

);
        }

        /// <summary>
        /// Monta a lista de status entre aspas, escapando cada valor
        /// </summary>
        /// <param name="pCardStatus"></param>
        /// <returns></returns>
        private static string QuoteStatusList(string pCardStatus)
        {
            // Splits on every comma without regard to quotes, so a comma inside a quoted value
            // still splits it. The caller checks for null and empty before calling.
            string[] items = pCardStatus.Split(',');

            for (int i = 0; i < items.Length; i++)
            {
                // Trimming each item means "A, B" and "A,B" produce the same list.
                string item = items[i].Trim();

                // An item already wrapped in single quotes is unwrapped first so it is not quoted
                // twice. The length check stops a lone "'" from being treated as both its opening
                // and closing quote.
                if (item.Length >= 2 && item.StartsWith("'") && item.EndsWith("'"))
                {
                    item = item.Substring(1, item.Length - 2);
                }

                // Inner quotes are doubled, which is how SQL writes a literal quote, and then the
                // item is wrapped in quotes. For example, "A, 'B',O'K" splits to "A", "'B'", "O'K"
                // and becomes 'A', 'B', 'O''K'. An empty item between two commas becomes ''.
                items[i] = "'" + item.Replace("'", "''") + "'";
            }

            // The items are joined with commas and no spaces, and the result goes directly inside
            // IN (...).
            return string.Join(",", items);
        }

        /// <summary>
        /// Listar carteiras por usuário e com status definidos
        /// </summary>
        /// <param name="USR_ID"></param>
        /// <param name="pCardStatus"></param>
        /// <returns></returns>
        public static CYREVIA.Mercury.Library.Interface.IObject[] List(Decimal USR_ID, string pCardStatus)
        {
            // Uses the same six category branches as the overload that takes only USR_ID, and each
            // branch also selects CARDSXUSERS.CI_ID. When pCardStatus is non-empty, every branch's
            // WHERE gets an extra CRDUSR_STATUS IN (...) condition built by QuoteStatusList. Null
            // or empty input skips the filter and never calls QuoteStatusList, while
            // whitespace-only input yields IN (''). The final ORDER BY CI_ID DESC sorts the
            // combined rows from highest to lowest CI_ID, which works because every branch names
            // that column CI_ID.
            return Base.Object.List(typeof(CardxUserType),
"	SELECT DISTINCT CARDSXUSERS.ISS_ID,                                                                   "
, "	  CARDSXUSERS.CD_ID,                                                                                  "
, "	  CARDSXUSERS.CRD_SNR,                                                                                "
, "     USERTYPES.UT_TYPE,                                                                                  "
, "	  ELDERLIES.UT_ID,                                                                                    "
, "     CARDSXUSERS.CI_ID                                                                                   "
, "	  FROM CARDSXUSERS                                                                                    "
, "						left JOIN elderlies ON CARDSXUSERS.USR_ID = elderlies.USR_ID                                "
, "						JOIN CARDIMAGESXAPPSXelderlies ON CARDIMAGESXAPPSXelderlies.CI_ID = CARDSXUSERS.CI_ID       "
, "						AND CARDIMAGESXAPPSXelderlies.USR_ID = CARDSXUSERS.USR_ID                                   "
, "						AND CARDIMAGESXAPPSXelderlies.ey_id = elderlies.EY_ID                                       "
, "						JOIN CARDS ON CARDSXUSERS.ISS_ID = CARDS.ISS_ID                                             "
, "						AND CARDSXUSERS.CD_ID  = CARDS.CD_ID                                                        "
, "						AND CARDSXUSERS.CRD_SNR = CARDS.CRD_SNR                                                     "
, "                      JOIN USERTYPES                                                                               "
, "                        ON ELDERLIES.UT_ID = USERTYPES.UT_ID                                                       "
, "	          WHERE CARDSXUSERS.USR_ID = "
, USR_ID
, !string.IsNullOrEmpty(pCardStatus) ? " AND CARDSXUSERS.CRDUSR_STATUS IN (" + QuoteStatusList(pCardStatus) + ")" : string.Empty
, "	union                                                                                                 "
, "	SELECT DISTINCT CARDSXUSERS.ISS_ID,                                                                   "
, "	 CARDSXUSERS.CD_ID,                                                                                   "
, "	  CARDSXUSERS.CRD_SNR,                                                                                "
, "     USERTYPES.UT_TYPE,                                                                                  "
, "	  STUDENTS.UT_ID,                                                                                     "
, "     CARDSXUSERS.CI_ID                                                                                  "
, "	  FROM CARDSXUSERS                                                                                    "
, "						left JOIN students ON CARDSXUSERS.USR_ID = students.USR_ID                                  "
, "						JOIN CARDIMAGESXAPPSXstudents ON CARDIMAGESXAPPSXstudents.CI_ID = CARDSXUSERS.CI_ID         "
, "						AND CARDIMAGESXAPPSXstudents.USR_ID = CARDSXUSERS.USR_ID                                    "
, "						AND CARDIMAGESXAPPSXstudents.stu_id = students.stu_id                                       "
, "						JOIN CARDS ON CARDSXUSERS.ISS_ID = CARDS.ISS_ID                                             "
, "						AND CARDSXUSERS.CD_ID  = CARDS.CD_ID                                                        "
, "						AND CARDSXUSERS.CRD_SNR = CARDS.CRD_SNR                                                     "
, "                      JOIN USERTYPES                                                                               "
, "                        ON STUDENTS.UT_ID = USERTYPES.UT_ID                                                       "
, "	           WHERE CARDSXUSERS.USR_ID = "
, USR_ID
, !string.IsNullOrEmpty(pCardStatus) ? " AND CARDSXUSERS.CRDUSR_STATUS IN (" + QuoteStatusList(pCardStatus) + ")" : string.Empty
, "	union                                                                                                 "
, "	SELECT DISTINCT CARDSXUSERS.ISS_ID,                                                                   "
, "	 CARDSXUSERS.CD_ID,                                                                                   "
, "	  CARDSXUSERS.CRD_SNR,                                                                                "
, "     USERTYPES.UT_TYPE,                                                                                  "
, "	  RECHARGEINFO.UT_ID,                                                                                 "
, "     CARDSXUSERS.CI_ID                                                                                  "
, "	  FROM CARDSXUSERS                                                                                    "
, "						left JOIN rechargeinfo ON CARDSXUSERS.USR_ID = rechargeinfo.USR_ID                          "
, "						JOIN CARDIMAGESXAPPSXrechargeinfo ON CARDIMAGESXAPPSXrechargeinfo.CI_ID = CARDSXUSERS.CI_ID "
, "						AND CARDIMAGESXAPPSXrechargeinfo.USR_ID = CARDSXUSERS.USR_ID                                "
, "						AND CARDIMAGESXAPPSXrechargeinfo.ri_id = rechargeinfo.ri_id                                 "
, "						JOIN CARDS ON CARDSXUSERS.ISS_ID = CARDS.ISS_ID                                             "
, "						AND CARDSXUSERS.CD_ID  = CARDS.CD_ID                                                        "
, "						AND CARDSXUSERS.CRD_SNR = CARDS.CRD_SNR                                                     "
, "                      JOIN USERTYPES                                                                               "
, "                        ON RECHARGEINFO.UT_ID = USERTYPES.UT_ID                                                       "
, "	           WHERE CARDSXUSERS.USR_ID = "
, USR_ID
, !string.IsNullOrEmpty(pCardStatus) ? " AND CARDSXUSERS.CRDUSR_STATUS IN (" + QuoteStatusList(pCardStatus) + ")" : string.Empty
, "	union                                                                                                 "
, "	SELECT DISTINCT CARDSXUSERS.ISS_ID,                                                                   "
, "	 CARDSXUSERS.CD_ID,                                                                                   "
, "	  CARDSXUSERS.CRD_SNR,                                                                                "
, "     USERTYPES.UT_TYPE,                                                                                  "
, "	  HANDICAPPED.UT_ID,                                                                                  "
, "     CARDSXUSERS.CI_ID                                                                                  "
, "	  FROM CARDSXUSERS                                                                                    "
, "						left JOIN HANDICAPPED ON CARDSXUSERS.USR_ID = HANDICAPPED.USR_ID                            "
, "						JOIN CARDIMAGESXAPPSXHANDICAPPED ON CARDIMAGESXAPPSXHANDICAPPED.CI_ID = CARDSXUSERS.CI_ID   "
, "						AND CARDIMAGESXAPPSXHANDICAPPED.USR_ID = CARDSXUSERS.USR_ID                                 "
, "						AND CARDIMAGESXAPPSXHANDICAPPED.HC_ID = HANDICAPPED.hc_id                                   "
, "						JOIN CARDS ON CARDSXUSERS.ISS_ID = CARDS.ISS_ID                                             "
, "						AND CARDSXUSERS.CD_ID  = CARDS.CD_ID                                                        "
, "						AND CARDSXUSERS.CRD_SNR = CARDS.CRD_SNR                                                     "
, "                      JOIN USERTYPES                                                                               "
, "                        ON HANDICAPPED.UT_ID = USERTYPES.UT_ID                                                       "
, "	           WHERE CARDSXUSERS.USR_ID = "
, USR_ID
, !string.IsNullOrEmpty(pCardStatus) ? " AND CARDSXUSERS.CRDUSR_STATUS IN (" + QuoteStatusList(pCardStatus) + ")" : string.Empty
, "	union                                                                                                 "
, "	SELECT DISTINCT CARDSXUSERS.ISS_ID,                                                                   "
, "	 CARDSXUSERS.CD_ID,                                                                                   "
, "	  CARDSXUSERS.CRD_SNR,                                                                                "
, "     USERTYPES.UT_TYPE,                                                                                  "
, "	  PERSONNEL.UT_ID,                                                                                                   "
, "     CARDSXUSERS.CI_ID                                                                                  "
, "	  FROM CARDSXUSERS                                                                                    "
, "						left JOIN PERSONNEL ON CARDSXUSERS.USR_ID = PERSONNEL.USR_ID                                "
, "						JOIN CARDIMAGESXAPPSXPERSONNEL ON CARDIMAGESXAPPSXPERSONNEL.CI_ID = CARDSXUSERS.CI_ID       "
, "						AND CARDIMAGESXAPPSXPERSONNEL.USR_ID = CARDSXUSERS.USR_ID                                   "
, "						AND CARDIMAGESXAPPSXPERSONNEL.Prs_Id = PERSONNEL.Prs_Id                                     "
, "						JOIN CARDS ON CARDSXUSERS.ISS_ID = CARDS.ISS_ID                                             "
, "						AND CARDSXUSERS.CD_ID  = CARDS.CD_ID                                                        "
, "						AND CARDSXUSERS.CRD_SNR = CARDS.CRD_SNR                                                     "
, "                      JOIN USERTYPES                                                                               "
, "                        ON PERSONNEL.UT_ID = USERTYPES.UT_ID                                                       "
, "	           WHERE CARDSXUSERS.USR_ID = "
, USR_ID
, !string.IsNullOrEmpty(pCardStatus) ? " AND CARDSXUSERS.CRDUSR_STATUS IN (" + QuoteStatusList(pCardStatus) + ")" : string.Empty
, "	union                                                                                                 "
, "	SELECT DISTINCT CARDSXUSERS.ISS_ID,                                                                   "
, "	 CARDSXUSERS.CD_ID,                                                                                   "
, "	  CARDSXUSERS.CRD_SNR,                                                                                "
, "     USERTYPES.UT_TYPE,                                                                                  "
, "	  SYSTEMUSERS.UT_ID,                                                                                  "
, "     CARDSXUSERS.CI_ID                                                                                  "
, "	  FROM CARDSXUSERS                                                                                    "
, "						left JOIN SYSTEMUSERS ON CARDSXUSERS.USR_ID = SYSTEMUSERS.USR_ID                            "
, "						JOIN CARDIMAGESXAPPSXSYSTEMUSERS ON CARDIMAGESXAPPSXSYSTEMUSERS.CI_ID = CARDSXUSERS.CI_ID   "
, "						AND CARDIMAGESXAPPSXSYSTEMUSERS.USR_ID = CARDSXUSERS.USR_ID                                 "
, "						AND CARDIMAGESXAPPSXSYSTEMUSERS.SU_ID = SYSTEMUSERS.SU_ID                                   "
, "						JOIN CARDS ON CARDSXUSERS.ISS_ID = CARDS.ISS_ID                                             "
, "						AND CARDSXUSERS.CD_ID  = CARDS.CD_ID                                                        "
, "						AND CARDSXUSERS.CRD_SNR = CARDS.CRD_SNR                                                     "
, "                      JOIN USERTYPES                                                                               "
, "                        ON SYSTEMUSERS.UT_ID = USERTYPES.UT_ID                                                       "
, "	           WHERE CARDSXUSERS.USR_ID = "
, USR_ID
, !string.IsNullOrEmpty(pCardStatus) ? " AND CARDSXUSERS.CRDUSR_STATUS IN (" + QuoteStatusList(pCardStatus) + ")" : string.Empty
, "ORDER BY CI_ID DESC"


);
        }
    }
}
