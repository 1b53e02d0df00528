/*
 * Declares a collection of Class.Pos_Device records from the POS_DEVICE table, with rows sorted by
 * PD_DESC in both constructors. Any reference to this type is a compile error.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]    
    [Obsolete("Não deve ser utilizada",true)]
    public sealed class Pos_DeviceCollection : CollectionBase
    {
        public Pos_DeviceCollection() : base() { }
		
        /// <summary>
        /// Filter sits between the table name and ORDER BY PD_DESC, so it must start with WHERE and
        /// must not add its own ordering.
        /// </summary>
        public Pos_DeviceCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.Pos_Device), NumberofRegs, Page, "SELECT PD_CODE,PL_CODE,PK_CODE,PD_DESC,PD_STATUS,PD_REGDATE,PD_REGUSER,SD_ID,PD_PWD,ISS_ID,STP_ID,SAM_SNR,PD_LASTPSID,PDT_ID FROM POS_DEVICE " +Filter+ " ORDER BY PD_DESC" )
        { }
        
        /// <summary>
        /// The query has no WHERE clause, so every POS_DEVICE row is loaded, sorted by PD_DESC.
        /// </summary>
        public Pos_DeviceCollection(bool All) : base(typeof(Class.Pos_Device), "SELECT PD_CODE,PL_CODE,PK_CODE,PD_DESC,PD_STATUS,PD_REGDATE,PD_REGUSER,SD_ID,PD_PWD,ISS_ID,STP_ID,SAM_SNR,PD_LASTPSID,PDT_ID FROM POS_DEVICE ORDER BY PD_DESC")
        { }
        
    }
}
