/*
 * Reads and writes agenda places in the LOCALAGENDA table. Instances can be filled from one row by
 * id, and callers get a paged search whose SQL dialect follows the database type, plus an update,
 * an insert and duplicate-description checks. Static lists return active places as LocalAgenda
 * objects through the base Object.List. Queries use >>NAME placeholders, which are bound by adding
 * a field with the same name to the command before it runs.
 */
using System;
using System.Data;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;


namespace CYREVIA.Mercury.Library.Class
{
    public class LocalAgenda : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Active places only (status 'A'), id and description, for filling selection lists.
        /// </summary>
        public const string CONST_PopulateCombo = @"SELECT LA_ID, LA_DESC 
                                                    FROM LOCALAGENDA 
                                                    WHERE LA_STATUS = 'A'";

        /// <summary>
        /// Loads one place by id; only LA_ID and LA_DESC come back, so those are the only values
        /// the id constructor can fill.
        /// </summary>
        private const string QUERYLOCALAGENDA = @"SELECT LA_ID, LA_DESC 
                                                  FROM LOCALAGENDA 
                                                  WHERE LA_ID = >>LA_ID";

        /// <summary>
        /// WHERE 1=1 lets ReturnLocalAgenda append every optional filter as " AND ...". DECODE
        /// turns status 'A'/'I' into ATIVO/INATIVO labels, and any other status comes back as NULL.
        /// </summary>
        private const string QUERY_SEARCH_LOCALAGENDA_ORA =  @"SELECT LA_ID, LA_DESC, LA_CITY, DECODE(LA_STATUS,'A','ATIVO','I','INATIVO') AS LA_STATUS, LA_ADDRESS, LA_DISTRICT 
                                                          FROM LOCALAGENDA WHERE 1=1 ";

        /// <summary>
        /// Same result as the Oracle search, using CASE instead of DECODE for other database types;
        /// statuses other than 'A' and 'I' also give NULL here.
        /// </summary>
        private const string QUERY_SEARCH_LOCALAGENDA_SQL = @"SELECT LA_ID, LA_DESC, LA_CITY, (CASE LA_STATUS WHEN 'A' THEN 'ATIVO' WHEN 'I' THEN 'INATIVO' END) AS LA_STATUS, LA_ADDRESS, LA_DISTRICT 
                                                          FROM LOCALAGENDA WHERE 1=1 ";

        /// <summary>
        /// Counts active places with exactly this description; a count of zero means the
        /// description is free.
        /// </summary>
        private const string QUERY_VALIDATE_LA_DESC = @"SELECT COUNT(LA_ID) FROM LOCALAGENDA
                                                       WHERE LA_DESC = >>LA_DESC AND LA_STATUS = 'A'";

        /// <summary>
        /// Like the plain check, but excludes the place with the given id, so a place being edited
        /// is not counted against its own description.
        /// </summary>
        private const string QUERY_VALIDATE_LA_DESC_WITH_LA_ID = @"SELECT COUNT(LA_ID) FROM LOCALAGENDA
                                                       WHERE LA_DESC = >>LA_DESC AND LA_ID <> >>LA_ID AND LA_STATUS = 'A'";
        
        private decimal _LA_ID;
        private string _LA_DESC;

        public decimal LA_ID
        {
            get { return _LA_ID; }
            set { _LA_ID = value; }
        }
        public string LA_DESC
        {
            get { return _LA_DESC; }
            set { _LA_DESC = value; }
        }
        
        public LocalAgenda()
        {

        }

        public LocalAgenda(decimal pLa_id, string pLa_desc)
        {
            this._LA_ID = pLa_id;
            this._LA_DESC = pLa_desc;
        }

        /// <summary>
        /// Binds the id to the &gt;&gt;LA_ID placeholder and passes the single returned row to
        /// ReflectRow to fill this object.
        /// </summary>
        public LocalAgenda(decimal pLa_id)
        {
            SelectCommand query = new SelectCommand(QUERYLOCALAGENDA);
            query.Fields.Add("LA_ID", pLa_id);
            this.ReflectRow(query.ReturnDataRow(DataBase.Instance.CreateDatabase()));
        }

