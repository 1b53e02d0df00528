/*
 * Declares a collection of Class.OpenPOSSession records. Each record is a POS session whose
 * ps_endsession is null, joined to its device description and to the user name of the session's
 * personnel.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]    
    [Obsolete("Não deve ser utilizada",true)]
    public sealed class OpenPOSSessionCollection : CollectionBase
    {
        public OpenPOSSessionCollection() : base() { }
		
        /// <summary>
        /// Filter is inserted after "ps.ps_endsession is null", so it must begin with AND. It must
        /// not contain its own ORDER BY, because the query always ends with newest-start-first
        /// ordering.
        /// </summary>
        public OpenPOSSessionCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.OpenPOSSession), NumberofRegs, Page, "SELECT PS.PS_ID,\r\n           PS.PS_STARTSESSION,\r\n           PS.PD_CODE,\r\n           PS.PRS_ID,\r\n           PD.PD_DESC,\r\n           USR.usr_name\r\n      FROM POS_SESSION PS JOIN POS_DEVICE POS ON POS.PD_CODE = PS.PD_CODE \r\n      JOIN POS_DEVICE PD on ps.pd_code = pd.pd_code\r\n      JOIN PERSONNEL PER ON ps.prs_id = per.prs_id\r\n      JOIN users usr on usr.usr_id = PER.usr_id\r\n      where ps.ps_endsession is null " + Filter + " ORDER BY PS.PS_STARTSESSION DESC")
        { }
        
    }
}
