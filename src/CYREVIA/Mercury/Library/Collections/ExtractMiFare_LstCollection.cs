/*
 * Pairs card records from CARDSXUSERS with their owners' names from USERS and hands the query to
 * the base collection constructor as ExtractMifare_Lst items.
 */
using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;
using System.Windows.Forms;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class ExtractMiFare_LstCollection : CollectionBase
    {
        #region Constructor

        public ExtractMiFare_LstCollection()
            : base()
        { }

        /// <summary>
        /// The columns are aliased with an MF_ prefix plus USERNAME. Filter follows the join, so it
        /// must be empty or a WHERE clause. Results are sorted by USR_NAME.
        /// </summary>
        public ExtractMiFare_LstCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(ExtractMifare_Lst), NumberofRegs, Page, new object[1] { @"SELECT CARDSXUSERS.ISS_ID AS  MF_ISS_ID,
CARDSXUSERS.CD_ID AS MF_CD_ID ,
CARDSXUSERS.CRD_SNR AS MF_CRD_SNR,
USERS.USR_NAME AS USERNAME
 FROM CARDSXUSERS JOIN USERS ON CARDSXUSERS.USR_ID = USERS.USR_ID
 " + Filter + " ORDER BY USR_NAME" })
        { }

        #endregion
    }
}