        /// <summary>
        /// Builds the search text and its parameters, then returns one page of results. Each filter
        /// is used only when its argument is non-empty. Description and city are wrapped in % for a
        /// contains-match; status must match exactly. Example: pDesc "Cent", pCity "" and pStatus
        /// "A" append "AND LA_DESC LIKE &gt;&gt;LA_DESC AND LA_STATUS = &gt;&gt;LA_STATUS", bound
        /// to "%Cent%" and "A".
        /// </summary>
        public CYREVIA.Framework.DataBase.Data ReturnLocalAgenda(string pDesc,string pCity, string pStatus, int pPage, int pRegPerPage)
        {
            try
            {
                SelectCommand query;
                string strQuery;

                if(DataBase.Instance.CreateDatabase().DataBaseType.Equals(DataBaseType.Oracle))
                    strQuery = QUERY_SEARCH_LOCALAGENDA_ORA;
                else
                    strQuery = QUERY_SEARCH_LOCALAGENDA_SQL;

                // The clauses added here and the fields added below use the same conditions, so
                // every placeholder in the text has a matching parameter.
                if (!string.IsNullOrEmpty(pDesc))
                    strQuery += " AND LA_DESC LIKE >>LA_DESC";
                if (!string.IsNullOrEmpty(pCity))
                    strQuery += " AND LA_CITY LIKE >>LA_CITY";
                if (!string.IsNullOrEmpty(pStatus))
                    strQuery += " AND LA_STATUS = >>LA_STATUS";
                
                query = new SelectCommand(strQuery);

                if (!string.IsNullOrEmpty(pDesc))
                    query.Fields.Add("LA_DESC", "%" + pDesc + "%");
                if (!string.IsNullOrEmpty(pCity))
                    query.Fields.Add("LA_CITY", "%" + pCity + "%");
                if (!string.IsNullOrEmpty(pStatus))
                    query.Fields.Add("LA_STATUS", pStatus);
                
                // pPage and pRegPerPage go straight to ReturnData, which does the paging.
                return query.ReturnData(DataBase.Instance.CreateDatabase(), pPage, pRegPerPage);
            }
            catch (Exception exc)
            {
                throw exc;
            }
	    }

        /// <summary>
        /// Updates a place inside its own transaction. On any failure the transaction is rolled
        /// back and the exception is passed on to the caller.
        /// </summary>
        public void UpdateLocalAgenda(int pLaId, string pLaDesc, string pLaAddress, string pLaDistrict, string pLaCity, string pStatus, string pRegUser)
        {
            Transaction tran = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {

                // Description, status and the registration user and time are always written. An
                // empty optional text writes DBNull, so clearing a field on screen clears the
                // column.
                UpdateCommand update = new UpdateCommand("LOCALAGENDA");
                update.Fields.Add("LA_DESC", pLaDesc);
                if (String.IsNullOrEmpty(pLaAddress))
                    update.Fields.Add("LA_ADDRESS", DBNull.Value);
                else
                    update.Fields.Add("LA_ADDRESS", pLaAddress);
                if (String.IsNullOrEmpty(pLaDistrict))
                    update.Fields.Add("LA_DISTRICT", DBNull.Value);
                else
                    update.Fields.Add("LA_DISTRICT", pLaDistrict);
                if (String.IsNullOrEmpty(pLaCity))
                    update.Fields.Add("LA_CITY", DBNull.Value);
                else
                    update.Fields.Add("LA_CITY", pLaCity);
                update.Fields.Add("LA_STATUS", pStatus);
                update.Fields.Add("LA_REGDATE", DateTime.Now);
                update.Fields.Add("LA_REGUSER", pRegUser);


                // The <<LA_ID placeholder in the condition is bound through Conditions, separate
                // from the SET values in Fields.
                update.Condition = "WHERE LA_ID = <<LA_ID";
                update.Conditions.Add("LA_ID", pLaId);
                update.Execute(tran);
                tran.Commit();

            }
            catch (Exception)
            {
                tran.Rollback();
                throw;
            }
        }


