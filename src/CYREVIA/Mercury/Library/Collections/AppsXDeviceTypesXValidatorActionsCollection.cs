/*
 * Builds collections of AppsXDeviceTypesXValidatorActions by passing the element type and a
 * nine-column SELECT over APPXDVTYPEXVALIDATORACTIONS to its CollectionBase base. The paged
 * constructor appends a caller's filter to the query. The boolean constructor reads the table with
 * no condition.
 */
using System;
using System.Collections;
using System.Data.Common;
using CYREVIA.Mercury.Library.Class;
using System.Data.OracleClient;
using System.Data.SqlClient;
using CYREVIA.Mercury.Library;

namespace CYREVIA.Mercury.Library.Collections
{
	/// <summary>
	/// Marked obsolete with the error flag set, so any reference to this type fails to compile.
	/// </summary>
	[Serializable]
	[Obsolete("Não deve ser utilizada", true)]
	public sealed class AppsXDeviceTypesXValidatorActionsCollection	: CollectionBase
	{
		public AppsXDeviceTypesXValidatorActionsCollection():base()
        {
        }
		/// <summary>
		/// The constructor receives Page then NumberofRegs but hands them to the base in reverse
		/// order. Filter follows the table name directly, so it must be empty or a full clause such
		/// as "WHERE ISS_ID = 5".
		/// </summary>
		public AppsXDeviceTypesXValidatorActionsCollection(int Page, int NumberofRegs, string Filter):
									base(typeof(AppsXDeviceTypesXValidatorActions), NumberofRegs, Page,
                                     @"SELECT ISS_ID
                                                ,APP_ID
                                                ,DVT_ID
                                                ,VA_ID
                                                ,CRD_TYPE
                                                ,OPE_TYPE
                                                ,ADV_STATUS
                                                ,ADV_REGDATE
                                                ,ADV_REGUSER 
                                             FROM APPXDVTYPEXVALIDATORACTIONS " + Filter)
		{
		}
        /// <summary>
        /// Same nine columns with no WHERE, no ORDER BY and no page arguments, so keep its column
        /// list in step with the paged constructor.
        /// </summary>
        public AppsXDeviceTypesXValidatorActionsCollection(bool All)
            :base(typeof(AppsXDeviceTypesXValidatorActions),
                @"SELECT ISS_ID
                        ,APP_ID
                        ,DVT_ID
                        ,VA_ID
                        ,CRD_TYPE
                        ,OPE_TYPE
                        ,ADV_STATUS
                        ,ADV_REGDATE
                        ,ADV_REGUSER 
                     FROM APPXDVTYPEXVALIDATORACTIONS")
        {
        }
	}
}
