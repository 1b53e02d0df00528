/*
 * Lists the detail rows of one deposit return file by querying DEPOSITRETURNFILESDT for that
 * file's DRF_ID. The query text goes to the base constructor with the DepositReturnFileItem type.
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
	/// Summary description for DepositReturnFileItemCollection.
	/// </summary>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class DepositReturnFileItemCollection : CollectionBase
    {
        #region Constructors

        /// <summary>
        /// returnfilebank.ID is read while the argument is built, so a null returnfilebank throws
        /// before the base constructor runs. The ID is appended as text, so an ID of 42 gives WHERE
        /// DRF_ID = 42.
        /// </summary>
        public DepositReturnFileItemCollection(DepositReturnFile returnfilebank)
            : base(typeof(DepositReturnFileItem), new object[1] { "SELECT DRF_ID,DFD_ID,DFD_STATUS,DFD_REGDATE,DFD_BANKAGENCY,DFD_IDENTIFIER,DFD_CASHVALUE,DFD_PYODERVALUE,DFD_TOTALVALUE,DFD_SOURCE,PRV_ID FROM DEPOSITRETURNFILESDT WHERE DRF_ID = " + returnfilebank.ID })
        { }

        public DepositReturnFileItemCollection()
            : base()
        { }  

        #endregion
    }
}
