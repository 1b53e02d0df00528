/*
 * Provides two SQL strings for EXTERNALREJECTTYPE: an unfiltered list and a lookup by ERJT_ID.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries
{
    /// <summary>
    /// Query Dictionary - ExternalRejectType
    /// </summary>	
    public static class ExternalRejectTypeQd
    {
        #region Retorna lista de registros em EXTERNALREJECTTYPE
        public static string qExternalRejectTypeList
        {
            get { return @" SELECT * FROM ExternalRejectType"; }
        }
        #endregion

        #region Retorna um registro de EXTERNALREJECTTYPE
        /// <summary>
        /// Takes the &gt;&gt;ERJT_ID marker and returns no rows when the id does not exist.
        /// </summary>
        public static string qExternalRejectTypeById
        {
            get {
                return @" SELECT * FROM ExternalRejectType WHERE ERJT_ID = >>ERJT_ID ";
            }
        }
        #endregion
    }
}
