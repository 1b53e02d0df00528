/*
 * Supplies ISSUERS queries to the base collection constructors as Issuer items.
 */
using System;
using System.Collections;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.DataObjects;
using System.Data.OleDb;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Summary description for IssuerCollection.
	/// </summary>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class IssuerCollection : CollectionBase
	{
        #region Constructors

        public IssuerCollection()
            : base()
        {
        }

		/// <summary>
		/// Filter comes before ORDER BY ISS_ID, so it must be empty or a WHERE clause.
		/// </summary>
		public IssuerCollection(Int32 Page,Int32 NumberofRegs, String Filter) : base (typeof(Issuer), NumberofRegs, Page, new object[1]{"SELECT ISS_ID,ISS_DESCSHORT,ISS_DESCLONG,ISS_KEY_STR,"+
			"ISS_KEY_ID,ISS_CERTIFICATE,ISS_STATUS,ISS_REGDATE,ISS_REGUSER,ISS_SAMDF FROM ISSUERS " + Filter + " ORDER BY ISS_ID"})
		{}
		
		/// <summary>
		/// When All is false, only rows with ISS_STATUS 'A' are selected. Either way the rows are
		/// sorted by ISS_ID, then ISS_DESCSHORT.
		/// </summary>
		public IssuerCollection(Boolean All):base (typeof(Issuer), new object[1]{"SELECT ISS_ID,ISS_DESCSHORT,ISS_DESCLONG,ISS_KEY_STR,ISS_KEY_ID,ISS_CERTIFICATE,"+
			"ISS_STATUS,ISS_REGDATE,ISS_REGUSER,ISS_SAMDF FROM ISSUERS  "+ (All ? " " : "WHERE ISS_STATUS = 'A'") + " ORDER BY ISS_ID,ISS_DESCSHORT"}){}
        #endregion

    }
}
