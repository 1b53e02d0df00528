/*
 * Loads a provider's active telephones into a list and lets callers look one up by telephone type.
 * The public constructor passes the query pieces to the base constructor, which fills gTable, then
 * copies each row into a Telephone. The Obsolete attribute with true makes any reference to this
 * class a compile error.
 */
using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de Telephone 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class TelephoneCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        /// <param name="Provider">Provider desejado</param>
        public TelephoneCollection(Provider Provider)
            : this(Provider, "SELECT TT_ID AS TEL_TYPE, PRVTEL_AREACODE AS TEL_AREACODE, PRVTEL_NUMBER AS TEL_NUMBER, ",
            "PRVTEL_COMPLEMENT AS TEL_COMPLEMENT ",
            "FROM PROVIDERTELEPHONES ",
            "WHERE PRVTEL_STATUS = 'A' AND PRV_ID = " + Provider.PRV_ID) { }

        /// <summary>
        ///     Private constructor from Collection 
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="query"></param>
        private TelephoneCollection(object owner, params object[] query)
            : base((Base.Object)owner, query)
        {
            // Each row becomes one Telephone, and TEL_TYPE is cast to TelephoneType without
            // checking that the value is defined; a DBNull type or area code makes Convert.ToInt32
            // throw.
            foreach (System.Data.DataRow row in gTable.Rows)
                InnerList.Add(new Telephone(
                    (TelephoneType)Convert.ToInt32(row["TEL_TYPE"]),
                    Convert.ToInt32(row["TEL_AREACODE"]),
                    row["TEL_NUMBER"].ToString(),
                    row["TEL_COMPLEMENT"].ToString()
                    )
                );
            // Once copied, the rows live only in InnerList.
            gTable.Dispose();
            gTable = null;
        }

        /// <summary>
        ///     Default collection property 
        /// </summary>
        /// <param name="type">Type of the default object</param>
        /// <returns>Telephone object</returns>
        public Telephone this[TelephoneType type]
        {
            get
            {
                // The scan returns the first match, so a later phone with the same type can't be
                // reached here; no match gives null.
                foreach (Telephone item in InnerList)
                    if (item.Type == type)
                        return item;
                return null;
            }
        }
    }
}