        /// <summary>
        /// Inserts a new place outside any transaction. The id comes from DataBase.Max.NextValue
        /// for LA_ID and is converted to Int32.
        /// </summary>
        public void AddLocalAgenda(string pLaDesc, string pLaAddress, string pLaDistrict, string pLaCity, string pStatus, string pRegUser)
        {
            try
            {
                int maxID = Convert.ToInt32(DataBase.Max.NextValue("LOCALAGENDA", "LA_ID"));
                InsertCommand insert = new InsertCommand("LOCALAGENDA");
                insert.Fields.Add("LA_ID", maxID);
                insert.Fields.Add("LA_DESC", pLaDesc);
                // Empty optional texts are left out of the insert entirely rather than written as
                // DBNull.
                if (!string.IsNullOrEmpty(pLaAddress))
                    insert.Fields.Add("LA_ADDRESS", pLaAddress);
                if (!string.IsNullOrEmpty(pLaDistrict))
                    insert.Fields.Add("LA_DISTRICT", pLaDistrict);
                if (!string.IsNullOrEmpty(pLaCity))
                    insert.Fields.Add("LA_CITY", pLaCity);
                insert.Fields.Add("LA_STATUS", pStatus);
                insert.Fields.Add("LA_REGDATE", DateTime.Now);
                insert.Fields.Add("LA_REGUSER", pRegUser);
                insert.Execute(DataBase.Instance.CreateDatabase());

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns true only when the count is zero or less, meaning no active place already has
        /// this description. A count of 1 returns false, and so does an empty result.
        /// </summary>
        public bool ValidateLocalAgendamento(string pLaDesc)
        {

            DataTable dt;
            
            try
            {
                SelectCommand query = new SelectCommand(QUERY_VALIDATE_LA_DESC);
                query.Fields.Add("LA_DESC", pLaDesc);
                dt = query.ReturnData(DataBase.Instance.CreateDatabase());
                if (dt.Rows.Count > 0)
                {
                    // The count is read as text and parsed, so any numeric type the provider
                    // returns for COUNT is accepted.
                    if ((int.Parse(dt.Rows[0][0].ToString())) <= 0)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same decision as the one-argument check, but used when editing: pLaId is excluded, so
        /// keeping a place's own description returns true.
        /// </summary>
        public bool ValidateLocalAgendamento(string pLaDesc, int pLaId)
        {

            DataTable dt;

            try
            {
                SelectCommand query = new SelectCommand(QUERY_VALIDATE_LA_DESC_WITH_LA_ID);
                query.Fields.Add("LA_DESC", pLaDesc);
                query.Fields.Add("LA_ID", pLaId);
                dt = query.ReturnData(DataBase.Instance.CreateDatabase());
                if (dt.Rows.Count > 0)
                {
                    if ((int.Parse(dt.Rows[0][0].ToString())) <= 0)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists active places, each once because of GROUP BY, that have active elderlies whose
        /// user cards have status 'T'. The LEFT JOIN with RPBX.RPCB_ID IS NULL keeps only cards
        /// that are not in any remote-printer batch whose status is other than 'A' or 'I'.
        /// </summary>
        public static IObject[] ListCardsNoPrinted(string pLA_DESC)
        {
            try
            {
                return CYREVIA.Mercury.Library.Base.Object.List(typeof(LocalAgenda),
                    "SELECT LA.LA_ID, LA.LA_DESC ",
                    "FROM ELDERLIES ELD INNER JOIN LOCALAGENDA LA ON ELD.LA_ID = LA.LA_ID",
                    "     INNER JOIN  CARDSXUSERS CRDUSR ON ELD.USR_ID = CRDUSR.USR_ID ",
                    "     LEFT OUTER JOIN REMOTEPRINTERCARDSXBATCH RPBX ON  (RPBX.ISS_ID = CRDUSR.ISS_ID AND RPBX.CD_ID = CRDUSR.CD_ID AND RPBX.CRD_SNR = CRDUSR.CRD_SNR AND RPBX.RPCB_ID IN (SELECT RPCB_ID FROM REMOTEPRINTERCARDS_BATCH WHERE RPCB_STATUS <> 'A' AND RPCB_STATUS <> 'I')) ",
                    "WHERE LA.LA_STATUS = 'A' ",
                     " AND RPBX.RPCB_ID IS NULL ",
                     " AND ELD.EY_STATUS = 'A' ",
                     " AND CRDUSR.CRDUSR_STATUS = 'T' ",
                    !string.IsNullOrEmpty(pLA_DESC) ? " AND LA.LA_DESC LIKE '%" + pLA_DESC.ToUpper().Replace("'", "''") + "%'" : "",
                    " GROUP BY LA.LA_ID, LA.LA_DESC");
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a new exception with a fixed message, keeping the
                // cause as the inner exception.
                throw new Exception("Erro ao retornar a lista de locais de agenda.", ex);
            }
        }

        /// <summary>
        /// Active places ordered by description, filtered by the same upper-cased, quote-doubled
        /// contains-match as ListCardsNoPrinted.
        /// </summary>
        public static IObject[] List(string pLA_DESC)
        {
            try
            {
                return CYREVIA.Mercury.Library.Base.Object.List(typeof(LocalAgenda),
                    "SELECT LA_ID, LA_DESC FROM LOCALAGENDA WHERE LA_STATUS = 'A' ",
                    (!string.IsNullOrEmpty(pLA_DESC) ? " AND LA_DESC LIKE '%" + pLA_DESC.ToUpper().Replace("'", "''") + "%'": ""),
                    " ORDER BY LA_DESC");
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao retornar a lista de locais de agenda.", ex);
            }
        }
    }
}
