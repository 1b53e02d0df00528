/*
 * Holds one error line recorded for a provider upload, matching the columns of
 * PROVIDERUPLOADLINEERROR. Values enter only through the constructor, which calls Build, and are
 * read back through get-only properties. Build also makes a one-row DataTable whose columns come
 * from reflecting Build's own parameters, and stores that row in the inherited Row. The query
 * constants fetch the line numbers and error texts of one upload, ordered by sequence number.
 */
using System;
using System.Reflection;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.Exceptions;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    public sealed class UploadLineError : CYREVIA.Mercury.Library.Base.Object
    {
        #region TABLES and QUERY'S

        #region PROVIDERUPLOADLINEERROR
        /// <summary>
        /// Has a single member with value 0, named like the CONST_UploadLineError_Info query.
        /// </summary>
        public enum SelectType : int
        {
            UploadLineError_Info = 0
        };

        /// <summary>
        /// Public copy of the line-error query; QUERY_UploadLineError_Info below holds the same
        /// text privately.
        /// </summary>
        public const string CONST_UploadLineError_Info =
            @"SELECT PUPL_LINENUMBER, PUPL_LINEERROR
                                                            FROM PROVIDERUPLOADLINEERROR
                                                            WHERE PUP_ID = >>PUP_ID
                                                            ORDER BY PUPL_SEQNBR";

        const string QUERY_UploadLineError_Info =
            @"SELECT PUPL_LINENUMBER, PUPL_LINEERROR
                                                            FROM PROVIDERUPLOADLINEERROR
                                                            WHERE PUP_ID = >>PUP_ID
                                                            ORDER BY PUPL_SEQNBR";

        /// <summary>
        /// Backing fields with no setters; Build is the only code that writes them.
        /// </summary>
        private decimal _PUP_ID;
        private decimal _PUPL_SEQNBR;
        private string _PUPL_LINE;
        private decimal _PUPL_LINENUMBER;
        private DateTime _PUPL_REGDATE;
        private string _PUPL_REGUSER;
        private string _PUPL_STATUS;
        private string _PUPL_LINEERROR;

        public UploadLineError(decimal pPUP_ID, decimal pPUPL_SEQNBR, string pPUPL_LINE, decimal pPUPL_LINENUMBER, DateTime pPUPL_REGDATE, string pPUPL_REGUSER, string pPUPL_STATUS, string pPUPL_LINEERROR)
        {
            Build(pPUP_ID, pPUPL_SEQNBR, pPUPL_LINE, pPUPL_LINENUMBER, pPUPL_REGDATE, pPUPL_REGUSER, pPUPL_STATUS, pPUPL_LINEERROR);
        }

        public decimal PUP_ID
        {
            get { return _PUP_ID; }
        }
        public decimal PUPL_SEQNBR
        {
            get { return _PUPL_SEQNBR; }
        }
        public string PUPL_LINE
        {
            get { return _PUPL_LINE; }
        }
        public decimal PUPL_LINENUMBER
        {
            get { return _PUPL_LINENUMBER; }
        }
        public DateTime PUPL_REGDATE
        {
            get { return _PUPL_REGDATE; }
        }
        public string PUPL_REGUSER
        {
            get { return _PUPL_REGUSER; }
        }
        public string PUPL_STATUS
        {
            get { return _PUPL_STATUS; }
        }
        public string PUPL_LINEERROR
        {
            get { return _PUPL_LINEERROR; }
        }


        #endregion PROVIDERUPLOADLINEERROR as VW

        #endregion TABLES and QUERY'S

        #region Methods

        /// <summary>
        /// Constructor que recebe os campos da tabela
        /// </summary>
        /// <param name="PUP_ID"></param>
        /// <param name="PUPL_SEQNBR"></param>
        /// <param name="PUPL_LINE"></param>
        /// <param name="PUPL_LINENUMBER"></param>
        /// <param name="PUPL_REGDATE"></param>
        /// <param name="PUPL_REGUSER"></param>
        /// <param name="PUPL_STATUS"></param>
        /// <param name="PUPL_LINEERROR"></param>
        public void Build(decimal pPUP_ID, decimal pPUPL_SEQNBR, string pPUPL_LINE, decimal pPUPL_LINENUMBER, DateTime pPUPL_REGDATE, string pPUPL_REGUSER, string pPUPL_STATUS, string pPUPL_LINEERROR)
        {
            _PUP_ID = pPUP_ID;
            _PUPL_LINE = pPUPL_LINE;
            _PUPL_LINENUMBER = pPUPL_LINENUMBER;
            _PUPL_LINEERROR = pPUPL_LINEERROR;
            _PUPL_REGDATE = pPUPL_REGDATE;
            _PUPL_REGUSER = pPUPL_REGUSER;
            _PUPL_SEQNBR = pPUPL_SEQNBR;
            _PUPL_STATUS = pPUPL_STATUS;

            // The table is built on each call, with one column per parameter of Build, named after
            // the parameter (pPUP_ID and so on) and typed by its type (decimal, string or
            // DateTime).
            DataTable dtValue = new DataTable();
            // GetMethod by name alone works while Build has a single overload; a second public
            // Build would make it throw AmbiguousMatchException.
            MethodInfo method = GetType().GetMethod("Build");
            foreach (ParameterInfo param in method.GetParameters())
            {
                dtValue.Columns.Add(param.Name, param.ParameterType);
            }
            DataRow dtrBuildRow = dtValue.NewRow();
            // GetParameters returns parameters in declaration order, so this array has to follow
            // the same order for each value to land in the column of matching type.
            dtrBuildRow.ItemArray = new object[] { pPUP_ID, pPUPL_SEQNBR, pPUPL_LINE, pPUPL_LINENUMBER, pPUPL_REGDATE, pPUPL_REGUSER, pPUPL_STATUS, pPUPL_LINEERROR };
            // The row comes from NewRow and is never added to dtValue.Rows, so it stays detached.
            Row = dtrBuildRow;
        }

        #endregion Methods

    }
}
