/*
 * Reads LINEMT rows in two ways. The constructors hand Class.Linemt and a SELECT text to the base
 * collection, while List runs a short id and description query directly and returns a DataTable.
 * The Obsolete error flag stops any compiled use of the type, List included.
 */
using System;
using System.Collections;
using System.Data;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class LinemtCollection : CollectionBase
    {
        #region Constructor Source
        public LinemtCollection() : base() { }
        #endregion
    
        #region Constructor Output
        /// <summary>
        /// Filter is placed straight after the table name and has to hold its own WHERE or ORDER BY
        /// text. The base call takes NumberofRegs before Page.
        /// </summary>
        public LinemtCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(Class.Linemt), NumberofRegs, Page, "SELECT LM_ID,LT_CODE,LOC_CODE,LM_DESC,LM_DESCSHORT,LM_VIADESC,LM_STATUS,LM_REGDATE,LM_REGUSER,LR_ID,LM_SECTION,ISS_ID,LM_EXTCODE FROM LINEMT " + Filter) {}
        public LinemtCollection(bool All) : base(typeof(Class.Linemt), "SELECT LM_ID,LT_CODE,LOC_CODE,LM_DESC,LM_DESCSHORT,LM_VIADESC,LM_STATUS,LM_REGDATE,LM_REGUSER,LR_ID,LM_SECTION,ISS_ID,LM_EXTCODE FROM LINEMT  " + (All ? "" : "") + " ORDER BY LM_DESC ") { }
        public static DataTable List(bool All)
        {
            // Only LM_ID and LM_DESC are selected, sorted by description. A new database object is
            // created on every call.
            SqlQuery clsSelect = new SqlQuery(DataBase.Instance.CreateDatabase(), "SELECT LM_ID,LM_DESC FROM LINEMT " + " ORDER BY LM_DESC");

            return clsSelect.ExecuteDataTable();
        }
        #endregion
    }
}
