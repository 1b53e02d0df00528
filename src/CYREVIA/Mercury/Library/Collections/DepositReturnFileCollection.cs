/*
 * Collects deposit return file headers. The single constructor sends one fixed query over
 * DEPOSITRETURNFILESMT, sorted newest upload first by DRF_UPLOADDATE DESC, with the
 * DepositReturnFile element type.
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
	/// Summary description for DepositReturnFileCollection.
	/// </summary>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class DepositReturnFileCollection : CollectionBase
	{
		#region Constructors
		
        /// <summary>
        /// No filter or paging values can be given, so every header row is requested.
        /// </summary>
        public DepositReturnFileCollection()
            : base(typeof(DepositReturnFile), new object[1] { "SELECT DRF_ID,DRF_FILENAME,DRF_UPLOADDATE,DRF_BANKDATE,DRF_PROCESSDATE,DRF_RECORDS,DRF_MESSAGE,DRF_STATUS,DRF_REGDATE,DRF_REGUSER FROM DEPOSITRETURNFILESMT ORDER BY DRF_UPLOADDATE DESC" })
		{}

		#endregion
	}
}
