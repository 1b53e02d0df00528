/*
 * Builds KeyBoardMessages collections from KEYBOARDMESSAGES through its CollectionBase base. It
 * offers either a page with a caller filter or the whole table with an optional active-status
 * test.
 */
using System;
using System.Collections;
using System.Data.Common;
using CYREVIA.Mercury.Library.Class;
using System.Data.OracleClient;
using System.Data.SqlClient;
using CYREVIA.Mercury.Library;

namespace CYREVIA.Mercury.Library.Collections
{
	[Serializable]
	[Obsolete("Não deve ser utilizada", true)]
	public sealed class KeyBoardMessagesCollection : CollectionBase
	{
		public KeyBoardMessagesCollection():base() {}
		/// <summary>
		/// Filter follows the table name and nothing is appended after it, so it may carry both
		/// WHERE and ORDER BY.
		/// </summary>
		public KeyBoardMessagesCollection(int Page, int NumberofRegs, string Filter):
									base(typeof(KeyBoardMessages), NumberofRegs, Page,
											@"SELECT MSG_ID,KBMSG_ID,KBMSG_LINE,KBMSG_TEXT,KBMSG_REGDATE,KBMSG_REGUSER,KBMSG_STATUS FROM KEYBOARDMESSAGES " + Filter)
        {}

        /// <summary>
        /// All = true appends a space and returns every row. All = false ends the statement with
        /// "WHERE KBMSG_STATUS = 'A'". Neither adds a sort.
        /// </summary>
        public KeyBoardMessagesCollection(bool All):
			base(typeof(KeyBoardMessages),
					"SELECT MSG_ID,KBMSG_ID,KBMSG_LINE,KBMSG_TEXT,KBMSG_REGDATE,KBMSG_REGUSER,KBMSG_STATUS FROM KEYBOARDMESSAGES " + (All ? " " : "WHERE KBMSG_STATUS = 'A'"))
        { }
    }
}
