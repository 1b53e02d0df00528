/*
 * Returns one page of a caller-supplied SQL query. It fills the requested rows through a data
 * adapter, then runs a second query that counts every row of the same statement. The page, its
 * number, the page size, the total and the page count are packed into a DataProcess. The other
 * overload returns the whole result as a DataTable.
 */
using System;
using CYREVIA.Mercury.Library.Class;
using System.Data.Common;
using System.Data;
using CYREVIA.Framework.DataBase;
using System.Data.SqlClient;

namespace CYREVIA.Mercury.Library.Base
{
    public class DataProcess
    {
        private DataTable _Data;
        private int _AtualPage;
        private int _NumberOfRegs;
        private int _TotalNumberOfRegs;
        private int _NumberOfPages;

        public DataTable Data { get { return _Data; } set { _Data = value; } }
        public int AtualPage { get { return _AtualPage; } set { _AtualPage = value; } }
        public int NumberOfRegs { get { return _NumberOfRegs; } set { _NumberOfRegs = value; } }
        public int TotalNumberOfRegs { get { return _TotalNumberOfRegs; } set { _TotalNumberOfRegs = value; } }
        public int NumberOfPages { get { return _NumberOfPages; } set { _NumberOfPages = value; } }

        public DataProcess(DataTable pDt, int pAtualPage, int pNumberOfRegs, int pTotalNumberOfRegs, int pNumberOfPages)
        {
            _Data = pDt;
            _AtualPage = pAtualPage;
            _NumberOfRegs = pNumberOfRegs;
            _TotalNumberOfRegs = pTotalNumberOfRegs;
            _NumberOfPages = pNumberOfPages;
        }

    }

    public class DataPaging
    {

        public static DataProcess ReturnDataPaging(string pQuery, int pPage, int pNumberofregs)
        {
            int lFrom = 0;

            // Callers pass 1-based page numbers; the 0-based value gives the skip count, so page 3
            // at 20 per page starts at row 40.
            pPage -= 1;

            lFrom = pPage * pNumberofregs;

            int lAux = 0;
            int lAux2 = 0;

            string lQuery = pQuery;
            DataSet ds = new DataSet();
            DbDataAdapter da = Mercury.Library.DataBase.Instance.CreateDatabase().CreateDataAdapter();
            da.SelectCommand.CommandTimeout = 300;
            da.SelectCommand.CommandText = lQuery;
            // Reads past the first lFrom rows of the result and keeps at most pNumberofregs of the
            // rows that follow.
            da.Fill(ds, lFrom, pNumberofregs, "Table");

            string lQuery2 = lQuery;

            // SQL Server rejects ORDER BY inside a derived table, so the text from the first
            // upper-case ORDER BY onward is cut off before wrapping; ordering does not change the
            // count.
            if (lQuery2.IndexOf("ORDER BY") >= 0)
                lQuery2 = lQuery2.Substring(0, lQuery2.IndexOf("ORDER BY")) + " ";

            lQuery2 = "SELECT COUNT(1) FROM (" + lQuery2 + ") QUERY ";
            
            SqlQuery q = new SqlQuery(DataBase.Instance.CreateDatabase(), lQuery2);
            lAux = Convert.ToInt32(q.ExecuteScalar());

            // Ceiling division: 45 rows at 20 per page give 2 + 1 = 3 pages, and 40 rows give
            // exactly 2. A page size of 0 throws DivideByZeroException.
            lAux2 = lAux/pNumberofregs + (lAux % pNumberofregs == 0 ? 0 : 1);

            // pPage += 1 hands back the caller's original 1-based page number.
            return new DataProcess(ds.Tables[0], pPage += 1, pNumberofregs, lAux, lAux2);
        }

        public static DataTable ReturnDataPaging(string pQuery)
        {         
            SqlQuery s = new SqlQuery(DataBase.Instance.CreateDatabase(), pQuery);       
            
            return (s.ExecuteDataTable());
        }

    }
}
