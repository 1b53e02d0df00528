/*
 * Declares a collection of Class.Provider records, each holding only PRV_ID and PRV_DESC, for
 * providers linked to provider type code '5' in PROVIDERSXPROVIDERTYPES. Rows are ordered by the
 * first selected column, PRV_ID, in descending order. Any reference to this type is a compile
 * error.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable()]    
    [Obsolete("Não deve ser utilizada",true)]
    public sealed class ProviderPostAttendantCollection : CollectionBase
    {
        /// <summary>
        /// This constructor applies no status filter, so providers of type '5' are returned
        /// whatever their PRV_STATUS.
        /// </summary>
        public ProviderPostAttendantCollection() : base(typeof(Class.Provider), @"SELECT 
            PROVIDERS.PRV_ID, 
			PROVIDERS.PRV_DESC 
			FROM PROVIDERS 
      JOIN PROVIDERSXPROVIDERTYPES 
        ON PROVIDERS.PRV_ID = PROVIDERSXPROVIDERTYPES.PRV_ID
			LEFT JOIN PROVIDERSINFO PASS 
			ON PROVIDERS.PRV_ID = PASS.PRV_ID  
			AND PASS.PRVINF_STATUS = 'A'
      WHERE 
      PROVIDERSXPROVIDERTYPES.PRVT_CODE = '5'
             ORDER BY 1 DESC") { }
        
        /// <summary>
        /// All = false adds AND PRV_STATUS = 'A', which drops inactive providers. All = true
        /// returns the same rows as the parameterless constructor.
        /// </summary>
        public ProviderPostAttendantCollection(bool All) : base(typeof(Class.Provider), @"SELECT PROVIDERS.PRV_ID, 
			PROVIDERS.PRV_DESC 
			FROM PROVIDERS 
      JOIN PROVIDERSXPROVIDERTYPES 
        ON PROVIDERS.PRV_ID = PROVIDERSXPROVIDERTYPES.PRV_ID 
			LEFT JOIN PROVIDERSINFO PASS  
			ON PROVIDERS.PRV_ID = PASS.PRV_ID  
			AND PASS.PRVINF_STATUS = 'A' 
       WHERE 
      PROVIDERSXPROVIDERTYPES.PRVT_CODE = '5' " + (All ? " " : " AND PRV_STATUS = 'A' ") + " ORDER BY 1 DESC") { }
    }
}
