/*
 * Lists validator conditions per application with a WHERE clause assembled from the filter
 * collection, then sorts by issuer, application and condition description.
 */
using System;
using System.Collections.Generic;

using CYREVIA.Framework.Upload;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
	[Serializable]
    public static class AppsXValidatorConditions
	{

		public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters)
		{
			OperationResult lReturn = new OperationResult();

			try
			{
				string lCommand = AppsXValidatorConditionsQd.qAppXValidatorCond + " WHERE 1 = 1 ";

				FieldList lFields = new FieldList();

				foreach (DataField lKey in pFilters.Keys)
				{
					// Numbers become an equality against a >>NAME marker with a matching bound
					// field. Dates apply trunc to both sides so any time part is dropped. Other
					// types are embedded as upper-cased LIKE text.
					if (lKey.DBType == DataFieldType.Number)
					{
						lCommand += " AND " + lKey.Name + " = " + ">>" + lKey.Name;
						lFields.Add(lKey.Name, pFilters[lKey]);
					}
					else if (lKey.DBType == DataFieldType.Date)
					{

						lCommand += " AND " + "trunc(" + lKey.Name + ")" + " = " + " Trunc( " + ">>" + lKey.Name+" ) ";
						lFields.Add(lKey.Name, pFilters[lKey]);
					}
					else
					{
						lCommand += " AND " + lKey.Name + " LIKE '%" + pFilters[lKey].DBToString().ToUpper().Replace("'", "''") + "%'";
					}
				}

                // The ORDER BY uses the APPXVC and VC aliases, so the stored query must define
                // them.
                lCommand += " ORDER BY APPXVC.ISS_ID, APPXVC.APP_ID, VC.VC_DESC ";

				SelectCommand lSelectCommand = new SelectCommand(lCommand);

				lSelectCommand.Fields.AddRange(lFields);

				lReturn.ReturnObject = lSelectCommand.ReturnData(Instance.CreateDatabase(pConnInfo));
			}
			catch (Exception ex)
			{
				lReturn.OperationException = new SerializableException(ex);
			}

			return lReturn;
		}
	}
}
