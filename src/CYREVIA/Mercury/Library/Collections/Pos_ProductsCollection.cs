/*
 * Declares a collection of Class.Pos_Products records from the POS_PRODUCTS table. It can load one
 * page with a caller-supplied filter or load the whole table in one query. Any reference to this
 * type is a compile error.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]    
    [Obsolete("Não deve ser utilizada",true)]
    public sealed class Pos_ProductsCollection : CollectionBase
    {
        public Pos_ProductsCollection() : base() { }
		
        /// <summary>
        /// Filter is the last part of the query, so it may include both a WHERE clause and an ORDER
        /// BY clause. The base receives NumberofRegs before Page.
        /// </summary>
        public Pos_ProductsCollection(int Page, int NumberofRegs, string Filter) 
            :base(typeof(Class.Pos_Products), NumberofRegs, Page, "SELECT PP_CODE,PVC_CODE,PPG_CODE,PMG_CODE,PP_SHORTDESC,PP_LONGDESC,PP_OPENPRESET,PP_PRICE,PP_DISCOUNT,PP_MINSELLQTY,PP_MAXSELLQTY,PP_MINSTOCKQTY,PP_MAXSTOCKQTY,PP_CURRSTOCKQTY,PP_CERTIFICATE,PP_STATUS,PP_REGUSER,PP_REGDATE FROM POS_PRODUCTS " +Filter )
        { }
        
        /// <summary>
        /// This constructor applies no WHERE and no ORDER BY, so every product row is loaded in
        /// whatever order the database returns.
        /// </summary>
        public Pos_ProductsCollection(bool All) : base(typeof(Class.Pos_Products), "SELECT PP_CODE,PVC_CODE,PPG_CODE,PMG_CODE,PP_SHORTDESC,PP_LONGDESC,PP_OPENPRESET,PP_PRICE,PP_DISCOUNT,PP_MINSELLQTY,PP_MAXSELLQTY,PP_MINSTOCKQTY,PP_MAXSTOCKQTY,PP_CURRSTOCKQTY,PP_CERTIFICATE,PP_STATUS,PP_REGUSER,PP_REGDATE FROM POS_PRODUCTS")
        { }
        
    }
}
