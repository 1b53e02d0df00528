/*
 * Declares a paged collection of Class.Personnel records joined to USERS to supply USR_NAME.
 * Obsolete is set with error false, so references to this type only raise a compiler warning
 * rather than an error, unlike the other collections here.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]    
    [Obsolete("Não deve ser utilizada. Não sofreu migração ainda",false)]
    public sealed class PersonnelCollection : CollectionBase
    {
        public PersonnelCollection() : base() { }
		
        /// <summary>
        /// The join condition already limits rows to active users and active personnel (both status
        /// 'A'). Filter is appended after the join condition, so it must begin with WHERE, or with
        /// AND to extend the join condition.
        /// </summary>
        public PersonnelCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.Personnel), NumberofRegs, Page, "SELECT P.PRS_ID,P.USR_ID,P.UT_ID,P.USRUT_SEQNBR,P.TP_ID,P.PRS_HRID,P.PRS_COMMENTS,P.PRS_BLOODTYPE,P.PRS_DTACTIVE,P.PRS_DTINACTIVE,P.PRS_LICENSE,P.PRS_CATEGORY,P.PRS_STATUS,P.PRS_REGDATE,P.PRS_REGUSER,\r\n                U.USR_NAME FROM PERSONNEL P JOIN USERS U ON U.USR_ID = P.USR_ID AND U.USR_STATUS = 'A' AND P.PRS_STATUS = 'A' " + Filter)
        { }
        
    }
}
