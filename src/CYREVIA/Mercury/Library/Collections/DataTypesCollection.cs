/*
 * Builds SQL text over DATATYPES and hands it, with the DataTypes element type, to the base
 * collection constructors. Because the Obsolete flag is true, any reference to this class is a
 * compile error.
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
    /// Descrição resumida de DataTypesCollection.
    /// </summary>
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class DataTypesCollection : CollectionBase
    {
        #region Constructors

        public DataTypesCollection() : base()
        {}
        
        /// <summary>
        /// Filter follows the table name directly, so it must be empty or a complete WHERE clause.
        /// NumberofRegs is passed ahead of Page.
        /// </summary>
        public DataTypesCollection(Int32 Page,Int32 NumberofRegs, String Filter) :base(typeof(DataTypes),NumberofRegs,Page,new object[1]{"SELECT DT_ID,DT_DESC,DT_STATUS,DT_REGDATE,DT_REGUSER FROM DATATYPES " + Filter })
        {}
        
        /// <summary>
        /// When All is true, only a space is added and every row is selected. When it is false,
        /// only rows with DT_STATUS 'A' are kept.
        /// </summary>
        public DataTypesCollection(Boolean All):base(typeof(DataTypes),new object[1]{"SELECT DT_ID,DT_DESC,DT_STATUS,DT_REGDATE,DT_REGUSER FROM DATATYPES   "+ (All ? " " : "WHERE DT_STATUS = 'A'")})
	    { }

        #endregion

    }
}
