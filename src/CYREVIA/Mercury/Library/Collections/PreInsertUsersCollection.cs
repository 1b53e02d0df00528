/*
 * Declares a paged collection of Class.PreInsertUsers records from the PREINSERTUSERS table,
 * always sorted by PIU_NAME. Any reference to this type is a compile error.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]    
    [Obsolete("Não deve ser utilizada",true)]
    public sealed class PreInsertUsersCollection : CollectionBase
    {
        public PreInsertUsersCollection() : base() { }
		
        /// <summary>
        /// Filter comes right after the table name and before ORDER BY PIU_NAME, so it must start
        /// with WHERE and must not carry its own ordering.
        /// </summary>
        public PreInsertUsersCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.PreInsertUsers), NumberofRegs, Page, "SELECT PIU_ID,PIU_NAME,PIU_DOCUMENT,PIU_DOCUMENT2,PIU_BIRTHDATE,PIU_NAMEMOTHER,PIU_NAMEFATHER,PIU_EMAIL,PIU_AREA_CODE,PIU_PHONE_NUMBER,ST_CODE,PIU_ADDRESS,PIU_ADDNBR,PIU_ADDCOMP,PIU_DISTRICT,PIU_CITY,PIU_ZIP,PIU_COMMENT,UT_ID,PIU_KEY1,PIU_KEY2,PIU_KEY3,PIU_KEY4,PIU_KEY5,PIU_KEY6,PIU_KEY7,PIU_KEY8,PIU_STATUS FROM PREINSERTUSERS " + Filter + " ORDER BY PIU_NAME")
        { }
        
    }
}
