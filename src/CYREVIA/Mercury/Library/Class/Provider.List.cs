/*
 * Provides data access for Provider. BuildCollection_2 turns raw database values into typed fields
 * and keeps a one-row copy of those values in Row. The static List and ListXxx methods build SQL
 * text and pass it with typeof(Provider) to Base.Object.List, which returns an IObject array. The
 * type-code filters in those methods go through BuildInList, and free-text filters have their
 * single quotes doubled before they are concatenated. UpdateStatus and UpdateSystemUserCorporate
 * write through UpdateCommand inside a Transaction. The short Update overloads fill in default
 * arguments and pass the call to a five-argument Update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Class of Provider(includes Provider, Bank, Store and EC)
    /// </summary>
    public partial class Provider : Base.Object
    {
		#region METHODS
        /// <summary>
        /// Fills the provider's fields from one set of column values. Each argument typed object
        /// may be DBNull.Value, which becomes "", 0 or DateTime.MinValue. A C# null is not caught
        /// by the DBNull checks and would fail at ToString or Convert, so callers pass DBNull.Value
        /// for missing values. The method then uses reflection to build a DataTable whose columns
        /// copy its own parameter list, fills one row with the raw arguments and stores that row in
        /// Row.
        /// </summary>
        public void BuildCollection_2(Decimal pPRV_ID, String pPRV_LONGDESC, String pPRV_DESC,
                                            object pPRV_SHORTDESC, object pPRV_CONTACT, object pPRVINF_PSW, String pPRV_STATUS, object pPRVINF_UPDATEPSW,
                                            object pPRV_CONTACTDEPARTMENT, object pPRV_RECEIVENEWS, object pPRV_HOMEPAGE, object pPRV_CODE,
                                            object pPRV_QTYCREDITS, object pPRV_RAMOATIV, object pPRV_ADMINTAX, object pPRV_MINADMINTAX, object pPRV_MAXNEGACCOUNTVALUE,
                                            object pPRV_UNIQUEFUNC, object pPRVINF_PRVSRVID, object pPRV_CARDTYPE, object pPRV_CARDVALUE, object pPRV_CARDUSED, object pPRV_COMMENT,
                                            object pPRV_FEEDBACK, object pPRV_CHARGECARD, object pPRV_DELIVERY, Object pPRV_REGDATE, Object pPRV_MIGRATIONSTATUS)
        {
            // type conversions
            _PRV_ID = pPRV_ID;
            // Convert.ToChar(string) needs a string of exactly one character. For example "A"
            // becomes 'A' and is then cast to ProviderStatusType. A null or longer string throws
            // before any later field is set.
            _PRV_STATUS = (ProviderStatusType)Convert.ToChar(pPRV_STATUS);
            _PRV_DESC = pPRV_DESC;
            // Text columns map DBNull to an empty string and read any other value through
            // ToString().
            _PRV_SHORTDESC = (pPRV_SHORTDESC == System.DBNull.Value ? "" : pPRV_SHORTDESC.ToString());
            _PRV_LONGDESC = pPRV_LONGDESC;

            _PRV_RAMOATIV = (pPRV_RAMOATIV == System.DBNull.Value ? "" : pPRV_RAMOATIV.ToString());
            _PRV_CODE = (pPRV_CODE == System.DBNull.Value ? "" : pPRV_CODE.ToString()); ;

            // Numeric columns map DBNull to 0, so a stored zero and a missing value look the same
            // once loaded.
            _PRV_RECEIVENEWS = (pPRV_RECEIVENEWS == System.DBNull.Value ? 0 : Convert.ToDecimal(pPRV_RECEIVENEWS));
            _PRV_QTYCREDITS = (pPRV_QTYCREDITS == System.DBNull.Value ? 0 : Convert.ToDecimal(pPRV_QTYCREDITS));
            _PRV_HOMEPAGE = (pPRV_HOMEPAGE == System.DBNull.Value ? "" : pPRV_HOMEPAGE.ToString());
            _PRV_CONTACT = (pPRV_CONTACT == System.DBNull.Value ? "" : pPRV_CONTACT.ToString());
            _PRVINF_PSW = (pPRVINF_PSW == System.DBNull.Value ? "" : pPRVINF_PSW.ToString());
            _PRVINF_UPDATEPSW = (pPRVINF_UPDATEPSW == System.DBNull.Value ? "" : pPRVINF_UPDATEPSW.ToString());
            _PRVINF_PSW = (pPRVINF_PSW == System.DBNull.Value ? "" : pPRVINF_PSW.ToString());
            _PRV_CONTACTDEPARTMENT = (pPRV_CONTACTDEPARTMENT == System.DBNull.Value ? "" : pPRV_CONTACTDEPARTMENT.ToString());

            _PRV_ADMINTAX = (pPRV_ADMINTAX == System.DBNull.Value ? 0 : Convert.ToDecimal(pPRV_ADMINTAX));
            _PRV_MINADMINTAX = (pPRV_MINADMINTAX == System.DBNull.Value ? 0 : Convert.ToDecimal(pPRV_MINADMINTAX));
            _PRV_MAXNEGACCOUNTVALUE = (pPRV_MAXNEGACCOUNTVALUE == System.DBNull.Value ? 0 : Convert.ToDecimal(pPRV_MAXNEGACCOUNTVALUE));
            _PRV_UNIQUEFUNC = (pPRV_UNIQUEFUNC == System.DBNull.Value ? 0 : Convert.ToDecimal(pPRV_UNIQUEFUNC));
            _PRVINF_PRVSRVID = (pPRVINF_PRVSRVID == System.DBNull.Value ? 0 : Convert.ToDecimal(pPRVINF_PRVSRVID));
            _PRV_CARDTYPE = (pPRV_CARDTYPE == System.DBNull.Value ? 0 : Convert.ToDecimal(pPRV_CARDTYPE));
            _PRV_CARDVALUE = (pPRV_CARDVALUE == System.DBNull.Value ? 0 : Convert.ToDecimal(pPRV_CARDVALUE));
            _PRV_CARDUSED = (pPRV_CARDUSED == System.DBNull.Value ? 0 : Convert.ToDecimal(pPRV_CARDUSED));
            _PRV_COMMENT = (pPRV_COMMENT == System.DBNull.Value ? "" : pPRV_COMMENT.ToString());
            _PRV_FEEDBACK = (pPRV_FEEDBACK == System.DBNull.Value ? 0 : Convert.ToDecimal(pPRV_FEEDBACK));
            _PRV_CHARGECARD = (pPRV_CHARGECARD == System.DBNull.Value ? 0 : Convert.ToDecimal(pPRV_CHARGECARD));
            _PRV_DELIVERY = (pPRV_DELIVERY == System.DBNull.Value ? 0 : Convert.ToDecimal(pPRV_DELIVERY));
            // A missing registration date is stored as DateTime.MinValue. Code reading _REGDATE
            // must treat that value as "no date".
            _REGDATE = (pPRV_REGDATE == System.DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(pPRV_REGDATE));
            _PRV_MIGRATIONSTATUS = (pPRV_MIGRATIONSTATUS == System.DBNull.Value ? 0 : Convert.ToDecimal(pPRV_MIGRATIONSTATUS));

            System.Data.DataTable dt = new System.Data.DataTable();

	        // GetMethod(string) finds the method by name alone. If a second overload named
	        // BuildCollection_2 is added, this call throws AmbiguousMatchException.
	        System.Reflection.MethodInfo method = this.GetType().GetMethod("BuildCollection_2");
	        System.Reflection.ParameterInfo p;
	
	        // Each parameter becomes a column with the parameter's name and declared type. The
	        // object parameters give Object columns, which accept any value, DBNull included.
	        foreach (System.Reflection.ParameterInfo loopVariable in method.GetParameters()) {
		        p = loopVariable;
		        dt.Columns.Add(p.Name, p.ParameterType);
	        }
	        // NewRow gives a row that follows dt's schema. The row is never added to dt.Rows, so
	        // it stays detached and is reached only through Row.
	        DataRow dr = dt.NewRow();
	        // ItemArray fills columns in order, so this array lists every argument in the same
	        // order as the method's parameters. Keep both lists in the same order when editing either.
	        dr.ItemArray = new object[] {pPRV_ID, pPRV_LONGDESC, pPRV_DESC, pPRV_SHORTDESC, pPRV_CONTACT, pPRVINF_PSW, pPRV_STATUS,
		        pPRVINF_UPDATEPSW, pPRV_CONTACTDEPARTMENT, pPRV_RECEIVENEWS, pPRV_HOMEPAGE, pPRV_CODE, pPRV_QTYCREDITS, pPRV_RAMOATIV , pPRV_ADMINTAX , pPRV_MINADMINTAX , pPRV_MAXNEGACCOUNTVALUE,
                pPRV_UNIQUEFUNC, pPRVINF_PRVSRVID, pPRV_CARDTYPE, pPRV_CARDVALUE, pPRV_CARDUSED, pPRV_COMMENT,
                pPRV_FEEDBACK, pPRV_CHARGECARD, pPRV_DELIVERY, pPRV_REGDATE, pPRV_MIGRATIONSTATUS};
	        // Row keeps the unconverted arguments, DBNull values included, beside the converted
	        // fields.
	        Row = dr;
          }

		/// <summary>
		/// Method: List()
		/// Returns a list of all providers
		/// </summary>
		/// <returns>A list of all providers</returns>
		public static Mercury.Library.Interface.IObject[] List()
		{
			try
			{
				// Selects only PRV_ID for every provider except the five listed ids, with no
				// status filter.
				return Base.Object.List(typeof(Provider), 
					"SELECT PRV_ID FROM PROVIDERS WHERE PRV_ID NOT IN (422, 432, 468, 971, 984)");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Method: List(see below)
		/// Returns a list of all providers
		/// </summary>
		/// <param name="PRVT_CODE">Provider type</param>
		/// <returns></returns>
		public static Mercury.Library.Interface.IObject[] List(string PRVT_CODE)
		{
			try
			{
				// Lists active providers that have an active link to the given type code, sorted
				// by description. A null code is treated as an empty string, and quotes in it are
				// doubled: O'X becomes 'O''X'.
				return Base.Object.List(typeof(Provider), 
					"SELECT PROVIDERS.PRV_ID, PRV_DESC FROM PROVIDERS ",
					" JOIN PROVIDERSXPROVIDERTYPES ON PROVIDERS.PRV_ID = PROVIDERSXPROVIDERTYPES.PRV_ID ",
                    " WHERE PRV_STATUS = 'A'", 
					" AND PROVIDERSXPROVIDERTYPES.PRVT_CODE = '" + (PRVT_CODE ?? "").Replace("'", "''") + "'" +
					" AND PROVIDERSXPROVIDERTYPES.PRVPRVT_STATUS = 'A' ",
					" ORDER BY PRV_DESC "
					);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

        public static Mercury.Library.Interface.IObject[] List(string pPRVT_CODE, string pPRV_DESC, decimal pPRV_ID)
        {
            try
            {
                // Unlike the one-argument overload, this one keeps any status except 'I' and
                // accepts a comma-separated list of type codes. pPRV_DESC is upper-cased and
                // matched as a substring; a null value throws before any query runs. A pPRV_ID of
                // 0 drops the id filter.
                return Base.Object.List(typeof(Provider),
                    "SELECT PROVIDERS.PRV_ID, PRV_DESC FROM PROVIDERS ",
                    " JOIN PROVIDERSXPROVIDERTYPES ON PROVIDERS.PRV_ID = PROVIDERSXPROVIDERTYPES.PRV_ID ",
                    " WHERE PRV_STATUS != 'I'",
                    " AND PROVIDERSXPROVIDERTYPES.PRVT_CODE IN (" + BuildInList(pPRVT_CODE) + ") AND PROVIDERS.PRV_DESC LIKE '%" + pPRV_DESC.ToUpper().Replace("'", "''") + "%'",
                    (pPRV_ID != 0 ? " AND PROVIDERS.PRV_ID = " + pPRV_ID : ""),
                    " ORDER BY PRV_DESC "
                    );
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static Mercury.Library.Interface.IObject[] List(string pPRVT_CODE, string pPRV_DESC, 
            decimal pPRV_ID, decimal pDT_ID, string pCNPJ)
        {
            try
            {
                // DISTINCT collapses the repeated rows that appear when a provider has several
                // matching type links or document rows. The document filter is skipped when pDT_ID
                // equals the value returned by "-1".DBToDecimal() or when pCNPJ is exactly empty.
                // When the filter applies, its WHERE test on PROVIDERDOCUMENTS drops providers
                // that have no matching document row. A null pCNPJ with a real pDT_ID reaches
                // ToUpper and throws.
                return Base.Object.List(typeof(Provider),
                    "SELECT DISTINCT PROVIDERS.PRV_ID, PRV_DESC FROM PROVIDERS ",
                    " JOIN PROVIDERSXPROVIDERTYPES ON PROVIDERS.PRV_ID = PROVIDERSXPROVIDERTYPES.PRV_ID ",
                    " LEFT JOIN PROVIDERDOCUMENTS ON PROVIDERS.PRV_ID = PROVIDERDOCUMENTS.PRV_ID AND PROVIDERDOCUMENTS.PRVDOC_STATUS = 'A' AND DT_ID = 8 ",
                    " WHERE PRV_STATUS != 'I'",
                    " AND PROVIDERSXPROVIDERTYPES.PRVT_CODE IN (" + BuildInList(pPRVT_CODE) + ") ",
                    " AND PROVIDERS.PRV_DESC LIKE '%" + pPRV_DESC.ToUpper().Replace("'", "''") + "%'",
                    (pDT_ID == "-1".DBToDecimal() || pCNPJ == string.Empty) ? "" : " AND PROVIDERDOCUMENTS.DT_ID = " + pDT_ID + " AND PROVIDERDOCUMENTS.PRVDOC_NUMBER LIKE '%" + pCNPJ.ToUpper().Replace("'", "''") + "%'",
                    (pPRV_ID != 0 ? " AND PROVIDERS.PRV_ID = " + pPRV_ID : ""),
                    " ORDER BY PRV_DESC "
                    );
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Consulta em PROVIDERS, RECHARGEINFO e STUDENTS atráves da join de cada table com CardsXUsers.
        /// This list bring all the providers that has cards that has not been sent to be print, on the RemotePrinterCardsXBatch via line.
        /// Between the table it uses a left outer join and returns the providers with the cardusr_status in Ready to Send.
        /// </summary>
        /// <param name="pPRVT_CODE"></param>
        /// <param name="pPRV_DESC"></param>
        /// <param name="pPRV_ID"></param>
        /// <returns></returns>
        public static Mercury.Library.Interface.IObject[] ListCardsNoPrinted(string pPRVT_CODE, string pPRV_DESC, decimal pPRV_ID)
        {
            try
            {
                // Chooses the join path by an exact string match on the type code. "1" reaches
                // card users through STUDENTS, "5" through HANDICAPPED, and anything else, such as
                // "1,5", through RECHARGEINFO.
                if (pPRVT_CODE == "1")
                {
                    // A card is counted only when it has no REMOTEPRINTERCARDSXBATCH row at all
                    // (RPBX.RPCB_ID IS NULL), its CRDUSR_STATUS is 'T' and its student is active.
                    // GROUP BY reduces the one row per card to one row per provider. An empty or
                    // null description skips the LIKE filter.
                    return Base.Object.List(typeof(Provider),
                    "SELECT PRV.PRV_ID, PRV.PRV_DESC ",
                    " FROM PROVIDERS PRV INNER JOIN PROVIDERSXPROVIDERTYPES PRVXPRVTP ON PRV.PRV_ID = PRVXPRVTP.PRV_ID ",
                    "      INNER JOIN STUDENTS STU ON PRV.PRV_ID = STU.PRV_ID ",
                    "      INNER JOIN CARDSXUSERS CXUSR ON STU.USR_ID = CXUSR.USR_ID ",
                    "      LEFT OUTER JOIN REMOTEPRINTERCARDSXBATCH RPBX ON (RPBX.ISS_ID = CXUSR.ISS_ID AND RPBX.CD_ID = CXUSR.CD_ID AND RPBX.CRD_SNR = CXUSR.CRD_SNR) " +
                    " LEFT OUTER JOIN REMOTEPRINTERCARDS_BATCH RPCB ON RPCB.RPCB_ID = RPBX.RPCB_ID AND RPCB.RPCB_STATUS NOT IN ('A', 'I')",
                    " WHERE PRV.PRV_STATUS <> 'I'",
                    " AND RPBX.RPCB_ID IS NULL ",
                    " AND STU.STU_STATUS = 'A'",
                    " AND CXUSR.CRDUSR_STATUS = 'T'",
                    " AND PRVXPRVTP.PRVT_CODE IN (" + BuildInList(pPRVT_CODE) + ")",
                    (!String.IsNullOrEmpty(pPRV_DESC) ? " AND PRV.PRV_DESC LIKE '%" + pPRV_DESC.ToUpper().Replace("'", "''") + "%'" : ""),
                    (pPRV_ID != 0 ? " AND PRV.PRV_ID = " + pPRV_ID : ""),
                    " GROUP BY PRV.PRV_ID, PRV.PRV_DESC"
                    );

                }
                else if (pPRVT_CODE == "5")
                {
                    // Same filters as the "1" branch, but holders are found through HANDICAPPED
                    // rows with HC_STATUS 'A'.
                    return Base.Object.List(typeof(Provider),
                    "SELECT PRV.PRV_ID, PRV.PRV_DESC ",
                    " FROM PROVIDERS PRV INNER JOIN PROVIDERSXPROVIDERTYPES PRVXPRVTP ON PRV.PRV_ID = PRVXPRVTP.PRV_ID ",
                    "      INNER JOIN HANDICAPPED HC ON PRV.PRV_ID = HC.PRV_ID ",
                    "      INNER JOIN CARDSXUSERS CXUSR ON HC.USR_ID = CXUSR.USR_ID ",
                    "      LEFT OUTER JOIN REMOTEPRINTERCARDSXBATCH RPBX ON (RPBX.ISS_ID = CXUSR.ISS_ID AND RPBX.CD_ID = CXUSR.CD_ID AND RPBX.CRD_SNR = CXUSR.CRD_SNR) " +
                    " LEFT OUTER JOIN REMOTEPRINTERCARDS_BATCH RPCB ON RPCB.RPCB_ID = RPBX.RPCB_ID AND RPCB.RPCB_STATUS NOT IN ('A', 'I')",
                    " WHERE PRV.PRV_STATUS <> 'I'",
                    " AND RPBX.RPCB_ID IS NULL ",
                    " AND HC.HC_STATUS = 'A'",
                    " AND CXUSR.CRDUSR_STATUS = 'T'",
                    " AND PRVXPRVTP.PRVT_CODE IN (" + BuildInList(pPRVT_CODE) + ")",
                    (!String.IsNullOrEmpty(pPRV_DESC) ? " AND PRV.PRV_DESC LIKE '%" + pPRV_DESC.ToUpper().Replace("'", "''") + "%'" : ""),
                    (pPRV_ID != 0 ? " AND PRV.PRV_ID = " + pPRV_ID : ""),
                    " GROUP BY PRV.PRV_ID, PRV.PRV_DESC"
                    );
                }
                else
                {
                    // Same filters again, but holders are found through RECHARGEINFO rows with
                    // RI_STATUS 'A'.
                    return Base.Object.List(typeof(Provider),
                    "SELECT PRV.PRV_ID, PRV.PRV_DESC ",
                    " FROM PROVIDERS PRV INNER JOIN PROVIDERSXPROVIDERTYPES PRVXPRVTP ON PRV.PRV_ID = PRVXPRVTP.PRV_ID ",
                    "      INNER JOIN RECHARGEINFO RI ON PRV.PRV_ID = RI.PRV_ID ",
                    "      INNER JOIN CARDSXUSERS CXUSR ON RI.USR_ID = CXUSR.USR_ID ",
                    "      LEFT OUTER JOIN REMOTEPRINTERCARDSXBATCH RPBX ON (RPBX.ISS_ID = CXUSR.ISS_ID AND RPBX.CD_ID = CXUSR.CD_ID AND RPBX.CRD_SNR = CXUSR.CRD_SNR) " +
                    " LEFT OUTER JOIN REMOTEPRINTERCARDS_BATCH RPCB ON RPCB.RPCB_ID = RPBX.RPCB_ID AND RPCB.RPCB_STATUS NOT IN ('A', 'I')",
                    " WHERE PRV.PRV_STATUS <> 'I'",
                    " AND RPBX.RPCB_ID IS NULL ",
                    " AND RI.RI_STATUS = 'A'",
                    " AND CXUSR.CRDUSR_STATUS = 'T'",
                    " AND PRVXPRVTP.PRVT_CODE IN (" + BuildInList(pPRVT_CODE) + ")",
                    (!String.IsNullOrEmpty(pPRV_DESC) ? " AND PRV.PRV_DESC LIKE '%" + pPRV_DESC.ToUpper().Replace("'", "''") + "%'" : ""),
                    (pPRV_ID != 0 ? " AND PRV.PRV_ID = " + pPRV_ID : ""),
                    " GROUP BY PRV.PRV_ID, PRV.PRV_DESC"
                    );
                }
                        
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Turns a comma-separated string into the body of an SQL IN list. Each piece is trimmed. A
        /// piece that parses as a plain invariant-culture number (optional sign and decimal point,
        /// no thousands separators or exponent) is kept unquoted. Any other piece loses one pair of
        /// surrounding quotes, has its inner quotes doubled and is wrapped in quotes. For example
        /// "1, 'B',x'y" gives 1, 'B', 'x''y'. Null or empty input gives a single ''.
        /// </summary>
        private static string BuildInList(string pValues)
        {
            List<string> items = new List<string>();
            foreach (string item in (pValues ?? "").Split(','))
            {
                string value = item.Trim();
                decimal number;
                // The trimmed text itself is added, not number.ToString(), so "2.50" stays "2.50".
                if (decimal.TryParse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number))
                {
                    items.Add(value);
                    continue;
                }
                // The length check stops a lone ' from being stripped. It is treated as text
                // instead and becomes ''''.
                if (value.Length >= 2 && value.StartsWith("'") && value.EndsWith("'"))
                    value = value.Substring(1, value.Length - 2);
                items.Add("'" + value.Replace("'", "''") + "'");
            }
            return string.Join(", ", items);
        }

        public static Mercury.Library.Interface.IObject[] ListStudents(string pPRVT_CODE, string pPRV_DESC)
        {
            try
            {
                // Same filters as List(string, string, decimal) without the id filter, and it also
                // selects PRV_CODE. A null pPRV_DESC throws.
                return Base.Object.List(typeof(Provider),
                    "SELECT PROVIDERS.PRV_ID, PRV_DESC, PRV_CODE FROM PROVIDERS ",
                    " JOIN PROVIDERSXPROVIDERTYPES ON PROVIDERS.PRV_ID = PROVIDERSXPROVIDERTYPES.PRV_ID ",
                    " WHERE PRV_STATUS != 'I'",
                    " AND PROVIDERSXPROVIDERTYPES.PRVT_CODE IN (" + BuildInList(pPRVT_CODE) + ") AND PROVIDERS.PRV_DESC LIKE '%" + pPRV_DESC.ToUpper().Replace("'", "''") + "%'",
                    " ORDER BY PRV_DESC "
                    );
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static Mercury.Library.Interface.IObject[] ListStudentsSearch(string pPRVT_CODE, decimal pPRV_CODE)
        {
            try
            {
                // The decimal code is written through ToString with the current culture and
                // compared as quoted text. It must therefore match the stored text exactly: 12.0m
                // gives '12.0', not '12'.
                return Base.Object.List(typeof(Provider),
                    "SELECT PROVIDERS.PRV_ID, PRV_DESC, PRV_CODE FROM PROVIDERS ",
                    " JOIN PROVIDERSXPROVIDERTYPES ON PROVIDERS.PRV_ID = PROVIDERSXPROVIDERTYPES.PRV_ID ",
                    " WHERE PRV_STATUS != 'I'",
                    " AND PROVIDERSXPROVIDERTYPES.PRVT_CODE IN (" + BuildInList(pPRVT_CODE) + ") AND PROVIDERS.PRV_CODE = '" + pPRV_CODE + "'",
                    " ORDER BY PRV_DESC "
                    );
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static Mercury.Library.Interface.IObject[] ListStudentsSearchProvider(string pPRVT_CODE, decimal pPRV_ID)
        {
            try
            {
                // Matches one provider by numeric PRV_ID within the given type codes and any
                // status except 'I'.
                return Base.Object.List(typeof(Provider),
                    "SELECT PROVIDERS.PRV_ID, PRV_DESC, PRV_CODE FROM PROVIDERS ",
                    " JOIN PROVIDERSXPROVIDERTYPES ON PROVIDERS.PRV_ID = PROVIDERSXPROVIDERTYPES.PRV_ID ",
                    " WHERE PRV_STATUS != 'I'",
                    " AND PROVIDERSXPROVIDERTYPES.PRVT_CODE IN (" + BuildInList(pPRVT_CODE) + ") AND PROVIDERS.PRV_ID = " + pPRV_ID + "",
                    " ORDER BY PRV_DESC "
                    );
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

		/// <summary>
		/// Method: List(see below)
		/// Returns a list of providers based on the id of the provider
		/// </summary>
		/// <param name="pPRV_ID">Id of the provider</param>
		/// <param name="pPRVT_CODE">Provider Type</param>
		/// <returns>List of providers with the id and type matching</returns>
		public static Mercury.Library.Interface.IObject[] List(decimal pPRV_ID, decimal pPRVT_CODE)
		{
			try
			{
				// Both decimals are written into the SQL without quotes, so whole numbers such as
				// 3 produce PRV_ID = 3 and PRVT_CODE = 3. Only active providers are returned.
				return Base.Object.List(typeof(Provider),
					"SELECT  PROVIDERS.PRV_ID,PRV_DESC FROM PROVIDERS \r\n" +
					" JOIN PROVIDERSXPROVIDERTYPES ON PROVIDERS.PRV_ID = PROVIDERSXPROVIDERTYPES.PRV_ID \r\n" +
                    " WHERE PRV_STATUS = 'A' AND PROVIDERS.PRV_ID = " + pPRV_ID + "  and PRVT_CODE = " + pPRVT_CODE + " ORDER BY PRV_DESC ");
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// Reads the PAYDAYOPTION setting for VTWEB and splits it on commas without trimming:
		/// "5,10, 15" gives "5", "10" and " 15". An empty setting makes the method return null
		/// rather than an empty array.
		/// </summary>
		public static string[] ListPayDayOption()
		{
			string[] payDate = null;

			try
			{
				string returnPayDate = Settings.ReturnSPValue("PAYDAYOPTION", "VTWEB");
				if (returnPayDate != string.Empty)
					payDate = returnPayDate.Split(',');
				return payDate;
			}
			catch(Exception )
			{
				throw ;
			}
		}
		/// <summary>
		/// Method: UpdateStatus
		/// Updates the PRV_STATUS on the PROVIDERSEntity
		/// </summary>
		public void UpdateStatus()
		{
			// Opens its own transaction, so this update is committed on its own and cannot join a
			// caller's transaction.
			CYREVIA.Framework.DataBase.Transaction transaction = new CYREVIA.Framework.DataBase.Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
			try
			{
				UpdateCommand updCommand = new UpdateCommand("PROVIDERS");
				// The enum is cast back to char, the reverse of the conversion in
				// BuildCollection_2, so 'A' is written back as 'A'.
				updCommand.Fields.Add("PRV_STATUS",(char)PRV_STATUS);
				// The <<PRV_ID marker and the Conditions entry share the name PRV_ID; keep the two
				// in step.
				updCommand.Condition = "WHERE PRV_ID = <<PRV_ID";
				updCommand.Conditions.Add("PRV_ID",PRV_ID);
				updCommand.Execute(transaction);
				transaction.Commit();
			}
			catch(Exception exc)
			{
				// Any failure, including one in Commit, rolls back and rethrows wrapped in an
				// Exception that carries the original as InnerException.
				transaction.Rollback();
				throw new Exception("Erro ao atualizar o status do provider um provider",exc);
			}
		}

        /// <summary>
        /// Uses pProvider rather than this and never commits, so the caller owns the transaction
        /// and must commit or roll it back. A null PRV_LOGIN_CORP throws at ToUpper.
        /// </summary>
        public void UpdateSystemUserCorporate(Provider pProvider, CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            UpdateCommand updCommand = new UpdateCommand("SYSTEMUSERS");
            updCommand.Fields.Add("SU_LOGINNAME", pProvider.PRV_LOGIN_CORP.ToUpper());
            updCommand.Condition = "WHERE SU_STATUS = 'A' AND LNG_ID = 1 AND SU_HRID = 1 AND PRV_ID = <<PRV_ID ";
            // Appended with +=, so the leading space is needed to separate it from the condition
            // above.
            updCommand.Condition += " AND UT_ID = (SELECT UT_ID FROM USERTYPES WHERE UT_TYPE = 7)";
            updCommand.Conditions.Add("PRV_ID", pProvider.PRV_ID);
            updCommand.Execute(pTransaction);

        }

        public void Update(string pREGUSER, ProviderUpdateType pType)
        {
            // Passes a null transaction on to the fuller overloads.
            Update(pREGUSER, pType, null);
        }

        public void Update(string pREGUSER, ProviderUpdateType pType, CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            // Defaults pSaveTelephonesAndEmails to false.
            Update(pREGUSER, pType, pTransaction, false);
        }

        public void Update(string pREGUSER, ProviderUpdateType pType, CYREVIA.Framework.DataBase.Transaction pTransaction, bool pSaveTelephonesAndEmails)
        {
            // Passes true as the fifth argument of the full Update.
            Update(pREGUSER, pType, pTransaction, pSaveTelephonesAndEmails, true);
        }
		#endregion

	}
}
