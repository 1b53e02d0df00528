/*
 * Declares a collection of Class.NossoNumero records from the NOSSONUMERO table, loaded either one
 * page at a time or in a single query filtered by status. Because Obsolete is marked with error
 * set to true, any reference to this type is a compile error.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]    
    [Obsolete("Não deve ser utilizada",true)]
    public sealed class NossoNumeroCollection : CollectionBase
    {
        public NossoNumeroCollection() : base() { }
		
        public NossoNumeroCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.NossoNumero), NumberofRegs, Page, "SELECT BK_ID,NN_ID,NN_SEQINI,NN_SEQEND,NN_SEQVALUE,NN_STATUS,NN_REGDATE,NN_REGUSER,CED_CARTEIRA FROM NOSSONUMERO "  + Filter)
        { }
        
        /// <summary>
        /// When All is true, only blank text follows the table name, so every row is returned. When
        /// All is false, the query becomes WHERE NN_STATUS = 'A'.
        /// </summary>
        public NossoNumeroCollection(bool All) : base(typeof(Class.NossoNumero), "SELECT BK_ID,NN_ID,NN_SEQINI,NN_SEQEND,NN_SEQVALUE,NN_STATUS,NN_REGDATE,NN_REGUSER,CED_CARTEIRA FROM NOSSONUMERO   " + (All ? " " : "WHERE NN_STATUS = 'A'"))
        { }
        
    }
}
