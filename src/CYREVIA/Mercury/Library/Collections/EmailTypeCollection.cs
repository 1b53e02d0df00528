/*
 * Supplies EMAILTYPES queries, with the EmailType element type, to the base collection
 * constructors. Using the class is a compile error.
 */
using System;
using System.Collections;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.DataObjects;
using System.Data.OleDb;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class EmailTypeCollection : CollectionBase
	{

        #region Constructors

        public EmailTypeCollection()
            : base()
        { }
		
		/// <summary>
		/// Filter follows the table name, so it must be empty or a WHERE clause. No ORDER BY is
		/// added.
		/// </summary>
		public EmailTypeCollection(Int32 Page, Int32 NumberofRegs, String Filter)
            : base(typeof(EmailType), NumberofRegs, Page, new object[1] { "SELECT EMT_ID, EMT_DESC FROM EMAILTYPES " + Filter })
		{}
        #endregion

	}
}
