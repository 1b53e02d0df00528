/*
 * Lists card templates by adding the caller's field collection as parameters to
 * CardTemplateQd.qListCardTemplate and sorting the rows by template id ascending. Failures come
 * back as the result's OperationException rather than as a thrown exception.
 */
using System;
using System.Data.OleDb;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects
{
    public static class CardTemplate
    {
		public static OperationResult List(DataFieldCollection pCardTemplateValues, ConnectionInfo pConnInfo)
		{
			DataBase tDataBase;
			SqlQuery tSqlQuery;
			OperationResult tOperationResult = new OperationResult();

			try
			{
				tDataBase = Instance.CreateDatabase(pConnInfo);
				tSqlQuery = new SqlQuery(tDataBase, QueryDictionaries.CardTemplateQd.qListCardTemplate);
				tSqlQuery.AddParameter(pCardTemplateValues);
				tSqlQuery.Query += " ORDER BY " + TableDefinitions.CardTemplateTd._CTE_ID.Name + " ASC";
				tOperationResult.ReturnObject = tSqlQuery.ExecuteDataTable();
			}
			catch (System.Exception ex)
			{
				tOperationResult.OperationException = new SerializableException(ex);
			}
			return tOperationResult;
		}
	}
}
