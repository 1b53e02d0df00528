/*
 * Exposes card usage listing with denied reasons by passing the filters and paging values to
 * CardUsageQueriesDo.List.
 */
using System;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Upload;

using CYREVIA.Mercury.DataObjects.DataObjectsDo;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;

/*tabelas*/
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
	[Serializable]
	public static class CardUsageQueries
	{
		public static OperationResult ListUsageWithDeniedReason(ConnectionInfo pConnInfo, Dictionary<string, object> pFilterValues, int pPage, int pRowCount)
		{
			OperationResult lReturn = new OperationResult();

			// The result replaces the one created above. With no catch here, anything thrown by
			// the call reaches the caller.
			lReturn = CardUsageQueriesDo.List(pConnInfo, pFilterValues, pPage, pRowCount);

			return lReturn;
		}
	}

}
