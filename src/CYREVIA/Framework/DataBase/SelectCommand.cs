/*
 * Runs SELECT statements whose >> markers are bound from the base command's fields, and returns a
 * page of rows, a single row, a scalar, a table or a data set. Paged reads append the base
 * Condition, upper-case the text and bind parameters with the database's prefix before fetching
 * the page. On SQL Server the page comes from a data adapter that skips to the start record; on
 * Oracle, after the session date format is set, it comes from a ROWNUM wrapper, except in the
 * sorted overload. Each paged read then counts all matching rows with a COUNT(1) wrapper and packs
 * the rows and page totals into Data. The unpaged reads run the stored text without Condition or
 * upper-casing.
 */
namespace CYREVIA.Framework.DataBase
{
    using System;
    using System.Data;
    using System.Data.Common;

    public sealed class SelectCommand : BaseCommand
    {
        /// <summary>
        /// Set only by the two-argument constructor and read only by the parameterless ReturnData.
        /// </summary>
        private DataBase gDataBase = null;
        private string gSelectCommand = string.Empty;

        public SelectCommand(string pSelectCommand)
        {
            this.gSelectCommand = pSelectCommand;
        }

        public SelectCommand(DataBase pDataBase, string pSelectCommand)
        {
            this.gDataBase = pDataBase;
            this.gSelectCommand = pSelectCommand;
        }

        private void FillParameters(SqlQuery pSqlQuery)
        {
            string pIndicator = ":";
            if (pSqlQuery.DataBase.DataBaseType == DataBaseType.SqlServer) pIndicator = "@";

            pSqlQuery.Query = pSqlQuery.Query.Replace(">>", pIndicator);

            IDataParameter pParameter;
            foreach (DBItem pDBItem in Fields)
            {
                pParameter = pSqlQuery.DataBase.CreateParameter();
                pParameter.ParameterName = pIndicator + pDBItem.fieldname;
                pParameter.Value = pDBItem.value;
                pParameter.DbType = FormatType(pDBItem.type);
                pSqlQuery.Parameters.Add(pParameter);
            }
        }

        /// <summary>
        /// Retorna tupas de dados conforme a String de busca definida.
        /// </summary>
        /// <param name="page">Página Selecionada</param>
        /// <param name="numberofregisters">Quantidade de resultados por página</param>
        /// <returns></returns>
        public Data ReturnData(Transaction pTransaction, int page, int numberofregisters)
        {
            // Only the transaction's DataBase is used for the paged read.
            return ReturnData(pTransaction.DataBase, page, numberofregisters);
        }

