/*
 * Reads rows from WEBEXCEPTIONS through three ReturnExceptions overloads: all rows paged, the rows
 * with one WE_ID, and the rows within a registration-date range, paged. The class holds no state,
 * and each call gets a new database object from Instance.CreateDatabase.
 */
using System.Data;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class WebExceptions
    {
        /// <summary>
        /// Ordering by WE_ID gives the paging in ReturnData a fixed row order.
        /// </summary>
        private const string QUERYSELECTEXCEPTIONS = "SELECT WE_ID,WE_PROJECT,WE_STACKTRACE,WE_DESC,WE_REGDATE FROM WEBEXCEPTIONS ORDER BY WE_ID";
        /// <summary>
        /// Both bounds are inclusive, so a row stamped exactly at pInitialDate or pEndDate is
        /// returned.
        /// </summary>
        private const string QUERYSELECTEXCEPTIONS_PERIOD = "SELECT WE_ID,WE_PROJECT,WE_STACKTRACE,WE_DESC,WE_REGDATE FROM WEBEXCEPTIONS WHERE WE_REGDATE >= >>WE_INITIALDATE AND WE_REGDATE <= >>WE_ENDDATE ORDER BY WE_ID";
        private const string QUERYSELECTEXCEPTIONSID  = "SELECT WE_ID,WE_PROJECT,WE_STACKTRACE,WE_DESC,WE_REGDATE FROM WEBEXCEPTIONS WHERE WE_ID = >>WE_ID";


        public WebExceptions() { }


        /// <summary>
        /// Retorna uma Coleção de Exceptions
        /// </summary>
        public Data ReturnExceptions(int pPage, int pRegsPerPage)
        {
            SelectCommand _select = new SelectCommand(QUERYSELECTEXCEPTIONS);
            return _select.ReturnData(Mercury.Library.DataBase.Instance.CreateDatabase(), pPage, pRegsPerPage);
        }

        /// <summary>
        /// Retorna uma Coleção de Exceptions pelo ID
        /// </summary>
        public DataTable ReturnExceptions(int pExceptionID)
        {
            // Uses SqlQuery with AddParameter instead of SelectCommand and returns an unpaged
            // DataTable.
            SqlQuery _select = new SqlQuery(Mercury.Library.DataBase.Instance.CreateDatabase(), QUERYSELECTEXCEPTIONSID);
            _select.AddParameter("WE_ID", pExceptionID);
            return _select.ExecuteDataTable();
        }

        /// <summary>
        /// Retorna uma Coleção de Exceptions dentro de um período
        /// </summary>
        /// <param name="pInitialDate">Data Inicial</param>
        /// <param name="pEndDate">Data Final</param>
        /// <param name="pPage">Página</param>
        /// <param name="pRegsPerPage">Registros por Página</param>
        public Data ReturnExceptions(string pInitialDate, string pEndDate, int pPage, int pRegsPerPage)
        {
            SelectCommand _select = new SelectCommand(QUERYSELECTEXCEPTIONS_PERIOD);
            // The dates are bound as strings, so their format must be one the database can compare
            // with WE_REGDATE.
            _select.Fields.Add("WE_INITIALDATE", pInitialDate);
            _select.Fields.Add("WE_ENDDATE", pEndDate);
            return _select.ReturnData(Mercury.Library.DataBase.Instance.CreateDatabase(), pPage, pRegsPerPage);
        }

    }
}
