/*
 * Lists POS sessions that are still open, with their device, user and linked transport provider,
 * for the base collection constructor as OpenPOSSessionTP items.
 */
using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.DataObjects;
using System.Data.OleDb;
using System.Windows.Forms;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Summary description for - OpenPOSSessionTPCollection. 
    /// </summary>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class OpenPOSSessionTPCollection : CollectionBase
    {

        #region Constructors

        public OpenPOSSessionTPCollection()
            : base()
        { }

        /// <summary>
        /// Inner joins drop sessions whose personnel is not 'A'. The LEFT JOINs keep sessions that
        /// have no active provider link, and their TP columns come back null. The query already
        /// ends in a WHERE clause, so Filter must be empty or start with AND. Newest sessions come
        /// first.
        /// </summary>
        public OpenPOSSessionTPCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(OpenPOSSessionTP), NumberofRegs, Page, new object[1] { @"SELECT 
PS.PS_ID,
PS.PS_STARTSESSION, 
PS.PD_CODE, 
PS.PRS_ID, 
POS.PD_DESC, 
TP.TP_ID, 
TP.TP_NAMEONCARD, 
U.USR_NAME
FROM POS_SESSION PS  JOIN POS_DEVICE POS ON POS.PD_CODE = PS.PD_CODE JOIN SCM_DEVICES S ON S.SD_ID= POS.SD_ID
LEFT JOIN TRANSPORTPROVIDERSXSCM_DEVICES TPS ON TPS.TPSD_STATUS = 'A' AND TPS.SD_ID = S.SD_ID
LEFT JOIN TRANSPORTPROVIDERS TP ON TP.TP_ID = TPS.TP_ID JOIN PERSONNEL P ON P.PRS_STATUS= 'A' AND P.PRS_ID = PS.PRS_ID
JOIN USERS U ON U.USR_ID = P.USR_ID  WHERE  POS.PD_STATUS = 'A' AND PS.PS_ENDSESSION IS NULL "
        + Filter +
        @" ORDER BY PS.PS_STARTSESSION DESC"
})
        { }

        #endregion

    }
}