        /// <summary>
        /// Retorna tupas de dados conforme a String de busca definida.
        /// </summary>
        /// <param name="page">Página Selecionada</param>
        /// <param name="numberofregisters">Quantidade de resultados por página</param>
        /// <returns></returns>
        public Data ReturnData(DataBase pDataBase, int page, int numberofregisters)
        {

            try
            {
                // -1 asks for every row by making the page size int.MaxValue. page arrives 1-based
                // and becomes 0-based here, so page 3 with 20 rows gives pageRecord 40.
                if (numberofregisters == -1) numberofregisters = int.MaxValue;
                page--;
                int pageRecord = page * numberofregisters;


                // Condition is appended as raw text and the whole statement is upper-cased, string
                // literals included, so the ORDER BY search below matches whatever case the caller
                // used.
                string lQuery = gSelectCommand + Condition;
                lQuery = lQuery.ToUpper();

                SqlQuery lSqlQuery = new SqlQuery(pDataBase, lQuery);
                // Binding rewrites the markers only in lSqlQuery.Query; lQuery keeps its >>
                // markers for the Oracle wrapper and the count query.
                FillParameters(lSqlQuery);

                DataTable lTable = new DataTable();

                if (pDataBase.DataBaseType == DataBaseType.SqlServer)
                {
                    // The adapter gets its own command and connection with the bound parameters
                    // copied over. Fill with start 40 and max 20 returns rows 41 to 60 into a
                    // table named Table.
                    DbDataAdapter lAdapter = FillSqlParameters(lSqlQuery, pDataBase);
                    DataSet pDataSet = new DataSet();
                    lAdapter.Fill(pDataSet, pageRecord, numberofregisters, "Table");
                    lTable = pDataSet.Tables[0];
                }
                else
                {
                    // Fixes the session date format before the data query, so implicit date and
                    // text conversions use this layout.
                    string sData = string.Format("ALTER SESSION SET NLS_DATE_FORMAT = '{0}'",
                        "MM/dd/yyyy HH24:mi:ss");

                    SqlQuery queryData = new SqlQuery(pDataBase, sData);
                    queryData.ExecuteNonQuery();

                    // An inner ROWNUM <= pageRecord + size and an outer rnum > pageRecord select
                    // one page: with 40 and 20, rows 41 to 60 in the inner query's order. The rnum
                    // column is added to the returned table.
                    string lPagedQuery = @"select *
                                      from ( select /*+ FIRST_ROWS(n) */
                                      topn.*, ROWNUM rnum
                                          from ( " +
                                           lQuery +
                                             @" ) topn
                                          where ROWNUM <= " + (pageRecord + numberofregisters) + @" )
                                    where rnum  > " + pageRecord;

                    lSqlQuery = new SqlQuery(pDataBase, lPagedQuery);
                    // The wrapper is a new SqlQuery built from lQuery, so its markers are replaced
                    // and its parameters are bound again.
                    FillParameters(lSqlQuery);
                    lTable = lSqlQuery.ExecuteDataTable();
                }

                string lTotalQuery = lQuery;
                // Drops everything from the first ORDER BY onward, wherever it occurs, before the
                // rest is wrapped in a count.
                if (lTotalQuery.IndexOf("ORDER BY") >= 0)
                    lTotalQuery = lTotalQuery.Substring(0, lTotalQuery.IndexOf("ORDER BY")) + " ";

                lTotalQuery = "SELECT COUNT(1) FROM (" + lTotalQuery + ") QUERY ";
                lTotalQuery = lTotalQuery.ToUpper();

                // Reuses the last SqlQuery for the count, clearing its parameters first because
                // FillParameters appends a fresh set on each call.
                lSqlQuery.Query = lTotalQuery;
                lSqlQuery.Parameters.Clear();
                FillParameters(lSqlQuery);

                int totalRecords = Convert.ToInt32(lSqlQuery.ExecuteScalar());

                // Ceiling division: 45 rows at 20 per page give 2 remainder 5, so 3 pages; no rows
                // give 0 pages.
                int totalPages = totalRecords / numberofregisters;
                int resto = totalRecords % numberofregisters;

                if (resto != 0) totalPages++;

                // page + 1 restores the caller's 1-based page number.
                return new Data(lTable, page + 1, totalPages, totalRecords, numberofregisters);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Retorna tupas de dados conforme a String de busca definida.
        /// </summary>
        /// <param name="page">Página Selecionada</param>
        /// <param name="numberofregisters">Quantidade de resultados por página</param>
        /// <returns></returns>
        public Data ReturnDataNotOrdered(DataBase pDataBase, int page, int numberofregisters)
        {

            try
            {
                if (numberofregisters == -1) numberofregisters = int.MaxValue;
                page--;
                int pageRecord = page * numberofregisters;


                string lQuery = gSelectCommand + Condition;
                lQuery = lQuery.ToUpper();

                SqlQuery lSqlQuery = new SqlQuery(pDataBase, lQuery);
                FillParameters(lSqlQuery);

                DataTable lTable = new DataTable();

                if (pDataBase.DataBaseType == DataBaseType.SqlServer)
                {
                    DbDataAdapter lAdapter = FillSqlParameters(lSqlQuery, pDataBase);
                    DataSet pDataSet = new DataSet();
                    lAdapter.Fill(pDataSet, pageRecord, numberofregisters, "Table");
                    lTable = pDataSet.Tables[0];
                }
                else
                {
                    string sData = string.Format("ALTER SESSION SET NLS_DATE_FORMAT = '{0}'",
                        "MM/dd/yyyy HH24:mi:ss");

                    SqlQuery queryData = new SqlQuery(pDataBase, sData);
                    queryData.ExecuteNonQuery();

                    string lPagedQuery = @"select *
                                      from ( select /*+ FIRST_ROWS(n) */
                                      topn.*, ROWNUM rnum
                                          from ( " +
                                           lQuery +
                                             @" ) topn
                                          where ROWNUM <= " + (pageRecord + numberofregisters) + @" )
                                    where rnum  > " + pageRecord;

                    lSqlQuery = new SqlQuery(pDataBase, lPagedQuery);
                    FillParameters(lSqlQuery);
                    lTable = lSqlQuery.ExecuteDataTable();
                }

                // Paging works as in ReturnData, but the count here keeps any ORDER BY and wraps
                // the full upper-cased query.
                string lTotalQuery = lQuery;
                lTotalQuery = "SELECT COUNT(1) FROM (" + lTotalQuery + ") QUERY ";
                lTotalQuery = lTotalQuery.ToUpper();

                lSqlQuery.Query = lTotalQuery;
                lSqlQuery.Parameters.Clear();
                FillParameters(lSqlQuery);

                int totalRecords = Convert.ToInt32(lSqlQuery.ExecuteScalar());

                int totalPages = totalRecords / numberofregisters;
                int resto = totalRecords % numberofregisters;

                if (resto != 0) totalPages++;

                return new Data(lTable, page + 1, totalPages, totalRecords, numberofregisters);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// On SQL Server this pages through the adapter; on Oracle it runs the bound query as is
        /// and returns all of its rows. Either way, pSortExpression uses DataView sort syntax, such
        /// as NAME DESC, and orders only the rows already fetched.
        /// </summary>
        public Data ReturnData(DataBase pDataBase, string pSortExpression, int page, int numberofregisters)
        {
            try
            {
                if (numberofregisters == -1) numberofregisters = int.MaxValue;
                page--;
                int pageRecord = page * numberofregisters;


                string lQuery = gSelectCommand + Condition;
                lQuery = lQuery.ToUpper();

                SqlQuery lSqlQuery = new SqlQuery(pDataBase, lQuery);
                FillParameters(lSqlQuery);

                DataTable lTable = new DataTable();

                if (pDataBase.DataBaseType == DataBaseType.SqlServer)
                {
                    DbDataAdapter lAdapter = FillSqlParameters(lSqlQuery, pDataBase);
                    DataSet pDataSet = new DataSet();
                    lAdapter.Fill(pDataSet, pageRecord, numberofregisters, "Table");
                    lTable = pDataSet.Tables[0];
                }
                else
                {
                    string sData = string.Format("ALTER SESSION SET NLS_DATE_FORMAT = '{0}'",
                        "MM/dd/yyyy HH24:mi:ss");

                    SqlQuery queryData = new SqlQuery(pDataBase, sData);
                    queryData.ExecuteNonQuery();
                    // lSqlQuery already has its markers replaced and its parameters bound by the
                    // call above.
                    lTable = lSqlQuery.ExecuteDataTable();
                }

                lTable.DefaultView.Sort = pSortExpression;

                string lTotalQuery = lQuery;
                if (lTotalQuery.IndexOf("ORDER BY") >= 0)
                    lTotalQuery = lTotalQuery.Substring(0, lTotalQuery.IndexOf("ORDER BY")) + " ";

                lTotalQuery = "SELECT COUNT(1) FROM (" + lTotalQuery + ") QUERY ";
                lTotalQuery = lTotalQuery.ToUpper();

                lSqlQuery.Query = lTotalQuery;
                lSqlQuery.Parameters.Clear();
                FillParameters(lSqlQuery);

                int totalRecords = Convert.ToInt32(lSqlQuery.ExecuteScalar());

                int totalPages = totalRecords / numberofregisters;
                int resto = totalRecords % numberofregisters;

                if (resto != 0) totalPages++;

                // The sorted DefaultView is returned in place of the table, so the sort order is
                // kept.
                return new Data(lTable.DefaultView, page + 1, totalPages, totalRecords, numberofregisters);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Builds a SQL Server adapter with a fresh command and connection, copying the name, value
        /// and DbType of each parameter already on the SqlQuery. After FillParameters has run on
        /// the same query, the &gt;&gt; replacement finds nothing left to change.
        /// </summary>
        private DbDataAdapter FillSqlParameters(SqlQuery lQuery, DataBase pDataBase)
        {
            string lIndicator = "@";

            lQuery.Query = lQuery.Query.Replace(">>", lIndicator);

            IDataParameter pParameter;
            DbDataAdapter lDataAdapter = pDataBase.CreateDataAdapter();
            IDbDataAdapter lSelectAdapter = lDataAdapter;
            lSelectAdapter.SelectCommand = pDataBase.CreateCommand();
            lSelectAdapter.SelectCommand.Connection = pDataBase.CreateConnection();
            lSelectAdapter.SelectCommand.CommandText = lQuery.Query;
            // The timeout is in seconds.
            lSelectAdapter.SelectCommand.CommandTimeout = 300;
            foreach (IDataParameter pDBItem in lQuery.Parameters)
            {
                pParameter = lSelectAdapter.SelectCommand.CreateParameter();
                pParameter.ParameterName = pDBItem.ParameterName;
                pParameter.Value = pDBItem.Value;
                pParameter.DbType = pDBItem.DbType;
                lSelectAdapter.SelectCommand.Parameters.Add(pParameter);
            }

            return lDataAdapter;
        }

        /// <summary>
        /// Retorna uma única tupa de resultado
        /// </summary>
        /// <returns></returns>
        public DataRow ReturnDataRow(DataBase pDataBase)
        {
            // The single-row, scalar and table reads below use gSelectCommand alone, without
            // Condition or upper-casing.
            SqlQuery lSqlQuery = new SqlQuery(pDataBase, gSelectCommand);
            FillParameters(lSqlQuery);
            return lSqlQuery.ExecuteDataRow();
        }

        public DataRow ReturnDataRow(Transaction pTransaction)
        {
            // Here the Transaction itself is given to SqlQuery, whereas the paged reads take only
            // its DataBase.
            SqlQuery lSqlQuery = new SqlQuery(pTransaction, gSelectCommand);
            FillParameters(lSqlQuery);
            return lSqlQuery.ExecuteDataRow();
        }

        /// <summary>
        /// Retorna escalar da String de busca definida na classe SelectCommand.
        /// </summary>
        /// <returns></returns>
        public object ReturnScalar(Transaction pTransaction)
        {
            SqlQuery lSqlQuery = new SqlQuery(pTransaction, gSelectCommand);
            FillParameters(lSqlQuery);
            return lSqlQuery.ExecuteScalar();
        }

        /// <summary>
        /// Retorna escalar da String de busca definida na classe SelectCommand.
        /// </summary>
        /// <returns></returns>
        public object ReturnScalar(DataBase pDataBase)
        {
            SqlQuery lSqlQuery = new SqlQuery(pDataBase, gSelectCommand);
            FillParameters(lSqlQuery);
            return lSqlQuery.ExecuteScalar();
        }

        /// <summary>
        /// Retorna tupas de dados conforme a pesquisa definida
        /// </summary>
        /// <returns></returns>
        public DataTable ReturnData(DataBase pDataBase)
        {
            SqlQuery lSqlQuery = new SqlQuery(pDataBase, gSelectCommand);
            FillParameters(lSqlQuery);
            return lSqlQuery.ExecuteDataTable();
        }

        public DataTable ReturnData(Transaction pTransaction)
        {
            SqlQuery lSqlQuery = new SqlQuery(pTransaction, gSelectCommand);
            FillParameters(lSqlQuery);
            return lSqlQuery.ExecuteDataTable();
        }

        public DataSet ReturnData()
        {
            // Needs gDataBase from the two-argument constructor; the base
            // FillConditionalParameters is called after the field parameters are filled.
            SqlQuery lSqlQuery = new SqlQuery(gDataBase, gSelectCommand);
            FillParameters(lSqlQuery);
            FillConditionalParameters(lSqlQuery);
            return lSqlQuery.ExecuteDataSet();
        }
    }
}
